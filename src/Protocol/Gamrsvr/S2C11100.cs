/*
 * Unpacks id 11100: the integers Id and Type, then the strings Content and InsId.
 */
using System;
using Core.Net;
using Core.IO;

namespace Protocol.Gamrsvr
{
    public class S2C11100 : MessageBase
    {
        public int Id;
        public int Type;
        public string Content;
        public string InsId;

        override public uint GetMsgId()
        {
            return 11100;
        }

        /// <summary>
        /// Content is read before InsId, and the two strings are told apart only by their position.
        /// </summary>
        override public void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Id);
            reader.ReadI32(ref Type);
            reader.ReadStr(ref Content, -1);
            reader.ReadStr(ref InsId, -1);
        }
    };
}
