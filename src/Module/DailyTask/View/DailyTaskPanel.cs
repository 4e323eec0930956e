using System.Collections.Generic;
using Core.Module;
using FairyGUI;
using Helpers;
using UIBase.DailyTask;

namespace Module.DailyTask.View
{
    /// <summary>
    /// 每日任务界面：列出任务和进度，完成的任务可领奖
    /// </summary>
    public class DailyTaskPanel : UIBaseDailyTaskPanel
    {
        private List<DailyMgr.DailyTaskInfo> mTasks;

        protected override void OnInit()
        {
            m_TaskList.itemRenderer = TaskRenderer;
        }

        public override bool OnOpen(params object[] paramList)
        {
            mOwner.AddEventListener("DailyTaskEvent_RefreshGetDailyTaskAward", RefreshHandler);
            m_btnClose.onClick.Add(Close);
            GameMgr.attentionPoint[7] = false;
            RefreshHandler(null);
            return true;
        }

        protected override void OnClose()
        {
            m_btnClose.onClick.Remove(Close);
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            int time = (int)DailyMgr.GetInstance().remainTime;
            m_Time.text = string.Format("{0:D2}:{1:D2}:{2:D2}", time / 3600, time % 3600 / 60, time % 60);
        }

        private void RefreshHandler(CallbackVo callbackVo)
        {
            mTasks = DailyMgr.GetInstance().dailyTaskInfos;
            m_TaskList.numItems = mTasks.Count;
        }

        private void TaskRenderer(int index, GObject item)
        {
            UIBaseDailyTasksPart part = (UIBaseDailyTasksPart)item;
            DailyMgr.DailyTaskInfo task = mTasks[index];

            part.m_txtDescription.text = task.data.description;
            part.m_TaskIcon.url = ItemHelper.GetUiIconUrl(task.data.taskicon);
            part.m_Gold.m_RewardGold.text = task.data.AwardGold.ToString();

            DailyMgr.TaskInfo[] targets = task.targets ?? new DailyMgr.TaskInfo[0];
            part.m_ctrlNumTask.selectedIndex = targets.Length > 1 ? 1 : 0;
            SetProgress(part.m_IconTarget1, part.m_Progress1, targets.Length > 0 ? targets[0] : null);
            SetProgress(part.m_IconTarget2, part.m_Progress2, targets.Length > 1 ? targets[1] : null);

            //0未完成 1已完成 2已领取
            part.m_ctrlIsReward.selectedIndex = task.state;
            part.m_btnGetReward.enabled = task.state == 1;
            part.m_btnGetReward.data = task.data.id;
            part.m_btnGetReward.onClick.Clear();
            part.m_btnGetReward.onClick.Add(OnGetAwardHandler);
        }

        private void SetProgress(GLoader icon, GComponent progress, DailyMgr.TaskInfo target)
        {
            icon.visible = target != null;
            progress.visible = target != null;
            if (target == null)
            {
                return;
            }
            icon.url = ItemHelper.GetUiIconUrl(target.icon);
            GProgressBar bar = progress as GProgressBar;
            if (bar != null)
            {
                bar.max = target.target;
                bar.value = target.progress;
            }
        }

        private void OnGetAwardHandler(EventContext context)
        {
            GObject btn = context.sender as GObject;
            if (btn == null || !(btn.data is int))
            {
                return;
            }
            mOwner.DispatchEvent("DailyTaskEvent_GetDailytaskAward", (int)btn.data);
        }
    }
}
