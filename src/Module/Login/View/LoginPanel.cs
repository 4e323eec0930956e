/*
 * Drives the login screen: it builds its particle effects, waits for a "can login" notification,
 * then shows either the account-login buttons or a one-tap play mode, and starts the login. Button
 * clicks and events only arm float timers, and OnUpdate counts those timers down each frame. When
 * the go-to-game timer expires it starts a login through the SDK module or the menu. A second
 * timer then clears the mStartLogin flag, so repeated presses are ignored until both delays have
 * passed. Click handlers are attached in OnOpen and detached in OnClose.
 */
using System;
using System.Collections.Generic;
using Core.Module;
using FairyGUI;
using Module.Notice;
using Module.Statistics;
using UIBase.Login;
using UnityEngine;

namespace Module.Login.View
{
	public class LoginPanel : UIBaseLoginPanel
	{
		public UIBaseBtnPlay2 goroomlist_btn;

		
		private GButton mWechatBtn;

		private GButton mQQBtn;
		
		public GameObject seting_btn;

		public GameObject help_btn;

		private GameObject mUIkaishi;

		/// <summary>
		/// Set while a login is in flight; Login returns early while it is true, and only
		/// UnlockLogin clears it.
		/// </summary>
		private bool mStartLogin;
		
		/// <summary>
		/// Countdown in seconds before GoToGame runs; -1 means idle, and a value in (-1, 0] means
		/// fire on this frame.
		/// </summary>
		private float mDelayGotoGame = -1f;
		
		/// <summary>
		/// Countdown before UnlockLogin runs, with the same -1 idle convention. It starts at 0, so
		/// the first OnUpdate calls UnlockLogin once and then parks it at -1.
		/// </summary>
		private float mDelayUnlockLogin;


		/// <summary>
		/// Registers for the can-login notification before any buttons are enabled, because the
		/// play and account buttons stay hidden and disabled until CanLoginHandelr runs.
		/// </summary>
		protected override void OnInit()
		{
			mOwner.AddEventListener("LoginNotify_CanLogin", new Action<CallbackVo>(CanLoginHandelr));
			GameObject gameObject = UnityEngine.Object.Instantiate(ResMgr.GetInstance().Load("Prefabs/Particle/mainUI_guangshui", false)) as GameObject;
			gameObject.transform.localScale = new Vector3(350f, 350f, 1f);
			m_eff_shui.SetNativeObject(new GoWrapper(gameObject));
			GameObject gameObject2 = UnityEngine.Object.Instantiate(ResMgr.GetInstance().Load("Prefabs/Particle/mainUI_yunfeiji", false)) as GameObject;
			m_eff_yun.SetNativeObject(new GoWrapper(gameObject2));
			goroomlist_btn = m_btnStartPlay;
			this.mUIkaishi = (UnityEngine.Object.Instantiate(ResMgr.GetInstance().Load("Prefabs/Particle/UIkaishi", false)) as GameObject);
			// Each child particle system's start size is tripled so the effect reads at UI scale;
			// the object stays inactive until the first Login.
			ParticleSystem[] componentsInChildren = mUIkaishi.GetComponentsInChildren<ParticleSystem>();
			ParticleSystem[] array = componentsInChildren;
			for (int j = 0; j < array.Length; j++)
			{
				ParticleSystem particleSystem = array[j];
				particleSystem.startSize *= 3f;
			}
			this.mUIkaishi.SetActive(false);
			goroomlist_btn.m_eff.SetNativeObject(new GoWrapper(mUIkaishi));
			goroomlist_btn.enabled = false;
			goroomlist_btn.visible = false;
			m_btnAccountLogin.enabled = false;
			m_btnAccountLogin.visible = false;
			m_btnCelerityPlay.enabled = false;
			mWechatBtn = m_btnWechat.asButton;
			mQQBtn = m_btnQq.asButton;
			m_txtVersion.text = "版本：2.0.5976";
			// With the Tencent SDK, the controller shows the SDK layout, and an SDK login starts
			// automatically unless the user logged out manually.
			if (TencentSDK.Inst.UseSDK)
			{
				m_c1.selectedIndex = 1;
				if (!TencentSDK.Inst.ManualLogout)
				{
					TencentSDK.Inst.AutoTencentLogin();
				}
			}
			else
			{
				m_c1.selectedIndex = 0;
			}
		}


		public override bool CanBack
		{
			get
			{
				return false;
			}
		}
		
