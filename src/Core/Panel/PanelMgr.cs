/*
 * Registers, opens, stacks and closes FairyGUI panels, and shows one shared popup box and
 * short-lived text tips above them. Panels are registered under a "Pack.Panel" name into a map
 * keyed by the panel part. Each is created from its package on first open and reused after that.
 * Open panels are kept in a list whose last entry is the top, and Back, AutoBack, CloseAll and
 * FindPanel walk it from the end. Each panel sits under one of three layer containers on the root,
 * and closed panels are detached and parked under a persistent cache transform. The popup box
 * overrides GameMgr flags while shown, and Update counts down its optional 30-second auto-confirm.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UIBase.Common;
using DG.Tweening;
using FairyGUI;
using FairyGUI.Extend;
using GameSpace;
using Log;
using ScriptBinder.Common;
using Social;
using Core.Module;
using App;

namespace Core.Panel
{
    // 为了支持MVC模式，面板支持数据初始化、状态刷新等功能
    // 为了支持模块系统，面板数据需要绑定到名字空间
    public class PanelMgr : Singleton<PanelMgr>, IDisposer, IManager
    {
        /// <summary>
        /// 面板信息结构
        /// </summary>
        public class PanelInfo
        {
            /// <summary>
            /// Left part of the registered dotted name; it also names the package folder under
            /// UIRes that RegisterPanel loads.
            /// </summary>
            public string PackName;
            public string PanelName;
            //所属面板组
            public string Group;
            //绑定的派遣器
            public BaseDispatcher Dispatcher;
            //绑定的实例
            public IPanel Panel;
            //绑定的层级
            public LayerType Layer;
            //绑定的过渡动画
            public Tweener Tween;
        }

        public static bool BackLock;

        //已经注册面板的映射
        private Dictionary<string, PanelInfo> mPanelMap;

        //已经打开面板的列表
        private List<IPanel> mPanelList;

        //玩家上次一口气关闭的所有的面板
        private List<string> mLastAllClosedPanels;
        /// <summary>
        /// Result of the latest CloseAll, exposed by LastAllClosedPanels; OpenPanel and Back reset
        /// it to null, so it only describes a close-all not yet followed by another open or back.
        /// </summary>
        private string[] mLastAllClosedPanelsCache;

        private Log.ILogger mLogger;

        /// <summary>
        /// One container per layer, indexed by the layer's integer value; index 0 is added to the
        /// root last, so it draws above the others, which is why tips and the popup box go there.
        /// </summary>
        private GComponent[] mContainer;

        public bool Guided;

        /// <summary>
        /// Looks up registration data by the short panel name (the part after the dot); returns
        /// null when the name was never registered or has since been unregistered.
        /// </summary>
        public PanelInfo GetPanelInfo(string name)
        {
            Debug.LogError(name);
            PanelInfo info;
            if (mPanelMap.TryGetValue(name, out info))
            {
                return info;
            }

            return null;
        }

        //是否可用
        public bool Enabled { get; set; }

        /// <summary>
        /// Ignores the behaviour argument and runs the parameterless Initialize, so both entry
        /// points build the same state.
        /// </summary>
        public void Initialize(MonoBehaviour mb)
        {
            Initialize();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize()
        {
            // Every other member reads the map, list and containers created here, so this must run
            // before any panel is registered or opened.
            mLastAllClosedPanels = new List<string>();
            mLogger = new DefaultLogger("PanelMgr");

            var size = 3;
            mContainer = new GComponent[size];
            // Counting down adds mContainer[2] to the root first and mContainer[0] last, so layer
            // 0 ends up drawn on top.
            for (int i = size - 1; i >= 0; --i)
            {
                mContainer[i] = new GComponent();
                GRoot.inst.AddChild(mContainer[i]);
            }
            
            GRoot.inst.fairyBatching = true;
            
            // Scales UI content from a 1280x720 design size to the actual screen.
            GRoot.inst.SetContentScaleFactor(1280, 720);

            UIConfig.allowSoftnessOnTopOrLeftSide = true;

            mPanelMap = new Dictionary<string, PanelInfo>();

            // The Common package is loaded and bound once here, separately from the per-panel
            // packages added in RegisterPanel.
            UIPackage.AddPackage("UIRes/Common");
            CommonBinder.BindAll();
            mPanelList = new List<IPanel>(10);
            
            UIObjectFactory.SetLoaderExtension(typeof (GLoaderExt));

        }

        /// <summary>
        /// 逻辑主循环
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
        {
            // Nothing happens while no timed box is pending; mBoxTime only goes above zero when
            // PopBox is called with autoClose.
            if (mBoxTime <= 0)
            {
                return;
            }

            mBoxTime -= Time.deltaTime;

            // The timer keeps counting even when auto-close is off, but only an auto-closing box
            // is confirmed when it runs out.
            if (!mAutoCloseBox)
            {
                return;
            }

            // Example: PopBox with autoClose sets 30 seconds; once the summed frame times bring it
            // to zero or below, the timer is clamped to 0 and the box is confirmed as if Ok were
            // clicked.
            if (mBoxTime <= 0)
            {
                mBoxTime = 0;
                OkBox(Enums.PromptEnum.Clicked_Ok);
                return;
            }
        }

        float mBoxTime = 0;

        /// <summary>
        /// 注册一个面板，只有注册后才能通过面板名字打开
        /// </summary>
        /// <param name="T">面板类，必须继承BaseFairyPanel</param>
        /// <param name="name">要打开的面板的名称，name中含有".",比如MessageConfirmBox.Msg_Confirm_BoxPanel,点号左边表示面板所在的包名，点号右边表示这个包中的包名</param>
        /// <param name="url">ui的url路径，比如ui://aaa/bbb</param>
        /// <param name="layer">展示在哪个层级</param>
        /// <param name="groupName">将常驻面板加入组中，当在场景跳转时释放整个组</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterPanel(Type T, string name, string url, BaseDispatcher dispacher, LayerType layer = LayerType.Panel, string groupName = null)
        {
            if (string.IsNullOrEmpty(name))
            {
                mLogger.LogInfo("String.IsNullOrEmpty(name)", "RegisterPanel");
                return;
            }

            // Example: "MessageConfirmBox.Msg_Confirm_BoxPanel" gives PackName MessageConfirmBox
            // and PanelName Msg_Confirm_BoxPanel; a name with no dot or with several dots is
            // rejected with only an info log.
            var nameArr = name.Split('.');

            if (nameArr.Length != 2)
            {
                mLogger.LogInfo("nameArr.Length != 2", "RegisterPanel");
                return;
            }

            // Count is not a real layer; AddUi uses the layer as an index into the three
            // containers.
            if (layer == LayerType.Count)
            {
                Debug.LogError("layer不能等于LayerType.Count");
                return;
            }

            var info = new PanelInfo();
            info.Dispatcher = dispacher;
            info.Group = groupName;
            info.Layer = layer;
            info.PackName = nameArr[0];
            info.PanelName = nameArr[1];

            // The key is the panel part only, so the same panel name from another package replaces
            // the earlier entry; a re-registration also starts with no instance.
            mPanelMap[info.PanelName] = info;
            //添加包
            UIPackage.AddPackage("UIRes/" + info.PackName);
            // Binds the component at url to the given class, so UIPackage.CreateObject in
            // OpenPanel returns that class, which must implement IPanel.
            UIObjectFactory.SetPackageItemExtension(url, T);
        }

        /// <summary>
        /// 以名称的方式反注册面板
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool UnregPanelByName(string panelName)
        {
            //从容器中找出面板，关闭并释放
            PanelInfo info;
            // Logs and returns false for an unknown name; otherwise the entry is removed before
            // the instance is closed and disposed, so OpenPanel fails for this name until it is
            // registered again.
            if (!mPanelMap.TryGetValue(panelName, out info))
            {
                mLogger.LogError(panelName + "面板还没有注册");
                return false;
            }

            mPanelMap.Remove(panelName);

            // A panel that was never opened has no instance, so only its map entry is removed.
            var go = (GObject) info.Panel;
            if (go != null)
            {
                //前端UI树关闭
                if (go.parent != null)
                {
                    // Close is called only on a panel still attached to a container.
                    info.Panel.Close();
                }
           
                go.Dispose();
            }

            return true;
        }

        //以包名的方式反注册面板的方式
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool UnregPanelByPack(string panelPackName)
        {
            {
                // Keys are gathered first because UnregPanelByName removes entries from mPanelMap,
                // which must not change while it is being enumerated.
                List<string> ks = new List<string>(mPanelMap.Count);
                foreach (var kv in mPanelMap)
                {
                    if (null == kv.Value)
                    {
                        continue;
                    }
                    if (kv.Value.PackName == panelPackName)
                    {
                        ks.Add(kv.Key);
                    }
                }

                foreach (var k in ks)
                {
                    UnregPanelByName(k);
                }
            }
            // Returns true even when no panel belonged to the package.
            return true;
        }

        //根据面板组信息反注册面板
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool UnregPanelByGroup(string groupName)
        {
            {
                List<string> ks = new List<string>(mPanelMap.Count);
                foreach (var kv in mPanelMap)
                {
                    if (kv.Value == null)
                    {
                        continue;
                    }
                    // A null groupName matches every panel registered without a group.
                    if (kv.Value.Group == groupName)
                    {
                        ks.Add(kv.Key);
                    }
                }

                foreach (var k in ks)
                {
                    UnregPanelByName(k);
                }
            }
            return true;
        }

        /// <summary>
        /// 打开一个面板
        /// </summary>
        /// <param name="panelName">要打开的面板名字</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OpenPanel(string panelName, params object[] paramList)
        {
            // Any open clears the names kept from the last CloseAll.
            mLastAllClosedPanelsCache = null;

            //如果是已经打开的面板，则刷新面板
            PanelInfo info;
            if (!mPanelMap.TryGetValue(panelName, out info))
            {
                mLogger.LogError(panelName + "面板还没有注册");
                return false;
            }

            GObject panelGo;
            //已经打开的处理
            if (info.Panel != null)
            {
                // An existing instance is reused, so Initialize below runs once per instance while
                // EnterOpen runs on every open.
                panelGo = info.Panel as GObject;
            }
            else
            {
                //从UIPackage创建一个面板
                panelGo = UIPackage.CreateObject(info.PackName, info.PanelName);
                
                if (panelGo == null)
                {
                    mLogger.LogError("面板[" + panelName + "]没有创建成功，可能是资源不存在");
                    return false;
                }

                // A new instance fills the root and follows its size. It starts fully transparent,
                // so the fade at the end shows it in.
                panelGo.name = panelName;
                panelGo.SetSize(GRoot.inst.width, GRoot.inst.height);
                panelGo.AddRelation(GRoot.inst, RelationType.Size);
                panelGo.alpha = 0f;

                // The cast gives null when the registered class does not implement IPanel, and the
                // open then fails.
                info.Panel = panelGo as IPanel;
                if (info.Panel == null)
                {
                    mLogger.LogError("面板[" + panelName + "]没有创建成功，可能是没有继承BaseFairyPanel = " + (panelGo is BasePanel));
                    return false;
                }

                info.Panel.Initialize(panelName, info.Dispatcher, this, new DefaultLogger(info.PanelName));
            }

            if (panelGo == null)
            {
                mLogger.LogError("面板[" + panelName + "]没有创建成功");
                return false;
            }

            // The panel is pushed unless it is already the top entry; a panel open lower in the
            // list gets a second entry, and FindPanel's backward search makes ClosePanel remove
            // the upper one.
            if (mPanelList.Count < 1 || mPanelList[mPanelList.Count - 1].Name != info.Panel.Name)
            {
                mPanelList.Add(info.Panel);
            }

            AddUi(panelGo, info.Layer);

            // EnterOpen receives the caller's arguments and can refuse the open; the panel is then
            // closed and false is returned.
            bool open = info.Panel.EnterOpen(paramList);
            if (!open)
            {
                info.Panel.Close();
                return false;
            }

            // A running fade-out started by ClosePanel is killed first, so it cannot compete with
            // the 0.3 second fade-in to full opacity.
            if (info.Tween != null)
            {
                info.Tween.Kill();
            }

            info.Tween = panelGo.TweenFade(1, 0.3f);

            return open;
        }

        /// <summary>
        /// The last list entry is the most recently opened panel; null when nothing is open.
        /// </summary>
        public IPanel GetTopPanel()
        {
            if (mPanelList.Count < 1)
            {
                return null;
            }
            var lastIdx = mPanelList.Count - 1;
            IPanel p = mPanelList[lastIdx];
            return p;
        }

        public int OpenPanelCount
        {
            get { return mPanelList.Count; }
        }

        /// <summary>
        /// Every name is tried even after a failure, each with the same argument array; the result
        /// is false if any open failed, and true for an empty array.
        /// </summary>
        public bool OpenPanels(string[] panelNames, object[] paramList = null)
        {
            if (panelNames == null)
                return false;

            bool flg = true;
            for (int i = 0; i < panelNames.Length; i++)
            {
                string panelName = panelNames[i];
                if (OpenPanel(panelName, paramList) == false)
                {
                    flg = false;
                    mLogger.LogError("面板" + panelName + "打开失败了");
                }
            }

            return flg;
        }

        /// <summary>
        /// 返回上一个面板
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPanel Back()
        {
            mLastAllClosedPanelsCache = null;//清空一口气关闭的所有面板

            // Returns null when there is nothing to back out of: no registrations, no open panel,
            // or a top panel whose CanBack is false; otherwise returns the top panel after closing
            // it.
            if (mPanelMap.Count == 0)
            {
                return null;
            }

            //得到最顶上的一个面板
            var top = GetTopPanel();
            if (top == null)
            {
                return null;
            }

            if (!top.CanBack)
            {
                return null;
            }

            //并关闭它
            ClosePanel(top.Name, true);
            return top;
        }

        /// <summary>
        /// 自动返回上一个面板，主面板、加载面板和确认框不会自动返回
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPanel AutoBack()
        {
            // At least two panels must be open, so the last remaining panel is never closed this
            // way.
            if (mPanelList.Count < 2)
                return null;

            var topPanel = GetTopPanel();
            // The top name is searched as an ordinal substring of this comma-joined text, so any
            // name contained in it, such as MainPanel, is left open.
            if ("MainPanel,LoadingPanel,MessageConfirmBoxPanel"
                .IndexOf(topPanel.Name, StringComparison.Ordinal) < 0)
            {
                ClosePanel(topPanel.Name, true);
                return topPanel;
            }
            return null;
        }

        /// <summary>
        /// Searches from the top of the list down, so with duplicate entries it returns the highest
        /// one and its index; index is -1 when nothing matches, the list is missing or Disposed is
        /// set.
        /// </summary>
        private IPanel FindPanel(string panelName, out int index)
        {
            if (Disposed)
            {
                index = -1;
                return null;
            }

            if (mPanelList == null)
            {
                index = -1;
                return null;
            }

            //从最后轮询
            for (var i = mPanelList.Count - 1; i > -1; i--)
            {
                var panel = mPanelList[i];

                if (panel.Name == panelName)
                {
                    index = i;
                    return panel;
                }
            }

            index = -1;
            return null;
        }

        /// <summary>
        /// Finds only panels currently in the open list, not panels that are merely registered.
        /// </summary>
        public IPanel GetPanelByName(string panelName)
        {
            int index;
            var panel = FindPanel(panelName, out index);
            return panel;
        }

        /// <summary>
        /// 面板是否开启
        /// </summary>
        public bool IsOpenPanelByName(string panelName)
        {
            int index;
            var panel = FindPanel(panelName, out index);
            return panel != null;
        }


        /// <summary>
        /// 通过名字关闭一个面板
        /// </summary>
        /// <param name="panelName"></param>
        /// <param name="recordLog">是否记录日志</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IPanel ClosePanel(string panelName, bool recordLog = true)
        {
            // Returns null, with an optional log, when the panel is not in the open list or is not
            // a GObject.
            if (Disposed)
            {
                return null;
            }

            int index;
            var panel = FindPanel(panelName, out index);
            if (panel == null)
            {
                if (recordLog)
                {
                    mLogger.LogError("panel == null", "ClosePanel");
                }
                return null;
            }

            var panelGo = panel as GObject;

            if (panelGo == null)
            {
                if (recordLog)
                {
                    mLogger.LogError("panelGo == null", "ClosePanel");
                }
                return null;
            }

            // A panel that is already detached only produces a warning; it is still removed from
            // the list below.
            if (panelGo.parent == null)
            {
                if (recordLog)
                {
                    mLogger.LogWarning("panelGo.parent == null", "ClosePanel");
                }
            }

            // Removes the entry found by FindPanel, which is the topmost one with that name.
            mPanelList.RemoveAt(index);

            PanelInfo info;

            // The fade-out starts only for registered panels, and it replaces any fade still
            // running.
            if (mPanelMap.TryGetValue(panelName, out info))
            {
                if (info.Tween != null) info.Tween.Kill();
                info.Tween = panelGo.TweenFade(0, 0.3f);
            }

            RemoveUi(panelGo);

            return panel; 
        }

        /// <summary>
        /// 一次性关闭所有的面板
        /// </summary>
        /// <param name="holdNum">保留的面板数量</param>
        /// <returns>返回关闭的面板的名字</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] CloseAll(uint holdNum = 0)
        {
            // The bottom holdNum entries are kept; when there is nothing above them, null is
            // returned and the previous result stays in LastAllClosedPanels.
            if (mPanelList.Count <= holdNum)
            {
                return null;
            }

            var panels = mPanelList.ToArray();
            // Walks a copy from the top down to index holdNum because ClosePanel changes
            // mPanelList. Example: with five open and holdNum 2 it visits indices 4, 3 and 2;
            // panels whose CanBack is false are skipped and stay open.
            for (var i = panels.Length - 1; i >= holdNum; i--)
            {
                var panel = panels[i];

                if (panel == null)
                {
                    continue;
                }

                if (!panel.CanBack)
                {
                    continue;
                }

                ClosePanel(panel.Name, true);
                mLogger.LogInfo("已经关闭面板：" + panel, null);
                mLastAllClosedPanels.Add(panel.Name);
            }

            // Names were collected top first; reversing gives bottom-to-top order (indices 2, 3, 4
            // in the example), so passing the array to OpenPanels reopens them in their former
            // stacking order. The scratch list is then cleared for the next call.
            mLastAllClosedPanels.Reverse();
            mLastAllClosedPanelsCache = mLastAllClosedPanels.ToArray();
            mLastAllClosedPanels.Clear();
            return mLastAllClosedPanelsCache;
        }

        public string[] LastAllClosedPanels
        {
            get { return mLastAllClosedPanelsCache; }
        }

        //将面板加载对应的层里
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddUi(GObject ui, LayerType layer)
        {
            if (layer == LayerType.Count)
            {
                Debug.LogError("layer不能等于LayerType.Count");
                return;
            }

            // The layer's integer value is used directly as the container index.
            mContainer[(int)layer].AddChild(ui);
        }

        //将面板从对应的UI树中移除
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveUi(GObject ui)
        {
            // Objects that are already detached are left untouched.
            if (ui.parent == null)
            {
                return;
            }

            // The cache transform is created lazily, once, and marked DontDestroyOnLoad.
            if (mCacheTran == null)
            {
                mCacheTran = new GameObject("$Cache_Panel").transform;
                UnityEngine.Object.DontDestroyOnLoad(mCacheTran.gameObject);
            }

            ui.parent.RemoveChild(ui);
            // Pointing the display object's home at the cache keeps the detached panel's
            // GameObject parented there across scene loads, ready to be reattached when the panel
            // is reopened.
            ui.displayObject.home = mCacheTran;
        }

        Transform mCacheTran;

        #region
        /// <summary>
        /// One popup box shared by every PopBox call; after each answer it is hidden, not
        /// destroyed.
        /// </summary>
        UIBasePopupTips box;

        /// <summary>
        /// Set on each PopBox call; when true, Update confirms the box once its timer runs out.
        /// </summary>
        bool mAutoCloseBox = false;

        /// <summary>
        /// While true, PopBox shows nothing new, and answering the box runs its callback without
        /// hiding it.
        /// </summary>
        bool mCantClose;

        /// <summary>
        /// Each call creates a new tip centred on the root in the top container and plays its t0
        /// transition. When the transition completes, the tip is detached, the optional callback
        /// runs and the tip is disposed.
        /// </summary>
        public void PopTips(string content, Action act = null)
        {
            var parent = mContainer[0];
            var tips = UIBaseTextTips.CreateInstance();
            tips.x = (GRoot.inst.width - tips.width) / 2f;
            tips.y = (GRoot.inst.height - tips.height) / 2f;
            tips.m_txtTips.title = content;
            parent.AddChild(tips);
            var tran = tips.asCom.GetTransition("t0");
            tran.Play(() =>
            {
                parent.asCom.RemoveChild(tips);

                if (act != null)
                {
                    act();
                }

                tips.Dispose();
            });
        }

        public void PopBox(string strTitle, string strText, int type, Action<Enums.PromptEnum> act, bool autoClose = false,
            bool cantClose = false,
            string btnText = null)
        {
            //在NGUI界面上有已经打开的不能点击的面板(用于屏蔽操作)，那FGUI上不能弹出提示
            if (mCantClose)
            {
                return;
            }

            // Created once, with handlers wired only at creation; each handler reads the current
            // callback from box.data, so later calls only change the data and texts.
            if (box == null)
            {
                var parent = mContainer[0];

                box = UIBasePopupTips.CreateInstance();
                parent.AddChild(box);

                // Removal from the stage counts as a close: the callback gets Clicked_Close and
                // the game state is restored.
                box.onRemovedFromStage.Add(() =>
                {
                    CloseBox(Enums.PromptEnum.Clicked_Close);
                });

                box.m_btnClose.onClick.Add(() =>
                {
                    CloseBox(Enums.PromptEnum.Clicked_Close);
                });

                box.m_btnCancel.onClick.Add(() =>
                {
                    CloseBox(Enums.PromptEnum.Clicked_Cancel);
                });

                box.m_btnOk.onClick.Add(() =>
                {
                    OkBox(Enums.PromptEnum.Clicked_Ok);
                });
                box.m_btnAll.onClick.Add(() =>
                {
                    OnBg(Enums.PromptEnum.Clicked_Background);
                });
            }
            else
            {
                box.visible = true;
            }

            //如果预界面是fgui的
            if (!mPreSave2UiActivity)
            {
                // The GameMgr flags are saved only once until the box is answered, so a second
                // PopBox while one is shown cannot overwrite the saved originals with the
                // overridden values.
                mFguiEnable = GameMgr.FguiEnable;
                mNguiKillFgui = GameMgr.NguiKillFgui;
                mPreSave2UiActivity = true;
                GameMgr.FguiEnable = true;
                GameMgr.NguiKillFgui = false;
            }

            if (!string.IsNullOrEmpty(btnText))
            {
                box.m_btnOk.text = btnText;
            }
            else
            {
                box.m_btnOk.text = mBtnText;
            }

            box.data = act;
            // The type argument selects the page of the box's controller m_c1.
            box.m_c1.selectedIndex = type;
            mAutoCloseBox = autoClose;

            if (autoClose)
            {
                // Auto-close gives the player 30 seconds before Update confirms the box.
                mBoxTime = 30.0f;
            }

            mCantClose = cantClose;

            box.x = (GRoot.inst.width - box.width) / 2;

            box.y = (GRoot.inst.height - box.height) / 2;
            // Example: a 10-character message is centred, while a 40-character one is
            // left-aligned.
            if (strText.Length < 18)
            {
                box.m_txtTips.align = AlignType.Center;
            }
            else
            {
                box.m_txtTips.align = AlignType.Left;
            }

            box.m_txtTitle.text = strTitle;
            box.m_txtTips.text = strText ;
            // Attacking is disabled while the box is shown; OkBox and CloseBox enable it again.
            GameMgr.canAttack = false;
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnBg(Enums.PromptEnum type)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OkBox(Enums.PromptEnum type)
        {
            // The timer is cleared first so Update cannot confirm the same box again; the callback
            // runs with the given result before any hiding.
            mBoxTime = 0;
            if (box.data != null)
            {
                var act = (Action<Enums.PromptEnum>)box.data;
                act(type);
            }

            // With mCantClose set, the box stays visible, and canAttack and the saved flags stay
            // as PopBox left them.
            if (mCantClose)
            {
                return;
            }

            if (box != null)
            {
                box.visible = false;
            }

            GameMgr.canAttack = true;
            // Restores the GameMgr flags saved by the first PopBox of this showing.
            if (mPreSave2UiActivity)
            {
                mPreSave2UiActivity = false;
                GameMgr.FguiEnable = mFguiEnable;
                GameMgr.NguiKillFgui = mNguiKillFgui;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CloseBox(Enums.PromptEnum type)
        {
            // Same steps as OkBox; the two differ only in the result values their callers pass in.
            mBoxTime = 0;
            if (box.data != null)
            {
                var act = (Action<Enums.PromptEnum>)box.data;
                act(type);
            }

            if (mCantClose)
            {
                return;
            }

            if (box != null)
            {
                box.visible = false;
            }

            GameMgr.canAttack = true;
            if (mPreSave2UiActivity)
            {
                mPreSave2UiActivity = false;
                GameMgr.FguiEnable = mFguiEnable;
                GameMgr.NguiKillFgui = mNguiKillFgui;
            }
        }

        /// <summary>
        /// GameMgr values saved by PopBox and restored when the box is answered.
        /// </summary>
        bool mFguiEnable;
        bool mNguiKillFgui;

        private string mBtnText;
        /// <summary>
        /// True while a shown box has overridden the GameMgr flags and the two fields above hold
        /// the originals.
        /// </summary>
        private bool mPreSave2UiActivity;
    }
}
