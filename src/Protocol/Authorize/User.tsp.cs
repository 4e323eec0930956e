/*
 * Builds and decodes the messages used while logging in. C2S classes write their public fields
 * through PackMsg, and S2C classes fill theirs through UnPackMsg. A request and its reply share a
 * numeric id (10000 for both C2S10000 and S2C10000, for example), so the direction is carried by
 * the class, not by the id. Callers set a request's fields before PackMsg runs. The write or read
 * order inside each method is the wire layout and must match the server byte for byte. The classes
 * keep no shared state.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using Core;
using Core.IO;
using Core.Net;
using Core.Utils;
using Protocol.Common;

namespace Protocol.Authorize
{
    //用户登陆(http)
    public class C2S10000 : MessageBase
    {
        /// <summary>
        /// The eleven fields are written in declaration order, six strings and five ints
        /// interleaved: three strings, three ints, two strings, two ints, then a final string.
        /// </summary>
        public string DeviceId;
        public string Account;
        public string Passwd;
        public int NewFlag;
        public int Source;
        public int ChgAccountFlag;
        public string Version;
        public string Channel;
        public int Type;
        public int IsSimulator;
        public string PhysicalIp;
        public C2S10000(): base()
        {
        }
        
        public override uint GetMsgId()
        {
            return 10000u;
        }

        /// <summary>
        /// Each write appends to the writer in call order, so a field inserted anywhere changes the
        /// offset of everything after it.
        /// </summary>
        public override void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteStr(DeviceId);
            writer.WriteStr(Account);
            writer.WriteStr(Passwd);
            writer.WriteI32(NewFlag);
            writer.WriteI32(Source);
            writer.WriteI32(ChgAccountFlag);
            writer.WriteStr(Version);
            writer.WriteStr(Channel);
            writer.WriteI32(Type);
            writer.WriteI32(IsSimulator);
            writer.WriteStr(PhysicalIp);
        }
    }

    //对Sid的校验
    public class C2S10001 : MessageBase
    {
        public int Uin;
        public C2S10001(): base()
        {
        }
        
        public override uint GetMsgId()
        {
            return 10001u;
        }

        public override void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteI32(Uin);
        }
    }

    //验证版本(在安全模式下是连接成功让validate_version)
    public class C2S10002 : MessageBase
    {
        /// <summary>
        /// Version is an int here, whereas C2S10000 sends Version as a string, so the same value
        /// cannot be passed to both without conversion.
        /// </summary>
        public int Version;
        public string Channel;
        public C2S10002(): base()
        {
        }
        
        public override uint GetMsgId()
        {
            return 10002u;
        }

        public override void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteI32(Version);
            writer.WriteStr(Channel);
        }
    }

    //返回渠道信息
    public class C2S10003 : MessageBase
    {
        public C2S10003(): base()
        {
        }
        
        public override uint GetMsgId()
        {
            return 10003u;
        }

        /// <summary>
        /// With no fields, nothing is written, so the request is identified by its id alone.
        /// </summary>
        public override void PackMsg(IByteArrayWriter writer)
        {
        }
    }

    // 获得玩家封号信息
    public class C2S10004 : MessageBase
    {
        /// <summary>
        /// C2S10001, C2S10004 and C2S10005 have the same layout, one int Uin, and only the id from
        /// GetMsgId tells them apart.
        /// </summary>
        public int Uin;
        public C2S10004(): base()
        {
        }
        
        public override uint GetMsgId()
        {
            return 10004u;
        }

        public override void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteI32(Uin);
        }
    }

    // 获得封号玩家昵称
    public class C2S10005 : MessageBase
    {
        public int Uin;
        public C2S10005(): base()
        {
        }
        
        public override uint GetMsgId()
        {
            return 10005u;
        }

        public override void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteI32(Uin);
        }
    }

    //获取手机验证码
    public class C2S10009 : MessageBase
    {
        public string PhoneNum;
        public int Source;
        public C2S10009(): base()
        {
        }
        
        public override uint GetMsgId()
        {
            return 10009u;
        }

        public override void PackMsg(IByteArrayWriter writer)
        {
            // PhoneNum is written before Source, a string then an int.
            writer.WriteStr(PhoneNum);
            writer.WriteI32(Source);
        }
    }

    //手机号修改密码
    public class C2S10010 : MessageBase
    {
        public string PhoneNum;
        /// <summary>
        /// Code travels as a 32-bit integer, so the payload is PhoneNum string, Code int, Source
        /// int, then Passwd string.
        /// </summary>
        public int Code;
        public int Source;
        public string Passwd;
        public C2S10010(): base()
        {
        }
        
        public override uint GetMsgId()
        {
            return 10010u;
        }

        public override void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteStr(PhoneNum);
            writer.WriteI32(Code);
            writer.WriteI32(Source);
            writer.WriteStr(Passwd);
        }
    }

    //用户验证返回
    public class S2C10000 : MessageBase
    {
        /// <summary>
        /// The declaration order here differs from the wire order. UnPackMsg is the authority and
        /// reads Errcode, Uin, Nick, Note, Newuser, Channel, Source, then Version.
        /// </summary>
        public int Errcode;
        public string Note;
        public int Newuser;
        public int Uin;
        public string Nick;
        public string Channel;
        public int Source;
        public string Version;
        public S2C10000(): base()
        {
        }
        
        public override uint GetMsgId()
        {
            return 10000u;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // Reordering these reads to match the declarations would misalign the payload, because
            // Uin and Nick come before Note on the wire.
            reader.ReadI32(ref Errcode);
            reader.ReadI32(ref Uin);
            reader.ReadStr(ref Nick);
            reader.ReadStr(ref Note);
            reader.ReadI32(ref Newuser);
            reader.ReadStr(ref Channel);
            reader.ReadI32(ref Source);
            reader.ReadStr(ref Version);
        }
    }

    //对Sid的校验返回
    public class S2C10001 : MessageBase
    {
        public int Errcode;
        public S2C10001(): base()
        {
        }
        
        public override uint GetMsgId()
        {
            return 10001u;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // The reply carries only the error code, with no echo of the Uin sent in C2S10001.
            reader.ReadI32(ref Errcode);
        }
    }

    //返回系统提示
    public class S2C10002 : MessageBase
    {
        /// <summary>
        /// NoticeList is assigned through an out parameter, so any list set before UnPackMsg is
        /// replaced rather than appended to.
        /// </summary>
        public List<Protocol.Common.NoticeInfo> NoticeList;
        public S2C10002(): base()
        {
        }
        
        public override uint GetMsgId()
        {
            return 10002u;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // The element layout is defined by NoticeInfo, not here; this call reads the whole
            // sequence of notices as the message's entire payload.
            reader.ReadArray<Protocol.Common.NoticeInfo>(out NoticeList);
        }
    }

    //返回碎片时间和补餐时间
    public class S2C10003 : MessageBase
    {
        public int Time;
        public S2C10003(): base()
        {
        }
        
        public override uint GetMsgId()
        {
            return 10003u;
        }

        public override void UnPackMsg(IByteArrayReader reader)
        {
            // The whole payload is one 32-bit int stored in Time.
            reader.ReadI32(ref Time);
        }
    }
}
