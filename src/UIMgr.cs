/*
 * Keeps a registry of UI prefab instances loaded from resource paths, so that callers can reuse an
 * open window by path or close the newest one. LoadUi instantiates a prefab under the scene's
 * UIRoot and records it in mUiList. Tracked instances get a CompDisposeSender whose callback,
 * DisposeHandler, removes the entry again. mPanelCount counts the tracked entries that carry an
 * IMonPanel component, and CloseLastUi relies on that count. A separate counter hides and restores
 * BattleHudPanel around overlapping UI, and IsOnUi tells whether the pointer is over UI.
 */
using System.Collections.Generic;
using Core;
using Core.Panel;
using Core.View.UI.Popup;
using UnityEngine;

public class UIMgr {
    /// <summary>
    /// Prefix shared by most prefab paths below; it is set once in the static constructor.
    /// </summary>
    private static readonly string UiPath;

    public static string UiBattleEndless;
    public static string UiBattleStory;
    public static string UiGoldshortage;

    public static string UiHelp;
    public static string UiSet;
    public static string UiBaike;
    public static string UiShare;

    public static string UiPrompt;
    public static string UiLost;
    public static string UiInformation;
    public static string UiRewardresults;
    public static string UiRelievelocked;

    public static string UiTheplane;
    public static string UiGoldImgnum;

    public static string UiHazard;

    public static string UiLoading;

    public static string UiOnlinerewards;

    public static string UiPaySuccess;


    public static string UiDailyTasks;
    public static string UiAwardPoplist;
    public static string UiBaikeList;
    public static string UiDailyList;
    public static string UiDailyReward;
    public static string UiContactUs;
    public static string UiGiftList;
    public static string UiGiftListName;
    public static string UiNovicePrivilegesList;
    public static string UiPrivilegesList;
    public static string UiAwardPop;
    public static string UiChangeName;
    public static string UiShopList;
    public static string UiCashPrizes;
    public static string UiMenu;
    public static string UiRoomList;
    public static string UiLoginUi;
    public static string UiNotice;
    public static string UiLandingActivitie;
    public static string UiWeaponIntro;
    public static string UiWeaponList;
    public static string UiSelectFace;
    public static string UiFaceList;
    public static string UiRankItem1;
    public static string UiAwardList;
    public static string UiInformationHelp;
    public static string UiVipList;
    public static string UiRenWu_;
    public static string UiBoss;
    public static string UiTaskGold;
    public static string UiHpProgress;
    public static string UiDialogue;
    public static string UiJieSuan;
    public static string UiFlyHead;
    public static string UiClickSprite_1;
    public static string UiClickSprite_2;
    public static string UiClickSprite_3;
    public static string UiClickSprite_4;

    static UIMgr() {
        UiPath = "Prefabs/UI/";

        UiBattleEndless = UiPath + "battle_endless";
        UiBattleStory = UiPath + "battle_story";
        UiGoldshortage = UiPath + "goldshortage";

        UiHelp = UiPath + "help";
        UiSet = UiPath + "set";
        UiBaike = UiPath + "baike";
        UiShare = UiPath + "share";

        UiPrompt = UiPath + "prompt";
        UiLost = UiPath + "lost";
        UiInformation = UiPath + "information";
        UiRewardresults = UiPath + "rewardresults";
        UiRelievelocked = UiPath + "relievelocked";

        UiTheplane = UiPath + "theplane";
        UiGoldImgnum = UiPath + "gold_imgNum";

        UiHazard = UiPath + "hazard";

        UiLoading = UiPath + "loading";

        UiOnlinerewards = UiPath + "onlinerewards";

        UiPaySuccess = UiPath + "paysuccess";

        UiDailyTasks = UiPath + "dailytasks";
        UiAwardPoplist = UiPath + "awardpoplist";
        UiBaikeList = UiPath + "baikelist";
        UiDailyList = UiPath + "dailylist";
        UiDailyReward = UiPath + "dailyreward";
        UiContactUs = UiPath + "contact_us";
        UiGiftList = UiPath + "giftlist";
        UiGiftListName = UiPath + "giftlistname";
        UiNovicePrivilegesList = UiPath + "noviceprivilegeslist";
        UiPrivilegesList = UiPath + "privilegeslist";
        UiAwardPop = UiPath + "awardpop";
        UiChangeName = UiPath + "changeName";
        UiShopList = UiPath + "shoplist";
        UiCashPrizes = UiPath + "cash_prizes";
        UiMenu = UiPath + "Menu";
        UiRoomList = UiPath + "Room_list";
        UiLoginUi = UiPath + "login_ui";
        UiNotice = UiPath + "notice";
        UiLandingActivitie = UiPath + "landingactivitie";
        UiWeaponIntro = UiPath + "weaponIntro";
        UiWeaponList = UiPath + "weaponlist";
        UiSelectFace = UiPath + "selectface";
        UiFaceList = UiPath + "facelist";
        UiRankItem1 = UiPath + "rankItem_1";
        UiAwardList = UiPath + "awardlist";
        UiInformationHelp = UiPath + "information_help";
        UiVipList = UiPath + "viplist";
        UiRenWu_ = UiPath + "renwu_";
        UiBoss = UiPath + "boss";
        UiTaskGold = UiPath + "task_gold";
        UiHpProgress = UiPath + "hp_progress";
        UiDialogue = UiPath + "dialogue";
        UiJieSuan = UiPath + "jiesuan";
        UiFlyHead = UiPath + "flyHead";

        // These four paths do not use UiPath, so they resolve under "Local/" rather than the UI
        // prefab folder.
        UiClickSprite_1 = "Local/clickSprite_1";
        UiClickSprite_2 = "Local/clickSprite_2";
        UiClickSprite_3 = "Local/clickSprite_3";
        UiClickSprite_4 = "Local/clickSprite_4";

        mUiList = new List<MonUiInfo>();
        mPanelCount = 0;

        // Bit mask of the three named layers, used by the IsOnUi raycast so that only UI and
        // ortho-scene colliders count as hits.
        UiLayerMask = (1 << LayerMask.NameToLayer("NGUI")) | (1 << LayerMask.NameToLayer("NGUI2")) | (1 << LayerMask.NameToLayer("OrthoScene"));

        mOpenUiCount = 0;
    }

