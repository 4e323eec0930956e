using System;
using System.Collections.Generic;
using UnityEngine;

namespace Core
{
    /// <summary>
    /// 管理器中心: Add时用自身初始化管理器, 每帧调用所有管理器的Update(是否工作由各管理器的Enabled自己决定,
    /// 如HeartbeatMgr登录后才打开), 场景切换时保留.
    /// 管理器在Start时视为就绪(同一场景里所有Awake之后), 之前的WaitForInit回调此时执行, 之后的立即执行.
    /// </summary>
    public class MgrCenter : MonSingleton<MgrCenter>
    {
        private readonly List<IManager> mManagers = new List<IManager>();
        private List<Action> mInitCallbacks = new List<Action>();
        private bool mInited;

        private void Awake()
        {
            SetInst(this);
            DontDestroyOnLoad(gameObject);
        }

        private void Start()
        {
            mInited = true;
            var callbacks = mInitCallbacks;
            mInitCallbacks = new List<Action>();
            for (int i = 0; i < callbacks.Count; i++)
            {
                callbacks[i]();
            }
        }

        public void Add(IManager mgr)
        {
            if (mgr == null || mManagers.Contains(mgr))
            {
                return;
            }
            mManagers.Add(mgr);
            mgr.Initialize(this);
        }

        public void WaitForInit(Action callback)
        {
            if (callback == null)
            {
                return;
            }
            if (mInited)
            {
                callback();
                return;
            }
            mInitCallbacks.Add(callback);
        }

        private void Update()
        {
            for (int i = 0; i < mManagers.Count; i++)
            {
                try
                {
                    mManagers[i].Update();
                }
                catch (Exception e)
                {
                    // 一个管理器出错不影响其他管理器(网络消息等)
                    Debug.LogError(e.ToString());
                }
            }
        }
    }
}
