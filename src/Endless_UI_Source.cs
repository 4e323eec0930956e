/*
 * Drives the four-seat battle HUD. Start looks up every per-seat widget under goldinfo_1 to
 * goldinfo_4 by path and wires the click handlers. The seat whose index matches the local hero's
 * mirrored position gets the self panel, the level buttons and the emotion menu. Update then runs
 * each frame: it polls the common and VIP guide steps to show and time out guide labels, refreshes
 * each seat's name, gold, face, title and medal through GetUserInfo, writes skill costs, and ticks
 * the countdown, emotion, prompt and skill-guide timers. Seat arrays are indexed 0 to 3, while
 * position ids and the two dictionaries use 1 to 4, so lookups add or subtract one.
 */
using System;
using System.Collections.Generic;
using Core.Panel;
using Data;
using Data.CfgData.Dao;
using Data.Model.Battle;
using Data.Model.Item;
using Module.Battle;
using Module.Battle.View;
using Module.Guide;
using UnityEngine;

public class Endless_UI : Core.MonSingleton<Endless_UI>
{
    public GameObject Btn_test;
    /// <summary>
    /// Per-seat sprite shown while nobody occupies the seat; Update toggles it opposite to
    /// goldinfo.
    /// </summary>
    public UISprite[] login_state = new UISprite[4];
    public UISprite[] goldinfo = new UISprite[4];
    public UILabel[] goldNum = new UILabel[4];
    public UILabel[] addGoldNum = new UILabel[4];
    public UILabel[] bigGoldNum = new UILabel[4];
    public UISprite[] userFace = new UISprite[4];
    /// <summary>
    /// Seconds each seat's big-gold display has been visible; Update hides the display once this
    /// passes one second and resets it to zero while hidden.
    /// </summary>
    public float[] atime;
    public UILabel gemNum;
    /// <summary>
    /// Seconds left on the Countdown overlay; ShowCountDown sets it and Update counts it down.
    /// </summary>
    public float countDownTime;
    /// <summary>
    /// Seconds the local expression menu stays open after OnHeadClick; Update closes the menu when
    /// this reaches zero or below.
    /// </summary>
    public float emotionTime;
    /// <summary>
    /// Per-seat seconds an emotion bubble stays visible; SendEmotionMessage sets the local seat's
    /// entry to 3.
    /// </summary>
    public float[] emotionContentTime;
    private GameObject[] getGold;
    private TweenScale[] getGoldScale;
    private UILabel[] getGoldLabel;
    /// <summary>
    /// Per-seat frame counter for the "+gold" pop-up; ShowGetGoldNumScale sets it to 30, and Update
    /// decrements it once per frame and hides the pop-up when it reaches zero.
    /// </summary>
    private int[] showFrame = new int[4];
    private UILabel[] pName = new UILabel[4];
    private UILabel[] appellation = new UILabel[4];
    private UISprite[] appellationSprite = new UISprite[4];
    private GameObject[] friendly = new GameObject[4];
    private UILabel[] mUserNames = new UILabel[4];
    private TweenAlpha twinkle;
    private GameObject twinkleObj;
    private GameObject[] obj_twinkleShow;
    private GameObject mSkillGuide;
    private UISprite[] spr_rankSprite = new UISprite[4];
    private TweenScale[] tween_rankScale = new TweenScale[4];
    /// <summary>
    /// Last medal value seen for each seat. Update plays the rank tween only when the incoming
    /// medal differs from this value, then stores the new value.
    /// </summary>
    private int[] int_medal = new int[4];
    public GameObject addBtn;
    public GameObject subBtn;
    public GameObject myLvl;
    private UISprite self;
    private UISprite[] other = new UISprite[4];
    public GameObject[] otherInfo = new GameObject[4];
    public float showOtherInfotime;
    public GameObject[] otherInfoBtn = new GameObject[4];
    private GameObject mSkillCost;
    /// <summary>
    /// Skill-cost frame of each seat, keyed by 1-based position so Update can index it with a
    /// mirrored position directly.
    /// </summary>
    private Dictionary<int, GameObject> mSkillCostDic = new Dictionary<int, GameObject>();
    private GameObject mAddGoldLayer;
    /// <summary>
    /// AddGold layer of each seat, keyed by 1-based position, the same way as mSkillCostDic.
    /// </summary>
    public Dictionary<int, GameObject> AddGoldLayerDic = new Dictionary<int, GameObject>();
    private GameObject mGuidePos;
    public GameObject right_btn;
    public float height;
    public float width;
    public GameObject couldUnlockRemind;
    public GameObject couldNotUnlock;
    public GameObject unlockNowRemind;
    public GameObject expression;
    public GameObject[] expressioncontent;
    /// <summary>
    /// 1-based mirrored position of the local player; SendEmotionMessage subtracts one to pick the
    /// local emotion bubble.
    /// </summary>
    public int emotionPos;
    private UISprite userSprite;
    private UILabel userGold;
    private UILabel userGem;
    private UILabel userName;
    private UISprite userappellation;
    public SkillButton mSkillBtn1;
    public SkillButton mSkillBtn2;
    /// <summary>
    /// When afterUnlock exceeds beforeUnlock and the weapon prompt is hidden, Update opens
    /// sceneprompt and copies afterUnlock here, so each increase shows the prompt once.
    /// </summary>
    public int beforeUnlock;
    public int afterUnlock;
    /// <summary>
    /// Seconds before an open prompt auto-closes; once it is at or below zero, Update closes
    /// weaponprompt first, otherwise sceneprompt.
    /// </summary>
    private float showTime;
    private UILabel mRoomName;
    private Transform mGuide002;
    private Transform mGuide003;
    private Transform mGuide004;
    private Transform mGuide005;
    private Transform mGuide006;
    private Transform mGuide007;
    /// <summary>
    /// Shared battle cache. Its ShowSkillGuidTime holds a realtimeSinceStartup deadline, and a
    /// negative value means the skill guide is finished.
    /// </summary>
    private BattleCache mCache;
    /// <summary>
    /// Countdown before the step-6 or VIP guide label tries to finish its guide step.
    /// </summary>
    private float mGuideTime;
    /// <summary>
    /// Delay before the next guide label appears; the common steps 3 to 5 and the VIP label all
    /// share it.
    /// </summary>
    private float mShowGuideTime;

