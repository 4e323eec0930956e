using Core;
using FairyGUI;
using Module.Common.View;
using Module.DailyTask;

namespace Module.Common.View
{
    public class BtnDailyTaskView : BaseFunBtn
    {
        protected override void OnClick()
        {
            AudioMgr.GetInstance().PlaySound("button");
            MonSingleton<DailyTaskModule>.Inst.ReqEnterDailyTask();
        }

    }
}
