namespace Core
{
    public interface IDisposer
    {
        bool Disposed { get; }

        void Dispose();
    }
}
