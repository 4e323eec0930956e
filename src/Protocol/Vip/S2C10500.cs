using Core.IO;
using Core.Net;

namespace Protocol.Vip
{
    //Vip信息 (只在MsgTable中注册)
    public class S2C10500 : MessageBase
    {
        public S2C10500(): base()
        {
        }

        public override uint GetMsgId()
        {
            return 10500u;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
        }
    }
}