    public static Endless_UI GetInstance()
    {
        return Core.MonSingleton<Endless_UI>.Inst;
    }

    private void Awake()
    {
        // Cached in Awake so the cache is ready before Start and Update use it.
        this.mCache = AppCache.BattleCache;
    }

    private void Start()
    {
        // The UI camera is handed to TopCamera only when one exists and the camera sits on the
        // NGUI layer.
        TopCamera topCamera = UnityEngine.Object.FindObjectOfType<TopCamera>();
        if (topCamera != null)
        {
            Camera uiCamera = base.transform.GetComponentInChildren<Camera>();
            if (uiCamera != null && uiCamera.gameObject.layer == LayerMask.NameToLayer("NGUI"))
            {
                topCamera.NGUICamera = uiCamera;
            }
        }
        Core.Singleton<PanelMgr>.Inst.OpenPanel("BattleHudPanel", null);
        // The skill guide appears 300 real-time seconds from now unless a skill click cancels it
        // first; Update compares against this deadline.
        this.mCache.ShowSkillGuidTime = Time.realtimeSinceStartup + 300f;
        // Both skill buttons report clicks to onSkillClickHandler, which uses them only to dismiss
        // the skill guide.
        this.mSkillBtn1 = new SkillButton(((Component)base.transform.Find("skill1"))
        .gameObject, "UIbaozha", new Action<ItemVo>(this.onSkillClickHandler));
        this.mSkillBtn1.Skill = AppCache.ItemCache.GetItemVoById(1001);
        this.mSkillBtn2 = new SkillButton(((Component)base.transform.Find("skill2"))
        .gameObject, "UImiaozhunqi", new Action<ItemVo>(this.onSkillClickHandler));
        this.mSkillBtn2.Skill = AppCache.ItemCache.GetItemVoById(1002);
        this.mGuide002 = base.transform.FindChild("GuideLable");
        this.mSkillGuide = base.transform.Find("skill2/skillguide").gameObject;

        UIRoot root = UnityEngine.Object.FindObjectOfType<UIRoot>();
        if (root != null)
        {
            // Converts the screen size into NGUI virtual units. For example, activeHeight 640 on a
            // 1280-pixel-high screen gives scale 0.5, so height is 640 and a 720-pixel width
            // becomes 360.
            float scale = (float)root.activeHeight / (float)Screen.height;
            this.height = Mathf.CeilToInt(Screen.height * scale);
            this.width = Mathf.CeilToInt(Screen.width * scale);
        }

        this.atime = new float[4];
        this.right_btn = base.transform.Find("right_btn").gameObject;
        this.twinkleObj = base.transform.Find("back").gameObject;
        this.twinkle = this.twinkleObj.GetComponent<TweenAlpha>();
        // Seeds the last-seen medals, so a seat whose first reported medal equals its seed does
        // not play the rank tween.
        this.int_medal[0] = 3;
        this.int_medal[1] = 2;
        this.int_medal[2] = 1;
        this.int_medal[3] = 4;
        this.emotionPos = Core.Singleton<GlobalClient>.Inst.GetMirrorPos(Core.Singleton<GlobalClient>.Inst.posID);
        this.expressioncontent = new GameObject[4];
        this.emotionContentTime = new float[4];
        for (int i = 0; i < 4; i++)
        {
            this.emotionContentTime[i] = 0f;
        }
        for (int i = 0; i < 4; i++)
        {
            this.spr_rankSprite[i] = base.transform.Find("goldinfo_" + (i + 1) + "/badge").GetComponent<UISprite>();
            this.tween_rankScale[i] = ((Component)((Component)this.spr_rankSprite[i]).transform.FindChild("texiao")).GetComponent<TweenScale>();
        }

        // Zero-based seat of the local hero. For example, a mirrored position of 2 gives index 1,
        // so goldinfo_2 holds the self widgets.
        int myIndex = Core.Singleton<GlobalClient>.Inst.GetMirrorPos(Battle.GetInstance().GetHeroPosId(GameMgr.userID)) - 1;
        // Every seat gets its display widgets, its OtherInfoBtn handler and an active skill-cost
        // frame stored under key i + 1.
        for (int i = 0; i < 4; i++)
        {
            string index = (i + 1).ToString();
            this.other[i] = base.transform.Find("goldinfo_" + index + "/touxiang/other").GetComponent<UISprite>();
            this.userFace[i] = base.transform.Find("goldinfo_" + index + "/touxiang/other/otherInfo/hero").gameObject.GetComponent<UISprite>();
            this.pName[i] = base.transform.Find("goldinfo_" + index + "/touxiang/other/otherInfo/name1").GetComponent<UILabel>();
            this.appellationSprite[i] = base.transform.Find("goldinfo_" + index + "/touxiang/other/otherInfo/appellation").gameObject.GetComponent<UISprite>();
            this.appellation[i] = base.transform.Find("goldinfo_" + index + "/touxiang/other/otherInfo/goldinfo_1appellation").gameObject.GetComponent<UILabel>();
            this.mUserNames[i] = base.transform.Find("goldinfo_" + index + "/touxiang/other/txtUserName" + index).GetComponent<UILabel>();
            this.goldNum[i] = base.transform.Find("goldinfo_" + index + "/touxiang/other/goldinfo_" + index + "goldNum").gameObject.GetComponent<UILabel>();
            this.otherInfo[i] = ((Component)base.transform.Find("goldinfo_" + index + "/touxiang/other/otherInfo")).gameObject;
            // This button object is named after the seat number; OtherInfoBtn parses that name
            // back into an array index.
            this.otherInfoBtn[i] = 
                ((Component)base.transform.Find("goldinfo_" + index + "/touxiang/"
                                                + index)).gameObject;
            this.addGoldNum[i] = base.transform.Find("goldinfo_" + index + "/gold_imgNum").gameObject.GetComponent<UILabel>();
            this.bigGoldNum[i] = base.transform.Find("goldinfo_" + index + "/big_Num/num/label").gameObject.GetComponent<UILabel>();
            this.friendly[i] = base.transform.Find("goldinfo_" + index + "/friendly").gameObject;
            this.expressioncontent[i] = ((Component)base.transform.Find("goldinfo_" + index + "/expressioncontent")).gameObject;
            this.atime[i] = 0f;
            this.mSkillCost = base.transform.Find("goldinfo_" + index + "/touxiang/yifazidanjiagekuang").gameObject;
            this.mSkillCost.SetActive(true);
            this.mSkillCostDic[i + 1] = this.mSkillCost;
            this.mAddGoldLayer = base.transform.Find("goldinfo_" + index + "/touxiang/AddGold").gameObject;
            this.AddGoldLayerDic[i + 1] = this.mAddGoldLayer;
            UIEventListener.Get(this.otherInfoBtn[i]).onClick = new UIEventListener.VoidDelegate(this.OtherInfoBtn);

            // The rest of the loop body only runs for the local seat.
            if (i != myIndex)
            {
                continue;
            }

            this.mGuidePos = base.transform.Find("goldinfo_" + index + "/touxiang/GuidePos").gameObject;
            this.addBtn = base.transform.Find("goldinfo_" + index + "/touxiang/jia").gameObject;
            this.subBtn = base.transform.Find("goldinfo_" + index + "/touxiang/jian").gameObject;
            this.myLvl = base.transform.Find("goldinfo_" + index + "/touxiang/yifazidanjiagekuang/Label").gameObject;
            this.self = base.transform.Find("goldinfo_" + index + "/touxiang/self").GetComponent<UISprite>();
            this.userSprite = base.transform.Find("goldinfo_" + index + "/touxiang/self/hero").gameObject.GetComponent<UISprite>();
            this.userGold = ((Component)base.transform.Find("goldinfo_" + index + "/touxiang/self/goldinfo_" + index + "goldNum")).gameObject.GetComponent<UILabel>();
            this.userGem = base.transform.Find("goldinfo_" + index + "/touxiang/self/goldinfo_" + index + "gemNum").gameObject.GetComponent<UILabel>();
            this.userName = base.transform.Find("goldinfo_" + index + "/touxiang/self/name" + index).gameObject.GetComponent<UILabel>();
            this.userappellation = base.transform.Find("goldinfo_" + index + "/touxiang/self/goldinfo_" + index + "appellation").gameObject.GetComponent<UISprite>();
            this.unlockNowRemind = ((Component)base.transform.Find("goldinfo_" + index + "/paobeijiesuoanniu")).gameObject;
            this.expression = base.transform.Find("goldinfo_" + index + "/expression").gameObject;
            GameObject chaofouBtn = base.transform.Find("goldinfo_" + index + "/expression/chaofou").gameObject;
            GameObject hecaiBtn = ((Component)base.transform.Find("goldinfo_" + index + "/expression/hecai")).gameObject;
            GameObject tiaokaiBtn = base.transform.Find("goldinfo_" + index + "/expression/tiaokai").gameObject;
            GameObject youhaoBtn = base.transform.Find("goldinfo_" + index + "/expression/youhao").gameObject;
            // This is the same object as otherInfoBtn[i], so assigning onClick below replaces the
            // OtherInfoBtn handler with ChangeHero on the local seat.
            GameObject heroBtn = base.transform.Find("goldinfo_" + index + "/touxiang/" + index).gameObject;
            GameObject headBtn = base.transform.Find("goldinfo_" + index + "/touxiang/self/hero").gameObject;
            this.mGuide003 = base.transform.Find("goldinfo_" + index + "/touxiang/jia/GuideLable");
            this.mGuide004 = base.transform.Find("goldinfo_" + index + "/touxiang/jian/GuideLable");
            this.mGuide005 = base.transform.Find("goldinfo_" + index + "/touxiang/self/GuideLable");
            this.mGuide006 = base.transform.Find("goldinfo_" + index + "/touxiang/self/goldinfo_" + index + "goldNum/GuideLable");
            this.mGuide007 = base.transform.Find("goldinfo_" + index + "/touxiang/GuideLabel");
            this.mGuidePos.SetActive(true);
            this.self.gameObject.SetActive(true);
            this.other[i].gameObject.SetActive(false);
            this.addBtn.SetActive(true);
            this.subBtn.SetActive(true);
            heroBtn.SetActive(true);
            UIEventListener.Get(heroBtn).onClick = new UIEventListener.VoidDelegate(this.ChangeHero);
            UIEventListener.Get(headBtn).onClick = new UIEventListener.VoidDelegate(this.OnHeadClick);
            // Maps the four expression buttons to emotion ids: chaofou is 4, hecai is 1, tiaokai
            // is 3 and youhao is 2.
            UIEventListener.Get(chaofouBtn).onClick = new UIEventListener.VoidDelegate(this.OnSendMessgae4);
            UIEventListener.Get(hecaiBtn).onClick = new UIEventListener.VoidDelegate(this.OnSendMessgae1);
            UIEventListener.Get(tiaokaiBtn).onClick = new UIEventListener.VoidDelegate(this.OnSendMessgae3);
            UIEventListener.Get(youhaoBtn).onClick = new UIEventListener.VoidDelegate(this.OnSendMessgae2);
        }

        // addBtn and subBtn are the ones found in the local-seat branch above.
        UIEventListener.Get(this.addBtn).onClick = new UIEventListener.VoidDelegate(this.AddButtonClick);
        UIEventListener.Get(this.subBtn).onClick = new UIEventListener.VoidDelegate(this.SubButtonClick);
        // The sceneprompt confirm button leaves the room and its back button only closes the
        // prompt; both weaponprompt buttons close that prompt.
        UIEventListener.Get(base.transform.FindChild("sceneprompt/lingqubtn").gameObject).onClick = new UIEventListener.VoidDelegate(this.ExitBtn);
        UIEventListener.Get(base.transform.FindChild("sceneprompt/back").gameObject).onClick = new UIEventListener.VoidDelegate(this.ExitScene);
        UIEventListener.Get(base.transform.FindChild("weaponprompt/lingqubtn").gameObject).onClick = new UIEventListener.VoidDelegate(this.ExitwpScene);
        UIEventListener.Get(base.transform.FindChild("weaponprompt/back").gameObject).onClick = new UIEventListener.VoidDelegate(this.ExitwpScene);

        for (int j = 0; j < 4; j++)
        {
            this.login_state[j] = ((Component)base.transform.Find("login_state" + (j + 1)))
                                  .GetComponent<UISprite>();
            this.goldinfo[j] = base.transform.Find("goldinfo_" + (j + 1)).GetComponent<UISprite>();
        }

        this.couldUnlockRemind = base.transform.FindChild("Unlockprompt_btn/unlock").gameObject;
        this.couldNotUnlock = base.transform.FindChild("Unlockprompt_btn/notunlock").gameObject;
        // In a test room, a standalone TestRoom object is created.
        if (GlobalMono.GetInstance().IsTestRoom)
        {
            GameObject testRoom = new GameObject("TestRoom");
            testRoom.AddComponent<TestRoom>();
        }
        this.mRoomName = ((Component)base.transform.Find("RoomName")).GetComponent<UILabel>();
        // The room label is filled only when a current room is configured.
        RoomListData room = Core.Singleton<RoomListDao>.Inst.GetCurRoom();
        if (room != null)
        {
            this.mRoomName.text = "当前房间：" + room.text;
        }
    }

