/*
 * Shows the player's profile (name, avatar, rank with progress toward the next rank, VIP level,
 * signature, ID and last login location) and routes its buttons to other panels or to owner
 * events. OnOpen wires the click handlers and owner event listeners, then fills the view through
 * UpdatePanel. Later owner events re-run UpdatePanel, refresh the VIP text, apply a new signature
 * or close the panel. OnUpdate switches the m_cType controller by whether a phone is bound.
 */
using Core.Module;
using Core.Net;
using Data;
using Data.Csv;
using FairyGUI;
using Core;
using Core.Panel;
using DG.Tweening;
using Helpers;
using Module.VIP;
using Protocol.Attr;
using UIBase.RoleInfo;
using UIBase.Common;
using Data.Model.User;
using Data.Model.Vip;
using Managers;
using UnityEngine;

namespace Module.RoleInfo.View
{
	public class RoleInfoPanel : UIBaseRoleInfoPanel
	{
		/// <summary>
		/// Set from AppCache.UserCache in OnInit and read by ModifyPassword and OnUpdate, so OnInit
		/// has to run before either of them.
		/// </summary>
		private UserCache mCache;
		public RoleInfoPanel()
		{

		}
		protected override void OnInit()
		{
			mCache = AppCache.UserCache;
		}

		public override bool OnOpen(params object[] paramList)
		{
			m_btnBindPhone.onClick.Add(BindPhone);
			(m_frameInfo as UIBaseInfoFrame).m_btnClose.onClick.Add(ClosePanel);
			m_btnConfirm.onClick.Add(OnRealNameIdentity);
			m_btnPassWord.onClick.Add(SetSafePassword);
			m_btnHelp.onClick.Add(ShowRankLvHelp);
			mOwner.AddEventListener("RoleInfoEvent_ResSetSignText", ResSetSignTextMsg);
			// UpdatePanel reads the current rank's data without a null check, so rank data for
			// GameMgr.rank must exist when the panel opens.
			UpdatePanel();
			m_btnModifyNick.onClick.Add(ModifyNick);
			m_btnChangeAccount.onClick.Add(OnChangeAccount);

			mOwner.AddEventListener("VipNotify_UpdateVipInfo", UpdateVipInfoHandler);

			m_btnEditorSign.onClick.Add(EnterSignEditorPanel);

			mOwner.AddEventListener("RoleInfoEvent_UpdateRoleInfo", UpdatePanel);
			mOwner.AddEventListener("RoleInfoEvent_CloseRoleInfoPanel", CloseSelf);

			//头像选择图标
			m_btnSelectHead.onClick.Add(SelectHead);
			
			//修改密码
			m_btnModifyPassword.onClick.Add(ModifyPassword);
			
			m_cSubTab.onChanged.Add(OnChangeTab);
			
			return true;
		}


		private void UpdateVipInfoHandler(CallbackVo callbackVo)
		{
			m_txtVip.text = AppCache.VipCache.VipLevel.ToString();
		}

		private void CloseSelf(CallbackVo obj)
		{
			Close();
			// The sub-tab is reset after closing, so the next open starts on the first tab.
			m_cSubTab.selectedIndex = 0;
		}

		private void OnChangeTab(EventContext context)
		{ 
			// When the third tab is chosen and GameMgr.RealName is above zero, a tip is shown and
			// the selection is forced back to tab 0.
			if(m_cSubTab.selectedIndex == 2)
			{
				if(GameMgr.RealName > 0)
				{
					TipsHelper.PopTips("已实名认证，不需要再认证");
					m_cSubTab.selectedIndex = 0;
				}
			}
		}
		
		/// <summary>
		/// Stores the rank through UserModule.SetRank and the points on GameMgr, then redraws the
		/// progress the same way UpdatePanel does. For example, 300 points against a next-rank
		/// TotalNeed of 1200 gives a bar value of 25.
		/// </summary>
		private void GetRankHandler(S2C11205 msg, ResponseVo arg2)
		{
			if (msg == null)
				return;
			MonSingleton<UserModule>.Inst.SetRank(msg.Rank);
			GameMgr.rankPoint = msg.RankPoint;
			
			var _curData = DataMgr.Inst.GetRankData(GameMgr.rank);
			var _nextData =  DataMgr.Inst.GetRankData(GameMgr.rank + 1);
			//等级信息
			if (_nextData == null)
			{
				m_proExp.value = 100;
				m_txtProgress.text = _curData.need + "/" + _curData.need;
			}
			else
			{
				m_proExp.value = GameMgr.rankPoint * 100f / _nextData.TotalNeed;
				m_txtProgress.text = GameMgr.rankPoint + "/" + _nextData.TotalNeed;
			}
		}
		
		/// <summary>
		/// The null default lets this serve both as a direct call and as an owner event listener.
		/// </summary>
		private void UpdatePanel(CallbackVo callbackVo = null)
		{
			m_txtUserName.text = GameMgr.userName;
			m_imgHead.url = UserHelper.GetUserFaceIcon(GameMgr.curFace);

			var _curData = DataMgr.Inst.GetRankData(GameMgr.rank);
			var _nextData = DataMgr.Inst.GetRankData(GameMgr.rank + 1);
			//等级信息
			m_txtRank.text = _curData.name;
			
			m_imgRank.url = UserHelper.GetRankIcon(GameMgr.rank);

			//下一等级
			var _nextRankData = DataMgr.Inst.GetRankData(AppCache.UserCache.Self.Rank + 1);
			// With no data for the next rank, the bar is shown full and the text reads need/need
			// of the current rank.
			if (_nextData == null)
			{
				m_proExp.value = 100;
				m_txtProgress.text = _curData.need + "/" + _curData.need;
			}
			else
			{
				// The bar is a percentage, for example 450 points over a TotalNeed of 1500 gives
				// 30.
				m_proExp.value = GameMgr.rankPoint * 100f / _nextRankData.TotalNeed;
				m_txtProgress.text = GameMgr.rankPoint + "/" + _nextRankData.TotalNeed;
			}
			
			m_txtVip.text = AppCache.VipCache.VipLevel.ToString();
			m_txtSign.text = UserCache.Inst.SignCache;
			m_txtUserId.text = GameMgr.userID.ToString();
			m_txtLoginAddr.text = GameMgr.LastLoginLocation;
		}

