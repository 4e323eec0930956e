/*
 * Lets the player edit their user name. Start wires the buttons and pre-fills the input with
 * GameMgr.userName. Confirming converts full-width characters to ASCII and rejects empty input or
 * ASCII punctuation with a message box. Otherwise it passes the name to GlobalClient.ChangeName,
 * and the panel destroys itself on confirm or exit.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using DG.Tweening;
using Helpers;
using Core;
using Core.Xml;
using Core.DataSheet;

public class ChangeName_UI : MonoBehaviour
{
	private void Start()
	{
		this.receive_btn = base.transform.FindChild("damianban/determine_btn").gameObject;

		UIEventListener.Get(this.receive_btn).onClick = ReceiveBtn;

		// Clicking the "damianban" panel itself also confirms, the same as the determine button.
		UIEventListener.Get(base.transform.FindChild("damianban").gameObject).onClick = ReceiveBtn;

		UIEventListener.Get(base.transform.FindChild("damianban/changeName_exit").gameObject).onClick = ExitBtn;

		this.username = GameObject.Find("Input").GetComponent<UIInput>();
		this.username.value = GameMgr.userName;
	}

	private void ExitBtn(GameObject obj)
	{
		AudioMgr.GetInstance().PlaySound("cancel", false, true, 1f, false);
		UnityEngine.Object.Destroy(base.gameObject);
	}

	/// <summary>
	/// Returns false and shows one message on the first character IsSkip flags, however many such
	/// characters follow.
	/// </summary>
	public bool SkipPoint(string strText)
	{
		Char[] charArray = strText.ToCharArray();
		for (int count = 0; count < charArray.Length; count++)
		{
			if (IsSkip(charArray[count]))
			{
				TipsHelper.ShowMsgbox("输入含有非法字符!", 0, 0);
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Flags NUL and the ASCII symbol ranges 0x21-0x2F, 0x3A-0x40, 0x5B-0x60 and 0x7B-0x7E;
	/// letters, digits, space and non-ASCII characters pass.
	/// </summary>
	private static bool IsSkip(char firstChar)
	{
		if (firstChar == '\0')
		{
			return true;
		}
		else if (firstChar >= '[' && firstChar <= '`')
		{
			return true;
		}
		else if (firstChar >= '{' && firstChar <= '~')
		{
			return true;
		}
		else if (firstChar >= '!' && firstChar <= '/')
		{
			return true;
		}
		else if (firstChar >= ':' && firstChar <= '@')
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	private int LetterNum(string validate)
	{
		Char[] charArray = validate.ToCharArray();
		int result = 0;
		for (int i = 0; i < charArray.Length; i++)
		{
			if ((charArray[i] >= 'A' && charArray[i] <= 'Z') || (charArray[i] >= 'a' && charArray[i] <= 'z'))
			{
				result++;
			}
		}
		return result;
	}

	private string Translation(string src)
	{
		Char[] chr = src.ToCharArray();
		for (int i = 0; i < chr.Length; i++)
		{
			// Maps full-width forms U+FF01..U+FF5E to ASCII 0x21..0x7E, e.g. 'Ａ' (65313) minus
			// 65248 gives 'A' (65).
			if (chr[i] > 65280 && chr[i] < 65375)
			{
				chr[i] = (char)(chr[i] - 65248);
			}
		}
		string result = new string(chr);

		return result;
	}

	private void ReceiveBtn(GameObject obj)
	{
		AudioMgr.GetInstance().PlaySound("ok", false, true, 1f, false);
		// An unchanged name sends nothing; the panel is destroyed below in every branch, even
		// after an error message.
		if (!this.username.value.Equals(GameMgr.userName))
		{
			string text = this.Translation(this.username.value);
			if (text.Length == 0)
			{
				TipsHelper.ShowMsgbox("名字不能为空!", 0, 0);
			}
			else if (this.SkipPoint(text))
			{
				Singleton<GlobalClient>.Inst.ChangeName(this.username.value);
			}
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void Update()
	{
	}

	public GameObject receive_btn;

	public GameObject parent_page;

	private UIInput username;
}
