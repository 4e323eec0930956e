/*
 * Serializes one mail as four fixed-width header fields, then the attachment list, then the title
 * and content strings, with UnPackMsg reading in the order PackMsg writes.
 */
using Core.IO;
using Core.Net;
using System.Collections.Generic;

namespace Protocol.Common
{
    public class MailInfo : MessageBase
    {
        public uint MailId;
        public uint MailType;
        public int Status;
        public uint CreateTime;
        /// <summary>
        /// UnPackMsg fills this through an out parameter, so unpacking replaces the list reference
        /// instead of adding to an existing list.
        /// </summary>
        public List<ItemInfo> Attachments;
        public string Title;
        public string Content;

        public override void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteU32(MailId);
            writer.WriteU32(MailType);
            writer.WriteI32(Status);
            writer.WriteU32(CreateTime);
            writer.WriteArray(Attachments);
            writer.WriteStr(Title, -1);
            writer.WriteStr(Content, -1);
        }
        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadU32(ref MailId);
            reader.ReadU32(ref MailType);
            reader.ReadI32(ref Status);
            reader.ReadU32(ref CreateTime);
            reader.ReadArray(out Attachments);
            reader.ReadStr(ref Title, -1);
            reader.ReadStr(ref Content, -1);
        }
    }
}
