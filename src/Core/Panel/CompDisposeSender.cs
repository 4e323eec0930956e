using System;
using UnityEngine;

namespace Core.Panel
{
    /// <summary> GameObject销毁时通知(参数为该GameObject) </summary>
    public class CompDisposeSender : MonoBehaviour
    {
        public Action<object> EventDispose;

        private void OnDestroy()
        {
            var handler = EventDispose;
            EventDispose = null;
            if (handler != null)
            {
                handler(gameObject);
            }
        }
    }
}
