/*
 * Decodes message 10301, whose body is a single integer task ID stored in Id.
 */
using UnityEngine;
using Core.Net;
using Core.IO;

namespace Protocol.Task
{
    /// 刷新每日任务
    public class S2C10301 : MessageBase
    {
        /// 任务ID
        public int Id;

        

        public S2C10301()
        {
        }

        public override uint GetMsgId()
        {
            return 10301;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // This is the only field, and nothing follows it.
            reader.ReadI32(ref Id);
        }
    }
}
