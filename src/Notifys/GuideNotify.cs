/*
 * Event name string sent when a guide is finished.
 */
using Core;
namespace Notifys
{
    public class GuideNotify
    {
        public const string FinishGuide = "GuideNotify_FinishGuide";
    }
}