    /// <summary>
    /// With cache true, an existing instance registered under the same path is returned instead of
    /// a new one. With cache false, a fresh instance is made each time and never registered or
    /// counted. Returns null if the prefab cannot be loaded or instantiated.
    /// </summary>
    public static GameObject LoadUi(string path, bool cache = true, bool local = false) {
        GameObject ui = null;

        if (cache) {
            ui = GetUiByPath(path);
        }

        if (ui != null) {
            return ui;
        }

        // The local flag picks Resources.Load directly, otherwise the ResMgr singleton's loader.
        UnityEngine.Object uiPrefab = local ? Resources.Load(path) : Core.MonSingleton<ResMgr>.Inst.Load(path, false);

        if (uiPrefab == null) {
            Debug.LogError("加载不到UI Prefab: " + path);

            return null;
        }

        ui = UnityEngine.Object.Instantiate(uiPrefab) as GameObject;

        if (ui == null) {
            Debug.LogError("Prefab实例化不成功: " + path);

            return null;
        }

        // Opening this one path hides the FairyGUI root; DisposeHandler makes it visible again
        // when the tracked instance goes away.
        if (path == "Prefabs/UI/baike") {
            FairyGUI.GRoot.inst.visible = false;
        }

        // Parents under the first UIRoot found, and resets scale to one so the prefab is not
        // distorted by the parent's scale.
        ui.transform.parent = UnityEngine.Object.FindObjectOfType<UIRoot>().transform;
        ui.transform.localScale = Vector3.one;

        var mi = new MonUiInfo();
        mi.Ui = ui;
        mi.Path = path;

        // Untracked instances return here, so they get no dispose callback and never affect
        // mPanelCount.
        if (!cache) {
            return ui;
        }

        Component iPanel = ComponentEx.GetCompByInterface<IMonPanel>(ui);
        mi.Panel = iPanel as IMonPanel;

        // Only instances with an IMonPanel component add to the panel count; plain UI objects are
        // listed but not counted.
        if (mi.Panel != null) {
            mPanelCount++;
        }

        mUiList.Add(mi);

        CompDisposeSender cComp = ui.AddComponent<CompDisposeSender>();
        cComp.EventDispose = DisposeHandler;

        return ui;
    }

    /// <summary>
    /// Dispose callback of the sender component attached in LoadUi. It scans from the newest entry,
    /// removes the first one whose object matches, and decrements the panel count only if that
    /// entry had a panel.
    /// </summary>
    private static void DisposeHandler(object go) {
        for (var i = mUiList.Count - 1; i > -1; i--) {
            MonUiInfo mi = mUiList[i];

            if (mi.Ui != (go as GameObject)) {
                continue;
            }

            if (mi.Path == "Prefabs/UI/baike") {
                FairyGUI.GRoot.inst.visible = true;
            }

            Debug.Log("释放了窗口: name=" + (go as GameObject).name + ", path=" + mi.Path);

            mUiList.RemoveAt(i);

            if (mi.Panel == null) {
                return;
            }

            mPanelCount--;

            // Clamps at zero and logs an error, so a mismatched dispose cannot drive CloseLastUi's
            // count negative.
            if (mPanelCount < 0) {
                mPanelCount = 0;
                Debug.LogError("窗口个数计数器异常");
            }

            return;
        }
    }

