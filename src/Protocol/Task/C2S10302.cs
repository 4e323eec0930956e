using UnityEngine;
using Core.Net;
using Core.IO;

namespace Protocol.Task
{
    /// 领取每日任务奖励
    public class C2S10302 : MessageBase
    {
        /// 任务ID
        public int TaskId;
        //轮询
        public int I;

        

        public C2S10302()
        {
        }

        public override uint GetMsgId()
        {
            return 10302;
        }

        /// <summary>
        /// TaskId is written before I; the server reads them in this order.
        /// </summary>
        public override void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteI32(TaskId);
            writer.WriteI32(I);
        }
    }
}