    /// <summary>
    /// Dismisses the skill guide on the first skill click. Setting ShowSkillGuidTime to -1 stops
    /// Update from reopening the guide, because Update only acts on positive values; later clicks
    /// return early.
    /// </summary>
    private void onSkillClickHandler(ItemVo itemVo)
    {
        if (this.mCache.ShowSkillGuidTime < 0f)
        {
            return;
        }
        this.mCache.ShowSkillGuidTime = -1f;
        this.mSkillGuide.gameObject.SetActive(false);
    }

    private void LeftBtn(GameObject obj)
    {
        AudioMgr.GetInstance().PlaySound("button", false, true, 1f, false);
    }

    private void ExitScene(GameObject obj)
    {
        base.transform.FindChild("sceneprompt").gameObject.SetActive(false);
    }

    /// <summary>
    /// In a test room this loads the Menu scene directly; otherwise it plays a sound and asks the
    /// client to leave the room.
    /// </summary>
    private void ExitBtn(GameObject obj)
    {
        if (GlobalMono.GetInstance().IsTestRoom)
        {
            GameMgr.LoadScene("Menu");
            return;
        }
        AudioMgr.GetInstance().PlaySound("cancel", false, true, 1f, false);
        Core.Singleton<GlobalClient>.Inst.RoomOut(true);
    }

