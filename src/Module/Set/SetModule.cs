/*
 * A global module that, on init, binds the settings UI components and registers the settings panel
 * on the panel layer. Afterwards OpenSetPanel opens that panel on request.
 */
using FairyGUI;
using Managers;
using UIBase.Set;
using UnityEngine;
using NetBase;
using ResourceManagement;
using Core.Module;
using Core.Panel;
using Core;
using Http;
using Modules.PlatformSdk;
using QFsm;
using SDK;

namespace Module.Set
{
    public class SetModule : BaseModule<SetModule> 
    {
        public SetModule()
        {

        }
        // Module Id
        protected override string GetId()
        {
            return "set";
        }
        // 设置模块始终加载不销毁
        protected override bool IsGlobalModule()
        {
            return true;
        }
        // 初始化
        protected override void OnInit()
        {
            // Binding runs before RegisterPanel so the generated component classes are in place
            // before the panel is registered.
            SetBinder.BindAll();
            RegisterPanel<Module.Set.View.SetPanel>("Set.SetPanel", "ui://3m08srjwfsae0", LayerType.Panel);
        }
        // 销毁
        protected override void OnDispose()
        {
        }
        // 打开设置界面
        public void OpenSetPanel()
        {
            // The panel opens with no parameters, so SetPanel.OnOpen gets a null list, which it
            // does not read.
            this.OpenPanel("SetPanel", null);
        }
    }
}