    /// <summary>
    /// Inverted wrapper: canBeReLoaded true maps to cache false, so each call creates a new
    /// untracked instance.
    /// </summary>
    public static GameObject LoadUI(string uiPath, bool canBeReLoaded = false, bool local = false) {
        return LoadUi(uiPath, !canBeReLoaded, local);
    }

    /// <summary>
    /// Because the loop runs from the end to the start without breaking, a later hit overwrites an
    /// earlier one, so the match with the lowest index wins. Null entries are logged, but only the
    /// lowest-indexed null entry is removed per call.
    /// </summary>
    public static GameObject GetUiByPath(string path) {
        GameObject go = null;
        int index = -1;

        for (int i = mUiList.Count - 1; i > -1; i--) {
            MonUiInfo mi = mUiList[i];

            if (mi.Ui == null) {
                Debug.LogWarning("在UI列表中，出现一个空的UI：" + mi.Path);
                index = i;
                continue;
            }

            if (mi.Path != path) {
                continue;
            }

            go = mi.Ui;
        }

        if (index > -1) {
            mUiList.RemoveAt(index);
        }

        return go;
    }

    /// <summary>
    /// Returns false when back navigation is locked or when PanelMgr handled the back itself.
    /// Otherwise it acts on the newest entry that has a panel and returns true if that panel
    /// refuses back navigation.
    /// </summary>
    public static bool CloseLastUi() {
        if (PanelMgr.BackLock) {
            return false;
        }

        IPanel panel = Singleton<PanelMgr>.Inst.Back();

        if (panel != null) {
            return false;
        }

        for (var i = mUiList.Count - 1; i > -1; i--) {
            MonUiInfo mi = mUiList[i];

            if (mi.Panel == null) {
                continue;
            }

            Singleton<GlobalClient>.Inst.showLoading = false;

            // Returning true here leaves the panel open.
            if (mi.Panel.CanBack == false) {
                return true;
            }

            mi.Panel.Close();

            break;
        }

        // After a panel is closed the result depends on the count, so true means no counted panels
        // remain.
        return mPanelCount < 1;
    }

    // H.华丽丽的分割线----------------------------------------------计数相关-------------

    public static void ShowBattleHudPanel(bool show) {
        if (show) {
            mOpenUiCount--;

            if (mOpenUiCount == 0) {
                Singleton<PanelMgr>.Inst.OpenPanel("BattleHudPanel", null);
            }
        } else {
            if (mOpenUiCount == 0) {
                Singleton<PanelMgr>.Inst.ClosePanel("BattleHudPanel", true);
            }

            mOpenUiCount++;
        }
    }

    private static bool mIsOnUi;

    private static int mPanelCount;

    private static readonly int UiLayerMask;

    public static RaycastHit LastUiHit;

    /// <summary>
    /// Recomputed at most once per frame, and only when the mouse has moved since the last check;
    /// otherwise the previous result is returned. A raycast of up to 50 units against UiLayerMask
    /// is tried first, and the FairyGUI touch flag is the fallback.
    /// </summary>
    public static bool IsOnUi {
        get {
            if (Time.frameCount != mLastFrameCount) {
                if (Input.mousePosition != mLastMousePos) {
                    mLastFrameCount = Time.frameCount;
                    mLastMousePos = Input.mousePosition;

                    if (mUiCamera == null) {
                        // Cached after the first lookup, which finds the UICamera in the scene.
                        mUiCamera = UnityEngine.Object.FindObjectOfType<UICamera>().camera;
                    }

                    Ray rayC = mUiCamera.ScreenPointToRay(Input.mousePosition);

                    // LastUiHit is written only on recomputed frames that hit, so it can hold an
                    // older hit.
                    if (Physics.Raycast(rayC, out LastUiHit, 50.0f, UiLayerMask)) {
                        mIsOnUi = true;
                    } else {
                        mIsOnUi = FairyGUI.Stage.isTouchOnUI;
                    }
                }
            }

            return mIsOnUi;
        }
    }

    /// <summary>
    /// One registry entry: the path it was loaded from, the instance, and its IMonPanel component
    /// or null.
    /// </summary>
    private class MonUiInfo {
        public string Path;
        public GameObject Ui;
        public IMonPanel Panel;
    }

    /// <summary>
    /// Ordered by load time, with the newest last; both the lookups and the close logic scan from
    /// the end.
    /// </summary>
    private static List<MonUiInfo> mUiList;
    private static Camera mUiCamera;
    private static Vector3 mLastMousePos;
    private static int mLastFrameCount;

    //UI计数器，用于BattleHudPanel的关闭和开启
    private static int mOpenUiCount;
}
