using System;
using System.Collections.Generic;
using UnityEngine;

namespace Core.Module
{
    /// <summary>
    /// 模块中心: 登记模块, 转发通知.
    /// SendNotify先调用登记了该通知的模块的HandleNotify, 再通知AddNotifyListener添加的监听者(Data为通知数据本身).
    /// </summary>
    public class ModuleMgr : Singleton<ModuleMgr>, IManager
    {
        private readonly Dictionary<string, IModule> mModules = new Dictionary<string, IModule>();
        private readonly Dictionary<string, List<IModule>> mNotifyMap = new Dictionary<string, List<IModule>>();
        private readonly BaseDispatcher mNotifyListeners = new BaseDispatcher("ModuleMgr.notify", new Log.DefaultLogger("ModuleMgr"));

        public bool Enabled { get; set; }

        public void Initialize(MonoBehaviour mb)
        {
        }

        public void Update()
        {
        }

        public void RegisterModule(IModule module)
        {
            if (module == null || string.IsNullOrEmpty(module.Id))
            {
                return;
            }
            mModules[module.Id] = module;
        }

        public void UnRegisterModule(IModule module)
        {
            if (module == null || string.IsNullOrEmpty(module.Id))
            {
                return;
            }
            IModule old;
            if (mModules.TryGetValue(module.Id, out old) && ReferenceEquals(old, module))
            {
                mModules.Remove(module.Id);
            }
            foreach (var list in mNotifyMap.Values)
            {
                list.Remove(module);
            }
        }

        public void RegisterNotify(IModule module, string notifyName)
        {
            if (module == null || notifyName == null)
            {
                return;
            }
            List<IModule> list;
            if (!mNotifyMap.TryGetValue(notifyName, out list))
            {
                list = new List<IModule>();
                mNotifyMap[notifyName] = list;
            }
            if (!list.Contains(module))
            {
                list.Add(module);
            }
        }

        public void UnRegisterNotify(IModule module, string notifyName)
        {
            List<IModule> list;
            if (notifyName != null && mNotifyMap.TryGetValue(notifyName, out list))
            {
                list.Remove(module);
            }
        }

        public CallbackVo SendNotify(string notifyName, object notifyData)
        {
            var vo = new CallbackVo(notifyName, notifyData, null, this, 0, false, false, null, null, int.MinValue);
            List<IModule> list;
            if (notifyName != null && mNotifyMap.TryGetValue(notifyName, out list))
            {
                IModule[] modules = list.ToArray();
                for (int i = 0; i < modules.Length; i++)
                {
                    modules[i].HandleNotify(notifyName, notifyData);
                }
            }
            mNotifyListeners.Dispatch(notifyName, notifyData, this);
            return vo;
        }

        public void AddNotifyListener(string notifyName, Action<CallbackVo> listener)
        {
            mNotifyListeners.AddEventListener(notifyName, listener);
        }

        public void RemoveNotifyListener(string notifyName, Action<CallbackVo> listener)
        {
            mNotifyListeners.RemoveEventListener(notifyName, listener);
        }
    }
}
