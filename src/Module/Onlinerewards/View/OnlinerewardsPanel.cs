/*
 * Drives the online-rewards window: a list of reward rows where the row whose id equals the
 * cache's CurId counts down GameMgr.onlineAwardTime and, once it reaches zero, becomes claimable
 * with a particle effect and an enabled claim button. Claiming dispatches an owner event, and the
 * owner answers with refresh or error events that rebuild the list or show a tip. Opening
 * registers the handlers and fills the list. Each frame, OnUpdate switches between countdown,
 * claimable and hidden-effect states.
 */
using Core;
using Core.Module;
using FairyGUI;
using FairyGUI.Extend;
using Helpers;
using UIBase.Onlinerewards;
using Module.Buy;
using UnityEngine;

namespace Module.Onlinerewards.View
{
    public class OnlinerewardsPanel : UIBaseOnlinerewardsPanel
    {
        private Data.Model.OnlineRewards.OnlineRewardsCache mCache;

        protected override void OnInit()
        {
            mCache = Data.AppCache.OnlineRewardsCache;
            
            // Rows are drawn through ItemRenderer, which also picks mRewardItem for the row under
            // countdown.
            mGListExt = new GListExt<OnlineAwardData>(m_listRewards, ItemRenderer);
           
            var effGo = UnityEngine.Object.Instantiate(ResMgr.GetInstance().Load("Prefabs/Particle/jingsexingxing")) as GameObject;

            if (effGo == null)
            {
                Debug.LogError("effGo == null");
            }

            // One effect object exists for the panel's lifetime; SetEff re-parents it to whichever
            // row is current.
            mEff = new GGraph();
            mEff.SetNativeObject(new GoWrapper(effGo));
                
            mEff.visible = false;
            
            mEffCollision = new CollisionSys();
        }

        public override bool OnOpen(object[] paramList)
        {
            mEffCollision.UpdateContainerBound(m_windows);

            m_btnLingQu.onClick.Add(GetReward);

            mOwner.AddEventListener("OnlinerewardsEvent_RefreshItem",OnlinerewardsCallback);

            mOwner.AddEventListener("OnlinerewardsEvent_ResGetRewardsErr",GetRewardsErrHandler);

            UpdateData();

            // Rows from index 4 up are scrolled into view so the current reward is visible on
            // open.
            if(mCache.CurId >= 4){
                m_listRewards.ScrollToView(mCache.CurId, true);
            }

            return true;
        }

        private void UpdateData()
        {
            // Clears the claim state before re-rendering, so a stale row or enabled button never
            // survives a refresh.
            mCanRev = false;
            
            m_btnLingQu.asButton.enabled = false;

            mRewardItem = null;

            mGListExt.Data = mCache.Data;
        }

        protected override void OnClose()
        {
            m_btnLingQu.onClick.Remove(GetReward);
            
            mOwner.RemoveEventListener("OnlinerewardsEvent_RefreshItem",OnlinerewardsCallback);
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();

            if (mRewardItem == null)
            {
                mEff.visible = false;
                return;
            }

            // While claimable, the effect shows only when its point lies inside the window bounds
            // recorded in OnOpen, hiding it when the row scrolls out.
            if (mCanRev)
            {
                if (!mEffCollision.TestByPoint(mEff))
                {
                    mEff.visible = false;
                    return;
                }
                mEff.visible = true;
                return;
            }

            mEff.visible = false;

            // Throttles the countdown to one text update per second: at now = 10.3 with
            // mNextUpdateTime = 10.0, the text updates and the next update waits until 11.3.
            var now = Time.realtimeSinceStartup;
            if (now < mNextUpdateTime)
            {
                return;
            }
            mNextUpdateTime = now + 1f;

            var time = Mathf.Max(0, GameMgr.onlineAwardTime);

            if (time <= 0)
            {
                ChangeToCanRev();
                return;
            }

            mRewardItem.m_txtTime.text = TimeHelper.Sec2HmsStr((int)GameMgr.onlineAwardTime, "{1}:{2}");
        }

