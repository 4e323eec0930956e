/*
 * Event name string for setting whether the mall buy button is enabled.
 */
using Core;
namespace Notifys
{
	public class MallNotify
	{
		// 设置购买按钮可用
		public const string SetBuyBtnEnabled = "MallNotify_SetBuyBtnEnabled";
	}
}
