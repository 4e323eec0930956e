/*
 * Client request 10300 asks for the daily tasks, and its PackMsg adds no body bytes to the writer.
 */
using UnityEngine;
using Core.Net;
using Core.IO;

namespace Protocol.Task
{
    /// 请求每日任务
    public class C2S10300 : MessageBase
    {
        

        public C2S10300()
        {
        }

        public override uint GetMsgId()
        {
            return 10300;
        }

        public override void PackMsg(IByteArrayWriter writer)
        {
        }
    }
}
