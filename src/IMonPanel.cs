/// <summary> NGUI的MonoBehaviour窗口(UIMgr管理) </summary>
public interface IMonPanel
{
    bool CanBack { get; }

    bool Close();
}
