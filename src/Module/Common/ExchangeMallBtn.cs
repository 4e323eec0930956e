/*
 * Drives the gem-mall shortcut button. The button is hidden by scaling it to zero whenever
 * GemMallCache.CanOpen is false, and this is checked again on every switch notification. A click
 * plays the button sound and enters the gem mall only if that module exists. The listener added in
 * the constructor is removed on dispose.
 */
using Core;
using Core.Module;
using static Data.AppCache;
using FairyGUI;
using Module.GemMall;
using Module.Common;
using UnityEngine;

namespace Module.Common
{
    public class BtnExchangeMallView : Module.Common.View.BaseFunBtn
    {
        public BtnExchangeMallView(GComponent btn) : base(btn)
        {
            Singleton<ModuleMgr>.Inst.AddNotifyListener("CommonNotify_UpdateSwitch", UpdateSwitchHandler);
            // Runs once at construction so the visibility matches the cache before any
            // notification arrives.
            UpdateSwitchHandler(null);
        }

        private void UpdateSwitchHandler( CallbackVo callbackVo )
        {
            if ( GemMallCache.CanOpen )
                Btn.scale = Vector2.one;
            else
                Btn.scale = Vector2.zero;
        }

        protected override void OnClick()
        {
            AudioMgr.GetInstance().PlaySound( "button" );
            if ( MonSingleton<GemMallModule>.IsExist() )
            {
                MonSingleton<GemMallModule>.Inst.EnterGemMall();
            }
        }

        protected override void OnDispose()
        {
            Singleton<ModuleMgr>.Inst.RemoveNotifyListener( "CommonNotify_UpdateSwitch", UpdateSwitchHandler );
            base.OnDispose();
        }
    }

}
