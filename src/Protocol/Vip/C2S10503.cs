using Core.IO;
using Core.Net;

namespace Protocol.Vip
{
    //领取月卡当日金币
    public class C2S10503 : MessageBase
    {
        public C2S10503(): base()
        {
        }

        public override uint GetMsgId()
        {
            return 10503u;
        }

        public override void PackMsg(IByteArrayWriter writer)
        {
        }
    }
}
