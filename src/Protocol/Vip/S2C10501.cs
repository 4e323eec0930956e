using Core.IO;
using Core.Net;

namespace Protocol.Vip
{
    //购买月卡返回: 月卡剩余天数
    public class S2C10501 : MessageBase
    {
        public int MonthCardDay;
        public S2C10501(): base()
        {
        }

        public override uint GetMsgId()
        {
            return 10501u;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref MonthCardDay);
        }
    }
}
