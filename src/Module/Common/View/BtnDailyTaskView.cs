/*
 * A button whose click plays the button sound and asks the daily task module to enter. The
 * constructor passes 7 to the base button.
 */
using Core;
using FairyGUI;
using Module.Common.View;
using Module.DailyTask;

namespace Module.Common.View
{
    public class BtnDailyTaskView : BaseFunBtn
    {
        public BtnDailyTaskView(GComponent btn) : base(btn, 7)
        {
        }

        protected override void OnClick()
        {
            AudioMgr.GetInstance().PlaySound("button");
            MonSingleton<DailyTaskModule>.Inst.ReqEnterDailyTask();
        }

    }
}
