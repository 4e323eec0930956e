/*
 * Lets the player type a horn message and send it as a room event. Opening registers the button,
 * focus-out and two room-event listeners and shows the horn count, and closing removes the same
 * ones. Sending checks the horn count and dispatches room type 0. An error event's code picks a
 * tip, and code 5 asks for confirmation, then resends with type 1.
 */
using System;
using DG.Tweening;
using Data;
using Data.Model.User;
using FairyGUI;
using Module.Common.View;
using Module.GameManager;
using UIBase.Room;
using Core;
using Core.Module;
using Data.Model.Config;
using Data.Model.Space;
using Data.Model.Team;
using Game.Ctrl;
using Game.Helper;
using Game.View;
using Gfx;
using Helpers;
using Module.Buy;
using Module.GameManager;
using Module.HollysWood;
using Module.Room.Manager;
using Module.Room.Player;
using Module.Shop;
using Room.proto;
using Protocol;

namespace Module.Room.View
{
	public class HornInputTextPanel : UIBaseHornInputTextPanel
	{
		protected override void OnInit()
		{
			m_txtHornInput.text = string.Empty;
		}

		public override bool OnOpen(object[] paramList)
		{
			// Every listener added here has a matching removal in OnClose, so repeated opens do
			// not stack duplicate handlers.
			mOwner.AddEventListener("RoomEvent_CloseHornInputTextPanel", CloseHornHandler);
			m_btnSendHorn.onClick.Add(SendHornText);
			m_txtHornInput.onFocusOut.Add(CheckInput);

			mOwner.AddEventListener("RoomEvent_HornTextError", HornTextErrorHandler);

			m_txtHornNum.text = AppCache.UserCache.HornNum.ToString ();
			return true;
		}

		protected override void OnClose()
		{
			m_txtHornInput.onFocusOut.Remove(CheckInput);
			m_txtHornInput.text = string.Empty;
			m_btnSendHorn.onClick.Remove(SendHornText);
			mOwner.RemoveEventListener("RoomEvent_CloseHornInputTextPanel", CloseHornHandler);
			mOwner.RemoveEventListener("RoomEvent_HornTextError", HornTextErrorHandler);
		}

		#region 判断输入合法性

		/// <summary>
		/// 判断输入合法性
		/// </summary>
		private void CheckInput()
		{
			string msg;

			// Trims outer whitespace and removes all line breaks; for example "  hi\r\nthere "
			// becomes "hithere".
			msg = m_txtHornInput.text.Trim().Replace("\n", string.Empty).Replace("\r", string.Empty);

			m_txtHornInput.text = msg;
		}

		/// <summary>
		/// 发送喇叭信息
		/// </summary>
		private void SendHornText()
		{
			// Cleans the text here too, so the sent content follows the same rules whether or not
			// focus-out has already run.
			CheckInput();

			if (Singleton<UserCache>.Inst.HornNum <= 0) 
			{
				//提示道具不足
				TipsHelper.ShowMsgBoxByTips(2075, new object[]{"喇叭"}, "提示", BuyHornHandler, MsgBox.Button.OkCancel);
				// No request is sent; only the Ok choice in BuyHornHandler continues, by opening
				// the item shop.
				return;
			}

			var content = m_txtHornInput.text;
			// Type 0 is the first request; IsEnterSendHorn sends type 1 after the player confirms.
			var roomType = 0;

			mOwner.DispatchEvent("RoomEvent_ReqSendHornText", content, roomType);
		}

		/// <summary>
		/// 购买喇叭
		/// </summary>
		/// <param name="button"></param>
		private void BuyHornHandler(MsgBox.Button button)
		{
			if (button == MsgBox.Button.Ok) 
			{
				MonSingleton<BuyModule>.Inst.ShowMallPanel (ShopTypes.SLT_Item);
				// Closing also clears the typed text and unregisters this panel's listeners.
				Close ();
			} 
		}
		/// <summary>
		/// 传音成功后关闭当前弹出框
		/// </summary>
		/// <param name="callbackVo"></param>
		private void CloseHornHandler(CallbackVo callbackVo)
		{
			TipsHelper.PopTips ("使用喇叭成功！");
			Close ();
		}

		/// <summary>
		/// 喇叭发送失败
		/// </summary>
		/// <param name="callbackVo"></param>
		private void HornTextErrorHandler(CallbackVo callbackVo)
		{
			int errCode;
			callbackVo.GetParams(out errCode);
			// Codes outside 1 to 6 show nothing.
			switch (errCode)
			{
			case 1:
				{
					TipsHelper.ShowMsgBoxByTips (2076);
				}
				break;
			case 2:
				{
					TipsHelper.ShowMsgBoxByTips (2078);
				}
				break;
			case 3:
				{
					TipsHelper.ShowMsgBoxByTips (2075);
				}
				break;
			case 4:
				{
					TipsHelper.ShowMsgBoxByTips (2080);
				}
				break;
			//传音二次确认
			case 5:
				{
					// The resend happens in IsEnterSendHorn, and only when Ok is chosen.
					TipsHelper.ShowMsgBoxByTips(2074, new object[0], "是否确认发送", new System.Action<Module.Common.View.MsgBox.Button>(IsEnterSendHorn), MsgBox.Button.OkCancel);
				}
				break;
			case 6:
				{
					TipsHelper.ShowMsgBoxByTips (2079);
				}
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// 二次确认发送传音
		/// </summary>
		/// <param name="button"></param>
		private void IsEnterSendHorn(Module.Common.View.MsgBox.Button button)
		{
			if (button == Module.Common.View.MsgBox.Button.Ok) 
			{
				// Sends whatever the field holds now, not a copy saved from the first request.
				var content = m_txtHornInput.text;
				var roomType = 1;
				mOwner.DispatchEvent("RoomEvent_ReqSendHornText", content, roomType);
			}
		}
		#endregion
	}
}
