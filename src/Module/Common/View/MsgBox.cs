/*
 * Shows a modal message box; OnOpen fills its text, title, button layout, labels and callback from
 * a positional parameter array. Each button handler plays a click sound, runs DoCallback and then
 * closes the panel if it is still open. OnClose sends a fallback result when no button was
 * pressed, clears both callbacks and detaches the click handlers that OnOpen attached.
 * mHasDoCallback and the clearing in DoCallback make the callback run at most once per opening.
 */
using System;
using System.Collections.Generic;
using Core.Singleton;
using FairyGUI;
using UnityEngine;
using UIBase.Common;
using Core.Utils;


namespace Module.Common.View
{
    public class MsgBox : UIBaseMsgBoxPanel
    {
        /// <summary>
        /// Receives the pressed button; preferred when parameter 2 has this type.
        /// </summary>
        private Action<Button> mCallback;
        /// <summary>
        /// Used only when parameter 2 is not an Action&lt;Button&gt;; receives the box itself, so
        /// it can read ClickButton, Selected and data.
        /// </summary>
        private Action<MsgBox> mCallback2;
        /// <summary>
        /// Set when a result is delivered; OnClose reads it to decide whether to send a fallback.
        /// </summary>
        private bool mHasDoCallback = false;

        /// <summary>
        /// The names also serve as page names of m_ctrlBtnType, which selects the button layout.
        /// </summary>
        public enum Button
        {
            Ok,
            Cancel,
            Close,
            OkCancel,
            OkCancelClose
        }

        public Button ClickButton;

        public MsgBox()
        {
           

        }

        /// <summary>
        /// Checkbox state; its row is visible only when parameter 6 is true.
        /// </summary>
        public bool Selected
        {
            get
            {
                return m_cbNextNoShow.selected;
            }
        }

        protected override void OnInit()
        {

        }

        /// <summary>
        /// Clears the callback after calling it, so a second click cannot invoke it again.
        /// </summary>
        private void DoCallback(Button btn)
        {
            ClickButton = btn;
            mHasDoCallback = true;

            if (mCallback != null)
            {
                mCallback(btn);
                mCallback = null;
            }
            else if(mCallback2 != null)
            {
                mCallback2(this);
                mCallback2 = null;
            }
        }
  

        /// <summary>
        /// The IsOpen check skips Close when the callback already closed the box.
        /// </summary>
        private void OnOkHandler()
        {
            AudioMgr.GetInstance().PlaySound("button");
            DoCallback(Button.Ok);
            if (IsOpen)
            {
                Close();
            }
        }

        private void OnCancelHandler()
        {
            AudioMgr.GetInstance().PlaySound("button");
            DoCallback(Button.Cancel);
            if (IsOpen)
            {
                Close();
            }
        }

        private void OnCloseHandler()
        {
            AudioMgr.GetInstance().PlaySound("button");
            DoCallback(Button.Close);
            if (IsOpen)
            {
                Close();
            }
        }

        /// <summary>
        /// Parameters by index: 0 message, 1 title, 2 callback, 3 layout, 4 and 5 button labels, 6
        /// checkbox visibility, 7 data. Missing entries take TryGetParam's defaults.
        /// </summary>
        public override bool OnOpen(object[] paramList)
        {
            string error = string.Empty;
            mCallback = ParamsHelper.TryGetParam<Action<Button>>(paramList, 2, ref error, null);
            if (mCallback == null)
            {
                mCallback2 = ParamsHelper.TryGetParam<Action<MsgBox>>(paramList, 2, ref error, null);
            }
            mHasDoCallback = false;
            m_txtTitle.text = ParamsHelper.TryGetParam<string>(paramList, 1, ref error, "提示");
            m_txtTips.text = ParamsHelper.TryGetParam<string>(paramList, 0, ref error, null);
            Button btnType = ParamsHelper.TryGetParam<Button>(paramList, 3, ref error, Button.Ok);
            // For example, Button.OkCancel selects the page "OkCancel".
            m_ctrlBtnType.selectedPage = btnType.ToString();
            string txtOk = ParamsHelper.TryGetParam<string>(paramList, 4, ref error, "确认");
            string txtCancel = ParamsHelper.TryGetParam<string>(paramList, 5, ref error, "取消");
            m_btnOk.title = txtOk;
            m_btnCancel.title = txtCancel;

            // Added on every open and removed in OnClose, so handlers do not pile up.
            m_btnOk.onClick.Add(OnOkHandler);
            m_btnCancel.onClick.Add(OnCancelHandler);
            m_btnClose.onClick.Add(OnCloseHandler);
            bool cbNextNoShow = ParamsHelper.TryGetParam<bool>(paramList, 6, ref error, false);
            m_CtrlNextShowCb.selectedPage = (cbNextNoShow) ? "Show" : "Hide";
            data = ParamsHelper.TryGetParam<object>(paramList, 7, ref error, null);
            return true;
        }

        protected override void OnClose()
        {
            // Closed without a button press: reports Close for the layout with a close button,
            // otherwise Cancel.
            if (!mHasDoCallback)
            {
                if (m_ctrlBtnType.selectedPage == "OkCancelClose")
                {
                    DoCallback(Button.Close);
                }
                else
                {
                    DoCallback(Button.Cancel);
                }
            }
            mCallback = null;
            mCallback2 = null;
 
            m_btnOk.onClick.Remove(OnOkHandler);
            m_btnCancel.onClick.Remove(OnCancelHandler);
            m_btnClose.onClick.Remove(OnCloseHandler);
            
            data = null;
        }



    }
}