    /// <summary>
    /// mGuidePos is null until Start finds the local seat, so the check keeps an early call
    /// harmless.
    /// </summary>
    public void HideGuidePos(GameObject go)
    {
        if (this.mGuidePos == null)
        {
            return;
        }
        this.mGuidePos.SetActive(false);
    }

    private void ExitwpScene(GameObject obj)
    {
        AudioMgr.GetInstance().PlaySound("cancel", false, true, 1f, false);
        base.transform.FindChild("weaponprompt").gameObject.SetActive(false);
    }

    /// <summary>
    /// The weapon prompt is skipped while sceneprompt is open or once guideShowDeputyWp is nonzero.
    /// After showing, it marks the deputy-weapon hint as done and gives Update 2 seconds before
    /// auto-closing.
    /// </summary>
    public void ShowWpPrompt()
    {
        if (base.transform.FindChild("sceneprompt").gameObject.activeSelf)
        {
            return;
        }
        if (GameMgr.guideShowDeputyWp != 0)
        {
            return;
        }
        base.transform.FindChild("weaponprompt").gameObject.SetActive(true);
        GameMgr.FinishShowDeputyWp();
        this.showTime = 2f;
    }

    /// <summary>
    /// pos_id is 1-based. For example, pos_id 3 with num 50 shows "+50" on seat index 2 for 30
    /// frames, and Update hides it afterwards.
    /// </summary>
    public void ShowGetGoldNumScale(int pos_id, int num = 1)
    {
        int index = pos_id - 1;
        this.showFrame[index] = 30;
        this.getGold[index].SetActive(true);
        this.getGoldLabel[index].text = "+" + num.ToString();
        this.getGoldScale[index].enabled = true;
    }

    private void TestBtn(GameObject obj)
    {
        this.int_medal[0] = 2;
        this.int_medal[1] = 1;
        this.int_medal[2] = 4;
        this.int_medal[3] = 3;
    }

    /// <summary>
    /// Swaps the two twinkle display objects and starts the alpha tween on the back object.
    /// </summary>
    public void BeginState()
    {
        this.obj_twinkleShow[0].SetActive(false);
        this.obj_twinkleShow[1].SetActive(true);
        this.twinkleObj.SetActive(true);
        this.twinkle.enabled = true;
    }

    /// <summary>
    /// Reverses BeginState; resetting the tween first makes the next BeginState fade from the
    /// start.
    /// </summary>
    public void CancleState()
    {
        this.obj_twinkleShow[1].SetActive(false);
        this.obj_twinkleShow[0].SetActive(true);
        this.twinkle.ResetToBeginning();
        this.twinkle.enabled = false;
        this.twinkleObj.SetActive(false);
    }

    /// <summary>
    /// An object named "3" opens otherInfo[2] and restarts its fade-in from the beginning.
    /// </summary>
    private void OtherInfoBtn(GameObject Obj)
    {
        this.otherInfo[int.Parse(Obj.name) - 1].SetActive(true);
        this.otherInfo[int.Parse(Obj.name) - 1].GetComponent<TweenAlpha>().ResetToBeginning();
        this.otherInfo[int.Parse(Obj.name) - 1].GetComponent<TweenAlpha>().PlayForward();
    }

