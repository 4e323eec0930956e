/*
 * Binds the Common package's user info top bar: a back button, three resource boxes, two icon
 * loaders, three text fields and a nested Tips component. ConstructFromXML reads each by a fixed
 * child index after the base builds the children. Children 0 and 9 have no fields. If the children
 * are reordered in the editor, the later indices shift, and the fields either bind the wrong
 * objects or the casts throw InvalidCastException.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Common
{
    /// <summary>
    /// Generated from FairyGUI Editor.
    /// </summary>
    public class UIBaseUserInfoTopBar : GComponent
    {
    	public const string URL = "ui://3vho0ilkorsb2z";
    	
    	public GButton m_btnBack;
    	public UIBaseBoxResource1 m_labGemCount;
    	public UIBaseBoxResource1 m_labGoldCount;
    	public UIBaseBoxResource1 m_labDiamondCount;
    	public GLoader m_texHeadIcon;
    	public GLoader m_texRankIcon;
    	public GTextField m_txtRank;
    	public GTextField m_txtUserName;
    	public GTextField m_txtVipLv;
    	public UIBaseTips m_tips;
    	
    	public UIBaseUserInfoTopBar()
    	{
    	}
    	
    	public static UIBaseUserInfoTopBar CreateInstance()
    	{
    		return (UIBaseUserInfoTopBar)UIPackage.CreateObject("Common", "UserInfoTopBar");
    	}
    	
    	public override void ConstructFromXML(XML xml)
    	{
    		base.ConstructFromXML(xml);
    		
    		// Child 0 has no field.
    		m_btnBack = (GButton)GetChildAt(1);
    		m_labGemCount = (UIBaseBoxResource1)GetChildAt(2);
    		m_labGoldCount = (UIBaseBoxResource1)GetChildAt(3);
    		m_labDiamondCount = (UIBaseBoxResource1)GetChildAt(4);
    		m_texHeadIcon = (GLoader)GetChildAt(5);
    		m_texRankIcon = (GLoader)GetChildAt(6);
    		m_txtRank = (GTextField)GetChildAt(7);
    		m_txtUserName = (GTextField)GetChildAt(8);
    		m_txtVipLv = (GTextField)GetChildAt(10);
    		m_tips = (UIBaseTips)GetChildAt(11);
    	}
    }
}
