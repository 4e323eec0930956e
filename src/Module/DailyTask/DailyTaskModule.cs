/*
 * Handles the daily task feature: it registers the panel, fills DailyMgr and the app cache from
 * the server's task list, and runs the award claim. Opening is a C2S10300 request answered by
 * S2C10300, which loads award totals and task progress and then opens the panel. A claim starts
 * with the DailyTaskEvent_GetDailytaskAward event; that handler caches the task's award data and
 * sends C2S10303. The S2C10303 reply reads that cached AwardCount to build the award popup, so the
 * claim request must come before its reply.
 */
using System.Collections.Generic;
using Core;
using Core.Module;
using Core.Net;
using Core.Panel;
using FairyGUI;
using Protocol.Common;
using Protocol.Task;
using UIBase.DailyTask;
using Module.DailyTask.View;
using Module.Hint;
using Module.Item;
using Module.RoleInfo;
using UnityEngine;

namespace Module.DailyTask
{
    public class DailyTaskModule : BaseModule<DailyTaskModule>
    {
        public DailyTaskModule() : base()
        {
        }

        protected override string GetId()
        {
            return "DailyTask";
        }

        /// <summary>
        /// The UI package and its bindings are loaded before the panel is registered, so the
        /// panel's component types exist when it is created.
        /// </summary>
        protected override void OnInit()
        {
            UIPackage.AddPackage("UIRes/DailyTask");
            DailyTaskBinder.BindAll();
            RegisterPanel<DailyTaskPanel>("DailyTask.DailyTaskPanel", "ui://2xnny0zln1n9g");

            AddMsgListener<S2C10300>(ReqEnterDailyTaskHandler);
            AddEventListener("DailyTaskEvent_GetDailytaskAward", GetDailyAwardhandler); //领取每日任务奖励
            AddMsgListener<S2C10301>(FinishDailyHandler);
            AddMsgListener<S2C10303>(ReqGetDailyAwardhandler);
        }

        protected override void OnDispose()
        {
        }

        /*********************进入每日任务***********************/

        private void ReqEnterDailyTaskHandler(S2C10300 msg)
        {
            // The remaining time is stored both here and in the app cache.
            DailyMgr.GetInstance().remainTime = msg.Time;
            foreach (var award in msg.DailyAwardCfg)
            {
                DailyData data = Singleton<DataMgr>.Inst.GetDailyData(award.DailyId);
                if (data == null)
                {
                    Debug.LogError("任务配置不存在，错误id=" + award.DailyId);
                    continue;
                }

                // The totals are reset before summing so that a repeated enter message does not
                // add to the values from the last one.
                data.AwardGold = 0;
                data.AwardGem = 0;
                foreach (var temp in award.AwardInfo)
                {
                    // Gold and gem counts are summed per type and other types are ignored; for
                    // example, type 1 entries of 100 and 50 give AwardGold 150.
                    switch (temp.Type)
                    {
                        case 1:
                            data.AwardGold += (uint) temp.Count;
                            break;
                        case 2:
                            data.AwardGem += (uint) temp.Count;
                            break;
                    }
                }
            }

            // The task list is cleared so the tasks from this message replace the earlier ones
            // rather than being appended.
            DailyMgr.GetInstance().dailyTaskInfos.Clear();
            Data.AppCache.DailyTaskCache.DailyList = msg.DailyList;
            Data.AppCache.DailyTaskCache.DailyTime = msg.Time;
            int i;
            for (i = 0; i < msg.DailyList.Count; i++)
            {
                int taskid = (msg.DailyList[i]).Id;
                int state = (msg.DailyList[i]).State;
                List<UserTaskInfo> ProgressList = (msg.DailyList[i]).Progress;
                List<DailyMgr.TaskProgressInfo> progress = new List<DailyMgr.TaskProgressInfo>(ProgressList.Count);
                int o;
                for (o = 0; o < ProgressList.Count; o++)
                {
                    UserTaskInfo taskinfo = ProgressList[o];
                    DailyMgr.TaskProgressInfo pro = new DailyMgr.TaskProgressInfo();
                    pro.id = taskinfo.Id;
                    pro.progress = taskinfo.Progress;
                    progress.Add(pro);
                }

                DailyMgr.GetInstance().AddTask(taskid, state, progress, false);
            }

            // Sorting runs once after every task is added, and only then is the panel opened.
            DailyMgr.GetInstance().TaskSort();
            OpenPanel("DailyTaskPanel", null);
        }

        /***********************完成每日任务************************/
        private void FinishDailyHandler(S2C10301 msg)
        {
            GameMgr.attentionPoint[7] = true;
            SendNotify("DailyTaskNotify_TaskFinish", msg.Id);
        }

        private void ReqGetDailyAwardhandler(S2C10303 msg)
        {
            ResponseVo awardGemRes = default(ResponseVo);
            if (awardGemRes.Timeout)
            {
                Debug.LogError("领取每日奖励超时");
                return;
            }

            // The gem gain is the new total minus the current one, so it must be taken before
            // SetGem changes the stored value: 50 held and 80 received gives 30.
            int awardGem = msg.Gem - GameMgr.gem;
            Core.MonSingleton<ItemModule>.Inst.SetGold(msg.Gold, "领取每日奖励");
            Core.MonSingleton<ItemModule>.Inst.SetGem(msg.Gem, "领取每日奖励");
            Core.MonSingleton<UserModule>.Inst.SetRank(msg.Rank);

            // AwardCount was cached by GetDailyAwardhandler when the claim was sent.
            List<Data.Model.Item.AwardObjVo> item =
                Helpers.ItemHelper.GetAwardObjInfo(Data.AppCache.DailyTaskCache.AwardCount, awardGem, -1, msg.ItemRewards);
            Core.MonSingleton<HintModule>.Inst.ShowAwardPopPanel(item, null);
            Core.MonSingleton<ItemModule>.Inst.UpdateItemsByMsg(msg.ItemRewards);
            DailyMgr.GetInstance().GetAwardSuccess();
        }

        private void GetDailyAwardhandler(CallbackVo callbackVo)
        {
            int id;
            // A non-empty returned string means the event parameters could not be read, so the
            // claim stops before any request is sent.
            string sMsg = callbackVo.GetParams<int>(out id);
            if (!string.IsNullOrEmpty(sMsg))
            {
                Helpers.TipsHelper.PopTips("领取奖励失败");
                Debug.Log("领取奖励失败:" + sMsg);
                return;
            }

            Data.AppCache.DailyTaskCache.DailyAwardData = Singleton<DataMgr>.Inst.GetDailyData(id);
            // The task's configured gold award is cached here for the reply handler.
            Data.AppCache.DailyTaskCache.AwardCount =
                (int) (Singleton<DataMgr>.Inst.GetDailyData(id).AwardGold);
            C2S10303 msg = new C2S10303();
            msg.TaskId = id;
            SendMsg(msg);
        }

        public void ReqEnterDailyTask()
        {
            C2S10300 msg = new C2S10300();
            SendMsg(msg);
        }

        public void ReqGetDailyTaskAward()
        {
            // This only raises the refresh event and does not send a request.
            DispatchEvent("DailyTaskEvent_RefreshGetDailyTaskAward", null);
        }
    }
}