    private void Update()
    {
        // Common guide steps 2 to 6 each own one label. The else-if chain activates at most one
        // label per frame. Steps 3 to 5 wait out mShowGuideTime before showing, then set it to 5,
        // so each later label appears about 5 seconds after the previous one.
        int step = Core.MonSingleton<GuideModule>.Inst.GetGuideStep(Enums.GuideType.Common);
        if (!this.mGuide002.gameObject.activeSelf && step == 2)
        {
            this.mGuide002.gameObject.SetActive(true);
        }
        else if (!this.mGuide003.gameObject.activeSelf && step == 3)
        {
            if (this.mShowGuideTime <= 0f)
            {
                this.mGuide003.gameObject.SetActive(true);
                this.mShowGuideTime = 5f;
            }
            else
            {
                this.mShowGuideTime -= Time.deltaTime;
            }
        }
        else if (!this.mGuide004.gameObject.activeSelf && step == 4)
        {
            if (this.mShowGuideTime <= 0f)
            {
                this.mGuide004.gameObject.SetActive(true);
                this.mShowGuideTime = 5f;
            }
            else
            {
                this.mShowGuideTime -= Time.deltaTime;
            }
        }
        else if (!this.mGuide005.gameObject.activeSelf && step == 5)
        {
            if (this.mShowGuideTime <= 0f)
            {
                this.mGuide005.gameObject.SetActive(true);
                this.mShowGuideTime = 5f;
            }
            else
            {
                this.mShowGuideTime -= Time.deltaTime;
            }
        }
        else if (!this.mGuide006.gameObject.activeSelf && GameMgr.GetGem && step == 6)
        {
            this.mGuide006.gameObject.SetActive(true);
            this.mGuideTime = 6f;
        }

        // The VIP guide label needs a VIP level above zero and VIP guide step 0; it uses the same
        // delay and finish timers as the common labels.
        int vipStep = Core.MonSingleton<GuideModule>.Inst.GetGuideStep(Enums.GuideType.Vip);
        if (!this.mGuide007.gameObject.activeSelf && AppCache.VipCache.VipLevel > 0 && vipStep == 0)
        {
            if (this.mShowGuideTime <= 0f)
            {
                this.mGuide007.gameObject.SetActive(true);
                this.mShowGuideTime = 5f;
                this.mGuideTime = 6f;
            }
            else
            {
                this.mShowGuideTime -= Time.deltaTime;
            }
        }

        // Hides guide labels. Label 002 hides once the step reaches 3. Labels 006 and 007 call
        // FinishGuide after their 6 seconds run out and hide only if it returns true; otherwise
        // mGuideTime stays 0 and the call repeats every frame.
        if (this.mGuide002.gameObject.activeSelf && step >= 3)
        {
            this.mGuide002.gameObject.SetActive(false);
        }
        else if (this.mGuide006.gameObject.activeSelf && step == 6)
        {
            this.mGuideTime -= Time.deltaTime;
            if (this.mGuideTime <= 0f)
            {
                this.mGuideTime = 0f;
                if (Core.MonSingleton<GuideModule>.Inst.FinishGuide(7, Enums.GuideType.Common))
                {
                    this.mGuide006.gameObject.SetActive(false);
                }
            }
        }
        else if (this.mGuide007.gameObject.activeSelf && vipStep == 0)
        {
            this.mGuideTime -= Time.deltaTime;
            if (this.mGuideTime <= 0f)
            {
                this.mGuideTime = 0f;
                if (Core.MonSingleton<GuideModule>.Inst.FinishGuide(1, Enums.GuideType.Vip))
                {
                    this.mGuide007.gameObject.SetActive(false);
                }
            }
        }

        int myIndex;
        for (int i = 0; i < 4; i++)
        {
            int gold = 0;
            string userName = null;
            string rank = null;
            int medal = 0;
            int face = 0;
            int vip = 0;
            string appCode = null;
            // GetUserInfo returns false for an empty seat, which then shows its login_state sprite
            // with the rest of its widgets hidden.
            if (!this.GetUserInfo(i + 1, ref gold, ref userName, ref rank, ref medal, ref face, ref vip, ref appCode))
            {
                this.login_state[i].gameObject.SetActive(true);
                this.goldinfo[i].gameObject.SetActive(false);
                this.goldNum[i].gameObject.SetActive(false);
                this.mUserNames[i].gameObject.SetActive(false);
                this.other[i].gameObject.SetActive(false);
                continue;
            }

            this.login_state[i].gameObject.SetActive(false);
            this.goldinfo[i].gameObject.SetActive(true);
            this.mUserNames[i].gameObject.SetActive(true);
            this.goldNum[i].gameObject.SetActive(true);
            myIndex = Core.Singleton<GlobalClient>.Inst.GetMirrorPos(Battle.GetInstance().GetHeroPosId(GameMgr.userID)) - 1;
            // The local seat fills the self panel, with gems from GameMgr.diamond. Face sprite
            // names are the face icon followed by "_1".
            if (i == myIndex)
            {
                this.other[i].gameObject.SetActive(false);
                this.userName.text = userName;
                this.appellation[i].gameObject.SetActive(true);
                this.userGold.text = gold.ToString();
                this.userGem.text = GameMgr.diamond.ToString();
                this.userSprite.spriteName = Core.Singleton<DataMgr>.Inst.GetFaceData(face).icon + "_1";
                this.userappellation.spriteName = appCode;
                this.userappellation.MakePixelPerfect();
            }
            else
            {
                // Other seats fill the shared info card, including a VIP label made from a fixed
                // prefix plus the VIP level.
                this.other[i].gameObject.SetActive(true);
                this.pName[i].gameObject.SetActive(true);
                this.appellation[i].gameObject.SetActive(true);
                this.goldNum[i].text = gold.ToString();
                this.pName[i].text = userName;
                this.mUserNames[i].text = userName;
                this.userFace[i].spriteName = Core.Singleton<DataMgr>.Inst.GetFaceData(face).icon + "_1";
                this.appellation[i].text = rank;
                this.appellationSprite[i].spriteName = appCode;
                this.otherInfo[i].transform.FindChild("vip").GetComponent<UILabel>().text = "会员" + vip;
            }

            // Medals 1 to 3 show the badges xiao-1 to xiao-3; any other value, including 0, hides
            // the badge.
            switch (medal)
            {
                case 1:
                    this.spr_rankSprite[i].enabled = true;
                    this.spr_rankSprite[i].spriteName = "xiao-1";
                    break;
                case 2:
                    this.spr_rankSprite[i].enabled = true;
                    this.spr_rankSprite[i].spriteName = "xiao-2";
                    break;
                case 3:
                    this.spr_rankSprite[i].enabled = true;
                    this.spr_rankSprite[i].spriteName = "xiao-3";
                    break;
                default:
                    this.spr_rankSprite[i].enabled = false;
                    break;
            }

            // The tween plays only when the medal changes to a value from 1 to 3; storing the
            // value keeps it from replaying every frame.
            if (medal != this.int_medal[i] && medal < 4 && medal > 0)
            {
                this.tween_rankScale[i].transform.gameObject.SetActive(true);
                this.tween_rankScale[i].PlayForward();
                this.int_medal[i] = medal;
            }

            if (this.showFrame[i] > 0)
            {
                this.showFrame[i]--;
                if (this.showFrame[i] == 0)
                {
                    this.getGoldScale[i].ResetToBeginning();
                    this.getGoldScale[i].enabled = false;
                    this.getGold[i].SetActive(false);
                }
            }

            // The added-gold label stays visible only while its scale tween is enabled.
            this.addGoldNum[i].gameObject.SetActive(this.addGoldNum[i].GetComponent<TweenScale>().enabled);
            // bigGold is the label's grandparent. It hides once atime passes 1 second, and the
            // counter resets in a later frame when bigGold is found inactive.
            GameObject bigGold = this.bigGoldNum[i].transform.parent.parent.gameObject;
            if (bigGold.activeSelf)
            {
                if (this.atime[i] > 1f)
                {
                    bigGold.SetActive(false);
                }
                this.atime[i] += Time.deltaTime;
            }
            else
            {
                this.atime[i] = 0f;
            }
        }

        Hero myHero = Battle.GetInstance().GetHero(GameMgr.userID);
        // The local hero's current skill cost is written in green on the frame keyed by the local
        // mirrored position.
        if (myHero.skillData[myHero.curState] != null)
        {
            int myPos = Core.Singleton<GlobalClient>.Inst.GetMirrorPos(Core.Singleton<GlobalClient>.Inst.posID);
            GameObject myCost = this.mSkillCostDic[myPos];
            myCost.GetComponentInChildren<UILabel>().color = new Color(0f, 1f, 0.008f, 1f);
            myCost.GetComponentInChildren<UILabel>().text = myHero.skillData[myHero.curState].cost.ToString();
        }

        // Other players' costs are written in white. A player with no hero in the battle is logged
        // and skipped, and one with no skill data for its current state is left unchanged.
        foreach (OtherUserInfo userInfo in Core.Singleton<GlobalClient>.Inst.otherUserInfos)
        {
            Hero otherHero = Battle.GetInstance().GetHero(userInfo.user_id);
            if (otherHero == null)
            {
                Debug.LogError("ohterHero == null: id = " + userInfo.user_id);
                continue;
            }
            if (otherHero.skillData[otherHero.curState] == null)
            {
                continue;
            }
            int otherPos = Core.Singleton<GlobalClient>.Inst.GetMirrorPos(userInfo.pos_id);
            GameObject otherCost = this.mSkillCostDic[otherPos];
            otherCost.GetComponentInChildren<UILabel>().color = Color.white;
            otherCost.GetComponentInChildren<UILabel>().text = otherHero.skillData[otherHero.curState].cost.ToString();
        }

        // Shows whole seconds rounded up: with 2.3 seconds left, (int)2.3 + 1 gives 3. When the
        // timer reaches zero or below, it is clamped to 0 and the overlay hides.
        if (this.countDownTime > 0f)
        {
            this.countDownTime -= Time.deltaTime;
            if (this.countDownTime <= 0f)
            {
                this.countDownTime = 0f;
                base.transform.Find("Countdown").gameObject.SetActive(false);
            }
            else
            {
                UILabel countDownLb = ((Component)base.transform.Find("Countdown/Label")).GetComponent<UILabel>();
                countDownLb.text = "危险预警：" + ((int)this.countDownTime + 1) + "秒";
            }
        }

        // The expression menu closes when emotionTime has run out; the per-seat bubbles below
        // follow the same rule with their own timers.
        if (this.emotionTime <= 0f)
        {
            this.expression.SetActive(false);
        }
        else
        {
            this.emotionTime -= Time.deltaTime;
        }

        for (int i = 0; i < 4; i++)
        {
            if (this.emotionContentTime[i] <= 0f)
            {
                this.expressioncontent[i].SetActive(false);
            }
            else
            {
                this.emotionContentTime[i] -= Time.deltaTime;
            }
        }

        this.couldUnlockRemind.SetActive(false);
        this.couldNotUnlock.SetActive(false);

        // While a bomb timer runs, the friendly marker is shown on the bomb owner's seat; all four
        // markers are hidden only after the timer ends.
        if (Battle.GetInstance().bombTime > 0f)
        {
            this.friendly[Core.Singleton<GlobalClient>.Inst.GetMirrorPos(Battle.GetInstance().GetHeroPosId(Battle.GetInstance().bombOwner)) - 1].gameObject.SetActive(true);
        }
        else
        {
            for (int i = 0; i < 4; i++)
            {
                this.friendly[i].gameObject.SetActive(false);
            }
        }

        // SkillButton instances are not MonoBehaviours, so this HUD drives their per-frame update.
        this.mSkillBtn1.Update();
        this.mSkillBtn2.Update();

        // Shows the unlock prompt at most once per increase of afterUnlock, and never over an open
        // weapon prompt.
        if (this.beforeUnlock < this.afterUnlock && !base.transform.FindChild("weaponprompt").gameObject.activeSelf)
        {
            base.transform.FindChild("sceneprompt").gameObject.SetActive(true);
            this.beforeUnlock = this.afterUnlock;
            this.showTime = 2f;
        }

        // A prompt closes once showTime is used up; the weapon prompt is checked before
        // sceneprompt.
        if (this.showTime > 0f)
        {
            this.showTime -= Time.deltaTime;
        }
        else if (base.transform.FindChild("weaponprompt").gameObject.activeSelf)
        {
            base.transform.FindChild("weaponprompt").gameObject.SetActive(false);
        }
        else if (base.transform.FindChild("sceneprompt").gameObject.activeSelf)
        {
            base.transform.FindChild("sceneprompt").gameObject.SetActive(false);
        }

        // The skill guide cycles through a deadline. If it is hidden and the deadline passes, it
        // shows and gets 5 more seconds; if it is shown and the deadline passes, it hides and the
        // cache value becomes -1, which ends the cycle. For example, Start at t=10 shows the guide
        // at 310 and hides it for good at 315.
        if (this.mCache.ShowSkillGuidTime > 0f)
        {
            if (this.mSkillGuide.gameObject.activeSelf)
            {
                if (Time.realtimeSinceStartup > this.mCache.ShowSkillGuidTime)
                {
                    this.mSkillGuide.gameObject.SetActive(false);
                    this.mCache.ShowSkillGuidTime = -1f;
                }
            }
            else if (Time.realtimeSinceStartup > this.mCache.ShowSkillGuidTime)
            {
                this.mSkillGuide.gameObject.SetActive(true);
                this.mCache.ShowSkillGuidTime = Time.realtimeSinceStartup + 5f;
            }
        }

        this.couldUnlockRemind.SetActive(false);
        this.couldNotUnlock.SetActive(false);
    }

