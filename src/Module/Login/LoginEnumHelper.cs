namespace Module.Login
{
    /// <summary>
    /// 找回密码的服务器结果码(S2C10009 获取验证码, S2C10010 手机号修改密码)对应的提示
    /// </summary>
    public static class LoginEnumHelper
    {
        //S2C10009：0成功 1当日上限 2太频繁 3手机号未绑定帐号 4系统错误
        public static string GetFindPwdVerifyErr(int result)
        {
            switch (result)
            {
                case 0: return "验证码发送成功";
                case 1: return "当日验证码申请已达上限，请明日再试！";
                case 2: return "验证码发送太频繁，请稍后重试！";
                case 3: return "该手机号未绑定帐号！";
                case 4: return "系统错误";
                default: return "未知错误(" + result + ")";
            }
        }

        //S2C10010：0成功 1验证码错误 2手机号未绑定帐号 3验证码超时 4系统错误
        public static string GetFindPwdErr(int result)
        {
            switch (result)
            {
                case 0: return "密码修改成功";
                case 1: return "验证码错误";
                case 2: return "该手机号未绑定帐号！";
                case 3: return "验证码超时";
                case 4: return "系统错误";
                default: return "未知错误(" + result + ")";
            }
        }
    }
}
