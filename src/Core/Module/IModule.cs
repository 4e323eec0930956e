namespace Core.Module
{
    public interface IModule
    {
        string Id { get; }

        void HandleNotify(string notifyName, object param);
    }
}
