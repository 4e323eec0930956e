/*
 * Shows a rank change from preRank to curRank with icons and names from DataMgr. The panel closes
 * itself after ten seconds, when the close button is pressed, or at once when GameMgr.NguiKillFgui
 * is set.
 */
using Core;
using Data;
using Helpers;
using UIBase.Battle;
using UnityEngine;


namespace Module.Battle.View
{
    public class UpgradePanel : UIBase.Battle.UIBaseUpgradePanel
    {
        private float mCloseTime;

        protected override void OnInit()
        {
        }

        public override bool OnOpen(object[] paramList)
        {
            int preRank, curRank;
            // paramList is expected to hold the previous rank and then the current rank.
            Core.Utils.ParamsHelper.GetParams(paramList, out preRank, out curRank);

            // Countdown in seconds, reduced in OnUpdate.
            mCloseTime = 10f;

            m_view.m_imgFrom.url = UserHelper.GetRankIcon(preRank);
            m_view.m_imgTo.url = UserHelper.GetRankIcon(curRank);

            var preRankData = Singleton<DataMgr>.Inst.GetRankData(preRank);
            var curRankData = Singleton<DataMgr>.Inst.GetRankData(curRank);

            m_view.m_txtFrom.text = preRankData.name;
            m_view.m_txtTo.text = curRankData.name;

            m_btnClose.onClick.Add(Close);

            return true;
        }


        protected override void OnUpdate()
        {
            base.OnUpdate();

            // Checked every frame before the countdown, so the flag closes the panel immediately.
            if (GameMgr.NguiKillFgui)
            {
                mCloseTime = 0f;
                Close();
                return;
            }

            // At 60 fps each frame removes about 0.0167, so roughly 600 frames pass before Close
            // is called.
            if (mCloseTime > 0f)
            {
                mCloseTime -= Time.deltaTime;
            }
            else
            {
                Close();
            }
        }


        protected override void OnClose()
        {
            // Removed so that reopening does not add a second Close handler.
            m_btnClose.onClick.Remove(Close);
        }
    }
}
