/*
 * Exposes a TextCom child at index 0 and the component's first transition, both resolved in
 * ConstructFromXML after base construction.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Common
{
    /// <summary>
    /// Generated from FairyGUI Editor.
    /// </summary>
    public class UIBaseTextTips : GComponent
    {
    	public const string URL = "ui://3vho0ilkj4yy2b";
    	
    	public UIBaseTextCom m_txtTips;
    	public Transition m_t0;
    	
    	public UIBaseTextTips()
    	{
    	}
    	
    	public static UIBaseTextTips CreateInstance()
    	{
    		return (UIBaseTextTips)UIPackage.CreateObject("Common", "TextTips");
    	}
    	
    	public override void ConstructFromXML(XML xml)
    	{
    		base.ConstructFromXML(xml);
    		
    		m_txtTips = (UIBaseTextCom)GetChildAt(0);
    		// Transitions are indexed separately from children, so index 0 here is the first
    		// transition, not the first child.
    		m_t0 = GetTransitionAt(0);
    	}
    }
}
