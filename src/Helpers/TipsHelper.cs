/*
 * Static helpers that open message boxes, bubble tips and popups by forwarding to PanelMgr.Inst.
 * ShowMsgBoxByTips builds its text from a TipsDao config row and then calls ShowMsgBox. ShowMsgbox
 * turns an id and type pair into a popup whose button handler plays a sound and, for some ids,
 * changes scene, leaves the room or reopens login. PopTips and PopBox pass their arguments
 * straight through.
 */
using UnityEngine;
using System;
using Core.Panel;
using Module.Common.View;
using Module.Buy;
using Data.CfgData.Dao;
using Data.CfgData.Excel;

namespace Helpers
{
	public static class TipsHelper
	{
		/// <summary>
		/// 普通提示框，无选中态
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void ShowMsgBox( string msg, string title = "提示", Action<Module.Common.View.MsgBox.Button> callback = null,
			Module.Common.View.MsgBox.Button btn = Module.Common.View.MsgBox.Button.Ok, string btn1Name = "确认", string btn2Name = "取消" )
		{
			// Arguments go to the "MsgBoxPanel" panel by position, so their order here must match
			// what that panel reads.
			PanelMgr.Inst.OpenPanel( "MsgBoxPanel", msg, title, callback, btn, btn1Name, btn2Name );
		}

		//兼容旧之前提示框

		/// <summary>
		/// 细化MsgBox选项，可控制是否带选中操作
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void ShowMsgBox2( string msg, string title = "提示", Action<MsgBox> callback = null, Module.Common.View.MsgBox.Button btn = Module.Common.View.MsgBox.Button.Ok,
			string btn1Name = "确认", string btn2Name = "取消", bool showSelect = false, object data = null, string checkKey = null )
		{
			// With a checkKey, the panel receives a two-element object[] of { data, checkKey }
			// instead of data itself.
			if ( checkKey != null )
				data = new object[] { data, checkKey };
			PanelMgr.Inst.OpenPanel( "MsgBoxPanel", msg, title, callback, btn, btn1Name, btn2Name, showSelect, data );
		}

