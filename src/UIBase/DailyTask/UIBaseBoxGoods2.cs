/*
 * Binds the reward gold text field, which is child index 4 of BoxGoods2 in the DailyTask package;
 * children 0 to 3 have no fields.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.DailyTask
{
    /// <summary>
    /// Generated from FairyGUI Editor.
    /// </summary>
    public class UIBaseBoxGoods2 : GComponent
    {
    	public const string URL = "ui://2xnny0zln1n9d";
    	
    	public GTextField m_RewardGold;
    	
    	public UIBaseBoxGoods2()
    	{
    	}
    	
    	public static UIBaseBoxGoods2 CreateInstance()
    	{
    		// Returns an instance of this class only if DailyTaskBinder.BindAll has registered its
    		// URL first.
    		return (UIBaseBoxGoods2)UIPackage.CreateObject("DailyTask", "BoxGoods2");
    	}
    	
    	public override void ConstructFromXML(XML xml)
    	{
    		base.ConstructFromXML(xml);
    		
    		m_RewardGold = (GTextField)GetChildAt(4);
    	}
    }
}
