/*
 * A function button that forwards each click to a callback supplied by the caller, passing the
 * component it wraps. Any int values go straight to the base button. Disposal runs the base first,
 * then drops both references.
 */
using System;
using Core;
using Core.Module;
using FairyGUI;
using UIBase.Common;

namespace Module.Common.View
{
    internal class FuncBtnView : BaseFunBtn
    {
        public Action<GComponent> OnClickCallback;
        private GComponent mButton;

        public FuncBtnView(GComponent btn, Action<GComponent> onClickCallback = null, params int[] testRedPointArr) :
            base(btn, testRedPointArr)
        {
            mButton = btn;
            OnClickCallback = onClickCallback;
        }

        protected override void OnClick()
        {
            OnClickCallback?.Invoke(mButton);
        }

        protected override void OnDispose()
        {
            base.OnDispose();

            OnClickCallback = null;

            mButton = null;
        }
    }

}
