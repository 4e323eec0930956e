/*
 * Contact-us panel whose only action is its exit button, which plays a cancel sound, reactivates
 * panrt_page and destroys this panel.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using DG.Tweening;
using Helpers;
using Core;
using Core.Xml;
using Core.DataSheet;

public class Contact_us_UI : MonoBehaviour
{
	private void Start()
	{
		UIEventListener.Get(base.transform.FindChild("damianban/changeName_exitexit").gameObject).onClick = Exit_Btn;
	}

	private void Exit_Btn(GameObject obj)
	{
		AudioMgr.GetInstance().PlaySound("cancel", false, true, 1f, false);
		// panrt_page has to be assigned before exit is clicked so the earlier page is shown again.
		this.panrt_page.SetActive(true);
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void Update()
	{
	}

	public GameObject panrt_page;
}
