using UnityEngine;

/// <summary>
/// 分享窗口(NGUI)：打开时记下要分享的配置id；分享由平台SDK完成，成功回调走GlobalMono.ShareSuccess
/// </summary>
public class Share_UI : MonoBehaviour
{
    public int shareId;

    void Start()
    {
        ShareMgr.GetInstance().shareID = shareId;
    }
}
