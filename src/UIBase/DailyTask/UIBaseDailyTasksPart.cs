/*
 * Binds one daily task row: two controllers, a description, two pairs of target icon and progress,
 * a reward button, a nested BoxGoods2 and a task icon. Controllers come from GetControllerAt,
 * which is independent of the child indices. Children 0 to 2, 4, 7, 10 and 13 have no fields.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.DailyTask
{
    /// <summary>
    /// Generated from FairyGUI Editor.
    /// </summary>
    public class UIBaseDailyTasksPart : GComponent
    {
    	public const string URL = "ui://2xnny0zln1n94";
    	
    	public Controller m_ctrlIsReward;
    	public Controller m_ctrlNumTask;
    	public GTextField m_txtDescription;
    	public GLoader m_IconTarget1;
    	public GComponent m_Progress1;
    	public GLoader m_IconTarget2;
    	public GComponent m_Progress2;
    	public GComponent m_btnGetReward;
    	public UIBaseBoxGoods2 m_Gold;
    	public GLoader m_TaskIcon;
    	
    	public UIBaseDailyTasksPart()
    	{
    	}
    	
    	public static UIBaseDailyTasksPart CreateInstance()
    	{
    		return (UIBaseDailyTasksPart)UIPackage.CreateObject("DailyTask", "DailyTasksPart");
    	}
    	
    	public override void ConstructFromXML(XML xml)
    	{
    		base.ConstructFromXML(xml);
    		
    		m_ctrlIsReward = GetControllerAt(0);
    		m_ctrlNumTask = GetControllerAt(1);
    		m_txtDescription = (GTextField)GetChildAt(3);
    		m_IconTarget1 = (GLoader)GetChildAt(5);
    		m_Progress1 = (GComponent)GetChildAt(6);
    		m_IconTarget2 = (GLoader)GetChildAt(8);
    		m_Progress2 = (GComponent)GetChildAt(9);
    		m_btnGetReward = (GComponent)GetChildAt(11);
    		// This cast needs DailyTaskBinder to have registered UIBaseBoxGoods2, because the
    		// factory builds the child before this line runs.
    		m_Gold = (UIBaseBoxGoods2)GetChildAt(12);
    		m_TaskIcon = (GLoader)GetChildAt(14);
    	}
    }
}
