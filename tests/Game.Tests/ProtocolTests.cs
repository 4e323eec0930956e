using System.Collections.Generic;
using Core.IO;
using Core.Net;
using Protocol.Authorize;
using Protocol.Common;
using Xunit;

namespace Game.Tests
{
    public class ProtocolTests
    {
        private static ByteArray Pack(MessageBase msg)
        {
            ByteArray bytes = new ByteArray();
            msg.PackMsg(bytes);
            return new ByteArray(bytes.ToArray());
        }

        [Fact]
        public void CommonRecords_WithStringAndNestedLists_RoundTrip()
        {
            DJSDayRewardInfo reward = new DJSDayRewardInfo
            {
                Id = 3,
                Score = 4000000000u,
                Name = "冠军 Ace",
                Rewards = new List<ItemInfo> { new ItemInfo { Id = 1003, Count = 2 }, new ItemInfo { Id = 15000, Count = -1 } },
            };
            CfgKeyInfo cfg = new CfgKeyInfo
            {
                Id = 7,
                KeyData = new List<CfgKeyData> { new CfgKeyData { Key = 1, Value = 10 }, new CfgKeyData { Key = 2, Value = 20 } },
            };
            ByteArray bytes = new ByteArray();
            reward.PackMsg(bytes);
            cfg.PackMsg(bytes);

            ByteArray reader = new ByteArray(bytes.ToArray());
            DJSDayRewardInfo reward2 = new DJSDayRewardInfo();
            reward2.UnPackMsg(reader);
            CfgKeyInfo cfg2 = new CfgKeyInfo();
            cfg2.UnPackMsg(reader);

            Assert.Equal(0, reader.Available);
            Assert.Equal(3u, reward2.Id);
            Assert.Equal(4000000000u, reward2.Score);
            Assert.Equal("冠军 Ace", reward2.Name);
            Assert.Equal(new[] { 1003, 15000 }, reward2.Rewards.ConvertAll(i => i.Id));
            Assert.Equal(new[] { 2, -1 }, reward2.Rewards.ConvertAll(i => i.Count));
            Assert.Equal(7, cfg2.Id);
            Assert.Equal(new[] { 10, 20 }, cfg2.KeyData.ConvertAll(d => d.Value));
        }

        [Fact]
        public void MsgPool_CreatesRegisteredS2C_WhichUnpacksWhatWasWritten()
        {
            Protocol.MsgTable.RegistAllMsg();
            Assert.IsType<Protocol.Vip.S2C10501>(MsgPool.Create(10501));
            Assert.IsType<Protocol.Version.S2C10900>(MsgPool.Create(10900u));
            Assert.Null(MsgPool.Create(12345));

            // S2C10006 (user info): strings, int lists, record lists and a record holding a record list, in field order
            ByteArray w = new ByteArray();
            w.WriteStr("ins-1"); w.WriteI32(42); w.WriteStr("玩家Tom"); w.WriteI32(1001);
            for (int i = 0; i < 8; i++) w.WriteI32(i + 1);                          // HeroId .. VipLevel
            w.WriteFloat(12.5f); w.WriteI32(0); w.WriteI32(1); w.WriteByte(1); w.WriteI32(5); w.WriteI32(0);
            w.WriteArray(new List<int> { 1, 0, 1 });                                 // Attention
            w.WriteArray(new List<int>());                                           // List
            w.WriteArray(new List<ItemInfo> { new ItemInfo { Id = 1003, Count = 9 } });
            for (int i = 0; i < 7; i++) w.WriteI32(100 + i);                         // PhoneBinded .. RealName
            w.WriteStr(null);                                                        // LastLoginLocation
            w.WriteI32(77);
            w.WriteArray(new List<UserGuideInfo> { new UserGuideInfo { Type = 2, Step = 3 } });
            w.WriteI32(60);
            w.WriteArray(new List<CfgKeyInfo> { new CfgKeyInfo { Id = 1, KeyData = new List<CfgKeyData> { new CfgKeyData { Key = 5, Value = 6 } } } });
            w.WriteI32(3);
            w.WriteArray<int>(null);                                                 // GiftList

            MessageBase created = MsgPool.Create(10006);
            S2C10006 msg = Assert.IsType<S2C10006>(created);
            ByteArray r = new ByteArray(w.ToArray());
            msg.UnPackMsg(r);

            Assert.Equal(0, r.Available);
            Assert.Equal("ins-1", msg.InsId);
            Assert.Equal("玩家Tom", msg.UserName);
            Assert.Equal(8, msg.VipLevel);
            Assert.Equal(12.5f, msg.OnlineAWardTime);
            Assert.Equal(1, msg.NewPayAwardIn);
            Assert.Equal(new List<int> { 1, 0, 1 }, msg.Attention);
            Assert.Empty(msg.List);
            Assert.Equal(9, msg.Items[0].Count);
            Assert.Equal(106, msg.RealName);
            Assert.Null(msg.LastLoginLocation);
            Assert.Equal(77, msg.Diamond);
            Assert.Equal(3, msg.UserGuide[0].Step);
            Assert.Equal(6, msg.KeyInfo[0].KeyData[0].Value);
            Assert.Equal(3, msg.Horn);
            Assert.Null(msg.GiftList);
        }

        [Fact]
        public void NullAndEmpty_StringsAndLists_TakeTheirPaths()
        {
            ByteArray w = new ByteArray();
            w.WriteStr(null);
            w.WriteStr("");
            w.WriteArray<int>(null);
            w.WriteArray(new List<uint>());
            w.WriteArray<ItemInfo>(null);
            // little-endian int32 -1 for null, 0 for empty
            Assert.Equal(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0, 0, 0, 0 }, w.ToArray()[..8]);

            ByteArray r = new ByteArray(w.ToArray());
            string s1 = "x", s2 = null;
            r.ReadStr(ref s1, -1);
            r.ReadStr(ref s2);
            r.ReadArray(out List<int> ints);
            r.ReadArray(out List<uint> uints);
            r.ReadArray(out List<ItemInfo> items);
            Assert.Null(s1);
            Assert.Equal("", s2);
            Assert.Null(ints);
            Assert.NotNull(uints);
            Assert.Empty(uints);
            Assert.Null(items);
            Assert.Equal(0, r.Available);
        }

        [Fact]
        public void Frame_IsLengthThenIdThenBody_LittleEndian()
        {
            byte[] frame = NetworkCore.Pack(new Protocol.Share.C2S11000 { Id = 0x01020304 });
            // length 8 (id + body), id 11000 = 0x2AF8, body
            Assert.Equal(new byte[] { 8, 0, 0, 0, 0xF8, 0x2A, 0, 0, 4, 3, 2, 1 }, frame);
        }
    }
}
