using System;
using System.Collections.Generic;

namespace Core.Net
{
    /// <summary>
    /// 消息号 -> 下行消息类
    /// </summary>
    public static class MsgPool
    {
        private static readonly Dictionary<int, Func<MessageBase>> mCreators = new Dictionary<int, Func<MessageBase>>();

        public static void RegistMsg<T>(int msgId) where T : MessageBase, new()
        {
            lock (mCreators)
            {
                mCreators[msgId] = () => new T();
            }
        }

        /// <summary> 未注册的消息号返回null </summary>
        public static MessageBase Create(int msgId)
        {
            Func<MessageBase> creator;
            lock (mCreators)
            {
                if (!mCreators.TryGetValue(msgId, out creator)) return null;
            }
            return creator();
        }

        public static MessageBase Create(uint msgId)
        {
            return msgId > int.MaxValue ? null : Create((int)msgId);
        }
    }
}
