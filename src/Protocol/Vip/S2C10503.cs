using Core.IO;
using Core.Net;

namespace Protocol.Vip
{
    //领取月卡当日金币返回: 金币数
    public class S2C10503 : MessageBase
    {
        public int Gold;
        public S2C10503(): base()
        {
        }

        public override uint GetMsgId()
        {
            return 10503u;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Gold);
        }
    }
}
