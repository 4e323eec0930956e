/*
 * Describes server message 10006 and fills it from a byte reader. UnPackMsg reads every public
 * field exactly once, in the same order the fields are declared. The fields mix 32-bit integers,
 * three strings, one float, one byte and six lists, so the field list also shows the wire layout.
 * GetMsgId returns the fixed id 10006.
 */
using System.Collections.Generic;
using Core.IO;
using Core.Net;
using Protocol.Common;

namespace Protocol.Authorize
{
    public class S2C10006 : MessageBase
    {
        public string InsId;
        public int AccountId;
        public string UserName;
        public int Uin;
        public int HeroId;
        public int HeroLevel;
        public int UserFace;
        public int UserGold;
        public int UserGem;
        public int UserRank;
        public int UserRankPoint;
        public int VipLevel;
        public float OnlineAWardTime;
        public int NewGiftState;
        public int ChangeName;
        public byte NewPayAwardIn;
        public int Check;
        public int StoryIn;
        public List<int> Attention;
        public List<int> List;
        public List<ItemInfo> Items;
        public int PhoneBinded;
        public int ExchangePwdSeted;
        public int ExchangeLocked;
        public int ExchangePedErrCount;
        public int ChangeNameCount;
        public int Time;
        public int RealName;
        public string LastLoginLocation;
        public int Diamond;
        public List<UserGuideInfo> UserGuide;
        public int NewGiftCountdown;
        public List<CfgKeyInfo> KeyInfo;
        public int Horn;
        public List<int> GiftList;

        public override uint GetMsgId()
        {
            return 10006;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // Each read takes the next value from the reader, so this call order is the byte
            // layout. Adding, dropping or reordering a read shifts every later field and misreads
            // the rest of the message.
            reader.ReadStr(ref InsId, -1);
            reader.ReadI32(ref AccountId);
            reader.ReadStr(ref UserName, -1);
            reader.ReadI32(ref Uin);
            reader.ReadI32(ref HeroId);
            reader.ReadI32(ref HeroLevel);
            reader.ReadI32(ref UserFace);
            reader.ReadI32(ref UserGold);
            reader.ReadI32(ref UserGem);
            reader.ReadI32(ref UserRank);
            reader.ReadI32(ref UserRankPoint);
            reader.ReadI32(ref VipLevel);
            // OnlineAWardTime is the only float in the message, so it is read with ReadFloat
            // between the integer reads.
            reader.ReadFloat(ref OnlineAWardTime);
            reader.ReadI32(ref NewGiftState);
            reader.ReadI32(ref ChangeName);
            // NewPayAwardIn is declared as a byte and read with ReadByte. Changing the field type
            // or the call without the other breaks the layout.
            reader.ReadByte(ref NewPayAwardIn);
            reader.ReadI32(ref Check);
            reader.ReadI32(ref StoryIn);
            // The list fields use ReadArray with an out parameter, so the reader must assign each
            // list. Any list stored in the field before the call is replaced, not appended to.
            reader.ReadArray(out Attention);
            reader.ReadArray(out List);
            reader.ReadArray(out Items);
            reader.ReadI32(ref PhoneBinded);
            reader.ReadI32(ref ExchangePwdSeted);
            reader.ReadI32(ref ExchangeLocked);
            reader.ReadI32(ref ExchangePedErrCount);
            reader.ReadI32(ref ChangeNameCount);
            reader.ReadI32(ref Time);
            reader.ReadI32(ref RealName);
            reader.ReadStr(ref LastLoginLocation, -1);
            reader.ReadI32(ref Diamond);
            reader.ReadArray(out UserGuide);
            reader.ReadI32(ref NewGiftCountdown);
            reader.ReadArray(out KeyInfo);
            reader.ReadI32(ref Horn);
            // GiftList is the last value read; nothing follows it in this message.
            reader.ReadArray(out GiftList);

        }


    }
}
