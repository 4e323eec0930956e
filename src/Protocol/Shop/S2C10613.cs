/*
 * Decodes message 10613, whose only field is an integer status: 0 means closed and 1 means open.
 */
using UnityEngine;
using Core.Net;
using Core.IO;

namespace Protocol.Shop
{
    public class S2C10613 : MessageBase
    {
        ///开启状态0-关闭1-开启
        public int Status;

        public S2C10613()
        {
        }

        public override uint GetMsgId()
        {
            return 10613;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Status);
        }
    }
}
