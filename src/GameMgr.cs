/*
 * Keeps the client's session state in static fields, such as account, currency, current hero,
 * guide progress and attention markers, and stores part of it in Unity PlayerPrefs.
 * UpdatePlayerPrefs runs per login: for a user id different from the stored one it wipes
 * PlayerPrefs but keeps the remembered phone and password, and for the same user it reloads guide
 * flags and the viewed-hero string. ParseHasViewOwnHero turns that string into hasViewOwnHero,
 * HasViewOwnHero appends to it and saves it again, and UpdateNewOwnHero compares it with ownHero
 * to fill newOwnHero and attention point 9. Hero ids pack a type and a level as type*100+lv.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Core;
using ICSharpCode.SharpZipLib.Zip;
using ResCheck;
using Managers;
using Core.EventSystem;
using Core.Notify;
using Core.Panel;
using Core.Sound;
using Core.Fx;

public class GameMgr
{
	private static GameMgr instance;

	[Obsolete("请使用AppCache.UserCache.Self.Name")]
	public static string userName {
		get{ return Data.AppCache.UserCache.Self.Name; }
	}
	[Obsolete("请使用AppCache.UserCache.Self.Rank")]
	public static int rank {
		get{ return Data.AppCache.UserCache.Self.Rank;}
	}

	[Obsolete("请使用AppCache.VipCache.VipLevel")]
	public static int vipLvl {
		get {return Data.AppCache.VipCache.VipLevel; }
	}

	[Obsolete("请使用AppCache.UserCache.Self.Face")]
	public static int curFace{
		get{ return Data.AppCache.UserCache.Self.Face;}
	}

	public static int AutoEnterZoneId = -1;

	public string clientAccount;
	public string clientCheck;
	public static bool clientLogin = false;
	public static int accountID = 0;
	public static string deviceID = string.Empty;
	public static int userID = 0;	

	public static string insID;
	public static int level = 1;
	public static int rankPoint = 0;
	public static int gold = 0;
	public static int gem = 0;
	public static int diamond = 0;
	public static int payCount = 0;
	public static int curRoom = 1;
	public static int combo = 0;
	public static int curHero = 0;
	public static int lastCurHero = 0;
	public static int lastGoldRank = 0;
	public static int lastPointRank = 0;
	/// <summary>
	/// Hero ids the player owns; UpdateNewOwnHero checks each one against hasViewOwnHero.
	/// </summary>
	public static List<int> ownHero = new List<int>();
	public static List<int> hasViewOwnHero = new List<int>();
	public static List<int> newOwnHero = new List<int>();
	/// <summary>
	/// Serialized viewed-hero list with each id followed by ';', for example "3;7;".
	/// </summary>
	public static string saveHasViewOwnHero;
	public static int curMode = 0;
	public static bool offlineMode = false;
	public static bool stopGame = false;
	public static bool directMonster = false;

	public static int curIns = 1;

	public static bool doTask = false;
	public static bool canAttack = true;
	public static int monthCardDay = 0;

	public static int hasGetMonthCardGold = 0;
	public static int allGetGold = 0;
	public static int allCostGold = 0;

	public static float onlineAwardTime = 0f;
	public static float noShootTime = 0f;


	//0:位置不变
	//1:多礼箱
	//2:多礼包
	//3:幸运转盘
	//4:购买钻石
	//5:多宝箱
	//6:购买活动
	//7:限时礼包
	//8:新人礼包
	//9:武将列表
	//10:VIP礼包
	public static bool[] attentionPoint = new bool[11];
	public static bool showNewPayAwardIn;

	/// <summary>
	/// Target scene recorded by LoadScene before it switches to the Load scene.
	/// </summary>
	public static string loadSceneName;
	public static bool hasPreLoad = false;
	public static int hasSyncRes = 0;

	public static int guideChangeHero = 0;
	public static int guideChangeName = 0;
	public static int guideNewPayAward = 0;
	public static int guideShowDeputyWp = 0;

	public static int changeName = 0;
	public static bool releaseVersion = true;
	public static bool sensitiveCheck = false;
	public static int changeNameCount = 0;
	public static bool GetGem = false;
	public static bool FguiEnable = true;
	public static int RealName = 0;
	public static string LastLoginLocation = string.Empty;//记录上一次登录地点
	public static string CurLoginLocation = string.Empty;//记录当前登录地点
	public static string SwitchAccount = string.Empty;//存储切换账号
	public static string SwitchPwd = string.Empty;//存储切换密码
	public static bool NguiKillFgui = false;//闪退fgui补丁
	public static int IappPayStatus = 0;//请求支付状态 0.未请求 1.正在请求 2请求成功（支付完成）

	/// <summary>
	/// Creates the object on first call; only clientAccount and clientCheck belong to the instance,
	/// all other state is static.
	/// </summary>
	public static GameMgr GetInstance() {
		if( instance == null ) {
			instance = new GameMgr();
		}
		return instance;
	}

	/// <summary>
	/// Lower two decimal digits of curHero; curHero 305 gives level 5.
	/// </summary>
	public static int CurHeroLv{
		get{ return curHero%100;}
	}

	/// <summary>
	/// Integer division drops the level part; 305 gives type 3.
	/// </summary>
	public static int CurHeroType{
		get{ return curHero/100;}
	}

	/// <summary>
	/// Inverse of CurHeroType and CurHeroLv: type 3, lv 5 gives 305; a level of 100 or more would
	/// carry into the type.
	/// </summary>
	public static int GetHeroIdByParam(int type, int lv){
		return type*100 + lv; 
	}

	public static void LoadScene( string sceneName ) {

		loadSceneName = sceneName;
		Managers.NetMgr.Inst.Pause = true;

		UnityEngine.Application.LoadLevel( "Load" );

		// Returning to Menu while disconnected closes every panel and resets the cached app data
		// of the previous session.
		if( sceneName == "Menu" && NetMgr.Inst.Connected == false ) {
			PanelMgr.Inst.CloseAll( 0 );
			Data.AppCache.Reset();
		}
	}

	private static readonly string PhoneRemember = "PhoneRemember";
	private static readonly string PwdRemember = "PwdRemember";

	//更新登陆记录
	public static void UpdatePlayerPrefs() {

		// With no valid user id nothing is read or written.
		if( userID <= 0 ) {
			return;
		}

		// Yields 0 when no user was stored yet, so a first login also takes the reset branch.
		int user = PlayerPrefs.GetInt( "userID", 0 );

		if( userID != user ) {		

			// Phone and password are read before DeleteAll erases them and are written back by
			// RememberPhonePwd.
			string phone = GetPhone();
			string pwd = GetPwd();

			UnityEngine.PlayerPrefs.DeleteAll();
			GlobalFunctions.Log( "Delete PlayerPrefs!" );

			UnityEngine.PlayerPrefs.SetInt( "userID", userID );
			Core.MonSingleton<QWHTrackingMgr>.Inst.HTrackingInit(GameMgr.userID.ToString(), true);

			// In this branch the guide fields and saveHasViewOwnHero are not reloaded and keep
			// their current in-memory values.
			UnityEngine.PlayerPrefs.SetInt( "firstPlay", 0 );
			UnityEngine.PlayerPrefs.SetInt( "enterRoom", 0 );
			RememberPhonePwd(phone, pwd);
			UnityEngine.PlayerPrefs.Save();
			return;
		}

		// Same user as the stored one: restores guide progress and the raw viewed-hero string,
		// which ParseHasViewOwnHero converts into the list.
		guideChangeHero = PlayerPrefs.GetInt( "guideChangeHero", 0 );
		guideChangeName = PlayerPrefs.GetInt( "guideChangeName", 0 );
		guideNewPayAward = PlayerPrefs.GetInt( "guideNewPayAward", 0 );
		guideShowDeputyWp = PlayerPrefs.GetInt( "guideShowDeputyWp", 0 );
		saveHasViewOwnHero = PlayerPrefs.GetString( "saveHasViewOwnHero", string.Empty );

		Core.MonSingleton<QWHTrackingMgr>.Inst.HTrackingInit(GameMgr.userID.ToString(), false);
	}

	/// <summary>
	/// Sets the flag only in memory; unlike the Finish methods nothing is written to PlayerPrefs.
	/// </summary>
	public static void StartGuideChangeHero() {

		guideChangeHero = 1;
	}

	public static void FinishGuideChangeHero() {

		guideChangeHero = 0;
		UnityEngine.PlayerPrefs.SetInt( "guideChangeHero", guideChangeHero );
	}
	public static void FinishGuideChangeName() {
		
		guideChangeName = 0;
		UnityEngine.PlayerPrefs.SetInt( "guideChangeName", guideChangeName );
	}

	public static void FinishGuideNewPayAward() {
		
		// Value conventions differ: the change-hero and change-name guides finish at 0, this one
		// and the deputy guide finish at 1.
		guideNewPayAward = 1;
		UnityEngine.PlayerPrefs.SetInt( "guideNewPayAward", guideNewPayAward );
	}

	public static void FinishShowDeputyWp() {
		
		guideShowDeputyWp = 1;
		UnityEngine.PlayerPrefs.SetInt( "guideShowDeputyWp", guideShowDeputyWp );
	}

	public static void ParseHasViewOwnHero() {

		// A null string leaves hasViewOwnHero as it is, while an empty string just clears it.
		if( saveHasViewOwnHero != null ) {
			hasViewOwnHero.Clear();

			string[] strs = saveHasViewOwnHero.Split( new char[] { ';' } );

			for( int i = 0; i < strs.Length; i++ ) {
				// Skips empty pieces such as the one after the trailing ';', so "3;7;" yields 3
				// and 7; a non-numeric piece makes int.Parse throw.
				if( strs[i].Length <= 0 ) {
					continue;
				}
				hasViewOwnHero.Add( int.Parse( strs[i] ) );
			}
		}
	}

	public static void HasViewOwnHero( int id ) {
		int i;
	
		// Ids already present are ignored, so the string is rebuilt and saved only for a new id.
		if( hasViewOwnHero.Contains( id ) == false ) {
			hasViewOwnHero.Add( id );			
			saveHasViewOwnHero = string.Empty;
			
			// Rebuilds the whole string in the format ParseHasViewOwnHero reads; [3,7] becomes
			// "3;7;".
			for( i = 0; i < hasViewOwnHero.Count; i++ ) {
				saveHasViewOwnHero += hasViewOwnHero[i];
				saveHasViewOwnHero += ";";
			}
			
			UnityEngine.PlayerPrefs.SetString( "saveHasViewOwnHero", saveHasViewOwnHero );	
		}
	}

	public static void UpdateNewOwnHero() {
		int i;

		newOwnHero.Clear();
		// Index 9 is the hero-list marker; it is cleared first and set again only if some owned
		// hero was not viewed.
		attentionPoint[9] = false;
		for( i = 0; i < ownHero.Count; i++ ) {
			if( hasViewOwnHero.Contains( ownHero[i] ) == true ) {
				continue;
			}

			// Hero id 9 is never counted as new.
			if( ownHero[i] == 9 ) {
				continue;
			}

			newOwnHero.Add( ownHero[i] );
		}

		if( newOwnHero.Count != 0 ) {
			attentionPoint[9] = true;
		}
	}

	/// <summary>
	/// 设置玩家账号登录状态
	/// </summary>
	/// <param name="code">0未登录，1已登录</param>
	public static void SetAccountLogined(int code)
	{
		UnityEngine.PlayerPrefs.SetInt("AccountLogined", code);
	}
	/// <summary>
	/// 获取玩家账号登录状态
	/// </summary>
	public static int GetAccountLogined()
	{
		// Returns 0 if the key was never set, otherwise the value stored by SetAccountLogined.
		int res;
		if(UnityEngine.PlayerPrefs.HasKey("AccountLogined") == false)
		{
			res = 0;
		}
		else
		{
			res = UnityEngine.PlayerPrefs.GetInt("AccountLogined");
		}
		return res;
	}

	/// <summary>
	/// Writes both keys without PlayerPrefs.Save; UpdatePlayerPrefs saves right after calling it.
	/// </summary>
	public static void RememberPhonePwd(string phoneRemember, string pwdRemember)
	{
		SetString(PhoneRemember, phoneRemember);
		SetString(PwdRemember, pwdRemember);
	}

	public static string GetPhone()
	{
		return GetString(PhoneRemember);
	}
	
	public static string GetPwd()
	{
		return GetString(PwdRemember);
	}

	public static void SetString(string key, string value)
	{
		UnityEngine.PlayerPrefs.SetString(key, value);
	}
	
	public static string GetString(string key)
	{
		// PlayerPrefs returns an empty string for a key that was never set.
		return UnityEngine.PlayerPrefs.GetString(key);
	}
}
/// <summary>
/// Plain field record describing another player: identity, face, gold, rank, vip, hero, position
/// and medal.
/// </summary>
public class OtherUserInfo
{
    public int user_type;
    public int user_id;
    public string user_name;
    public int user_face;
    public int user_gold;
    public int user_rank;
    public int user_vip;
    public int hero_id;
    public int pos_id;
    public int medal;
}
