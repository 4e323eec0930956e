using Core;
using FairyGUI;
using Module.Common.View;
using Module.DailyTask;

namespace Module.Common.View
{
    public class BtnDailyTaskView : BaseFunBtn
    {
        public BtnDailyTaskView(GComponent btn) : base(btn)
        {
        }

        protected override void OnClick()
        {
            AudioMgr.GetInstance().PlaySound("button");
            MonSingleton<DailyTaskModule>.Inst.ReqEnterDailyTask();
        }

    }
}
