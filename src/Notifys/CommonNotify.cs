/*
 * String constants used as event names for common notifications, such as UpdateSwitch.
 */
using Core;
namespace Notifys
{
    public class CommonNotify
    {
        public const string RevHornText = "CommonNotify_RevHornText";

        public const string UpdateSwitch = "CommonNotify_UpdateSwitch";
    }
}