    /// <summary>
    /// Starting from the current room, this steps forward while heroLvl is at or above the room's
    /// herolvlmax. For example, with maxima 10 and 20, heroLvl 15 from room 0 returns 1. Running
    /// past the last room returns the room count.
    /// </summary>
    public int FindRoom(int heroLvl)
    {
        int room = GameMgr.curRoom;
        while (heroLvl >= Core.Singleton<DataMgr>.Inst.GetRoomList(room).herolvlmax)
        {
            room++;
            if (room >= Core.Singleton<DataMgr>.Inst.GetRoomListCount())
            {
                return Core.Singleton<DataMgr>.Inst.GetRoomListCount();
            }
        }
        return room;
    }

    /// <summary>
    /// The local seat is read from GameMgr, and its ChangeAirplane hint is shown only when
    /// guideChangeHero is 1. Other seats come from the first otherUserInfos entry whose mirrored
    /// position matches. Returns false when no user fills pos_id.
    /// </summary>
    private bool GetUserInfo(int pos_id, ref int gold, ref string name, ref string rank, ref int medal, ref int face, ref int vip, ref string appellation)
    {
        int pos = Core.Singleton<GlobalClient>.Inst.GetMirrorPos(Core.Singleton<GlobalClient>.Inst.posID);
        if (pos == pos_id)
        {
            face = GameMgr.curFace;
            gold = GameMgr.gold;
            name = GameMgr.userName;
            rank = Core.Singleton<DataMgr>.Inst.GetRankData(GameMgr.rank).name;
            medal = Core.Singleton<GlobalClient>.Inst.myMedal;
            vip = GameMgr.vipLvl;
            appellation = Core.Singleton<DataMgr>.Inst.GetRankData(GameMgr.rank).icon;
            GameObject changeAirplane = base.transform.Find("goldinfo_" + pos.ToString() + "/ChangeAirplane").gameObject;
            if (GameMgr.guideChangeHero == 1)
            {
                changeAirplane.SetActive(true);
            }
            else
            {
                changeAirplane.SetActive(false);
            }
            return true;
        }

        for (int i = 0; i < Core.Singleton<GlobalClient>.Inst.otherUserInfos.Count; i++)
        {
            OtherUserInfo info = Core.Singleton<GlobalClient>.Inst.otherUserInfos[i];
            pos = Core.Singleton<GlobalClient>.Inst.GetMirrorPos(info.pos_id);
            if (pos != pos_id)
            {
                continue;
            }
            face = info.user_face;
            gold = info.user_gold;
            name = info.user_name;
            rank = Core.Singleton<DataMgr>.Inst.GetRankData(info.user_rank).name;
            medal = info.medal;
            vip = info.user_vip;
            appellation = Core.Singleton<DataMgr>.Inst.GetRankData(info.user_rank).icon;
            return true;
        }
        return false;
    }

