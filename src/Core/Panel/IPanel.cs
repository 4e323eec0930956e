using Core.Module;

namespace Core.Panel
{
    public interface IPanel
    {
        string Name { get; }

        bool CanBack { get; }

        void Initialize(string name, BaseDispatcher dispatcher, PanelMgr panelMgr, Log.ILogger logger);

        bool EnterOpen(object[] paramList);

        void Close();
    }
}
