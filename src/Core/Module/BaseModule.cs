/*
 * Serves as the base for singleton MonoBehaviour modules. Awake resolves the module Id, publishes
 * the instance, builds the logger, event dispatcher and a reusable callback object, registers with
 * ModuleMgr, and defers OnInit until MgrCenter reports initialisation. Notifications flow through
 * the central manager: RegisterNotify records a local handler and declares interest, and the
 * manager later calls HandleNotify. Every network listener, dispatcher listener and panel is
 * tagged with ListenerGroupName, so OnDestroy can drop them together before calling the subclass's
 * OnDispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using Singleton;
using Log;
using Core.Net;
using Core.Panel;

namespace Core.Module
{
    public abstract class BaseModule<T> : MonSingleton<T>, IModule where T : MonoBehaviour
    {
        #region IModule

        /// <summary>
        /// Notification names broadcast with the module itself as data: the first after OnInit
        /// completes, the second at the start of OnDestroy.
        /// </summary>
        public const string NofifyRegistModule = "NofifyRegistModule";
        public const string NofifyUnregistModule = "NofifyUnregistModule";

        protected BaseModule() { }

        public string Id { get; private set; }

        /// <summary>
        /// Overriding this to return true makes Awake call DontDestroyOnLoad, so the module
        /// survives scene loads.
        /// </summary>
        protected virtual bool IsGlobalModule()
        {
            return false;
        }

        /// <summary>
        /// Clears everything registered under this module's group (panels and network listeners),
        /// then all notification interests, then the dispatcher.
        /// </summary>
        protected virtual void RemoveAllListener()
        {
            PanelMgr.Inst.UnregPanelByGroup(ListenerGroupName);
            mNetworkMgr.RemoveMsgListenerByGroup(ListenerGroupName);
                       
            UnregAllNotify();

            // Disposed last because panels were registered with this dispatcher; afterwards
            // DispatchEvent refuses to send.
            Dispatcher.Dispose();
        }

        private void Awake()
        {
            if (this.IsGlobalModule())
            {
                DontDestroyOnLoad(this);
            }

            // GetId must return a non-empty string; otherwise Awake throws and the module never
            // registers or initialises.
            this.Id = this.GetId();
            if (string.IsNullOrEmpty(this.Id))
            {
                const string msg = @"必需要在GetName()中返回模块的名字";
                this.mLogger.LogError(msg, "Initialize");
                throw new ArgumentNullException(msg);
            }

            // A module with Id "Bag" gets the group "Module_Bag", which every listener and panel
            // added through this class carries.
            this.ListenerGroupName = "Module_" + this.Id;
            MonSingleton<T>.SetInst(this as T);
            this.mLogger = new DefaultLogger("[Module]" + this.Id);

            this.mModifier = new PropModifier();
            // A single instance is created once and handed to every notification handler, with its
            // Type and Data rewritten on each call through mModifier.
            this.mCallbackVo = new CallbackVo("Default", null, null, this, 0, false, false, this.mModifier, null, int.MinValue);

            // Init
            this.mNotifiMap = new Dictionary<string, Action<CallbackVo>>();
            this.mDispatcher = new BaseDispatcher(this.Id + ".dispatcher", this.mLogger);
            this.mNetworkMgr = Managers.NetMgr.Inst;
            this.mCenter = ModuleMgr.Inst;

            // Registration happens immediately, but OnInit runs only when MgrCenter invokes the
            // callback, so subclasses should not rely on other managers inside Awake.
            this.mCenter.RegisterModule(this);
            MonSingleton<MgrCenter>.Inst.WaitForInit(this.OnModuleInit);
        }

        private void OnModuleInit()
        {
            UnityEngine.Debug.Log(string.Format("<color=yellow>Module: [<color=red>{0}</color>]启动</color>", this.GetId()));
            this.OnInit();
            this.mLogger.LogInfo("Module runing", "OnModuleInit");
            // Announced only after OnInit returns, so listeners see a fully initialised module.
            this.SendNotify(NofifyRegistModule, this);
        }
        
        private void OnDestroy()
        {
            // The unregister notice goes out first, while the notify map and dispatcher are still
            // live.
            this.SendNotify(NofifyUnregistModule, this);
            this.RemoveAllListener();
            this.mCenter.UnRegisterModule(this);
            this.OnDispose();

            UnityEngine.Debug.Log(string.Format("<color=yellow>Module: [<color=red>{0}</color>]关闭</color>", this.GetId()));
        }

        #endregion
        
        #region Module

        /// <summary>
        /// Called by the central manager for notifications this module registered. Unknown names
        /// return silently; a name mapped to a null handler is logged and skipped.
        /// </summary>
        public void HandleNotify(string notifyName, object param = null)
        {
            Action<CallbackVo> hasCallback;
            var success = mNotifiMap.TryGetValue(notifyName, out hasCallback);
            if (success == false) { return; }
            if (hasCallback == null) { mLogger.LogError("hasCallback == null", string.Format("Module({0}).{1}", null, "HandleNotifi")); return; }

            // Sets "Type" and "Data" on the shared modifier and applies them to mCallbackVo before
            // invoking the handler with that same object.
            mModifier.Set("Type", notifyName);
            mModifier.Set("Data", param);
            mCallbackVo.Modify();
            hasCallback(mCallbackVo);
        }
        
        /// <summary> 注册事件处理器 </summary>
        protected void RegisterNotify(string notifyName, Action<CallbackVo> listener)
        {
            // A null listener is ignored. Registering an existing name only logs a warning and
            // replaces the handler, without registering with the centre a second time.
            if (listener == null) { return; }
            if (mNotifiMap.ContainsKey(notifyName))
                mLogger.LogWarning("mListInterestDic.ContainsKey(notifiName)", "RegisterHandleNotifi");
            else
                mCenter.RegisterNotify(this, notifyName);
                
            mNotifiMap[notifyName] = listener;
        }
        /// <summary> 注销将听 </summary>
        protected void UnregisterNotify(string notifyName)
        {
            // A name never registered is ignored; otherwise the centre is told first, then the
            // local entry is removed.
            if (!mNotifiMap.ContainsKey(notifyName))
                return;

            mCenter.UnRegisterNotify(this, notifyName);
            if (mNotifiMap.Remove(notifyName))
                return;

            mLogger.LogError("!mListInterestDic.Remove(notifiName)", "UnRegisterNotifi");
        }
        /// <summary> 注销所有的通知监听</summary>
        protected void UnregAllNotify()
        {
            // 这里必须先转成数组, 因为Unregister会改变这个Collection.
           string[] notifys = mNotifiMap.Keys.ToArray();
           // Iterates over a snapshot of the keys because each UnregisterNotify removes an entry
           // from mNotifiMap.
           for (int i = 0; i < notifys.Length; i++)
            {
                this.UnregisterNotify(notifys[i]);
            }
        }

        /// <summary> 卸载指定名称的panel </summary>
        protected bool UnregPanelByName(string panelName)
        {
            bool success = PanelMgr.Inst.UnregPanelByName(panelName);
            return success;
        }

        /// <summary> 发送通知 </summary>
        /// <param name="notifyName">通知名称</param>
        /// <param name="notifyData">携带的数据</param>
        /// <param name="nextFrame">是否在下一帧发送通知</param>
        /// <param name="sendUiEvent">是否另外发送一个UiEvent事件</param>
        /// <returns></returns>
        protected CallbackVo SendNotify(string notifyName, object notifyData = null, bool nextFrame = false, bool sendUiEvent = true)
        {
            // With sendUiEvent true (the default), the notification is first dispatched locally on
            // this module's dispatcher, then handed to the centre, whose result is returned.
            if (sendUiEvent)
                mDispatcher.DispatchEvent(notifyName, notifyData);
            return mCenter.SendNotify(notifyName, notifyData);
        }
        
        protected abstract string GetId();
        protected abstract void OnInit();
        protected abstract void OnDispose();

        #endregion
        
        #region Dispatcher
        public BaseDispatcher Dispatcher
        {
            get { return mDispatcher; }
        }
        /// <summary> 发送消息 </summary>
        public bool SendMsg(MessageBase msg)
        {
            bool success = this.mNetworkMgr.SendMsg(msg);
            return success;
        }
        /// <summary> 发送请求 </summary>
        public bool Request(MessageBase msg, int responseMsgId, Action<CallbackVo> callback, float timeout = 5)
        {
            bool success = mNetworkMgr.Request(msg, responseMsgId, callback, timeout);
            return success;
        }
        /// <summary> 发送请求 </summary>
        public bool Request<TMsg>(MessageBase sendMsg, Action<TMsg, ResponseVo> callback, object attData = null, float timeout = 5)
            where TMsg : MessageBase
        {
            bool success = mNetworkMgr.Request<TMsg>(sendMsg, callback, attData, timeout);
            return success;
        }

        /// <summary> 添加事件监听 </summary>
        protected void AddEventListener(string type, Action<CallbackVo> callback,
            uint level = 0, bool autoRemove = false, bool cancelable = false)
        {
            mDispatcher.AddEventListener(type, callback, level, autoRemove, cancelable, ListenerGroupName);
        }

        /// <summary> 移除事件监听 </summary>
        protected bool RemoveEventListener(string type, Action<CallbackVo> callback)
        {
            return mDispatcher.RemoveEventListener(type, callback);
        }

        /// <summary> 派发事件 </summary>
        protected void DispatchEvent(string type, params object[] data)
        {
            // Once RemoveAllListener has disposed the dispatcher, events are logged as errors and
            // dropped.
            if (mDispatcher.Disposed)
            {
                Debug.LogError("mDispatcher.Disposed = true");
                return;
            }
            mDispatcher.DispatchEvent(type, data);
        }
        #endregion
        
        #region NetworkMgr
        /// <summary> 添加协议监听. </summary>
        public bool AddMsgListener(int msgId, Action<CallbackVo> listener,
            uint level = 0, bool autoRemove = false, bool cancelable = false)
        {
            // Tagged with the module group so RemoveAllListener removes it via
            // RemoveMsgListenerByGroup.
            bool success = mNetworkMgr.AddMsgListener(msgId, listener, level, autoRemove, cancelable, ListenerGroupName);
            return success;
        }

        /// <summary> 添加协议监听. 默认响应消息体为TMsg的消息 </summary>
        public bool AddMsgListener<TMsg>(Action<CallbackVo> listener,
            uint level = 0, bool autoRemove = false, bool cancelable = false)
            where TMsg : MessageBase
        {
            bool success = mNetworkMgr.AddMsgListener<TMsg>(listener, level, autoRemove, cancelable, ListenerGroupName);
            return success;
        }

        public bool AddMsgListener<TMsg>(Action<TMsg> listener,
            uint level = 0, bool autoRemove = false, bool cancelable = false)
            where TMsg : MessageBase
        {
            bool success = mNetworkMgr.AddMsgListener<TMsg>(listener, level, autoRemove, cancelable, ListenerGroupName);
            return success;
        }

        /// <summary> 移除协议监听. </summary>
        public bool RemoveMsgListener(int msgId, Action<CallbackVo> listener)
        {
            return mNetworkMgr.RemoveMsgListener(msgId, listener);
        }

        public bool RemoveMsgListener<TMsg>(Action<CallbackVo> listener)
            where TMsg : MessageBase
        {
            return mNetworkMgr.RemoveMsgListener<TMsg>(listener);
        }

        public bool RemoveMsgListener<TMsg>(Action<TMsg> listener)
            where TMsg : MessageBase
        {
            return mNetworkMgr.RemoveMsgListener<TMsg>(listener);
        }
        #endregion
        
        #region PanelMgr
        /// <summary> 注册面板 </summary>
        protected void RegisterPanel<TPanel>(string pName, string url, LayerType layer = LayerType.Panel)
            where TPanel : BasePanel
        {
            // The panel gets this module's dispatcher and group, so it is unregistered with the
            // module in RemoveAllListener.
            PanelMgr.Inst.RegisterPanel(typeof(TPanel), pName, url, this.mDispatcher, layer, ListenerGroupName);
        }

        /// <summary> 打开面板 </summary>
        protected bool OpenPanel(string panelName, params object[] paramList)
        {
            return PanelMgr.Inst.OpenPanel(panelName, paramList);
        }

        /// <summary>
        /// Matches the RegisterNotify listener signature, so it can be registered to re-dispatch a
        /// centre notification's Type and Data on the local dispatcher.
        /// </summary>
        protected void UiNotifyHandler(CallbackVo callbackVo)
        {
            mDispatcher.DispatchEvent(callbackVo.Type, callbackVo.Data);
        }

        protected void BackPanel()
        {
            PanelMgr.Inst.Back();
        }
        #endregion

        /// <summary>
        /// Maps notification name to handler; its keys mirror the interests registered with
        /// mCenter.
        /// </summary>
        private Dictionary<string, Action<CallbackVo>> mNotifiMap;
        private CallbackVo mCallbackVo;
        private ModuleMgr mCenter;
        private BaseDispatcher mDispatcher;
        private PropModifier mModifier;
        private Managers.NetMgr mNetworkMgr;

        protected Log.ILogger mLogger;
        protected string ListenerGroupName;

        /// <summary> 模块的加载方式 </summary>
        protected event Func<ModuleLoadType> LoadModuleHandler;
    }
}
