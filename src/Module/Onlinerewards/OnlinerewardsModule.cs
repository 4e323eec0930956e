/*
 * Runs the online-reward flow between the server and the rewards panel. ShowOnlineRewardsPanel
 * sends C2S10708. The S2C10708 reply fills the shared OnlineRewardsCache and opens the panel. The
 * panel's GetRewards event sends C2S10709. The S2C10709 reply either grants the reward and
 * advances the cache, or raises an error event.
 */
using Core;
using Core.Module;
using FairyGUI;
using Protocol.Activity;

namespace Module.Onlinerewards
{
    public class OnlinerewardsModule : BaseModule<OnlinerewardsModule>
    {   
        protected override void OnInit()
        {
            UIPackage.AddPackage("UIRes/Onlinerewards");
            UIBase.Onlinerewards.OnlinerewardsBinder.BindAll(); 
            AddMsgListener<S2C10708>(EnterOnlineRewardsPanel);
            AddMsgListener<S2C10709>(ResponseFetchOnlineRewards);
            AddEventListener("OnlinerewardsEvent_GetRewards",RequestOnlineRewards);
            
            RegisterPanel<View.OnlinerewardsPanel>("Onlinerewards.OnlinerewardsPanel", "ui://uvrxo3g2pe8z2");
        }

        protected override void OnDispose()
        {
            // Removes exactly the three handlers that OnInit added.
            RemoveEventListener("OnlinerewardsEvent_GetRewards",RequestOnlineRewards); 
            RemoveMsgListener<S2C10708>(EnterOnlineRewardsPanel);
            RemoveMsgListener<S2C10709>(ResponseFetchOnlineRewards);
        }
        
        /// <summary>
        /// 显示在线游戏奖励界面
        /// </summary>
        public void ShowOnlineRewardsPanel(){
            C2S10708 msg = new C2S10708();
            SendMsg(msg);
        }
        
        /// <summary>
        /// 响应领取在线奖励
        /// </summary>
        void ResponseFetchOnlineRewards(S2C10709 obj){
            // The current award is read before AutoSetNextId advances the cache, so the reward
            // shown is the one just claimed.
            OnlineAwardData data = Data.AppCache.OnlineRewardsCache.CurData;
            if (data == null)
            {
                UnityEngine.Debug.LogError("data == null");
                return;
            }
            // A Result of 0 is success. Any other value only dispatches the error event and leaves
            // gold, award time and cache unchanged.
            switch (obj.Result){
                case 0:
                    Hint.HintModule.Inst.ShowRewardResultsPanel(data.award.ToString());
                    Item.ItemModule.Inst.SetGold(obj.UserGold, "领取在线奖励");
                    GameMgr.onlineAwardTime = obj.OnlineAwardTime;
                    Data.AppCache.OnlineRewardsCache.AutoSetNextId();
                    DispatchEvent("OnlinerewardsEvent_RefreshItem");
                    break;
                default:
                    DispatchEvent("OnlinerewardsEvent_ResGetRewardsErr");
                    break;
            }
        }

        /// <summary>
        /// 进入界面
        /// </summary>
        private void EnterOnlineRewardsPanel(S2C10708 msg)
        {
            GameMgr.onlineAwardTime = msg.OnlineAwardTime;
            
            var cache = Data.AppCache.OnlineRewardsCache;
            
            // The config is stored before the current id, and both are stored before the panel
            // opens, so the panel reads filled data.
            cache.SetDataByMsg(msg.OnlineAwardCfg);
            
            cache.SetOnlineAwardId(msg.OnlineAwardId);
            
            OpenPanel("OnlinerewardsPanel");
        }

        /// <summary>
        /// 请求领取在线奖励
        /// </summary>
        private void RequestOnlineRewards(CallbackVo callbackVo)
        {
            // The request has no fields and callbackVo is not used.
            var msg = new C2S10709();
            SendMsg(msg);
        }

        protected override string GetId(){
            return "Onlinerewards";
        }
    }
}
