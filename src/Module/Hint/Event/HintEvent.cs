/*
 * Holds the event name string used to ask for the hint panel to close.
 */
namespace Module.Hint.Event
{
    public class HintEvent
    {
        /// <summary> 关闭hint界面 </summary>
        public const string CloseHintPanel = "HintEvent_CloseHintPanel";
    }
}
