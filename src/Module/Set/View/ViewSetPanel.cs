/*
 * Settings panel where two sliders set the sound-effect and music volumes and buttons close the
 * panel or quit. OnInit runs first: it caches the frame's close button, sets both slider ranges
 * and adds click-to-jump on each slider's bar. OnOpen then attaches the handlers and loads the
 * current volumes from AudioMgr. OnClose detaches the button handlers.
 */
using FairyGUI;
using UnityEngine;

namespace Module.Set.View
{
    using Modules.PlatformSdk;
    using Core;
    using Managers;
    using UIBase.Common;
    using UIBase.Set;

    public class SetPanel : UIBaseSetPanel
    {
        /// <summary>
        /// Taken from the frame component in OnInit, so it must exist before OnOpen subscribes to
        /// it.
        /// </summary>
        GButton mBtnClose;

        public SetPanel()
        {
        }

        protected override void OnInit()
        {
            mBtnClose = (m_frameInfo as UIBaseInfoFrame).m_btnClose;

            // A range of 0 to 1 lets slider values go straight to AudioMgr as volume fractions.
            m_barEffect.max = 1f;
            m_barVolume.max = 1f;

            // These run once in OnInit, so the bar click handler is not added again on each open.
            InitSlider(m_barEffect);
            InitSlider(m_barVolume);
        }

        public override bool OnOpen(object[] paramList)
        {
            mBtnClose.onClick.Add(ClosePanel);
            m_btnBack.asButton.onClick.Add(ClosePanel);
            m_btnQuit.asButton.onClick.Add(ExitGame);
            m_barEffect.onChanged.Add(OnChangeVoice);
            m_barVolume.onChanged.Add(OnChangeMusic);
            m_barEffect.value = AudioMgr.GetInstance().soundVolume;
            m_barVolume.value = AudioMgr.GetInstance().musicVolume;
            return true;
        }

        protected override void OnClose()
        {
            mBtnClose.onClick.Remove(ClosePanel);
            m_btnBack.asButton.onClick.Remove(ClosePanel);
            m_btnQuit.asButton.onClick.Remove(ExitGame);
        }

        /// <summary>
        /// Looks for a child named btnBar. If it is missing, an error is logged and the slider gets
        /// no click-to-jump.
        /// </summary>
        private void InitSlider(GSlider slider)
        {
            var bar = slider.GetChild("btnBar");
            if (bar == null)
            {
                Debug.LogError("bar == null");
                return;
            }
            bar.onClick.Add(OnClickSliderBar);
        }

        /// <summary>
        /// Moves the slider to the point clicked on its bar. For example, a click at local x 30 on
        /// a bar 120 wide gives a value of 0.25. A click outside the bar is clamped to 0 or to the
        /// bar width first.
        /// </summary>
        private void OnClickSliderBar(EventContext context)
        {
            var bar = context.sender as GObject;
            if (bar == null)
            {
                Debug.LogError("bar == null");
                return;
            }
            var slider = bar.parent.asSlider;
            if (slider == null)
            {
                Debug.LogError("slider == null");
                return;
            }
            Vector2 localV = context.inputEvent.position;
            localV = bar.GlobalToLocal(new Vector2(localV.x, localV.y));
            // A NaN coordinate would yield a NaN value, so the click is ignored instead.
            if (float.IsNaN(localV.x)) return;
            if(localV.x<0)
            {
                localV.x = 0;
            }
            else if(localV.x>bar.width)
            {
                localV.x = bar.width;
            }
            float value = localV.x / bar.width;
            slider.value = value;
            // Fires onChanged explicitly so OnChangeVoice or OnChangeMusic applies the new value.
            slider.onChanged.Call();
        }

        private void OnChangeVoice()
        {

            AudioMgr.GetInstance().PlaySound("button");
            // The slider value is a double and is cast to float for AudioMgr.
            AudioMgr.GetInstance().SetSoundVolume((float)m_barEffect.value);

        }

        private void OnChangeMusic()
        {
            AudioMgr.GetInstance().PlaySound("button");
            AudioMgr.GetInstance().SetMusicVolume((float)m_barVolume.value);
        }

        private void ClosePanel()
        {
            AudioMgr.GetInstance().PlaySound("cancel");
            Close();
        }

        /// <summary>
        /// Only one logout path runs: TypeSDK logout if that SDK is in use, otherwise Tencent
        /// logout, otherwise the network connection is closed. The panel closes in every case.
        /// </summary>
        private void ExitGame()
        {
            AudioMgr.GetInstance().PlaySound("cancel");

            if (!MonSingleton<TypeSDKModule>.Inst.UseSDK)
            {
                if (!TencentSDK.Inst.UseSDK)
                    Managers.NetMgr.Inst.Close(null);
                else
                    TencentSDK.Inst.TencentLogout();
            }
            else
            {
                MonSingleton<TypeSDKModule>.Inst.Logout();
            }

            Close();
        }
    }
}
