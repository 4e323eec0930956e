/// <summary>
/// 安卓原生工具的封装(渠道号、MAC地址)。本机不是安卓：渠道用默认"QW"，MAC为空
/// </summary>
public class QWNetTools : Core.MonSingleton<QWNetTools>
{
    public string GetChannel(string metaKey)
    {
        return "QW";
    }

    public string GetAndroidMacAddr()
    {
        return string.Empty;
    }
}
