/*
 * Client request 10304 refreshes activity, and its PackMsg adds nothing to the writer.
 */
using UnityEngine;
using Core.Net;
using Core.IO;

namespace Protocol.Task
{
    /// 活跃度刷新
    public class C2S10304 : MessageBase
    {
        

        public C2S10304()
        {
        }

        public override uint GetMsgId()
        {
            return 10304;
        }

        public override void PackMsg(IByteArrayWriter writer)
        {
        }
    }
}
