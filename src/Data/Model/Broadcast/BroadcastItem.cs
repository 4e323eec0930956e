namespace Data.Model.Broadcast
{
    /// <summary>
    /// 跑马灯信息
    /// </summary>
    public class BroadcastItem
    {
        public int Index;
        public int Weight;
        public string Info;
    }
}
