/*
 * Binds the DailyTask panel, which derives from a BasePanel class rather than GComponent. It
 * exposes a time text, the task list and a close component at child indices 6 to 8.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.DailyTask
{
    /// <summary>
    /// Generated from FairyGUI Editor.
    /// </summary>
    public class UIBaseDailyTaskPanel : Core.Panel.BasePanel
    {
    	public const string URL = "ui://2xnny0zln1n9g";
    	
    	public GTextField m_Time;
    	public GList m_TaskList;
    	public GComponent m_btnClose;
    	
    	public UIBaseDailyTaskPanel()
    	{
    	}
    	
    	public static UIBaseDailyTaskPanel CreateInstance()
    	{
    		return (UIBaseDailyTaskPanel)UIPackage.CreateObject("DailyTask", "DailyTaskPanel");
    	}
    	
    	public override void ConstructFromXML(XML xml)
    	{
    		// Builds the children first; indices 0 to 5 have no fields.
    		base.ConstructFromXML(xml);
    		
    		m_Time = (GTextField)GetChildAt(6);
    		m_TaskList = (GList)GetChildAt(7);
    		m_btnClose = (GComponent)GetChildAt(8);
    	}
    }
}