		private void CanLoginHandelr(CallbackVo callbackVo)
		{
			CloseLoading(null);
			// The account and play buttons are shown when no SDK is used or the SDK asks for
			// account/password login; otherwise the one-tap page is shown and Login starts at
			// once.
			bool flag = !Core.MonSingleton<TypeSDKModule>.Inst.UseSDK || Core.MonSingleton<TypeSDKModule>.Inst.IsShowLoginByAccountAndPwd;
			if (flag)
			{
				m_c1.selectedPage = "normal";
				m_btnAccountLogin.visible = true;
				m_btnAccountLogin.enabled = true;
				goroomlist_btn.visible = true;
				goroomlist_btn.enabled = true;
			}
			else
			{
				m_c1.selectedPage = "celerity";
				m_btnCelerityPlay.enabled = true;
				this.Login();
			}
			bool flag2 = GameMgr.GetAccountLogined() == 1;
			if (flag2)
			{
				this.ShowAccountLoginPanel();
			}
			// Auto-login overrides any delay Login set, so GoToGame fires after 0.3 s instead of 1
			// s.
			bool flag3 = GlobalMono.GetInstance().AutoLogin;
			if (flag3)
			{
				AudioMgr.GetInstance().PlaySound("start", false, true, 1f, false);
				mDelayGotoGame = 0.3f;
				Core.Singleton<GlobalClient>.Inst.showLoading = true;
			}
		}

		public override bool OnOpen(object[] paramList)
		{
			goroomlist_btn.onClick.Add(Login);
			mWechatBtn.onClick.Add(WechatLogin);
			mQQBtn.onClick.Add(QQLogin);
			m_btnAccountLogin.onClick.Add(ShowAccountLoginPanel);
			m_btnCelerityPlay.onClick.Add(Login);
			m_btnNotice.onClick.Add(OnOpenNotice);
			m_btnKefu.onClick.Add(OnOpenKefu);
			m_btnQuit.onClick.Add(OnQuit);
			mOwner.AddEventListener("LoginEvent_UseAccountLogin", new Action<CallbackVo>(UseAccountLoginHandler));
			mOwner.AddEventListener("LoginEvent_FindPwdAutoLogin", new Action<CallbackVo>(UseAccountLoginHandler));
			mOwner.AddEventListener("LoginEvent_CloseLoginPanels", new Action<CallbackVo>(CloseHandler));
			return true;
		}

		private void CloseHandler(CallbackVo callbackVo)
		{
			Close();
		}
		
		protected override void OnClose()
		{
			goroomlist_btn.onClick.Remove(Login);
			mWechatBtn.onClick.Remove(WechatLogin);
			mQQBtn.onClick.Remove(QQLogin);
			m_btnAccountLogin.onClick.Remove(ShowAccountLoginPanel);
			m_btnCelerityPlay.onClick.Remove(Login);
			m_btnNotice.onClick.Remove(OnOpenNotice);
			m_btnKefu.onClick.Remove(OnOpenKefu);
			m_btnQuit.onClick.Remove(OnQuit);
		}
		
		
		/// <summary>
		/// The clamp to 0 keeps a large frame time from skipping a timer. For example, 0.3 minus a
		/// 1.5 s frame gives -1.2, which fails the "&gt; -1" test and would never fire; clamped to
		/// 0, it fires this frame and resets to -1.
		/// </summary>
		protected override void OnUpdate()
		{
			if (mDelayGotoGame > 0f)
			{
				mDelayGotoGame -= Time.deltaTime;
				if (mDelayGotoGame < 0f)
				{
					mDelayGotoGame = 0f;
				}
			}
			if (mDelayGotoGame <= 0f && mDelayGotoGame > -1f)
			{
				GoToGame();
				mDelayGotoGame = -1f;
			}
			if (mDelayUnlockLogin > 0f)
			{
				mDelayUnlockLogin -= Time.deltaTime;
				if (mDelayUnlockLogin < 0f)
				{
					mDelayUnlockLogin = 0f;
				}
			}
			if (mDelayUnlockLogin <= 0f && mDelayUnlockLogin > -1f)
			{
				UnlockLogin();
				mDelayUnlockLogin = -1f;
			}
		}

		private void UseAccountLoginHandler(CallbackVo callbackVo)
		{
			if (GlobalMono.GetInstance().AutoLogin)
			{
				mDelayGotoGame = 0.3f;
				Core.Singleton<GlobalClient>.Inst.showLoading = true;
			}
		}
		
		/// <summary>
		/// Presses are dropped while a login is pending or the network is connecting. Otherwise the
		/// press arms a 1 s delay to GoToGame, and GoToGame arms 2 s more before unlocking, so a
		/// new press is accepted about 3 s after the last accepted one.
		/// </summary>
		private void Login()
		{
			if (mStartLogin)
			{
				return;
			}
			if (Managers.NetMgr.Inst.State == Core.Net.NetworkCore.NetworkState.Connecting)
			{
				return;
			}
			mStartLogin = true;
			AudioMgr.GetInstance().PlaySound("start", false, true, 1f, false);
			// An effect that is already active is restarted rather than re-enabled, because
			// SetActive(true) on an active object would not replay it.
			bool flag = this.mUIkaishi.activeSelf;
			if (flag)
			{
				ReplayParticle(mUIkaishi);
			}
			else
			{
				mUIkaishi.SetActive(true);
			}
			mDelayGotoGame = 1f;
		}

