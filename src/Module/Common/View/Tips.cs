/*
 * Shows a tip until a real-time deadline, which OnUpdate checks each frame; HideTips sets
 * Single.MinValue, which the -999 check reads as nothing pending.
 */
using System;
using FairyGUI;
using Core.Singleton;
using Common.Utils.FairyGUI;
using UnityEngine;
using UIBase.Common;

namespace Module.Common.View
{
    public class Tips : UIBaseTips
    {
        private float mHideTipsTime;

        public void ShowTips(string tips, float showTime = 2)
        {
            visible = true;
            // For example, a call at 10 s with the default showTime hides after 12 s.
            mHideTipsTime = Time.realtimeSinceStartup + showTime;
            m_txtTips.text = tips;
        }

        private void HideTips()
        {
            visible = false;
            mHideTipsTime = Single.MinValue;
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            if (mHideTipsTime > -999f)
            {
                if (Time.realtimeSinceStartup > mHideTipsTime)
                {
                    HideTips();
                }
            }

        }
    }
}
