/*
 * Exposes the first controller and the text field at child index 1 of the Tips component; child 0
 * has no field.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Common
{
    /// <summary>
    /// Generated from FairyGUI Editor.
    /// </summary>
    public class UIBaseTips : GComponent
    {
    	public const string URL = "ui://3vho0ilkakrl66p";
    	
    	public Controller m_cType;
    	public GTextField m_txtTips;
    	
    	public UIBaseTips()
    	{
    	}
    	
    	public static UIBaseTips CreateInstance()
    	{
    		return (UIBaseTips)UIPackage.CreateObject("Common", "Tips");
    	}
    	
    	public override void ConstructFromXML(XML xml)
    	{
    		base.ConstructFromXML(xml);
    		
    		// Controllers have their own index list, separate from the one GetChildAt uses.
    		m_cType = GetControllerAt(0);
    		m_txtTips = (GTextField)GetChildAt(1);
    	}
    }
}
