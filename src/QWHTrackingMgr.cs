using UnityEngine;

/// <summary>
/// 热云追踪SDK的封装。本机没有接入，只写日志
/// </summary>
public class QWHTrackingMgr : Core.MonSingleton<QWHTrackingMgr>
{
    public void HTrackingInit(string userId, bool isRegister)
    {
        Debug.Log("HTracking: " + (isRegister ? "register " : "login ") + userId);
    }
}
