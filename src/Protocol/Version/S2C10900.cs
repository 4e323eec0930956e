using Core.IO;
using Core.Net;

namespace Protocol.Version
{
    //版本信息 (只在MsgTable中注册)
    public class S2C10900 : MessageBase
    {
        public S2C10900(): base()
        {
        }

        public override uint GetMsgId()
        {
            return 10900u;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
        }
    }
}
