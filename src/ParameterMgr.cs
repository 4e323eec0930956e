using UnityEngine;

/// <summary>
/// 资源路径参数
/// </summary>
public static class ParameterMgr
{
    //本地资源根路径(WWW用)
    public static string GetAssetsPath()
    {
        return "file://" + Application.dataPath + "/StreamingAssets/";
    }
}
