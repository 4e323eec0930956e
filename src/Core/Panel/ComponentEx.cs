using UnityEngine;

namespace Core.Panel
{
    public static class ComponentEx
    {
        /// <summary> 取GameObject上第一个实现了接口TI的组件 </summary>
        public static Component GetCompByInterface<TI>(GameObject go) where TI : class
        {
            if (go == null)
            {
                return null;
            }
            Component[] comps = go.GetComponents<Component>();
            for (int i = 0; i < comps.Length; i++)
            {
                if (comps[i] is TI)
                {
                    return comps[i];
                }
            }
            return null;
        }
    }
}