		/// <summary>
		/// 支持tips配表的msgbox，规则与code_error弹提示一致，如需逻辑处理可使用  TipsDao.Inst.GetCfg(150000).id == tipsId
		/// </summary>
		/// <param name="tipsId"></param>
		/// <param name="paramList">参数：提示文本占位符具体内容，序列</param>
		/// <param name="title"></param>
		/// <param name="callback"></param>
		/// <param name="btn"></param>
		/// <param name="btn1Name"></param>
		/// <param name="btn2Name"></param>
		/// <param name="defaultMsg">参数：当使用默认文本式传入文本时使用的默认提示文本</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void ShowMsgBoxByTips( int tipsId, object[] paramList = null, string title = "提示", Action<Module.Common.View.MsgBox.Button> callback = null,
			Module.Common.View.MsgBox.Button btn = Module.Common.View.MsgBox.Button.Ok, string btn1Name = "确认", string btn2Name = "取消", string defaultMsg = null )
		{
			// defaultMsg is shown only when no config row exists for tipsId.
			string str = defaultMsg;
			TipsExcel cfg = TipsDao.Inst.GetCfg( tipsId );
			if ( cfg != null )
			{
				if ( paramList == null )
				{
					// An empty array lets text without placeholders format unchanged.
					paramList = new object[0];
				}
				try
				{
					// For example, content "Need {0} gold" with paramList { 50 } gives "Need 50
					// gold". Content that uses {1} with only one parameter throws, and the catch
					// shows the raw content instead.
					str = string.Format( cfg.content, paramList );
				}
				catch ( Exception )
				{
					str = cfg.content;
				}
			}
			// With no config row and no defaultMsg, the literal text "Null" is shown.
			if ( str == null )
			{
				str = "Null";
			}
			ShowMsgBox( str, title, callback, btn, btn1Name, btn2Name );
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool ShowMsgbox( string content, int id = 0, int type = 0 )
		{
			// flag is set only for id -1, and flag2 only for type 1 with id 1 or 98. Both go to
			// PopBox as its two bool arguments.
			bool flag = false;
			bool flag2 = false;
			string[] strArray;
			string versionAdr = string.Empty;
			int promptID = id;
			int promptType = type;
			if ( promptID == -1 )
			{
				flag = true;
			}
			else if ( promptID == 1 || promptID == 98 )
			{
				// For ids 1 and 98, "abc@xyz" is split into the shown text "abc" and versionAdr
				// "xyz". Any segments after a second '@' are dropped.
				strArray = content.Split( new[]
				{
					'@'
				} );
				content = strArray[0];
				if ( strArray.Length > 1 )
				{
					versionAdr = strArray[1];
				}
			}
			if ( promptType == 1 && ( promptID == 1 || promptID == 98 ) )
			{
				flag2 = true;
			}
			// The delegate captures promptID, promptType and versionAdr and runs when the popup
			// reports an event.
			PanelMgr.Inst.PopBox( "提示", content, 0, delegate ( Enums.PromptEnum e )
			{
				// A close with type 2 only plays the cancel sound. Because of this, the type 2, id
				// 16 branch below is reached only when e is 0.
				if ( e == Enums.PromptEnum.Clicked_Close && promptType == 2 )
				{
					AudioMgr.GetInstance().PlaySound( "cancel", false, true, 1f, false );
				}
				else if ( e == Enums.PromptEnum.Clicked_Close || e == 0 )
				{
					// Type 1 plays the ok sound and then acts by id. Ids not listed in the switch
					// get the sound only.
					if ( promptType == 1 )
					{
						AudioMgr.GetInstance().PlaySound( "ok", false, true, 1f, false );
						switch ( promptID )
						{
							case 2:
								{
									GameMgr.clientLogin = false;
									GameMgr.LoadScene( "Menu" );
									GlobalClient.Inst.canShoot = false;
									GlobalFunctions.Log( "user: " + GameMgr.userID.ToString() + " | " + GameMgr.userName + " logout!" );
									break;
								}
							case 14:
								{
									GlobalClient.Inst.canShoot = false;
									GameMgr.LoadScene( "Menu" );
									break;
								}
							case -1:
								{
									GlobalClient.Inst.RoomOut( true );
									break;
								}
							case 6:
								{
									GameMgr.clientLogin = false;
									GameMgr.LoadScene( "Menu" );
									GlobalClient.Inst.canShoot = false;
									break;
								}
							case 3:
								{
									GlobalClient.Inst.canShoot = false;
									GameMgr.LoadScene( "Menu" );
									break;
								}
							case -2:
								{
									GameMgr.LoadScene( "Menu" );
									break;
								}
							case 1:
							case 98:
								{
									// versionAdr starts as string.Empty, so this check also passes
									// when the content had no '@'.
									if ( versionAdr != null )
									{
										Application.OpenURL( versionAdr );
									}
									break;
								}
							case 11:
							case 12:
							case 13:
								{
									// This closes the mall and destroys the first Relievelocked_UI
									// found, if any. It then sets isShowScene before calling
									// GoHero.
									Core.MonSingleton<Module.Buy.BuyModule>.Inst.CloseMallPanel();
									// 遮罩层
									Relievelocked_UI locked_UI = UnityEngine.Object.FindObjectOfType<Relievelocked_UI>();
									if ( locked_UI != null )
									{
										UnityEngine.Object.Destroy( locked_UI );
									}
									GlobalClient.Inst.isShowScene = true;
									GlobalClient.Inst.GoHero();
									break;
								}
							case 15:
								{
									Core.MonSingleton<Menu>.Inst.Login( 0, string.Empty, string.Empty, string.Empty, Menu.LoginType.LoginType_Return );
									break;
								}
						}
					}
					else if ( promptType == 2 && promptID == 16 )
					{
						AudioMgr.GetInstance().PlaySound( "cancel", false, true, 1f, false );
						GlobalClient.Inst.RoomOut( true );
					}
				}
			}, flag, flag2, null );
			// The result is true on every path.
			return true;
		}

		/// <summary>
		/// 弹气泡提示
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void PopTips( string content, Action act = null )
		{
			PanelMgr.Inst.PopTips( content, act );
		}


		/// <summary>
		/// 弹窗提示
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void PopBox( string title, string content, int type = 0, Action< Enums.PromptEnum > act = null, string btnText = null )
		{
			// Both bool flags are passed as false, so this popup never gets the options that
			// ShowMsgbox can switch on.
			PanelMgr.Inst.PopBox( title, content, type, act, false, false, btnText );
		}
	}
}
