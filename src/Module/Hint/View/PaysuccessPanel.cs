/*
 * A message panel shows the string passed to OnOpen and closes on its OK button; a prompt id of -1
 * also makes it close itself after a countdown. Every close sends HintEvent_CloseHintPanel to the
 * owner.
 */
using System.Collections.Generic;
using UIBase.Hint;
using Core;
using FairyGUI;
using UnityEngine;

namespace Module.Hint.View
{
    public class PaysuccessPanel : UIBasePaysuccessPanel
    {
        #region 控件宏定义

        #endregion

        #region 方法

        private int mPromptId;
        private string mContent;
        private float mTimeCalc = 0;

        public override bool OnOpen(object[] paramList)
        {
            // paramList must hold an int prompt id followed by the string to display, in that
            // order.
            Core.Utils.ParamsHelper.GetParams<int, string>(paramList, out mPromptId, out mContent);
            m_txtLabel.text = mContent;

            if (mPromptId == -1)
            {
                // Only id -1 arms the 30-second timer; any other id leaves closing to the button
                // alone.
                mTimeCalc = 30;
            }

            m_btnOk.onClick.Add(OnClickOk);

            return true;
        }

        protected override void OnClose()
        {
            m_btnOk.onClick.Remove(OnClickOk);

            mOwner.DispatchEvent("HintEvent_CloseHintPanel");
        }

        protected override void OnUpdate()
        {
            if (mPromptId == -1)
            {
                // At 60 fps each frame subtracts about 0.0167, so roughly 1800 frames pass before
                // the count reaches zero.
                mTimeCalc -= Time.deltaTime;
                if (mTimeCalc <= 0) // 自动关闭
                {
                    OnClickOk();
                }
            }
        }

        void OnClickOk()
        {
            AudioMgr.GetInstance().PlaySound("ok", false, true, 1);
            Close();
        }

        #endregion
    }
}
