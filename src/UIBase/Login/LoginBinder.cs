/*
 * Maps the Login package's components to the classes below and gives each class typed handles on
 * its children. BindAll registers each URL with the UI object factory, so it must run before any
 * CreateInstance here. After that, UIPackage.CreateObject returns the registered class, and the
 * library calls its ConstructFromXML. That method runs the base construction and then caches
 * children, controllers and transitions by index. Panels contain components of the other classes
 * here, so their casts hold only because BindAll registers all of them together.
 */
using System.Runtime.CompilerServices;
using FairyGUI;

namespace UIBase.Login
{
	public class LoginBinder
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LoginBinder() { }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void BindAll()
		{
			// Each string must equal the URL constant of the class it maps to. A mismatch makes
			// CreateInstance and parent panels build the library's default type, and their casts
			// then fail.
			UIObjectFactory.SetPackageItemExtension("ui://k1v7axzgcsur2z", typeof(UIBaseBtnPlay3));
			UIObjectFactory.SetPackageItemExtension("ui://k1v7axzgcul22", typeof(UIBaseLoginPanel));
			UIObjectFactory.SetPackageItemExtension("ui://k1v7axzgk41d3", typeof(UIBaseLandingactivitiePanel));
			UIObjectFactory.SetPackageItemExtension("ui://k1v7axzgk41df", typeof(UIBaseReward01));
			UIObjectFactory.SetPackageItemExtension("ui://k1v7axzgk41dg", typeof(UIBaseRewardTab1));
			UIObjectFactory.SetPackageItemExtension("ui://k1v7axzgk41dl", typeof(UIBaseBtndenglujiangli));
			UIObjectFactory.SetPackageItemExtension("ui://k1v7axzgk41dn", typeof(UIBaseBtnxinshoulibao));
			UIObjectFactory.SetPackageItemExtension("ui://k1v7axzgk41do", typeof(UIBaseRewardTab2));
			UIObjectFactory.SetPackageItemExtension("ui://k1v7axzgk41du", typeof(UIBaseReward02));
			UIObjectFactory.SetPackageItemExtension("ui://k1v7axzgn62s21", typeof(UIBaseZhaohuimimaPanel));
			UIObjectFactory.SetPackageItemExtension("ui://k1v7axzgn62s2d", typeof(UIBaseZhanghaodengluPanel));
			UIObjectFactory.SetPackageItemExtension("ui://k1v7axzgn62s2k", typeof(UIBaseYonghuxieyiPanel));
			UIObjectFactory.SetPackageItemExtension("ui://k1v7axzgqhf712", typeof(UIBaseBtnPlay));
			UIObjectFactory.SetPackageItemExtension("ui://k1v7axzgqzwb2t", typeof(UIBaseBtnPlay2));
			UIObjectFactory.SetPackageItemExtension("ui://k1v7axzgvr332l", typeof(UIBaseScrollText));
		}
	}
	public class UIBaseBtnPlay : GButton
	{
		/// <summary>
		/// Same string as the one registered in BindAll, so changing either one means changing
		/// both.
		/// </summary>
		public const string URL = "ui://k1v7axzgqhf712";
		public GGraph m_eff;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UIBaseBtnPlay() { }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static UIBaseBtnPlay CreateInstance()
		{
			// The cast depends on BindAll having run. Without it, the object created is not this
			// class.
			return (UIBaseBtnPlay)UIPackage.CreateObject("Login", "BtnPlay");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// Children exist only after the base call, so this lookup must follow it. If the child
			// at index 3 is not a graph, the cast throws.
			m_eff = (GGraph)GetChildAt(3);
		}
	}
	public class UIBaseBtnPlay2 : GButton
	{
		public const string URL = "ui://k1v7axzgqzwb2t";
		public GGraph m_eff;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UIBaseBtnPlay2() { }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static UIBaseBtnPlay2 CreateInstance()
		{
			return (UIBaseBtnPlay2)UIPackage.CreateObject("Login", "BtnPlay2");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// The effect sits at index 2 here but at 3 in the other two play buttons, so the
			// bindings are not interchangeable.
			m_eff = (GGraph)GetChildAt(2);
		}
	}
	public class UIBaseBtnPlay3 : GButton
	{
		public const string URL = "ui://k1v7axzgcsur2z";
		public GGraph m_eff;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UIBaseBtnPlay3() { }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static UIBaseBtnPlay3 CreateInstance()
		{
			return (UIBaseBtnPlay3)UIPackage.CreateObject("Login", "BtnPlay3");
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			m_eff = (GGraph)GetChildAt(3);
		}
	}
	public class UIBaseBtndenglujiangli : GButton
	{
		public const string URL = "ui://k1v7axzgk41dl";
		public Controller m_ctrlRedDot;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UIBaseBtndenglujiangli() { }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static UIBaseBtndenglujiangli CreateInstance()
		{
			return (UIBaseBtndenglujiangli)UIPackage.CreateObject("Login", "Btndenglujiangli");
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// Controllers are counted separately from children, so index 1 is this component's
			// second controller, not a child.
			m_ctrlRedDot = GetControllerAt(1);
		}
	}
	public class UIBaseBtnxinshoulibao : GButton
	{
		public const string URL = "ui://k1v7axzgk41dn";
		public Controller m_ctrlRedDot;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UIBaseBtnxinshoulibao() { }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static UIBaseBtnxinshoulibao CreateInstance()
		{
			return (UIBaseBtnxinshoulibao)UIPackage.CreateObject("Login", "Btnxinshoulibao");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			m_ctrlRedDot = GetControllerAt(1);
		}
	}
	public class UIBaseLandingactivitiePanel : Core.Panel.BasePanel
	{
		public const string URL = "ui://k1v7axzgk41d3";
		public Controller m_Ctab;
		public GComponent m_BannerCommon;
		public UIBaseRewardTab2 m_LevelReward;
		public UIBaseRewardTab1 m_LogReward;
		public UIBaseBtndenglujiangli m_btnLogReward;
		public UIBaseBtnxinshoulibao m_btnGift;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UIBaseLandingactivitiePanel() { }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static UIBaseLandingactivitiePanel CreateInstance()
		{
			return (UIBaseLandingactivitiePanel)UIPackage.CreateObject("Login", "LandingactivitiePanel");
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// Controller index 0 and child index 1 come from separate lists and do not collide.
			m_Ctab = GetControllerAt(0);
			m_BannerCommon = (GComponent)GetChildAt(1);
			// These typed casts work only if the nested items' URLs were registered before this
			// panel was created, because the base construction instantiates the children. Index 3
			// is skipped.
			m_LevelReward = (UIBaseRewardTab2)GetChildAt(2);
			m_LogReward = (UIBaseRewardTab1)GetChildAt(4);
			m_btnLogReward = (UIBaseBtndenglujiangli)GetChildAt(5);
			// The two buttons use their own classes so that each exposes its m_ctrlRedDot
			// controller to the panel's code.
			m_btnGift = (UIBaseBtnxinshoulibao)GetChildAt(6);
		}
	}
	public class UIBaseLoginPanel : Core.Panel.BasePanel
	{
		public const string URL = "ui://k1v7axzgcul22";
		public Controller m_c1;
		public GGraph m_eff_yun;
		public GComponent m_btnWechat;
		public GComponent m_btnQq;
		public GTextField m_txtVersion;
		public GGraph m_eff_shui;
		public UIBaseBtnPlay m_btnAccountLogin;
		public UIBaseBtnPlay2 m_btnStartPlay;
		public GButton m_btnNotice;
		public GButton m_btnKefu;
		public GButton m_btnQuit;
		public UIBaseBtnPlay3 m_btnCelerityPlay;
		public Transition m_t0;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UIBaseLoginPanel() { }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static UIBaseLoginPanel CreateInstance()
		{
			return (UIBaseLoginPanel)UIPackage.CreateObject("Login", "LoginPanel");
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// Only the first controller and first transition are bound. Children 0, 2 to 8, 13, 16
			// and 20 stay unbound, and any child inserted in the editor before index 21 shifts
			// every later lookup.
			m_c1 = GetControllerAt(0);
			m_eff_yun = (GGraph)GetChildAt(1);
			m_btnWechat = (GComponent)GetChildAt(9);
			m_btnQq = (GComponent)GetChildAt(10);
			m_txtVersion = (GTextField)GetChildAt(11);
			m_eff_shui = (GGraph)GetChildAt(12);
			// These three use the play button classes, so their m_eff graphs are reachable from
			// the panel.
			m_btnAccountLogin = (UIBaseBtnPlay)GetChildAt(14);
			m_btnStartPlay = (UIBaseBtnPlay2)GetChildAt(15);
			m_btnNotice = (GButton)GetChildAt(17);
			m_btnKefu = (GButton)GetChildAt(18);
			m_btnQuit = (GButton)GetChildAt(19);
			m_btnCelerityPlay = (UIBaseBtnPlay3)GetChildAt(21);
			// Transitions have their own index list, separate from children and controllers.
			m_t0 = GetTransitionAt(0);
		}
	}
	public class UIBaseReward01 : GComponent
	{
		public const string URL = "ui://k1v7axzgk41df";
		public Controller m_ctrlGet;
		public GTextField m_RewardGoldNum1;
		public GTextField m_DayNum;
		public GGraph m_Particle;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UIBaseReward01() { }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static UIBaseReward01 CreateInstance()
		{
			return (UIBaseReward01)UIPackage.CreateObject("Login", "Reward01");
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// The m_ctrlGet controller is the first controller, while the children bound below
			// start at index 3. Indices 0 to 2, 4 and 6 are left unbound.
			m_ctrlGet = GetControllerAt(0);
			m_RewardGoldNum1 = (GTextField)GetChildAt(3);
			m_DayNum = (GTextField)GetChildAt(5);
			m_Particle = (GGraph)GetChildAt(7);
		}
	}
	public class UIBaseReward02 : GComponent
	{
		public const string URL = "ui://k1v7axzgk41du";
		public Controller m_ctrlGetGift;
		public GTextField m_lblBagName;
		public GTextField m_lblRewardGoldNum2;
		public GComponent m_btnReward2;
		public GLoader m_iconGift;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UIBaseReward02() { }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static UIBaseReward02 CreateInstance()
		{
			return (UIBaseReward02)UIPackage.CreateObject("Login", "Reward02");
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// Children 0 to 2 are left unbound, and the five bound ones follow each other from
			// index 3.
			m_ctrlGetGift = GetControllerAt(0);
			m_lblBagName = (GTextField)GetChildAt(3);
			m_lblRewardGoldNum2 = (GTextField)GetChildAt(4);
			m_btnReward2 = (GComponent)GetChildAt(5);
			m_iconGift = (GLoader)GetChildAt(6);
		}
	}
	public class UIBaseRewardTab1 : GComponent
	{
		public const string URL = "ui://k1v7axzgk41dg";
		public GTextField m_Day;
		public GList m_LogRewardList;
		public GComponent m_btnReward1;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UIBaseRewardTab1() { }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static UIBaseRewardTab1 CreateInstance()
		{
			return (UIBaseRewardTab1)UIPackage.CreateObject("Login", "RewardTab1");
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// The list at index 4 is the container whose items code elsewhere fills. This class
			// binds no controller.
			m_Day = (GTextField)GetChildAt(3);
			m_LogRewardList = (GList)GetChildAt(4);
			m_btnReward1 = (GComponent)GetChildAt(5);
		}
	}
	public class UIBaseRewardTab2 : GComponent
	{
		public const string URL = "ui://k1v7axzgk41do";
		public GList m_LevelRewardList;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UIBaseRewardTab2() { }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static UIBaseRewardTab2 CreateInstance()
		{
			return (UIBaseRewardTab2)UIPackage.CreateObject("Login", "RewardTab2");
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// The only bound child. Indices 0 to 2 are left unbound, so the list must stay fourth
			// in child order.
			m_LevelRewardList = (GList)GetChildAt(3);
		}
	}
	public class UIBaseScrollText : GComponent
	{
		public const string URL = "ui://k1v7axzgvr332l";
		public GRichTextField m_texAgreement;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UIBaseScrollText() { }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static UIBaseScrollText CreateInstance()
		{
			return (UIBaseScrollText)UIPackage.CreateObject("Login", "ScrollText");
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// The rich text is the first child, at index 0, unlike the other classes here, whose
			// first bound child comes later.
			m_texAgreement = (GRichTextField)GetChildAt(0);
		}
	}
}
