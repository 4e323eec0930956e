using UnityEngine;

namespace FairyGUI.Extend
{
    /// <summary> 判断一个对象(的位置)是否落在容器的区域内(全局坐标) </summary>
    public class CollisionSys
    {
        private Rect mBound;

        public void UpdateContainerBound(GComponent container)
        {
            if (container == null)
            {
                mBound = new Rect(0, 0, 0, 0);
                return;
            }
            Vector2 min = container.LocalToGlobal(Vector2.zero);
            Vector2 max = container.LocalToGlobal(new Vector2(container.width, container.height));
            mBound = Rect.MinMaxRect(min.x, min.y, max.x, max.y);
        }

        public bool TestByPoint(GGraph graph)
        {
            if (graph == null)
            {
                return false;
            }
            return mBound.Contains(graph.LocalToGlobal(Vector2.zero));
        }
    }
}
