using System;
using System.Collections.Generic;
using FairyGUI;
using UIBase.Common;

namespace Module.Common.View
{
    /// <summary>
    /// 数值输入框(Common包的NumericUpDown组件: 输入框m_txtNum, 减m_btnSub, 加m_btnAdd).
    /// 值限制在[Minimum, Maximum], 值改变时调用OnChange.
    /// </summary>
    public class NumericUpDown
    {
        public class ChangeEvent
        {
            private readonly List<Action> mCallbacks = new List<Action>();

            public void Add(Action callback)
            {
                if (callback != null && !mCallbacks.Contains(callback))
                {
                    mCallbacks.Add(callback);
                }
            }

            public void Remove(Action callback)
            {
                mCallbacks.Remove(callback);
            }

            internal void Call()
            {
                foreach (Action callback in mCallbacks.ToArray())
                {
                    callback();
                }
            }
        }

        private readonly GTextInput mTxtNum;
        private int mValue;
        private int mMinimum;
        private int mMaximum = int.MaxValue;
        private bool mUpdating;

        public NumericUpDown(GComponent com)
        {
            OnChange = new ChangeEvent();
            var view = com as UIBaseNumericUpDown;
            if (view == null)
            {
                UnityEngine.Debug.LogError("NumericUpDown: the component is not a UIBaseNumericUpDown");
                return;
            }
            mTxtNum = view.m_txtNum;
            view.m_btnSub.onClick.Add(OnSub);
            view.m_btnAdd.onClick.Add(OnAdd);
            mTxtNum.onChanged.Add(OnTextChanged);
            UpdateText();
        }

        public ChangeEvent OnChange { get; private set; }

        public int Value
        {
            get { return mValue; }
            set { SetValue(value); }
        }

        public int Minimum
        {
            get { return mMinimum; }
            set
            {
                mMinimum = value;
                SetValue(mValue);
            }
        }

        public int Maximum
        {
            get { return mMaximum; }
            set
            {
                mMaximum = value;
                SetValue(mValue);
            }
        }

        private void SetValue(int value)
        {
            if (value > mMaximum)
            {
                value = mMaximum;
            }
            if (value < mMinimum)
            {
                value = mMinimum;
            }
            bool changed = value != mValue;
            mValue = value;
            UpdateText();
            if (changed)
            {
                OnChange.Call();
            }
        }

        private void UpdateText()
        {
            if (mTxtNum == null)
            {
                return;
            }
            mUpdating = true;
            mTxtNum.text = mValue.ToString();
            mUpdating = false;
        }

        private void OnSub()
        {
            SetValue(mValue - 1);
        }

        private void OnAdd()
        {
            SetValue(mValue + 1);
        }

        private void OnTextChanged()
        {
            if (mUpdating)
            {
                return;
            }
            int value;
            if (int.TryParse(mTxtNum.text, out value))
            {
                SetValue(value);
            }
            else
            {
                UpdateText();
            }
        }
    }
}

// ItemGivePanel也引用这个名字空间(gaps.md §2)
namespace FairyGUI.Scripts.Extend
{
}