		/// <summary>
		/// Only direct children of the object are searched, and each one's hierarchy is stopped and
		/// restarted with the true flags.
		/// </summary>
		private void ReplayParticle(GameObject o)
		{
			foreach (Transform transform in o.transform)
			{
				ParticleSystem component = transform.GetComponent<ParticleSystem>();
				if (component != null)
				{
					component.Stop(true);
					component.Play(true);
				}
			}
		}

		private void GoToGame()
		{
			// The SDK module's own login takes over when present; without it, the menu login
			// switches account under auto-login and is a normal login otherwise.
			bool flag = Core.MonSingleton<TypeSDKModule>.Inst != null && Core.MonSingleton<TypeSDKModule>.Inst.UseSDK;
			if (flag)
			{
				Core.MonSingleton<TypeSDKModule>.Inst.Login();
			}
			else
			{
				bool autoLogin = GlobalMono.GetInstance().AutoLogin;
				if (autoLogin)
				{
					Menu.GetInstance().Login(0, string.Empty, string.Empty, string.Empty, Menu.LoginType.LoginType_SwitchAccount);
				}
				else
				{
					Menu.GetInstance().Login(0, string.Empty, string.Empty, string.Empty, Menu.LoginType.LoginType_Normal);
				}
			}
			// Keeps mStartLogin set for 2 s after the request, so the login can proceed before
			// another press is accepted.
			mDelayUnlockLogin = 2f;
		}

		/// <summary>
		/// Same fallback as the non-SDK branch of GoToGame, but it does not touch mStartLogin or
		/// the timers, so it is not debounced.
		/// </summary>
		private void QQLogin()
		{
			bool useSDK = TencentSDK.Inst.UseSDK;
			if (useSDK)
			{
				TencentSDK.Inst.TencentLogin(1);
			}
			else
			{
				bool autoLogin = GlobalMono.GetInstance().AutoLogin;
				if (autoLogin)
				{
					Menu.GetInstance().Login(0, string.Empty, string.Empty, string.Empty, Menu.LoginType.LoginType_SwitchAccount);
				}
				else
				{
					Menu.GetInstance().Login(0, string.Empty, string.Empty, string.Empty, Menu.LoginType.LoginType_Normal);
				}
			}
		}
		
		private void WechatLogin()
		{
			bool useSDK = TencentSDK.Inst.UseSDK;
			if (useSDK)
			{
				TencentSDK.Inst.TencentLogin(2);
			}
			else
			{
				bool autoLogin = GlobalMono.GetInstance().AutoLogin;
				if (autoLogin)
				{
					Menu.GetInstance().Login(0, string.Empty, string.Empty, string.Empty, Menu.LoginType.LoginType_SwitchAccount);
				}
				else
				{
					Menu.GetInstance().Login(0, string.Empty, string.Empty, string.Empty, Menu.LoginType.LoginType_Normal);
				}
			}
		}
		
		private void UnlockLogin()
		{
			mStartLogin = false;
		}

		private void OnLoginResult(string result)
		{
			GlobalFunctions.Log(result);
		}
		
		public void LoginFromSdk(string uid)
		{
			Menu.GetInstance().Login(0, string.Empty, string.Empty, string.Empty, Menu.LoginType.LoginType_Normal);
		}


		public void CloseLoading(string str)
		{
			Core.Singleton<GlobalClient>.Inst.showLoading = false;
		}

		private void ShowAccountLoginPanel()
		{
			AudioMgr.GetInstance().PlaySound("button", false, true, 1f, false);
			Core.MonSingleton<LoginModule>.Inst.ShowAccountLoginPanel();
		}

		private void OnOpenNotice()
		{
			AudioMgr.GetInstance().PlaySound("button", false, true, 1f, false);
			Core.MonSingleton<NoticeModule>.Inst.OpenNoticeWnd();
		}

		private void OnOpenKefu()
		{
			AudioMgr.GetInstance().PlaySound("button", false, true, 1f, false);
			Core.MonSingleton<Module.Common.CommonModule>.Inst.OpenKefuWnd();
		}

		private void OnQuit()
		{
			AudioMgr.GetInstance().PlaySound("cancel", false, true, 1f, false);
			// Statistics are told about the exit before the application quits.
			Core.MonSingleton<StatisticsModule>.Inst.ExitGame();
			Application.Quit();
		}
	}
}
