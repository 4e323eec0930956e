namespace FairyGUI.Extend
{
    /// <summary>
    /// 事件的发送者(GObject)的data取成指定类型
    /// </summary>
    public static class EventContextExt
    {
        public static bool GetSenderData<T>(this EventContext context, out T data)
        {
            GObject sender = context.sender as GObject;
            if (sender != null && sender.data is T)
            {
                data = (T)sender.data;
                return true;
            }
            data = default(T);
            return false;
        }
    }
}
