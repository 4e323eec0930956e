using Core.IO;
using Core.Net;

namespace Protocol.Vip
{
    //购买月卡
    public class C2S10501 : MessageBase
    {
        public C2S10501(): base()
        {
        }

        public override uint GetMsgId()
        {
            return 10501u;
        }

        public override void PackMsg(IByteArrayWriter writer)
        {
        }
    }
}
