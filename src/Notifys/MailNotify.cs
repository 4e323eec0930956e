/*
 * Event name string for mail updates, declared as a static field.
 */
using Core;
namespace Notifys
{
	public class MailNotify
	{
		public static string UpdateMail = "MailNotify_UpdateMail";
	}
}
