using UnityEngine;

/// <summary>
/// 设备号：游客登录用
/// </summary>
public static class DeviceIdMgr
{
    public static string GetDeviceId()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }
}
