/*
 * Notice data read from a JSON node. SetDataByJson copies the title, time, level and content keys
 * into fields.
 */
using SimpleJSON;

namespace Data.Model.Notice
{
    public class NoticeVo
    {
        public int Level;
        public string Title;
        public string Content;
        public int Time;

        public void SetDataByJson(JSONNode node)
        {
            Title = node["title"].Value;
            Time = node["time"].AsInt;
            Level = node["level"].AsInt;
            Content = node["content"].Value;
        }
    }
}
