/*
 * Drives an online-reward button by polling GameMgr.onlineAwardTime at most once per second from
 * OnUpdate. It opens the online rewards panel on click. mRevState caches the last shown state, so
 * the two controllers' pages are only switched when the state changes.
 */
using Core;
using FairyGUI;
using FairyGUI.Utils;
using Module.Onlinerewards;
using UIBase.Common;
using UnityEngine;

namespace Module.Common.View
{
    public class BtnOnlineReward : UIBaseBtnOnlineReward
    {
        private enum RevState
        {
            None,
            Countdown, // 倒计时中
            CanRev, // 可以领取
            Reved, // 已领取
        }
        private RevState mRevState;

        /// <summary>
        /// Real time in seconds before which UpdatedState skips its work; realtimeSinceStartup
        /// keeps this one-second throttle independent of Time.timeScale.
        /// </summary>
        private float mNextUpdateTime;

        public override void ConstructFromXML( XML xml )
        {
            base.ConstructFromXML( xml );
            onClick.Add( OnClickHandler );
        }

        public override void Dispose()
        {
            base.Dispose();
            onClick.Remove( OnClickHandler );
        }

        private void OnClickHandler()
        {
            MonSingleton<AudioMgr>.Inst.PlaySound( "button" );
            MonSingleton<OnlinerewardsModule>.Inst.ShowOnlineRewardsPanel();
        }

        private void UpdatedState()
        {
            if ( mRevState == RevState.Reved )
                return;

            float currentTime = Time.realtimeSinceStartup;
            if ( currentTime < mNextUpdateTime )
                return;

            mNextUpdateTime = currentTime + 1;

            float awardTime = GameMgr.onlineAwardTime;
            if ( awardTime <= 0 )
            {
                // The cast truncates toward zero, so any value from -1 down to just above -2
                // matches. The button is then parked at x = int.MinValue and marked Reved, after
                // which every later UpdatedState call returns at once.
                if ( (int)awardTime == -1 )
                {
                    x = int.MinValue;
                    mRevState = RevState.Reved;
                    return;
                }

                if ( mRevState == RevState.CanRev )
                    return;

                m_ctrlCanRecv.selectedPage = "CanRecv";
                m_ctrlTips.selectedPage = "HaveTips";
                mRevState = RevState.CanRev;
                return;
            }

            if ( mRevState != RevState.Countdown )
            {
                m_ctrlCanRecv.selectedPage = "Wait";
                m_ctrlTips.selectedPage = "NoTips";
                mRevState = RevState.Countdown;
            }

            // While counting down, the text is refreshed on every throttled pass, not only on the
            // transition into Countdown.
            m_txtRewardTime.text = Helpers.TimeHelper.Sec2HmsStr( (int)GameMgr.onlineAwardTime, "{1}:{2}" );
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            UpdatedState();
        }

    }
}
