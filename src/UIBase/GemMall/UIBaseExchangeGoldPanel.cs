/*
 * Binds the GemMall gold exchange panel, a BasePanel holding an info frame, a slider-and-button
 * component, two icons, amount and tips texts and an exchange component. ConstructFromXML reads
 * each by a fixed child index after base construction. Children 0, 3 to 8, 11 and 13 have no
 * fields, so the indices must match the editor's child order.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.GemMall
{
    /// <summary>
    /// Generated from FairyGUI Editor.
    /// </summary>
    public class UIBaseExchangeGoldPanel : Core.Panel.BasePanel
    {
    	public const string URL = "ui://rs3ollz0ox162o";
    	
    	public GComponent m_frameInfo;
    	public GComponent m_SliderNumAndBtn;
    	public GImage m_zuanshiIcon;
    	public GTextField m_allNum;
    	public GTextField m_ExchangeTips;
    	public GImage m_zuanshiIcon_2;
    	public GTextField m_ExchangeNum;
    	public GComponent m_btnExchange;
    	
    	public UIBaseExchangeGoldPanel()
    	{
    	}
    	
    	public static UIBaseExchangeGoldPanel CreateInstance()
    	{
    		return (UIBaseExchangeGoldPanel)UIPackage.CreateObject("GemMall", "ExchangeGoldPanel");
    	}
    	
    	public override void ConstructFromXML(XML xml)
    	{
    		base.ConstructFromXML(xml);
    		
    		m_frameInfo = (GComponent)GetChildAt(1);
    		// Typed as a plain GComponent rather than a generated class, so no registered
    		// extension is needed for this cast.
    		m_SliderNumAndBtn = (GComponent)GetChildAt(2);
    		m_zuanshiIcon = (GImage)GetChildAt(9);
    		m_allNum = (GTextField)GetChildAt(10);
    		m_ExchangeTips = (GTextField)GetChildAt(12);
    		m_zuanshiIcon_2 = (GImage)GetChildAt(14);
    		m_ExchangeNum = (GTextField)GetChildAt(15);
    		m_btnExchange = (GComponent)GetChildAt(16);
    	}
    }
}