        private void ItemRenderer(int index, OnlineAwardData itemData, GObject item, bool isselect)
        {
            UIBaseRewardItem rewardItem = item as UIBaseRewardItem;
            if (rewardItem == null || itemData == null)
            {
                return;
            }
            // Rows are reused, so data is cleared first; only the int.MaxValue row sets it
            // non-null, which ShowMallUi requires.
            rewardItem.data = null;
            if (itemData.id == int.MaxValue)
            {
                rewardItem.m_c1.selectedIndex = 2;
                rewardItem.m_cGet.selectedIndex = 2;
                rewardItem.data = "mo";
                rewardItem.onClick.Add(ShowMallUi);
                return;
            }
            
            // An index past the end of mIcons gives a null url; with the empty array every row
            // gets no icon.
            rewardItem.m_icon.url = mIcons.Length <= index ? null : mIcons[index];

            rewardItem.m_c1.selectedIndex = 1;
            
            rewardItem.m_title.text = itemData.award.ToString();

            if (itemData.id == mCache.CurId)
            {
                mRewardItem = rewardItem;

                if (GameMgr.onlineAwardTime <= 0)
                {
                    ChangeToCanRev();
                }
                else
                {
                    rewardItem.m_cGet.selectedIndex = 0;

                    SetEff(rewardItem);
                }
            }
            else
            {
                // With CurId = 3, a row with id 1 gets state 1 and a row with id 5 gets state 2.
                rewardItem.m_cGet.selectedIndex = itemData.id >= mCache.CurId ? 2 : 1;
            }
        }

        /// <summary>
        /// Needs mRewardItem set; setting mCanRev makes OnUpdate stop the countdown and only manage
        /// the effect.
        /// </summary>
        private void ChangeToCanRev()
        {
            m_btnLingQu.asButton.enabled = true;

            mRewardItem.m_cGet.selectedIndex = 0;
            mRewardItem.m_txtTime.text = "可领取";

            mCanRev = true;

            SetEff(mRewardItem);
        }

        private void SetEff(UIBaseRewardItem item, bool bVisible = true)
        {
            item.AddChild(mEff);

            // Positions come from mRewardItem's particle anchor, so callers set mRewardItem before
            // calling.
            mEff.x = mRewardItem.m_Particle.x;

            mEff.y = mRewardItem.m_Particle.y;

            mEff.visible = bVisible;
        }

        private void ShowMallUi(EventContext context)
        {
            UIBaseRewardItem item = context.sender as UIBaseRewardItem;
            if (item == null || item.data == null)
            {
                return;
            }
                
            AudioMgr.GetInstance().PlaySound("button");
            
            MonSingleton<BuyModule>.Inst.ShowMallPanel(ShopTypes.SLT_Gold);
            
            Close();
        }

        private void OnlinerewardsCallback(CallbackVo callbackVo)
        {
            UpdateData();

            // A value of -1 or below closes the panel instead of leaving an empty countdown.
            if (GameMgr.onlineAwardTime <= -1)
            {
                Close();
            }
        }
        private void GetRewardsErrHandler(CallbackVo callbackVo)
        {
            TipsHelper.PopTips("领取在线奖励失败");
        }

        private void GetReward()
        {
            AudioMgr.GetInstance().PlaySound("button");
            
            // The result comes back as the refresh or error event registered in OnOpen.
            mOwner.DispatchEvent("OnlinerewardsEvent_GetRewards");
        }

        private void ClosePanel()
        {
            AudioMgr.GetInstance().PlaySound("cancel");
            
            Close();
        }

        private GListExt<OnlineAwardData> mGListExt;
        private FairyGUI.Extend.CollisionSys mEffCollision;
        private UIBaseRewardItem mRewardItem;
        private GGraph mEff;
        
        private bool mCanRev;
        private string[] mIcons = new string[0];
        private float mNextUpdateTime;
    }
}
