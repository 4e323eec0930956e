/*
 * Maps a login failure code to the message shown to the user, using one switch that returns a
 * fixed string literal for each listed enum value; it keeps no state.
 */
using Enums;
using System.Runtime.CompilerServices;

namespace Assets.Script.Helpers
{
	public static class LoginHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetLoginError(LoginErrorEnum loginError)
        {
            switch (loginError)
            {
                case LoginErrorEnum.PendingNew: return "新用户注册";
                case LoginErrorEnum.ProtoFault: return "协议错误";
                case LoginErrorEnum.IpForbid: return "IP禁用";
                case LoginErrorEnum.DevNull: return "设备号为空";
                case LoginErrorEnum.Version: return "协议版本号不兼容,或来源非法";
                case LoginErrorEnum.AccountFault: return "帐号密码错";
                case LoginErrorEnum.DupLogin: return "重复登陆";
                // This message holds an embedded \n, so it is displayed as two lines.
                case LoginErrorEnum.GameOutService: return "服务器维护中，请稍后再试！\n有疑问请联系客服咨询！";
                case LoginErrorEnum.SysForbid: return "系统封号";
                case LoginErrorEnum.SysFault: return "系统错误";
                case LoginErrorEnum.AccountBinded: return "帐号已绑定,请输入帐号密码";
                case LoginErrorEnum.AccountNotExist: return "帐号不存在";
                case LoginErrorEnum.FetchCoinFailure: return "获取金币失败";
                case LoginErrorEnum.LoginTooFrequency: return "登陆太频繁";
                case LoginErrorEnum.Rd3AuthFailure: return "第三方认证服务器错误";
                case LoginErrorEnum.AuthTimeout: return "认证超时，请重试";
                case LoginErrorEnum.AuthKeyError: return "auth_key不匹配";
                // Any value not listed, including members added to the enum later, yields an empty
                // string rather than null.
                default: return string.Empty;
            }
        }
	}
}
