/*
 * Base for function buttons that connects a component's click to the subclass's OnClick and drives
 * a red dot from the global attention flags. The constructor finds the first controller that has a
 * "HaveTips" page and the first child that is a Tips, then registers the click and
 * removed-from-stage handlers. The owner must call Update to refresh the red dot, and OnDispose
 * detaches the handlers.
 */
using Core;
using FairyGUI;
using FairyGUI.Extend;
using Protocol.Common;
using UIBase.Common;
using UnityEngine;

namespace Module.Common.View
{
    public abstract class BaseFunBtn : Disposer
    {
        protected GComponent Btn;

        private Tips mTips;
        private Controller mController;

        private int[] mTestRedPointArr;

        protected BaseFunBtn(GComponent btn, params int[] testRedPointArr)
        {
            Btn = btn;
            // A null params array is replaced with an empty one, so the length check in Update
            // cannot throw.
            mTestRedPointArr = testRedPointArr ?? new int[0];
            if (Btn == null)
            {
                // With a null button, no controller, tips or handlers are set up. ShowTips then
                // logs an error and Update returns early.
                return;
            }
            // 红点控制器(HaveTips/NoTips页)和气泡提示
            foreach (Controller c in Btn.Controllers)
            {
                if (c.HasPage("HaveTips"))
                {
                    mController = c;
                    break;
                }
            }
            for (int i = 0; i < Btn.numChildren; i++)
            {
                mTips = Btn.GetChildAt(i) as Tips;
                if (mTips != null)
                {
                    break;
                }
            }
            Btn.onClick.Add(OnClick);
            Btn.onRemovedFromStage.Add(RemoveFromStageHandler);
        }

        protected abstract void OnClick();

        public void ShowTips(string tips, float showTime = 2)
        {
            if (null == mTips)
            {
                UnityEngine.Debug.LogError("按钮Tips组件不存在！");
                return;
            }
            // The Tips type controller is forced to index 2 before the text is shown.
            mTips.m_cType.selectedIndex = 2;
            mTips.ShowTips(tips, showTime);
        }

        public void Update()
        {
            if (mTestRedPointArr.Length <= 0)
            {
                return;
            }
            if (null == mController)
            {
                return;
            }
            var isTip = false;
            var len = GameMgr.attentionPoint.Length;
            for (int indexI = 0; indexI < mTestRedPointArr.Length; indexI++)
            {
                var i = mTestRedPointArr[indexI];
                // Indices outside attentionPoint are ignored. For example, with {3, 40} and 20
                // flags, only flag 3 is checked.
                if (i < 0 || i >= len) continue;
                if (!GameMgr.attentionPoint[i]) continue;
                isTip = true;
                break;
            }
            // The page shows HaveTips if any listed flag is true and NoTips otherwise.
            mController.selectedPage = isTip ? "HaveTips" : "NoTips";
        }
        
        private void RemoveFromStageHandler()
        {
        }

        protected override void OnDispose()
        {
            // Handlers are removed only if a button exists, and the reference is cleared in either
            // case.
            if (Btn != null)
            {
                Btn.onRemovedFromStage.Remove(RemoveFromStageHandler);
                Btn.onClick.Remove(OnClick);
            }
            Btn = null;
        }
    }
}
