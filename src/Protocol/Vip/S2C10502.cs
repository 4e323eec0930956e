using Core.IO;
using Core.Net;

namespace Protocol.Vip
{
    //购买Vip礼包返回 (已废弃, 回应统一到S2C10616)
    public class S2C10502 : MessageBase
    {
        public S2C10502(): base()
        {
        }

        public override uint GetMsgId()
        {
            return 10502u;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
        }
    }
}
