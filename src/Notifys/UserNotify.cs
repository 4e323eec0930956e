/*
 * Event name strings for user profile changes: phone binding, operation password, rank, name, head
 * icon and hero. Each value is prefixed with "UserNotify_".
 */
using Core;
using UnityEngine;
namespace Notifys
{
	public class UserNotify
	{
		// 绑定手机
		public const string PhoneBindChange = "UserNotify_PhoneBindChange";
		// 操作密码更改
		public const string SafePwdChange = "UserNotify_SafePwdChange";
		// 段位更改
		public const string ChangeRank = "UserNotify_ChangeRank";
		// 改名
		public const string ChangeName = "UserNotify_ChangeName";
		// 改头像
		public const string ChangeHeadIcon = "UserNotify_ChangeHeadIcon";
		// 切换英雄
		public const string ChangeHero = "UserNotify_ChangeHero";
	}		
}
