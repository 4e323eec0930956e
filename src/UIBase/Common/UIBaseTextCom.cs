/*
 * Extends GLabel with one extra field for the background image, taken from child index 0 after the
 * label's own construction.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Common
{
    /// <summary>
    /// Generated from FairyGUI Editor.
    /// </summary>
    public class UIBaseTextCom : GLabel
    {
    	public const string URL = "ui://3vho0ilkd63n2u";
    	
    	public GImage m_bg;
    	
    	public UIBaseTextCom()
    	{
    	}
    	
    	public static UIBaseTextCom CreateInstance()
    	{
    		return (UIBaseTextCom)UIPackage.CreateObject("Common", "TextCom");
    	}
    	
    	public override void ConstructFromXML(XML xml)
    	{
    		// Runs first so the children exist before GetChildAt indexes them.
    		base.ConstructFromXML(xml);
    		
    		m_bg = (GImage)GetChildAt(0);
    	}
    }
}
