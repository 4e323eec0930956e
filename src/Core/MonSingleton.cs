using UnityEngine;

namespace Core
{
    /// <summary>
    /// MonoBehaviour单例.
    /// Inst: 已登记的实例, 否则在场景中查找(FindObjectOfType), 再没有就新建一个以类型命名的GameObject并挂上组件
    /// (SDK封装、ResMgr等都是首次访问时才出现的).
    /// IsExist: 只检查, 从不创建.
    /// </summary>
    public class MonSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T mInst;

        public static T Inst
        {
            get
            {
                if (mInst == null)
                {
                    mInst = Object.FindObjectOfType<T>();
                }
                if (mInst == null)
                {
                    var go = new GameObject(typeof(T).Name);
                    T comp = go.AddComponent<T>();
                    // Awake里可能已经SetInst
                    if (mInst == null)
                    {
                        mInst = comp;
                    }
                }
                return mInst;
            }
        }

        /// <summary>
        /// 单例是否存在(不会创建).
        /// </summary>
        /// <param name="find">还没有登记实例时, 到场景里查找并登记</param>
        /// <param name="checkActive">还要求实例处于激活并启用状态</param>
        public static bool IsExist(bool find = false, bool checkActive = false)
        {
            if (mInst == null && find)
            {
                mInst = Object.FindObjectOfType<T>();
            }
            if (mInst == null)
            {
                return false;
            }
            if (checkActive)
            {
                return mInst.isActiveAndEnabled;
            }
            return true;
        }

        protected static void SetInst(T inst)
        {
            mInst = inst;
        }
    }
}
