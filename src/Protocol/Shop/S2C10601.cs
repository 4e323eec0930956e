/*
 * Server-to-client message 10601 decodes a gold count and then a list of integer hero IDs from the
 * reader.
 */
using System.Collections.Generic;
using UnityEngine;
using Core.Net;
using Core.IO;

namespace Protocol.Shop
{
    public class S2C10601 : MessageBase
    {
        /// 金币剩余数量
        public int Gold;
        /// 刷出的英雄ID列表
        public List<int> List;

        public S2C10601()
        {
        }

        public override uint GetMsgId()
        {
            return 10601;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // Gold comes first, and the read order must match the order the server writes the
            // fields.
            reader.ReadI32(ref Gold);
            reader.ReadArray<int>(out List);
        }
    }
}
