namespace Core
{
    public abstract class Disposer : IDisposer
    {
        public bool Disposed { get; private set; }

        public void Dispose()
        {
            if (Disposed)
            {
                return;
            }
            Disposed = true;
            OnDispose();
        }

        protected virtual void OnDispose()
        {
        }
    }
}
