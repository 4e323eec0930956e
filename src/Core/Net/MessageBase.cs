using Core.IO;

namespace Core.Net
{
    /// <summary>
    /// 协议消息和协议记录的基类
    /// </summary>
    public class MessageBase
    {
        public MessageBase()
        {
        }

        public MessageBase(ushort mainId, ushort subId)
        {
        }

        /// <summary> 消息号, 记录为0 </summary>
        public virtual uint GetMsgId()
        {
            return 0;
        }

        public virtual void PackMsg(IByteArrayWriter writer)
        {
        }

        public virtual void UnPackMsg(IByteArrayReader reader)
        {
        }
    }
}