    /// <summary>
    /// While guide label 003 is showing, a click tries to finish common step 4 and hides the label
    /// only if that succeeds; the level always moves up one.
    /// </summary>
    private void AddButtonClick(GameObject obj)
    {
        if (this.mGuide003.gameObject.activeSelf && Core.MonSingleton<GuideModule>.Inst.FinishGuide(4, Enums.GuideType.Common))
        {
            this.mGuide003.gameObject.SetActive(false);
        }
        this.ChangeHeroLv(1);
    }

    /// <summary>
    /// Same as AddButtonClick, but finishes common step 5 through label 004 and moves the level
    /// down one.
    /// </summary>
    private void SubButtonClick(GameObject obj)
    {
        if (this.mGuide004.gameObject.activeSelf && Core.MonSingleton<GuideModule>.Inst.FinishGuide(5, Enums.GuideType.Common))
        {
            this.mGuide004.gameObject.SetActive(false);
        }
        this.ChangeHeroLv(-1);
    }

    /// <summary>
    /// Finds the current level's index in the room's HeroLvMap and moves it by offsetIndex,
    /// wrapping at both ends. With 4 entries, index 0 minus 1 becomes 3 and index 3 plus 1 becomes
    /// 0. An unknown level falls back to herolvlmax. Returns false only when the room config is
    /// missing.
    /// </summary>
    public bool ChangeHeroLv(int offsetIndex)
    {
        AudioMgr.GetInstance().PlaySound("button", false, true, 1f, false);
        RoomListData roomData = Core.Singleton<RoomListDao>.Inst.GetCfg(GameMgr.curRoom);
        if (roomData == null)
        {
            Debug.LogError("房间列表配置不存在: Id=" + GameMgr.curRoom);
            return false;
        }
        int eCacheLv = GameMgr.CurHeroLv;
        int heroType = GameMgr.CurHeroType;
        int heroId;
        int lvIndex = roomData.GetIndexByLv(eCacheLv);
        if (lvIndex < 0)
        {
            UnityEngine.Debug.LogError("房间英雄等级字段中，没找到当前等级:" + eCacheLv);
            heroId = GameMgr.GetHeroIdByParam(heroType, roomData.herolvlmax);
        }
        else
        {
            lvIndex += offsetIndex;
            if (lvIndex < 0)
            {
                lvIndex = roomData.HeroLvMap.Length - 1;
            }
            else if (lvIndex >= roomData.HeroLvMap.Length)
            {
                lvIndex = 0;
            }
            heroId = GameMgr.GetHeroIdByParam(heroType, roomData.HeroLvMap[lvIndex]);
        }
        Core.Singleton<GlobalClient>.Inst.ChangeHero(heroId);
        return true;
    }

