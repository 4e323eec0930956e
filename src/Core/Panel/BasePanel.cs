using Core.Module;
using FairyGUI;

namespace Core.Panel
{
    /// <summary>
    /// FairyGUI面板基类. PanelMgr用UIPackage.CreateObject创建(注册的扩展类型), 然后Initialize(只一次, 调用OnInit),
    /// 每次打开调用EnterOpen→OnOpen. 面板从舞台移除时(Close、PanelMgr.Back/CloseAll)调用OnClose.
    /// 逐帧的OnUpdate就是GComponent.OnUpdate: 只在面板在舞台上(打开)时被调用.
    /// </summary>
    public class BasePanel : GComponent, IPanel
    {
        protected BaseDispatcher mOwner;
        protected PanelMgr mPanelMgr;
        protected Log.ILogger mLogger;

        private bool mInited;

        public BasePanel()
        {
            onRemovedFromStage.Add(OnRemovedHandler);
        }

        public string Name { get; private set; }

        public bool IsOpen { get; private set; }

        public virtual bool CanBack
        {
            get { return true; }
        }

        public void Initialize(string name, BaseDispatcher dispatcher, PanelMgr panelMgr, Log.ILogger logger)
        {
            Name = name;
            mOwner = dispatcher;
            mPanelMgr = panelMgr;
            mLogger = logger;
            if (!mInited)
            {
                mInited = true;
                OnInit();
            }
        }

        public bool EnterOpen(object[] paramList)
        {
            IsOpen = true;
            return OnOpen(paramList);
        }

        /// <summary> 关闭自己 </summary>
        public void Close()
        {
            if (mPanelMgr != null && !mPanelMgr.Disposed && parent != null)
            {
                mPanelMgr.ClosePanel(Name, false);
            }
            DoClose();
        }

        protected virtual void OnInit()
        {
        }

        public virtual bool OnOpen(params object[] paramList)
        {
            return true;
        }

        protected virtual void OnClose()
        {
        }

        private void OnRemovedHandler()
        {
            DoClose();
        }

        private void DoClose()
        {
            if (!IsOpen)
            {
                return;
            }
            IsOpen = false;
            OnClose();
        }
    }
}
