/*
 * Binds a slider-number component and two buttons from the Common package. ConstructFromXML fills
 * the three fields by child index once the package has built the component.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.Common
{
    /// <summary>
    /// Generated from FairyGUI Editor.
    /// </summary>
    public class UIBaseSliderNumCommon : GComponent
    {
    	public const string URL = "ui://3vho0ilkjs854n";
    	
    	public UIBaseSliderNum m_SliderNum;
    	public GButton m_btnSub;
    	public GButton m_btnAdd;
    	
    	public UIBaseSliderNumCommon()
    	{
    	}
    	
    	/// <summary>
    	/// The cast only succeeds when this URL has been registered with UIObjectFactory before
    	/// creation; otherwise the factory builds a plain object of another type.
    	/// </summary>
    	public static UIBaseSliderNumCommon CreateInstance()
    	{
    		return (UIBaseSliderNumCommon)UIPackage.CreateObject("Common", "SliderNumCommon");
    	}
    	
    	public override void ConstructFromXML(XML xml)
    	{
    		base.ConstructFromXML(xml);
    		
    		m_SliderNum = (UIBaseSliderNum)GetChildAt(0);
    		m_btnSub = (GButton)GetChildAt(1);
    		m_btnAdd = (GButton)GetChildAt(2);
    	}
    }
}
