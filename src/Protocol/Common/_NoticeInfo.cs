/*
 * Serializes a notice as level, title, content and time, with the two strings sitting between the
 * integers.
 */
using Core.IO;
using Core.Net;

namespace Protocol.Common
{
    /// <summary>
    /// 公告
    /// </summary>
    public class NoticeInfo : MessageBase
    {
        /// <summary>
        /// 公告等级
        /// </summary>
        public int Level;
        /// <summary>
        /// 标题
        /// </summary>
        public string Title;
        /// <summary>
        /// 内容
        /// </summary>
        public string Content;
        /// <summary>
        /// 时间戳
        /// </summary>
        public int Time;

        /// <summary>
        /// Time is written after both strings, so its position depends on how much the strings
        /// consume when read.
        /// </summary>
        public override void PackMsg(IByteArrayWriter writer)
        {
            writer.WriteI32(Level);
            writer.WriteStr(Title, -1);
            writer.WriteStr(Content, -1);
            writer.WriteI32(Time);
        }

        /// <summary>
        /// Mirrors PackMsg field for field. Reordering either method alone makes every field after
        /// the change decode from the wrong bytes.
        /// </summary>
        public override void UnPackMsg(IByteArrayReader reader)
        {
            reader.ReadI32(ref Level);
            reader.ReadStr(ref Title, -1);
            reader.ReadStr(ref Content, -1);
            reader.ReadI32(ref Time);
        }
    }
}
