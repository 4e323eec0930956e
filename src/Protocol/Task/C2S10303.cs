/*
 * Client request 10303 asks for an activity chest, and PackMsg writes a single 32-bit task ID as
 * the whole body.
 */
using UnityEngine;
using Core.Net;
using Core.IO;

namespace Protocol.Task
{
    /// 领取每日A活跃度宝箱
    public class C2S10303 : MessageBase
    {
        /// 任务ID
        public int TaskId;

        

        public C2S10303()
        {
        }

        public override uint GetMsgId()
        {
            return 10303;
        }

        public override void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteI32(TaskId);
        }
    }
}
