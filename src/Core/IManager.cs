using UnityEngine;

namespace Core
{
    /// <summary> 由MgrCenter初始化并逐帧驱动的管理器 </summary>
    public interface IManager
    {
        bool Enabled { get; set; }

        void Initialize(MonoBehaviour mb);

        void Update();
    }
}
