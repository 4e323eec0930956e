namespace Core
{
    /// <summary> 普通单例: 首次访问Inst时创建 </summary>
    public class Singleton<T> : IDisposer where T : class, new()
    {
        private static T mInst;

        public static T Inst
        {
            get
            {
                if (mInst == null)
                {
                    mInst = new T();
                    (mInst as Singleton<T>)?.OnCreate();
                }
                return mInst;
            }
        }

        public bool Disposed { get; private set; }

        public void Dispose()
        {
            if (Disposed)
            {
                return;
            }
            Disposed = true;
            OnDispose();
            if (ReferenceEquals(mInst, this))
            {
                mInst = null;
            }
        }

        protected virtual void OnCreate()
        {
        }

        protected virtual void OnDispose()
        {
        }
    }
}