    /// <summary>
    /// While guide label 005 is showing, a click tries to finish common step 6. It then opens the
    /// emotion menu for 3 seconds; a click while the menu is open does not extend the timer.
    /// </summary>
    private void OnHeadClick(GameObject obj)
    {
        if (this.mGuide005.gameObject.activeSelf && Core.MonSingleton<GuideModule>.Inst.FinishGuide(6, Enums.GuideType.Common))
        {
            this.mGuide005.gameObject.SetActive(false);
        }
        AudioMgr.GetInstance().PlaySound("button", false, true, 1f, false);
        if (this.expression.activeSelf)
        {
            return;
        }
        this.expression.gameObject.SetActive(true);
        this.emotionTime = 3f;
    }

    private void OnSendMessgae1(GameObject obj)
    {
        this.SendEmotionMessage(1);
    }

    private void OnSendMessgae2(GameObject obj)
    {
        this.SendEmotionMessage(2);
    }

    private void OnSendMessgae3(GameObject obj)
    {
        this.SendEmotionMessage(3);
    }

    private void OnSendMessgae4(GameObject obj)
    {
        this.SendEmotionMessage(4);
    }

    /// <summary>
    /// Sends the emotion, closes the menu, and shows the emotion's text in the local seat's bubble
    /// for 3 seconds while playing the emotion's audio clip.
    /// </summary>
    private void SendEmotionMessage(int emotionId)
    {
        AudioMgr.GetInstance().PlaySound("button", false, true, 1f, false);
        EndlessMgr.GetInstance().SendEmotion(emotionId);
        this.expression.gameObject.SetActive(false);
        this.expressioncontent[this.emotionPos - 1].gameObject.SetActive(true);
        this.emotionContentTime[this.emotionPos - 1] = 3f;
        this.expressioncontent[this.emotionPos - 1].GetComponentInChildren<UILabel>().text = Core.Singleton<DataMgr>.Inst.GetEmotionData(emotionId).content;
        AudioMgr.GetInstance().PlaySound(Core.Singleton<DataMgr>.Inst.GetEmotionData(emotionId).audio, false, true, 1f, false);
    }

    /// <summary>
    /// Opens the weapon-switch panel; wired to the local seat's hero button in Start.
    /// </summary>
    private void ChangeHero(GameObject obj)
    {
        AudioMgr.GetInstance().PlaySound("button", false, true, 1f, false);
        Core.MonSingleton<BattleModule>.Inst.ShowSwitchWeaponPanel();
    }

    /// <summary>
    /// Ignores zero or negative times, so an already running countdown is not cleared by them.
    /// </summary>
    public void ShowCountDown(float time)
    {
        if (time <= 0f)
        {
            return;
        }
        this.countDownTime = time;
        base.transform.Find("Countdown").gameObject.SetActive(true);
    }

    /// <summary>
    /// Sets isShowScene on the client before calling GoHero.
    /// </summary>
    private void OnUnlockNowRemind(GameObject obj)
    {
        AudioMgr.GetInstance().PlaySound("button", false, true, 1f, false);
        Core.Singleton<GlobalClient>.Inst.isShowScene = true;
        Core.Singleton<GlobalClient>.Inst.GoHero();
    }

    private void OnCouldUnlockRemind(GameObject obj)
    {
        AudioMgr.GetInstance().PlaySound("button", false, true, 1f, false);
    }

    private void WXOpenFalse(string str)
    {
        Helpers.TipsHelper.ShowMsgbox("检测到未安装微信，请安装后分享!", 0, 0);
    }

    /// <summary>
    /// Clears the GameMgr.NguiKillFgui flag when this HUD is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        GameMgr.NguiKillFgui = false;
    }

    /// <summary>
    /// posId is the 1-based seat number; Find returns null if that seat has no VipPos child.
    /// </summary>
    public Transform GetVipBadgePos(int posId)
    {
        return base.transform.Find("goldinfo_" + posId + "/touxiang/VipPos");
    }

    /// <summary>
    /// Toggles the seat's skill tip and restarts its fade from the beginning when a TweenAlpha is
    /// present, whether enabling or disabling.
    /// </summary>
    public void SetSkillTipEnable(int posId, bool enable)
    {
        GameObject skillTip = base.transform.Find("goldinfo_" + posId + "/skill").gameObject;
        skillTip.SetActive(enable);
        TweenAlpha tween = skillTip.GetComponent<TweenAlpha>();
        if (tween == null)
        {
            return;
        }
        tween.ResetToBeginning();
        tween.PlayForward();
    }

    /// <summary>
    /// Loads and instantiates the ui_touxiang particle, then parents it at the origin of the seat's
    /// hero node. Seats 3 and up use touxiang/hero and lower seats use touxiang/self/hero. Returns
    /// null when the prefab fails to load, and otherwise hands the instance to the caller.
    /// </summary>
    public GameObject SetSkillFireEnable(int posId, bool enable)
    {
        UnityEngine.Object prefab = ResMgr.GetInstance().Load("Prefabs/Particle/ui_touxiang", false);
        if (prefab == null)
        {
            return null;
        }
        GameObject effect = UnityEngine.Object.Instantiate(prefab) as GameObject;
        if (posId >= 3)
        {
            effect.transform.parent = base.transform.Find("goldinfo_" + posId + "/touxiang/hero");
        }
        else
        {
            effect.transform.parent = base.transform.Find("goldinfo_" + posId + "/touxiang/self/hero");
        }
        effect.transform.localPosition = Vector3.zero;
        return effect;
    }

    /// <summary>
    /// Uses the same split at seat 3 as SetSkillFireEnable to choose which hero node's count label
    /// to return.
    /// </summary>
    public UILabel GetCountLabel(int posId)
    {
        if (posId < 3)
        {
            return base.transform.Find("goldinfo_" + posId + "/touxiang/self/hero/count").gameObject.GetComponent<UILabel>();
        }
        return base.transform.Find("goldinfo_" + posId + "/touxiang/hero/count").gameObject.GetComponent<UILabel>();
    }
}
