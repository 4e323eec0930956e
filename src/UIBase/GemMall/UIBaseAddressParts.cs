/*
 * Binds an address entry that is itself a GButton. It exposes the address, name and phone text
 * fields and a delete component at children 0 to 3.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;

namespace UIBase.GemMall
{
    /// <summary>
    /// Generated from FairyGUI Editor.
    /// </summary>
    public class UIBaseAddressParts : GButton
    {
    	public const string URL = "ui://rs3ollz0jdvj2b";
    	
    	public GTextField m_txtAddr;
    	public GTextField m_txtName;
    	public GTextField m_txtPhone;
    	public GComponent m_btnDel;
    	
    	public UIBaseAddressParts()
    	{
    	}
    	
    	public static UIBaseAddressParts CreateInstance()
    	{
    		return (UIBaseAddressParts)UIPackage.CreateObject("GemMall", "AddressParts");
    	}
    	
    	public override void ConstructFromXML(XML xml)
    	{
    		// Runs first so the children exist before they are indexed.
    		base.ConstructFromXML(xml);
    		
    		m_txtAddr = (GTextField)GetChildAt(0);
    		m_txtName = (GTextField)GetChildAt(1);
    		m_txtPhone = (GTextField)GetChildAt(2);
    		m_btnDel = (GComponent)GetChildAt(3);
    	}
    }
}