		private void ModifyPassword(EventContext context)
		{
			// A password change needs a bound phone; otherwise a tip is shown and the bind-phone
			// panel opens instead.
			if (mCache.PhoneBinded)
			{
				PanelMgr.Inst.OpenPanel("ModifyPasswordPanel", null);
			}
			else
			{
				TipsHelper.PopTips("未设置密码，请先进行绑定");
				PanelMgr.Inst.OpenPanel("BindPhonePanel", null);
			}
		}

		private void OnChangeAccount(EventContext context)
		{
			var key = m_txtPhone.text;
			var pwd = m_txtPwd.text;
			// The checks run in order: empty phone, phone format through
			// PhoneHelper.CheckPhoneNum, empty password. The first failure shows a tip and stops.
			if (string.IsNullOrEmpty(key))
			{
				TipsHelper.PopTips("请输入手机号码");
				return;
			}
			if(PhoneHelper.CheckPhoneNum(key) == false)
			{
				TipsHelper.PopTips("手机号码格式不正确");
				return;
			}
			if(string.IsNullOrEmpty(pwd))
			{
				TipsHelper.PopTips("请输入密码");
				return;
			}
			// The phone and password are stored on GameMgr before the connection is closed and
			// AutoLogin is set, then the panel closes.
			GameMgr.SwitchAccount = key;
			GameMgr.SwitchPwd = pwd;
			TipsHelper.PopTips("切换帐号中...");
			NetMgr.Inst.Close();
			GlobalMono.GetInstance().AutoLogin = true;
			Close();
		}
		
		//实名认证
		private void OnRealNameIdentity(EventContext context)
		{
			string identity = null;
			string name = null;

			identity = m_txtIdentity.text;

			if (string.IsNullOrEmpty(identity))
			{
				TipsHelper.PopTips("请输入身份证号码");
				return;
			}

			// name is assigned inside the condition. The ID number is checked first, and both
			// values go out as one owner event, identity then name.
			if (string.IsNullOrEmpty(name = m_txtName.text))
			{
				TipsHelper.PopTips("请输入姓名");
				return;
			}

			mOwner.DispatchEvent("RoleInfoEvent_ProtoReqRealName", identity, name);
		}
		
		private void ModifyNick(EventContext context)
		{
			PanelMgr.Inst.OpenPanel("ModifiedNicknamePanel", null);
		}

		private void BindPhone(EventContext context)
		{
			MonSingleton<UserModule>.Inst.ShowBindPhonePanel();
		}

		private void SelectHead(EventContext context)
		{
			PanelMgr.Inst.OpenPanel("SelectHeadPanel", null);
		}

		private void EnterSignEditorPanel(EventContext context)
		{
			PanelMgr.Inst.OpenPanel("EditorSignPanel", null);
		}

		private void ShowRankLvHelp()
		{
			AudioMgr.GetInstance().PlaySound("button", false);
			mOwner.DispatchEvent("RoleInfoEvent_ShowRankLvPanel", null);
		}

		private void ClosePanel()
		{
			Close();
		}

		private void SetSafePassword()
		{
			AudioMgr.GetInstance().PlaySound("button", false);
			MonSingleton<UserModule>.Inst.ShowPwSettingPanel();
		}

		private void ResSetSignTextMsg(CallbackVo callbackVo)
		{
			string text = null;
			// Reads one string parameter and writes it to both the label and UserCache.SignCache,
			// so a later UpdatePanel shows the same signature.
			callbackVo.GetParams(out text);
			m_txtSign.text = text;
			Singleton<UserCache>.Inst.SignCache = (text);
			TipsHelper.PopTips("更新签名成功！");
		}

		protected override void OnClose()
		{
			m_btnModifyNick.onClick.Remove(ModifyNick);
			m_btnHelp.onClick.Remove(ShowRankLvHelp);
			m_btnPassWord.onClick.Remove(SetSafePassword);

			// Returns to the VIP panel only when the VIP module exists and VIP is open.
			if (MonSingleton<VIPModule>.IsExist(false, true) && Singleton<VipCache>.Inst.IsVipOpen)
			{
				MonSingleton<VIPModule>.Inst.BackVipPanel(true);
			}
			(m_frameInfo as UIBaseInfoFrame).m_btnClose.onClick.Remove(Close);
			m_btnSelectHead.onClick.Remove(SelectHead);

			mOwner.RemoveEventListener("RoleInfoEvent_CloseRoleInfoPanel", CloseSelf);

			m_btnConfirm.onClick.Remove(OnRealNameIdentity);
			m_btnModifyPassword.onClick.Remove(ModifyPassword);
			m_btnBindPhone.onClick.Remove(BindPhone);
			m_btnChangeAccount.onClick.Remove(OnChangeAccount);
			
			mOwner.RemoveEventListener("RoleInfoEvent_UpdateRoleInfo", UpdatePanel);
		}

		protected override void OnUpdate()
		{
			// Controller page 0 is used when a phone is bound and page 1 otherwise, checked on
			// every update.
			if (mCache.PhoneBinded)
			{
				m_cType.selectedIndex = 0;
			}
			else
			{
				m_cType.selectedIndex = 1;
			}
		}

	}
}
