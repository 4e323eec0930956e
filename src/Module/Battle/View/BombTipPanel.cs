/*
 * Shows a timed bomb-reward tip: on open it fills its texts from patterns captured at init and
 * counts the displayed gem total upward with a tween. Each frame it counts down a five-second
 * timer and then closes, and the tween is killed on reopen and on close.
 */
using UnityEngine;
using Core;
using UIBase.Battle;
using DG.Tweening;

namespace Module.Battle.View
{
    public class BombTipPanel : UIBaseBombTipPanel
    {
        private float CloseTime = 0;


        string tipPatten;
        string mTips;

        /// <summary>
        /// Captures the designer-set texts once as format patterns, so each open formats the
        /// original pattern rather than the previous result.
        /// </summary>
        protected override void OnInit()
        {
            tipPatten = m_tips.m_txtMain.text;
            mTips = m_tips.m_txt.text;
        }
        Tween mTween;
        public override bool OnOpen(params object[] paramList)
        {
            int gem;
            int AddDiamond;
            string ErrorMsg = Core.Utils.ParamsHelper.GetParams(paramList, out gem, out AddDiamond);
            float time;
            int curGem = GameMgr.gem;

            if (string.IsNullOrEmpty(ErrorMsg))
            {
                CloseTime = 5;
                m_tips.m_txtMain.text = string.Format(tipPatten, gem);
                m_tips.m_txt.text = string.Format(mTips, AddDiamond);
                m_tips.m_allNum.text = curGem.ToString();
                // Count-up duration is 0.1 s per gem, clamped to 1–5 s: 5 gems gives 0.5 and is
                // raised to 1 s, 30 gives 3 s, and 80 gives 8 and is cut to 5 s.
                time = gem * 0.1f;
                if (time < 1f) time = 1f;
            }
            else
            {
                Debug.LogError(ErrorMsg);
                return false;
            }

            if (time > 5f) time = 5;

            ClearTween();
            mTween = DOTween.To(() => curGem, value => m_tips.m_allNum.text = value.ToString(), curGem + gem, time);
            return true;
        }
        void ClearTween()
        {
            if (mTween != null)
            {
                // Killing with completion jumps the shown total to its final value before a new
                // tween replaces it.
                if (!mTween.IsComplete()) mTween.Kill(true);
                mTween = null;
            }
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            // When this flag is set, the panel closes at once without waiting for the timer.
            if (GameMgr.NguiKillFgui)
            {
                CloseTime = 0;
                Close();
                return;
            }

            if (CloseTime > 0)
            {
                CloseTime -= Time.deltaTime;
            }
            else
            {
                Close();
            }
        }

        protected override void OnClose()
        {
            ClearTween();
        }
    }
}
