/*
 * Decodes server-to-client messages that update a player's balances and profile values. Each class
 * pairs a fixed id from GetMsgId with an UnPackMsg that fills its public fields from the reader.
 * The reads take the payload in sequence, so the order of calls inside each UnPackMsg is the wire
 * layout: moving, adding or dropping a read shifts every later field. No class here writes data,
 * and the classes share no state; every payload is made of 32-bit integers and strings.
 */
using System.Net.Sockets;
using Core;
using Core.IO;
using Core.Net;
using Core.Utils;
using Protocol.Common;

namespace Protocol.Attr
{
    //充值更新
    public class S2C11201 : MessageBase
    {
        /// <summary>
        /// Result, UserName and UserGold are read in that order, so the payload is an int, a
        /// string, then an int.
        /// </summary>
        public int Result;
        public string UserName;
        public int UserGold;
        public S2C11201(): base()
        {
        }
        
        /// <summary>
        /// The returned id is the only thing in this class that ties an incoming payload to it, so
        /// it must equal the id the server sends for this layout.
        /// </summary>
        public override uint GetMsgId()
        {
            return 11201u;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // Swapping these reads would pair the wrong bytes with each field, because an int and
            // a string take different shapes on the wire.
            reader.ReadI32(ref Result);
            reader.ReadStr(ref UserName);
            reader.ReadI32(ref UserGold);
        }
    }

    //充值更新
    public class S2C11202 : MessageBase
    {
        public int Result;
        public S2C11202(): base()
        {
        }
        
        public override uint GetMsgId()
        {
            return 11202u;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // The whole payload is one int; any bytes after it are not consumed by this method.
            reader.ReadI32(ref Result);
        }
    }

    //充值更新
    public class S2C11203 : MessageBase
    {
        public int Result;
        public S2C11203(): base()
        {
        }
        
        public override uint GetMsgId()
        {
            return 11203u;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Result);
        }
    }

    //充值更新
    public class S2C11204 : MessageBase
    {
        public int Result;
        public S2C11204(): base()
        {
        }
        
        public override uint GetMsgId()
        {
            return 11204u;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Result);
        }
    }

    public class S2C11205 : MessageBase
    {
        /// <summary>
        /// Rank and RankPoint arrive as two consecutive 32-bit integers, with the rank first.
        /// </summary>
        public int Rank;
        public int RankPoint;
        public S2C11205(): base()
        {
        }
        
        public override uint GetMsgId()
        {
            return 11205u;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // Keep Rank before RankPoint: both are ints, so a swap would still decode cleanly but
            // would put each value in the other's field.
            reader.ReadI32(ref Rank);
            reader.ReadI32(ref RankPoint);
        }
    }

    //更新平台金钻
    public class S2C11206 : MessageBase
    {
        public int Result;
        public S2C11206(): base()
        {
        }
        
        public override uint GetMsgId()
        {
            return 11206u;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Result);
        }
    }

    //更新金币
    public class S2C11207 : MessageBase
    {
        public int Gold;
        public S2C11207(): base()
        {
        }
        
        public override uint GetMsgId()
        {
            return 11207u;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // One int carries the new gold value; the message has no result code.
            reader.ReadI32(ref Gold);
        }
    }

    //更新钻石
    public class S2C11208 : MessageBase
    {
        public int Gem;
        public S2C11208(): base()
        {
        }
        
        public override uint GetMsgId()
        {
            return 11208u;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // One int carries the new gem value; the layout is the same as S2C11207 and differs
            // only in its id.
            reader.ReadI32(ref Gem);
        }
    }

    //更新平台银子
    public class S2C11209 : MessageBase
    {
        public int Diamond;
        public S2C11209(): base()
        {
        }
        
        public override uint GetMsgId()
        {
            return 11209u;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // The single int is stored in Diamond, and the field name is what code reading this
            // message sees.
            reader.ReadI32(ref Diamond);
        }
    }

    //更新VIP等级
    public class S2C11210 : MessageBase
    {
        public int Result;
        public S2C11210(): base()
        {
        }
        
        public override uint GetMsgId()
        {
            return 11210u;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // The payload is a single int read into Result, with no other fields.
            reader.ReadI32(ref Result);
        }
    }

    //返回玩家个性签名
    public class S2C11211 : MessageBase
    {
        /// <summary>
        /// Result comes before Signature on the wire, unlike S2C11212, whose payload is the
        /// signature string alone.
        /// </summary>
        public int Result;
        public string Signature;
        public S2C11211(): base()
        {
        }
        
        public override uint GetMsgId()
        {
            return 11211u;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Result);
            reader.ReadStr(ref Signature);
        }
    }

    //返回设置个性签名
    public class S2C11212 : MessageBase
    {
        public string Signature;
        public S2C11212(): base()
        {
        }
        
        public override uint GetMsgId()
        {
            return 11212u;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // The whole payload is one string, with no leading result code.
            reader.ReadStr(ref Signature);
        }
    }

    //返回角色喇叭数
    public class S2C11213 : MessageBase
    {
        public int Horn;
        public S2C11213(): base()
        {
        }
        
        public override uint GetMsgId()
        {
            return 11213u;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // Horn is a single int; like the balance messages above, it carries no result code.
            reader.ReadI32(ref Horn);
        }
    }
}
