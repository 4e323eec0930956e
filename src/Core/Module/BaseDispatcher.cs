using System;
using System.Collections.Generic;

namespace Core.Module
{
    /// <summary>
    /// 事件派发器.
    /// 同一事件的监听者按level从高到低执行, level相同按添加顺序; 同一个回调对同一事件只登记一次(再次添加会更新其设置).
    /// autoRemove的监听者执行一次后移除; cancelable的监听者可以调用CallbackVo.Cancel()阻止后面的监听者.
    /// group用来成组移除(模块卸载时移除它登记的全部监听).
    /// </summary>
    public class BaseDispatcher : IDisposer
    {
        private class Listener
        {
            public Action<CallbackVo> Callback;
            public uint Level;
            public bool AutoRemove;
            public bool Cancelable;
            public string Group;
            public bool Removed;
        }

        private readonly string mName;
        private readonly Log.ILogger mLogger;
        private Dictionary<string, List<Listener>> mListeners = new Dictionary<string, List<Listener>>();

        public BaseDispatcher(string name, Log.ILogger logger)
        {
            mName = name;
            mLogger = logger;
        }

        public bool Disposed { get; private set; }

        public void AddEventListener(string type, Action<CallbackVo> callback, uint level = 0, bool autoRemove = false,
            bool cancelable = false, string group = null)
        {
            if (Disposed || type == null || callback == null)
            {
                if (Disposed && mLogger != null)
                {
                    mLogger.LogWarning(mName + " disposed, listener of " + type + " ignored", "AddEventListener");
                }
                return;
            }

            List<Listener> list;
            if (!mListeners.TryGetValue(type, out list))
            {
                list = new List<Listener>();
                mListeners[type] = list;
            }

            int old = Find(list, callback);
            if (old >= 0)
            {
                list[old].Removed = true;
                list.RemoveAt(old);
            }

            var listener = new Listener();
            listener.Callback = callback;
            listener.Level = level;
            listener.AutoRemove = autoRemove;
            listener.Cancelable = cancelable;
            listener.Group = group;

            int index = list.Count;
            while (index > 0 && list[index - 1].Level < level)
            {
                index--;
            }
            list.Insert(index, listener);
        }

        public bool RemoveEventListener(string type, Action<CallbackVo> callback)
        {
            List<Listener> list;
            if (type == null || !mListeners.TryGetValue(type, out list))
            {
                return false;
            }
            int index = Find(list, callback);
            if (index < 0)
            {
                return false;
            }
            list[index].Removed = true;
            list.RemoveAt(index);
            return true;
        }

        /// <summary> 移除某组的全部监听 </summary>
        public void RemoveEventListenerByGroup(string group)
        {
            foreach (var list in mListeners.Values)
            {
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    if (list[i].Group == group)
                    {
                        list[i].Removed = true;
                        list.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary> 派发事件, CallbackVo.Data为参数数组 </summary>
        public void DispatchEvent(string type, params object[] data)
        {
            Dispatch(type, data, this);
        }

        /// <summary> 派发事件, CallbackVo.Data为data本身; 返回是否被取消 </summary>
        internal bool Dispatch(string type, object data, object sender)
        {
            List<Listener> list;
            if (Disposed || type == null || !mListeners.TryGetValue(type, out list) || list.Count == 0)
            {
                return false;
            }

            Listener[] snapshot = list.ToArray();
            for (int i = 0; i < snapshot.Length; i++)
            {
                Listener listener = snapshot[i];
                if (listener.Removed)
                {
                    continue;
                }
                if (listener.AutoRemove)
                {
                    listener.Removed = true;
                    list.Remove(listener);
                }

                var vo = new CallbackVo(type, data, this, sender, listener.Level, listener.AutoRemove,
                    listener.Cancelable, null, listener.Group, i);
                listener.Callback(vo);

                if (vo.Canceled)
                {
                    return true;
                }
                if (Disposed)
                {
                    break;
                }
            }
            return false;
        }

        public void Dispose()
        {
            if (Disposed)
            {
                return;
            }
            Disposed = true;
            foreach (var list in mListeners.Values)
            {
                foreach (var listener in list)
                {
                    listener.Removed = true;
                }
            }
            mListeners.Clear();
        }

        private static int Find(List<Listener> list, Action<CallbackVo> callback)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Callback == callback)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
