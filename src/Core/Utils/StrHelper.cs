namespace Core.Utils
{
    public static class StrHelper
    {
        /// <summary> 按GBK宽度计算长度: ASCII字符算1, 中文等其他字符算2 </summary>
        public static int GetStrByteLen(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return 0;
            }
            int len = 0;
            for (int i = 0; i < str.Length; i++)
            {
                len += str[i] < 0x80 ? 1 : 2;
            }
            return len;
        }
    }
}
