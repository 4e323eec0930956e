/*
 * Runs the activity panel, built on NGUI widgets. It shows a player header (VIP level, rank, gold,
 * gems, name, face) and tabbed pages: daily sign-in, a month-card page, a gift list and a
 * level-award list. Start scales the panel to the camera aspect, fills the header, wires click
 * handlers, builds the eight-day sign-in strip from Menu.awardList and may preselect a tab from
 * one-shot Menu flags. Update then re-reads GameMgr every frame to refresh labels, button states,
 * red dots and the countdown. The gift and level-award lists are rebuilt by coroutines that clear
 * their grids and add one row per frame, with GlobalClient.showLoading raised while they run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Satisfies IMonPanel through CanBack and Close, and keeps its own static lookup alongside the
/// MonSingleton base.
/// </summary>
public class Landingactivitie_UI : Core.MonSingleton<Landingactivitie_UI>, IMonPanel {

    public GameObject btn_enter;
   public GameObject new_btn;
   /// <summary>
   /// Turned on by BuyGiftBagSuccess at the moment new_btn is hidden.
   /// </summary>
   public GameObject yilingqu;
	public float height;
	public float width;
	UIRoot rt;

	public TweenPosition tp;

    /// <summary>
    /// Start replaces any inspector value with an eight-slot array; slot i holds the row for
    /// sign-in day i + 1.
    /// </summary>
    public Transform[] lingqu_btn;
        
	public GameObject clickObj;

	UILabel rankLabel;
	UILabel goldLabel;
	UILabel gemLabel;

	public Menu menu;
	/// <summary>
	/// Back navigation is always allowed for this panel.
	/// </summary>
	public bool CanBack {
		get {
			return true;
		}
	}
	/// <summary>
	/// Uses the same path as the exit button, so the cancel sound, the red-dot update and the
	/// destroy all happen; it always reports true.
	/// </summary>
	public bool Close() {
		Shutdown(null);
		return true;
	}

	private int autoId;
	
	GameObject listObj;
	GameObject lostTime;

    public Transform lsitgrid;
    public Transform newPayInfoList;

    /// <summary>
    /// Scratch fields that hold the item currently being turned into a row by the two list
    /// coroutines; they keep the last item after a coroutine finishes.
    /// </summary>
    GiftMgr.Gift g;
    GiftMgr.GiftAward ga;
    NewPayAwardMgr.NewPayAwardInfo newPayInfo;
    NewPayAwardMgr.NewPayAwardGet newPay;

    /// <summary>
    /// Separate from the MonSingleton base; filled lazily by GetInstance and IsExist.
    /// </summary>
    static Landingactivitie_UI instance;
    UIGrid newPaylist;

    /// <summary>
    /// A destroyed Unity object converts to false, so the cache is searched again after the panel
    /// is destroyed. If no active panel is found, it logs an error and returns null.
    /// </summary>
    public static Landingactivitie_UI GetInstance()
    {
        if (!instance)
        {
            instance = (Landingactivitie_UI)FindObjectOfType(typeof(Landingactivitie_UI));
            if (!instance)
            {
                Debug.LogError("There needs to be one active MyClass script on a GameObject in your scene.");
            }
        }
        return instance;
    }

    /// <summary>
    /// Does the same lookup as GetInstance without logging, then returns the cached reference
    /// through its implicit bool conversion.
    /// </summary>
    public static bool IsExist()
    {
        if (!instance)
        {
            instance = (Landingactivitie_UI)FindObjectOfType(typeof(Landingactivitie_UI));
        }
        return instance;
    }

	void Start()
    {
        // The aspect is read from the anchor camera of the "back" widget, so that widget must have
        // an anchor camera set.
        float aspect = transform.FindChild("back").GetComponent<UIWidget>().anchorCamera.aspect;

        // Scale is aspect / 1.77; for example an aspect of 1.333 gives about 0.753, and an aspect
        // of 1.77 leaves the panel at scale 1.
        transform.localScale = aspect / 1.77f * Vector3.one;

        ParticleSystem[] UITextureRenderer = transform.GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem c in UITextureRenderer) {
			// Each particle system's start size is multiplied by the same ratio so the effects
			// shrink or grow with the panel.
			c.startSize *= aspect / 1.77f;
		}

		// The header is filled once here. Update later overwrites every header field except the
		// rank icon and the face sprite.
		transform.FindChild("damianban/name/vip/vip").GetComponent<UISprite>().spriteName = "NumVIP"+GameMgr.vipLvl;
		transform.FindChild("damianban/name/rank").GetComponent<UISprite>().spriteName = Core.Singleton<DataMgr>.Inst.GetRankData(GameMgr.rank).icon;

		rankLabel = transform.FindChild("damianban/name/appellation").GetComponent<UILabel>();
		goldLabel = transform.FindChild("damianban/jinbi_kuang/game_num").GetComponent<UILabel>();
		gemLabel = transform.FindChild("damianban/zuanshi_kuang/rmb_num").GetComponent<UILabel>();
		rankLabel.text = Core.Singleton<DataMgr>.Inst.GetRankData(GameMgr.rank).name;
		goldLabel.text = GameMgr.gold.ToString();
		gemLabel.text = GameMgr.gem.ToString();

        transform.FindChild("damianban/name").GetComponent<UILabel>().text = GameMgr.userName;
        transform.FindChild("damianban/head").GetComponent<UISprite>().spriteName = Core.Singleton<DataMgr>.Inst.GetFaceData(GameMgr.curFace).icon;

		// The gold icon, the list/2 button and the list/4 buy button all open the gold mall
		// through MallBtn, which also destroys this panel.
		UIEventListener.Get(transform.FindChild("damianban/exitbtn").gameObject).onClick = Shutdown;
		UIEventListener.Get(transform.FindChild("damianban/changename").gameObject).onClick = ChangeNameBtn;
        UIEventListener.Get(transform.FindChild("Scroll View/list/1/lingqubtn").gameObject).onClick = Signbtn;
		UIEventListener.Get(transform.FindChild("damianban/jinbi_kuang/game_num/Sprite").gameObject).onClick = MallBtn;
        UIEventListener.Get(transform.FindChild("Scroll View/list/3/day/duihuan_btn").gameObject).onClick = ExchangeBtn;
		UIEventListener.Get(transform.FindChild("Scroll View/list/4/buybtn").gameObject).onClick = MallBtn;
		UIEventListener.Get(transform.FindChild("damianban/zuanshi_kuang/rmb_num/Sprite").gameObject).onClick = PhoneVolumeBtn;
        UIEventListener.Get(transform.FindChild("Scroll View/list/2/lingqubtn").gameObject).onClick = MallBtn;

        // Both must be set before LoadDaily, which reads menu.awardList and fills lingqu_btn.
        menu = Menu.GetInstance();
        lingqu_btn = new Transform[8];
        LoadDaily();

        // Kept so Update can write the level-award countdown without searching for it each frame.
        lostTime = transform.FindChild("Scroll View/list/4/onlinetime_num").gameObject;

        btn_enter = transform.FindChild("list_btn/btn_1").gameObject;
		UIEventListener.Get(btn_enter).onClick = Beginactivity;
        listObj = transform.FindChild("list_btn").gameObject;

		// Every tab toggle gets an EventDelegate that calls OnKeepTabChange by name, with the
		// toggle's own gameObject as the argument. The delegate fires whenever the toggle value
		// changes, including when it turns off.
		UIToggle[] ts = listObj.GetComponentsInChildren<UIToggle>();
        UIToggle tt;
		for (int i = 0; i< ts.Length; i++)
        {
            tt = ts[i];
		    EventDelegate ed = new EventDelegate(this, "OnKeepTabChange");
			ed.parameters[0] = new EventDelegate.Parameter(tt, "gameObject");
            tt.onChange.Add(ed);
		}

        //专属等级礼包
        if (Menu.GetInstance().goNewPayAward)
        {
            Menu.GetInstance().goNewPayAward = false;
            transform.Find("list_btn/btn_1").GetComponent<UIToggle>().Set(false);
            transform.Find("list_btn/btn_2").GetComponent<UIToggle>().Set(false);
            transform.Find("list_btn/btn_3").GetComponent<UIToggle>().Set(false);
            transform.Find("list_btn/btn_4").GetComponent<UIToggle>().Set(true);
        }
        else if (Menu.GetInstance().goMonthCard)
        {
            Menu.GetInstance().goMonthCard = false;
            transform.Find("list_btn/btn_1").GetComponent<UIToggle>().Set(false);
            transform.Find("list_btn/btn_2").GetComponent<UIToggle>().Set(true);
            transform.Find("list_btn/btn_3").GetComponent<UIToggle>().Set(false);
            transform.Find("list_btn/btn_4").GetComponent<UIToggle>().Set(false);
        }

        // Shows or hides tab 4 and its page according to GameMgr.showNewPayAwardIn.
        if (GameMgr.showNewPayAwardIn)
        {
            transform.FindChild("Scroll View/list/4").gameObject.SetActive(true);
            transform.FindChild("list_btn/btn_4").gameObject.SetActive(true);
        }
        else
        {
            transform.FindChild("list_btn/btn_4").gameObject.SetActive(false);
            transform.FindChild("Scroll View/list/4").gameObject.SetActive(false);
        }
        // These lines run last, so tab 2, tab 4 and their pages are inactive after Start in every
        // case.
        transform.FindChild("list_btn/btn_2").gameObject.SetActive(false);
        transform.FindChild("Scroll View/list/2").gameObject.SetActive(false);
        transform.FindChild("list_btn/btn_4").gameObject.SetActive(false);
        transform.FindChild("Scroll View/list/4").gameObject.SetActive(false);
    }

    /// <summary>
    /// Only plays the click sound.
    /// </summary>
    void ExchangeBtn(GameObject obj)
    {
        AudioMgr.GetInstance().PlaySound("button", false,true,1); 
    }

	/// <summary>
	/// Static map from tab toggle name to page index, built on first use and shared by every
	/// instance.
	/// </summary>
	static Dictionary<string, int> _ativeKeys;
	
	// 获取当前活动小面板的编号
	public void OnKeepTabChange(GameObject go) {
        AudioMgr.GetInstance().PlaySound("button", false, true, 1);
		// Turning a toggle off also raises the event, so only the newly selected toggle gets past
		// this check.
		if (!go.GetComponent<UIToggle>().value) return;
		string key = go.name;
		if (key == null) return;
		if (_ativeKeys == null) {
			Dictionary<string, int> keys = new Dictionary<string, int>(4);
			keys.Add("btn_1", 0);
			keys.Add("btn_2", 1);
			keys.Add("btn_3", 2);
			keys.Add("btn_4", 3);
			_ativeKeys = keys;
		}
		int index;
		// Names not in the map are ignored. Index 0 forces tab 1's active sprite on, index 1 does
		// nothing, and indexes 2 and 3 hand off to Menu.
		if (_ativeKeys.TryGetValue(key, out index)) {
			switch (index) {
				case 0:
		            UIToggle tog = transform.Find("list_btn/btn_1").GetComponent<UIToggle>();
                    tog.startsActive = true;
                    tog.activeSprite.enabled = true;
					break;
				case 1:
					break;
				case 2:
                    Menu.GetInstance().GoGift();
					break;
				case 3://专属等级礼包
                    Menu.GetInstance().GoNewPayAward();
					break;
			}
		}

	}
    /// <summary>
    /// Opens the rename panel with this panel's object as its parent page, then marks the rename
    /// guide step finished.
    /// </summary>
    void ChangeNameBtn(GameObject obj)
    {
        AudioMgr.GetInstance().PlaySound("button", false, true, 1);
        UIMgr.LoadUI(UIMgr.UiChangeName, false, false).GetComponent<ChangeName_UI>().parent_page = this.gameObject;
        GameMgr.FinishGuideChangeName();
    }

    /// <summary>
    /// Destroys the panel directly instead of going through Shutdown, so no cancel sound plays and
    /// the sign-in red dot is not updated.
    /// </summary>
    void MallBtn(GameObject obj)
    {
        AudioMgr.GetInstance().PlaySound("button", false, true, 1);
        Core.MonSingleton<Module.Buy.BuyModule>.Inst.ShowMallPanel(ShopTypes.SLT_Gold);
        Object.Destroy(gameObject);
    }

	/// <summary>
	/// 加载每日签到
	/// </summary>
	void LoadDaily() {
        // Shows awardList[1], the highest day that can be reached, in the day label.
        transform.FindChild("Scroll View/list/1/day/Label").GetComponent<UILabel>().text = menu.awardList[1].ToString();
		// Assumes eight children named signinlist_1 to signinlist_8 under list/1.
		for (int i=0; i<8; i++) {
            //签到奖励
            lingqu_btn[i] = transform.FindChild("Scroll View/list/1/signinlist_" + (i + 1));
            //签到天数
            lingqu_btn[i].FindChild("baoxiangdiban/biaoqian/num").GetComponent<UILabel>().text = "第 " + (i + 1) + " 天";

            //数值
            UILabel num = lingqu_btn[i].FindChild("glodback/glod").GetComponent<UILabel>();
            // i + 1 already runs from 1 to 8 here, so the clamp never changes the value.
            int glodNum = Core.Singleton<DataMgr>.Inst.GetLoginAward(Mathf.Clamp(i + 1, 1, 8));
            num.text = glodNum.ToString();
           
            //已领取
			if (i <= menu.awardList[0] - 1) {

                lingqu_btn[i].FindChild("Sprite").gameObject.SetActive(false);
                lingqu_btn[i].FindChild("state").gameObject.SetActive(true);

			} else if(i <= menu.awardList[1] - 1) {

                lingqu_btn[i].GetComponentInChildren<UIRenderTexture>().Load3DParticle(@"Prefabs/Particle/jingsexingxing",true);
                lingqu_btn[i].FindChild("Sprite").gameObject.SetActive(true);
                lingqu_btn[i].FindChild("state").gameObject.SetActive(false);

			}

		}

	}

    /// <summary>
    /// 领取签到奖励
    /// </summary>
    void Signbtn(GameObject obj)
    {
        AudioMgr.GetInstance().PlaySound("button", false,true,1); 
        // Only plays the sound and hands the claim to Menu.GetLoginAward.
        Menu.GetInstance().GetLoginAward();
    }

    /// <summary>
    /// 领取奖励成功
    /// </summary>
    public void GetRewardSuccess() {
		int totalzs = 0;

		for (int i = 0; i < Menu.GetInstance().awardList[1]; i++) {
			lingqu_btn [i].FindChild ("state").gameObject.SetActive (true);
			UIRenderTexture renderTexture = lingqu_btn [i].GetComponentInChildren<UIRenderTexture> ();
			// Rows already claimed at load time never got a particle, but the render texture child
			// is still looked up and hidden if present.
			if (renderTexture != null) {
				renderTexture.gameObject.SetActive (false);
			}
		}
		for (int day = Menu.GetInstance().awardList[0]; day < Menu.GetInstance().awardList[1]; day++) {
			int zuanshi = Core.Singleton<DataMgr>.Inst.GetLoginAward (day + 1);
			totalzs += zuanshi;
			Core.MonSingleton<Module.Statistics.StatisticsModule>.Inst.GainItem ("每日登录礼包id:" + (day + 1), "登录礼包", 1, "每日登录", string.Empty);
		}
		Core.MonSingleton<Module.Hint.HintModule>.Inst.ShowRewardResultsPanel (totalzs.ToString (), 0);
		// This must come after the summing loop, whose range starts at the old awardList[0]. Once
		// the two counts are equal, Update greys the sign button and UpdataRoomListRedPoint clears
		// red dot 0.
		Menu.GetInstance().awardList [0] = Menu.GetInstance().awardList [1];
		UpdataRoomListRedPoint ();
	}

    public void AutoClose()
    {
    }

	// Update is called once per frame
	void Update() {

		transform.FindChild("damianban/name/vip/vip").GetComponent<UISprite>().spriteName = "NumVIP"+GameMgr.vipLvl;
        rankLabel.text = Core.Singleton<DataMgr>.Inst.GetRankData(GameMgr.rank).name;
        goldLabel.text = GameMgr.gold.ToString();
        gemLabel.text = GameMgr.gem.ToString();
        // The account ID label is only ever set here.
        transform.Find("damianban/id/game_num").GetComponentInChildren<UILabel>().text = GameMgr.accountID.ToString();
        transform.FindChild("damianban/name").GetComponent<UILabel>().text = GameMgr.userName;

        // When changeName is 1, the rename button is hidden once and stays hidden, because the
        // check requires it to be active.
        if (GameMgr.changeName == 1 && transform.FindChild("damianban/changename").gameObject.activeSelf)
        {
            transform.FindChild("damianban/changename").gameObject.SetActive(false);
        }

        // The sign button is clickable only while claimed and reachable counts differ. Otherwise
        // it is blacked out, its collider is off, and the day label switches to the claimed count.
        if (menu.awardList[0] != menu.awardList[1])
        {
            transform.FindChild("Scroll View/list/1/lingqubtn").GetComponent<UISprite>().color = Color.white;
            transform.FindChild("Scroll View/list/1/lingqubtn").GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            transform.FindChild("Scroll View/list/1/lingqubtn").GetComponent<UISprite>().color = Color.black;
            transform.FindChild("Scroll View/list/1/lingqubtn").GetComponent<BoxCollider>().enabled = false;
            transform.FindChild("Scroll View/list/1/day/Label").GetComponent<UILabel>().text = menu.awardList[0].ToString();
        }

        // The claim button and countdown on page 4 are refreshed only while tab 4 is selected.
        if (transform.FindChild("list_btn/btn_4").GetComponent<UIToggle>().value)
        {
            if (NewPayAwardMgr.GetInstance().canGet)
            {
                transform.FindChild("Scroll View/list/4/lingqubtn").GetComponent<UISprite>().color = Color.white;
                transform.FindChild("Scroll View/list/4/lingqubtn").GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                transform.FindChild("Scroll View/list/4/lingqubtn").GetComponent<UISprite>().color = Color.black;
                transform.FindChild("Scroll View/list/4/lingqubtn").GetComponent<BoxCollider>().enabled = false;
            }
            // A negative remaining time is clamped to 0, which gives "00:00:00".
            float remainTime = Mathf.Max(0, NewPayAwardMgr.GetInstance().remainTime);
            // For 3725.5 seconds: hour = 1, minutes = (125.5 / 60) = 2, and second = 3725.5 % 60 =
            // 5.5, truncated to 5, giving "01:02:05". D2 is a minimum width, so 100 hours or more
            // shows three digits.
            int hour = (int)(remainTime / 3600);
            int minutes = (int)((remainTime % 3600) / 60);
            int second = (int)(remainTime % 60);
            lostTime.GetComponent<UILabel>().text = hour.ToString("D2") + ":" + minutes.ToString("D2") + ":" + second.ToString("D2");
        }

        // Tab red dots mirror GameMgr.attentionPoint[0..3], so that array needs at least four
        // entries.
        if (!GameMgr.attentionPoint[0])
        {            
            transform.FindChild("list_btn/btn_1/state").gameObject.SetActive(false);
        }
        else
        {
            transform.FindChild("list_btn/btn_1/state").gameObject.SetActive(true);
        }

        if (GameMgr.attentionPoint[1])
        {
            transform.FindChild("list_btn/btn_2/state").gameObject.SetActive(true);
        }
        else
        {
            transform.FindChild("list_btn/btn_2/state").gameObject.SetActive(false);
        }

        if (GameMgr.attentionPoint[2])
        {
            transform.FindChild("list_btn/btn_3/state").gameObject.SetActive(true);
        }
        else
        {
            transform.FindChild("list_btn/btn_3/state").gameObject.SetActive(false);
        }

        if (GameMgr.attentionPoint[3])
        {
            transform.FindChild("list_btn/btn_4/state").gameObject.SetActive(true);
        }
        else
        {
            transform.FindChild("list_btn/btn_4/state").gameObject.SetActive(false);
        }

        // When monthCardDay is above zero, the page 2 button is greyed and shows its state marker
        // instead of its label and sprite; otherwise it is live.
        if (GameMgr.monthCardDay > 0)
        {
            transform.FindChild("Scroll View/list/2/lingqubtn").GetComponent<UISprite>().color = Color.black;
            transform.FindChild("Scroll View/list/2/lingqubtn").GetComponent<BoxCollider>().enabled = false;
            transform.FindChild("Scroll View/list/2/lingqubtn/Label").gameObject.SetActive(false);
            transform.FindChild("Scroll View/list/2/lingqubtn/state").gameObject.SetActive(true);
            transform.FindChild("Scroll View/list/2/lingqubtn/Sprite").gameObject.SetActive(false);
        }
        else
        {
            transform.FindChild("Scroll View/list/2/lingqubtn").GetComponent<UISprite>().color = Color.white;
            transform.FindChild("Scroll View/list/2/lingqubtn").GetComponent<BoxCollider>().enabled = true;
            transform.FindChild("Scroll View/list/2/lingqubtn/Label").gameObject.SetActive(true);
            transform.FindChild("Scroll View/list/2/lingqubtn/state").gameObject.SetActive(false);
            transform.FindChild("Scroll View/list/2/lingqubtn/Sprite").gameObject.SetActive(true);
        }
	}

    /// <summary>
    /// Opens the gem mall only when the module singleton exists.
    /// </summary>
    void PhoneVolumeBtn(GameObject obj) {
        AudioMgr.GetInstance().PlaySound("button", false,true,1); 
        if (Core.MonSingleton<Module.GemMall.GemMallModule>.Inst != null)
        {
            Core.MonSingleton<Module.GemMall.GemMallModule>.Inst.EnterGemMall();
        }
    }

    void GetGift(GameObject obj)
    {
        // UpdateGiftList names each row "getbtn" plus the gift ID, and the clicked button sits
        // directly under that row. A parent named "getbtn12" gives 12, and int.Parse throws on any
        // other name shape.
        int i = int.Parse(obj.transform.parent.name.Replace("getbtn", string.Empty));
        // The request goes to Menu only when GiftMgr.PrepareGetGift accepts the ID; the click
        // sound plays either way.
        if(GiftMgr.GetInstance().PrepareGetGift(i))
        {
            Menu.GetInstance().GetGift(i);
        }
        AudioMgr.GetInstance().PlaySound("button", false,true,1);
    }

    /// <summary>
    /// Only opens the award pop-up panel.
    /// </summary>
    public void GetGiftSuccess()
    {
        Core.MonSingleton<Module.Hint.HintModule>.Inst.ShowAwardPopPanel(0);
    }

    void Beginactivity(GameObject obj)
    {
        AudioMgr.GetInstance().PlaySound("button", false, true, 1);
    }

    /// <summary>
    /// Used by the exit button and by Close. Clears the sign-in red dot before destroying the
    /// panel.
    /// </summary>
    void Shutdown(GameObject obj)
    {
        AudioMgr.GetInstance().PlaySound("cancel", false, true, 1);
        UpdataRoomListRedPoint();
        Object.Destroy(gameObject);
    }

    void NewBtn(GameObject obj)
    {
        AudioMgr.GetInstance().PlaySound("button", false, true, 1);
        Core.Singleton<GlobalClient>.Inst.BuyGold(901);
    }

    /// <summary>
    /// Only clears red dot 0, and only when every reachable day is claimed. It never sets the dot.
    /// </summary>
    void UpdataRoomListRedPoint()
    {
        if (menu.awardList[0] == menu.awardList[1])
        {
            GameMgr.attentionPoint[0] = false;
        }
    }

    /// <summary>
    /// Takes the first UIGrid found among the children. Its old rows are removed with
    /// DestroyImmediate so that Reposition and the new rows see an empty grid.
    /// </summary>
    IEnumerator UpdateGiftList()
    {
        Core.Singleton<GlobalClient>.Inst.showLoading = true;
        UIGrid grid = transform.GetComponentInChildren<UIGrid>();
        List<Transform> childList = grid.GetChildList();
        int i = 0;
        while (i < childList.Count)
        {
            DestroyImmediate(childList[i].gameObject);            
            i++;
	    }
        grid.Reposition();
        // Red dot 2 is cleared first and set again below by any gift with get true, so after a
        // full run it reflects the current list.
        GameMgr.attentionPoint[2] = false;

        for (int j = 0; j < GiftMgr.GetInstance().giftList.Count; j++)
        {
            g = GiftMgr.GetInstance().giftList[j];
            // Each loaded row overwrites the public lsitgrid field, which ends up holding the last
            // row.
            lsitgrid = UIMgr.LoadUI(UIMgr.UiGiftList,true,false).transform;
            lsitgrid.parent = grid.transform;
            lsitgrid.localScale = new Vector3(1f, 1f, 1f);
            // This name is what GetGift parses to recover the gift ID.
            lsitgrid.gameObject.name = "getbtn" + g.data.id;

            lsitgrid.FindChild("baoxiangdiban/icon").GetComponent<UISprite>().spriteName = g.data.icon;
            lsitgrid.FindChild("baoxiangdiban/biaoqian/giftname").GetComponent<UILabel>().text = g.data.name;
            if (g.@get)
            {
                GameMgr.attentionPoint[2] = true;
                lsitgrid.FindChild("lingqubtn").gameObject.GetComponent<BoxCollider>().enabled = true;
                lsitgrid.FindChild("lingqubtn").gameObject.GetComponent<UISprite>().color = Color.white;
                lsitgrid.FindChild("baoxiangdiban/lock").gameObject.SetActive(false);
            }
            else
            {
                lsitgrid.FindChild("lingqubtn").gameObject.GetComponent<BoxCollider>().enabled = false;
                lsitgrid.FindChild("lingqubtn").gameObject.GetComponent<UISprite>().color = Color.black;
                lsitgrid.FindChild("baoxiangdiban/lock").gameObject.SetActive(true);
                // The description label is only filled for gifts that cannot be claimed.
                lsitgrid.FindChild("Label").GetComponent<UILabel>().text = g.data.description.ToString();
            }

            UIEventListener.Get(lsitgrid.FindChild("lingqubtn").gameObject).onClick = GetGift;

            UIGrid grid1 = lsitgrid.FindChild("Scroll View/Grid").GetComponent<UIGrid>();
            List<Transform> childList2 = grid1.GetChildList();
            for (int i2 = 0; i2 < childList2.Count; i2++)
            {
                DestroyImmediate(childList2[i2].gameObject);
            }
            // Fills GiftMgr.giftAwardList for gift g, and the loop below reads it right away, so
            // this call must come first.
            GiftMgr.GetInstance().ParseGiftAward(g);

            for (int i1 = 0; i1 < GiftMgr.GetInstance().giftAwardList.Count; i1++)
            {
                ga = GiftMgr.GetInstance().giftAwardList[i1];
                Transform lsitgrid1 = UIMgr.LoadUI(UIMgr.UiGiftListName, true, false).transform;
                lsitgrid1.parent = grid1.transform;
                lsitgrid1.localScale = new Vector3(1f, 1f, 1f);
                lsitgrid1.name = i1.ToString();
                // The award icon name gets "_xiao" appended to pick its sprite.
                lsitgrid1.FindChild("gold").GetComponent<UISprite>().spriteName = ga.icon + "_xiao";
                lsitgrid1.FindChild("gold/Label").GetComponent<UILabel>().text = ga.name + " × " + ga.count;
                grid1.AddChild(lsitgrid1);
            }

            // With fewer than three awards, scrolling in that row is switched off.
            if (GiftMgr.GetInstance().giftAwardList.Count < 3)
            {
                grid1.transform.parent.GetComponent<UIScrollView>().enabled = false;
            }
            grid1.Reposition();
            grid.AddChild(lsitgrid);
            // Yields after each gift so one row is built per frame; showLoading stays true until
            // every row is done.
            yield return 0;
	    }

        grid.Reposition();
        Core.Singleton<GlobalClient>.Inst.showLoading = false;
        yield return 0;
    }
    /// <summary>
    /// Starts the gift list rebuild on this panel, so the coroutine stops if the panel is
    /// destroyed.
    /// </summary>
    public void AsyncUpdateGiftList()
    {
        StartCoroutine(UpdateGiftList());
    }



    //专属等级礼包
    IEnumerator UpdateNewPayAward()
    {
        Core.Singleton<GlobalClient>.Inst.showLoading = true;
        newPaylist = transform.FindChild("Scroll View/list/4/Scroll View").GetComponentInChildren<UIGrid>();
        List<Transform> childList = newPaylist.GetChildList();
        int i = 0;
        while (i < childList.Count)
        {
            Destroy(childList[i].gameObject);
            i++;
        }
        newPaylist.Reposition();

        // The Public4_UI atlas is used for the "weidenglu" state sprite and Public3_UI for
        // "kelinqu".
        UIAtlas q = ((GameObject)ResMgr.GetInstance().Load("Prefabs/UI/base/Public4_UI", false)).GetComponent<UIAtlas>();
        UIAtlas Atlases = ((GameObject)ResMgr.GetInstance().Load("Prefabs/UI/base/Public3_UI", false)).GetComponent<UIAtlas>();

        for (int n = 0; n < NewPayAwardMgr.GetInstance().awardInfos.Length; n++)
        {
            newPayInfo = NewPayAwardMgr.GetInstance().awardInfos[n];
            newPayInfoList = UIMgr.LoadUI(UIMgr.UiNovicePrivilegesList, true, false).transform;
            newPayInfoList.parent = newPaylist.transform;
            newPayInfoList.localScale = new Vector3(1f, 1f, 1f);
            // Appends the row index to the prefab name; for example the third row gets the suffix
            // 2.
            newPayInfoList.name = newPayInfoList.name + n;
            // Row n shows the sprite "day0" plus n + 1, so n = 0 gives "day01" and n = 9 gives
            // "day010".
            newPayInfoList.FindChild("Sprite/day").GetComponent<UISprite>().spriteName = "day0" + (n + 1);

            UIGrid grid = newPayInfoList.FindChild("Scroll View/Grid").GetComponent<UIGrid>();
            // Items are named the prefab name plus j, and alphabetic sorting places suffix 10
            // before suffix 2.
            grid.sorting = UIGrid.Sorting.Alphabetic;
            List<Transform> childList1 = grid.GetChildList();
            int i1 = 0;
            while (i1 < childList1.Count)
            {
                DestroyImmediate(childList1[i1].gameObject);
                i1++;
            }
            // Fills newPayAwardDayList for this row; the loop below reads it.
            NewPayAwardMgr.GetInstance().ParseNewPayAward(newPayInfo.data, false);

            for (int j = 0; j < NewPayAwardMgr.GetInstance().newPayAwardDayList.Count; j++)
            {
                newPay = NewPayAwardMgr.GetInstance().newPayAwardDayList[j];
                Transform privilegesItem = UIMgr.LoadUI(UIMgr.UiPrivilegesList, true, false).transform;
                privilegesItem.parent = grid.transform;
                privilegesItem.localScale = new Vector3(1f, 1f, 1f);
                // A single award is centred in its scroll view.
                if (NewPayAwardMgr.GetInstance().newPayAwardDayList.Count < 2)
                {
                    grid.transform.parent.GetComponent<UIScrollView>().contentPivot = UIWidget.Pivot.Center;
                }
                privilegesItem.name = privilegesItem.name + j;
                // Icons starting with "vippao" are used as they are; all others get "_b" appended.
                if (newPay.icon.StartsWith("vippao")) {
                    privilegesItem.FindChild("icon").GetComponent<UISprite>().spriteName = newPay.icon;
                } else {
                    privilegesItem.FindChild("icon").GetComponent<UISprite>().spriteName = newPay.icon + "_b";
                }
                privilegesItem.FindChild("Sprite/Label").GetComponent<UILabel>().text = newPay.count.ToString();
                grid.AddChild(privilegesItem);
            }

            // State -1 shows "weidenglu" from Public4_UI and blackens the items; 0 shows
            // "kelinqu", hides the countdown and whitens the claim button; 1 shows stateok; -2
            // clears the state sprite and blackens the claim button if the countdown is visible.
            // Rows run in order, so a later row can undo an earlier row's change to the shared
            // claim button.
            switch (newPayInfo.state)
            {
                case -1:
                    newPayInfoList.FindChild("Panel/state").GetComponent<UISprite>().atlas = q;
                    newPayInfoList.FindChild("Panel/state").GetComponent<UISprite>().spriteName = "weidenglu";
                    UIGrid grid2 = newPayInfoList.FindChild("Scroll View/Grid").GetComponent<UIGrid>();
                    List<Transform> childList2 = grid2.GetChildList();
                    for (int k = 0; k < childList2.Count; k++)
                    {
                        grid2.GetChild(k).GetComponentInChildren<UISprite>().color = Color.black;
                        grid2.transform.GetChild(k).FindChild("icon").GetComponent<UISprite>().color = Color.black;
                    }
                    break;
                case 0:
                    transform.FindChild("Scroll View/list/4/onlinetime_num").gameObject.SetActive(false);
                    Atlases = ((GameObject)ResMgr.GetInstance().Load("Prefabs/UI/base/Public3_UI", false)).GetComponent<UIAtlas>();
                    newPayInfoList.FindChild("Panel/state").GetComponent<UISprite>().atlas = Atlases;
                    newPayInfoList.FindChild("Panel/state").GetComponent<UISprite>().spriteName = "kelinqu";
                    transform.FindChild("Scroll View/list/4/lingqubtn").GetComponent<UISprite>().color = Color.white;
                    break;
                case 1:
                    newPayInfoList.FindChild("Panel/stateok").gameObject.SetActive(true);
                    newPayInfoList.FindChild("Panel/state").GetComponent<UISprite>().spriteName = "";
                    break;
                case -2:
                    if (transform.FindChild("Scroll View/list/4/onlinetime_num").gameObject.activeSelf)
                    {
                        transform.FindChild("Scroll View/list/4/lingqubtn").GetComponent<UISprite>().color = Color.black;
                    }
                    newPayInfoList.FindChild("Panel/state").GetComponent<UISprite>().spriteName = "";
                    break;
            }

            // The same handler is assigned again on every row, so the last assignment is the one
            // that stays.
            UIEventListener.Get(transform.FindChild("Scroll View/list/4/lingqubtn").gameObject).onClick = GetNewPackage;
            // With two items or fewer, the scroll view is reset and then disabled so the items
            // stay in place.
            if (NewPayAwardMgr.GetInstance().newPayAwardDayList.Count <= 2)
            {
                grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
                grid.transform.parent.GetComponent<UIScrollView>().enabled = false;
            }
            grid.Reposition();
            newPaylist.Reposition();
            yield return 0;
        }

        // Runs after all rows, so it decides the final countdown visibility even if a state 0 row
        // hid it.
        if (NewPayAwardMgr.GetInstance().hasPay)
        {
            transform.FindChild("Scroll View/list/4/buybtn/Label").GetComponent<UILabel>().text = "已购买";
            transform.FindChild("Scroll View/list/4/buybtn").GetComponent<BoxCollider>().enabled = false;
            transform.FindChild("Scroll View/list/4/buybtn").GetComponent<UISprite>().color = Color.black;
            transform.FindChild("Scroll View/list/4/onlinetime_num").gameObject.SetActive(false);
        }
        else
        {
            transform.FindChild("Scroll View/list/4/buybtn/Label").GetComponent<UILabel>().text = "购买";
            transform.FindChild("Scroll View/list/4/buybtn").GetComponent<BoxCollider>().enabled = true;
            transform.FindChild("Scroll View/list/4/buybtn").GetComponent<UISprite>().color = Color.white;
            transform.FindChild("Scroll View/list/4/onlinetime_num").gameObject.SetActive(true);
        }
        Core.Singleton<GlobalClient>.Inst.showLoading = false;
        yield return 0;
    }
    /// <summary>
    /// Starts the level-award rebuild on this panel.
    /// </summary>
    public void AsyncUpdateNewPayAward()
    {
        StartCoroutine(UpdateNewPayAward());
    }



    //专属等级礼包更新奖励状态
    public void UpdateNewPayAwardState()
    {
        UIAtlas q, Atlases;
        int n;
        UIGrid grid = null;
        q = ((GameObject)ResMgr.GetInstance().Load("Prefabs/UI/base/Public4_UI", false)).GetComponent<UIAtlas>();
        Atlases = ((GameObject)ResMgr.GetInstance().Load("Prefabs/UI/base/Public3_UI", false)).GetComponent<UIAtlas>();
        for (n = 0; n < NewPayAwardMgr.GetInstance().awardInfos.Length; n++)
        {
            switch (NewPayAwardMgr.GetInstance().awardInfos[n].state)
            {
                case -1:
                    newPaylist.GetChild(n).FindChild("Panel/state").GetComponent<UISprite>().spriteName = "weidenglu";
                    // The award grid is found inside row n's Scroll View, and each of its items is
                    // blackened like in the rebuild.
                    grid = newPaylist.GetChild(n).FindChild("Scroll View").GetComponentInChildren<UIGrid>();
                    List<Transform> childList = grid.GetChildList();
                    newPaylist.GetChild(n).FindChild("Panel/state").GetComponent<UISprite>().atlas = q;
                    for (int kk = 0; kk < childList.Count; kk++)
                    {
                        grid.GetChild(kk).GetComponentInChildren<UISprite>().color = Color.black;
                        grid.GetChild(kk).FindChild("icon").GetComponent<UISprite>().color = Color.black;
                    }
                    break;
                case 0:
                    newPaylist.GetChild(n).FindChild("Panel/state").GetComponent<UISprite>().atlas = Atlases;
                    newPaylist.GetChild(n).FindChild("Panel/state").GetComponent<UISprite>().spriteName = "kelinqu";
                    break;
                case 1:
                    newPaylist.GetChild(n).FindChild("Panel/state").GetComponent<UISprite>().spriteName = "";
                    newPaylist.GetChild(n).FindChild("Panel/stateok").GetComponent<UISprite>().atlas = q;
                    newPaylist.GetChild(n).FindChild("Panel/stateok").gameObject.SetActive(true);
                    break;
                case -2:
                    newPaylist.GetChild(n).FindChild("Panel/state").GetComponent<UISprite>().atlas = q;
                    newPaylist.GetChild(n).FindChild("Panel/state").GetComponent<UISprite>().spriteName = "";
                    break;
                default:
                    break;

            }
        }
    }

    //领取专属等级礼包
    public void GetNewPackage(GameObject obj)
    {
        AudioMgr.GetInstance().PlaySound("button", false,true,1); 
        Menu.GetInstance().GetNewPayAward();
    }
    /// <summary>
    /// 购买礼包成功
    /// </summary>
    public void BuyGiftBagSuccess()
    {
        AudioMgr.GetInstance().PlaySound("button", false,true,1); 
        new_btn.gameObject.SetActive(false);
        yilingqu.SetActive(true);
        Core.MonSingleton<Module.Hint.HintModule>.Inst.ShowRewardResultsPanel("200000", 0);
    }

    /// <summary>
    /// 购买月卡
    /// </summary>
    void BuyMonthCard(GameObject obj)
    {
        AudioMgr.GetInstance().PlaySound("button", false,true,1); 
        Core.Singleton<GlobalClient>.Inst.BuyGold(101);
    }

    //领取月卡奖励
    void GetMonthCardAward(GameObject obj)
    {
        AudioMgr.GetInstance().PlaySound("button", false,true,1); 
        Core.Singleton<GlobalClient>.Inst.GetMonthCardGold();
    }

}
