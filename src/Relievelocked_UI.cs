/*
 * Drives a weapon selection and unlock panel: a side list of hero types, a per-level detail list
 * for the selected type, a 3D preview, and a player header with gold and gem counts. Start sorts
 * the hero types, scales the panel, wires the buttons and calls Loadlist, which rebuilds the side
 * list and hands the selected row to LoadIntro to build the detail rows and preview. Row names
 * carry a zero-padded index after an underscore, and most handlers split that name to find the
 * matching hero2Datas entry. Unlock and change requests go to GlobalClient; ChangeSuccess and
 * UnlockedSuccess rebuild the lists when their results come back. Update refreshes the header each
 * frame and highlights the container marker for the centered detail row.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Helpers;
using Core;
using System.Reflection;
using Module.Pay; 
using Module.Buy;
public class Relievelocked_UI : MonoBehaviour
{
	public GameObject btn_left;
	public GameObject btn_right;
	public UIScrollView scrollView;
	public UIScrollView scrollView_wp;
	public float showTime;
	public GameObject notice;
	public GameObject clickObj;
	/// <summary>
	/// Side-list row last chosen ("list_NNN"); unlock, pay and success handlers read the hero index
	/// from its name, so LoadIntro or ChangeIntro must set it first.
	/// </summary>
	private GameObject clicklist;
    private GameObject clickChange;
	public Vector3 curTargetPos;
	/// <summary>
	/// Detail row to centre on; set by LoadIntro or ChangeHero and kept between rebuilds.
	/// </summary>
	private Transform centerTemp;
	private HeroData data;
	
	private GameObject lsitgrid;
	private bool isUnlocked = false;
    /// <summary>
    /// Set once a gold unlock request is sent; UnlockedSuccess adds the hero to ownHero locally
    /// only when this is true.
    /// </summary>
    private bool isAdd=false;
	private int unlockLvl;
	private UIGrid introList;
	private float aspect;
	private GameObject displayRoot;
	private Texture uiTextureMatria;

	/// <summary>
	/// While non-zero, each Update resets the detail scroll view, centres on centerTemp and counts
	/// down by one.
	/// </summary>
	private int isReset;
	private UICenterOnChild centerSp;

    private Transform containerObj;

    /// <summary>
    /// Hero types in display order; ListSort rewrites it, so row indexes are only valid until the
    /// next sort.
    /// </summary>
    private List<Hero2Data> hero2Datas;
	/// <summary>
	/// Sort buffer keyed by the composite long built in ListSort; reused and cleared on each call.
	/// </summary>
	private SortedList listTmp = new SortedList();
	[MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        // The diamond shortcut sprite is hidden here, but it still gets its click handler further
        // down.
        base.transform.FindChild("damianban/zuanshi_kuang/rmb_num/Sprite").gameObject.SetActive(false);
        // ListSort must run after this assignment because it reads and refills hero2Datas.
        hero2Datas = Core.Singleton<DataMgr>.Inst.GetAllHero2Datas();
		ListSort();
        aspect = base.transform.FindChild("back").GetComponent<UIWidget>().anchorCamera.aspect;
        if (displayRoot == null)
        {
            displayRoot = base.transform.FindChild("backbox/displayRes").gameObject;
        }
        // Panel scale follows the camera aspect relative to 1.77: at aspect 1.77 the scale is 1,
        // and at 1.5 it is about 0.85. Particle sizes are scaled by the same factor so effects
        // match the UI.
        base.transform.localScale = aspect / 1.77f * Vector3.one;
        foreach (ParticleSystem p in base.transform.GetComponentsInChildren<ParticleSystem>())
        {
            p.startSize = p.startSize * (aspect / 1.77f);
        }
        UIEventListener.Get(base.transform.FindChild("damianban/relievelocked_btn").gameObject).onClick = ExitBtn;
        UIEventListener.Get(base.transform.FindChild("down").gameObject).onClick = LeftBtn;
        UIEventListener.Get(base.transform.FindChild("top").gameObject).onClick = RightBtn;
        scrollView = base.transform.FindChild("weapons_btn/queren/Scroll View").GetComponent<UIScrollView>();
        scrollView_wp = base.transform.FindChild("weapons_btn/queren/Scroll View1").GetComponent<UIScrollView>();
        introList = base.transform.FindChild("weapons_btn/queren/Scroll View1/Grid").GetComponent<UIGrid>();
        introList.sorting = UIGrid.Sorting.Alphabetic;
        centerSp = introList.GetComponent<UICenterOnChild>();
        containerObj = base.transform.FindChild("Container");
        // Loadlist takes hero id minus one. During a battle with a newly owned hero, that hero is
        // preselected; otherwise the current hero type is.
        if (GameMgr.newOwnHero.Count > 0 && Core.MonSingleton<Battle>.IsExist(false, true))
        {
            Loadlist(GameMgr.newOwnHero[0] - 1);
        }
        else
        {
            Loadlist(GameMgr.CurHeroType - 1);
        }

        base.transform.FindChild("damianban/id/game_num").GetComponentInChildren<UILabel>().text = GameMgr.accountID.ToString();
        base.transform.FindChild("damianban/name").GetComponent<UILabel>().text = GameMgr.userName;
        base.transform.FindChild("damianban/name/appellation").GetComponent<UILabel>().text = Core.Singleton<DataMgr>.Inst.GetRankData(GameMgr.rank).name;
        base.transform.FindChild("damianban/name/vip/Label").GetComponent<UILabel>().text = GameMgr.vipLvl.ToString();
		base.transform.FindChild("damianban/name/rank").GetComponent<UISprite>().spriteName = Core.Singleton<DataMgr>.Inst.GetRankData(GameMgr.rank).icon;
        base.transform.FindChild("damianban/head").GetComponent<UISprite>().spriteName = Core.Singleton<DataMgr>.Inst.GetFaceData(GameMgr.curFace).icon;
		base.transform.FindChild("damianban/jinbi_kuang/game_num").GetComponent<UILabel>().text = GameMgr.gold.ToString();
        base.transform.FindChild("damianban/zuanshi_kuang/rmb_num").GetComponent<UILabel>().text = GameMgr.gem.ToString();

        UIEventListener.Get(base.transform.FindChild("damianban/zuanshi_kuang/rmb_num/Sprite").gameObject).onClick = PhoneVolumeBtn;
        UIEventListener.Get(base.transform.FindChild("damianban/jinbi_kuang/game_num/Sprite").gameObject).onClick = MallBtn;
        UIEventListener.Get(base.transform.FindChild("damianban/changename").gameObject).onClick = ChangeNameBtn;

        // Resets the detail scroll view after Loadlist has filled its grid.
        introList.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        // Each container child needs a "Sprite" child, and its name must be a 1-based number for
        // ClickContainer.
        for (int i = 0; i < containerObj.childCount; i++)
        {
            UIEventListener.Get(containerObj.GetChild(i).FindChild("Sprite").gameObject).onClick = ClickContainer;
        }
	}
    [MethodImpl(MethodImplOptions.NoInlining)]
    void ClickContainer(GameObject obj)
    {
        // Container child "3" centres the detail grid on child index 2.
        centerSp.CenterOn(introList.GetChild(int.Parse(obj.transform.parent.name) - 1));
    }
	[MethodImpl(MethodImplOptions.NoInlining)]
	void MallBtn(GameObject obj)
	{
		AudioMgr.GetInstance().PlaySound("button",false,true, 1f,false);
		Core.MonSingleton<Module.Buy.BuyModule>.Inst.ShowMallPanel(ShopTypes.SLT_Gold);

	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Update()
	{
		// The header labels are rewritten every frame so gold, gem, rank and name changes show
		// without an explicit refresh.
		base.transform.FindChild("damianban/id/game_num").GetComponentInChildren<UILabel>().text = GameMgr.accountID.ToString();
		base.transform.FindChild("damianban/name").GetComponent<UILabel>().text = GameMgr.userName;
		base.transform.FindChild("damianban/name/appellation").GetComponent<UILabel>().text = Core.Singleton<DataMgr>.Inst.GetRankData(GameMgr.rank).name;
		base.transform.FindChild("damianban/name/vip/Label").GetComponent<UILabel>().text = GameMgr.vipLvl.ToString();
		base.transform.FindChild("damianban/name/rank").GetComponent<UISprite>().spriteName = Core.Singleton<DataMgr>.Inst.GetRankData(GameMgr.rank).icon;
        base.transform.FindChild("damianban/head").GetComponent<UISprite>().spriteName = Core.Singleton<DataMgr>.Inst.GetFaceData(GameMgr.curFace).icon;
		base.transform.FindChild("damianban/jinbi_kuang/game_num").GetComponent<UILabel>().text = GameMgr.gold.ToString();
        base.transform.FindChild("damianban/zuanshi_kuang/rmb_num").GetComponent<UILabel>().text = GameMgr.gem.ToString();
        // The rename button is hidden once GameMgr.changeName reaches 1, and it is only checked
        // while still visible.
        if (base.transform.FindChild("damianban/changename").gameObject.activeSelf)
        {
            if (GameMgr.changeName == 1)
                base.transform.FindChild("damianban/changename").gameObject.SetActive(false);
        }

		if(isReset!=0){
			introList.transform.parent.GetComponent<UIScrollView>().ResetPosition();
			isReset--;
			centerSp.CenterOn(centerTemp);
		}

		// The centered detail row is named "lockedlist_NNN", so temp[1] is its level index;
		// "lockedlist_002" lights only container child 2. Any centered name without an
		// underscore-number part would make the parse fail.
		string[] temp = centerSp.mCenteredObjectName.Split('_');
		for (int i = 0; i < containerObj.childCount; i++)
		{
			containerObj.GetChild(i).GetComponent<UISprite>().enabled = false;
			if (i == int.Parse(temp[1]))
			{
				containerObj.GetChild(i).GetComponent<UISprite>().enabled = true;
			}
		}
    }
	[MethodImpl(MethodImplOptions.NoInlining)]
	void LoadIntro(GameObject obj)
	{
		// obj is a side-list row, so name[1] is its index into hero2Datas.
		string[] name = obj.name.Split('_');
		clicklist = obj;
        // Hero data ids combine type and level as id*100 + level: type 3 at current level 2 reads
        // record 302.
        base.transform.FindChild("weapons_btn/queren/bg1/Label").GetComponent<UILabel>().text = Core.Singleton<DataMgr>.Inst.GetHeroData(GameMgr.CurHeroLv + hero2Datas[int.Parse(name[1])].id * 100).name;
		GameObject objIntro;
		// Every preview model is hidden first so that only the chosen one stays visible.
		foreach (Transform child in displayRoot.transform)
		{
			objIntro = child.gameObject;
			objIntro.SetActive(false);
		}

		HeroData intro = Core.Singleton<DataMgr>.Inst.GetHeroData(hero2Datas[int.Parse(name[1])].id * 100);

		// Instantiate appends "(Clone)" to the copy's name, so this lookup reuses a preview built
		// by an earlier call instead of loading it again.
		Transform newIntro = displayRoot.transform.FindChild(intro.displayRes + "(Clone)");

		if (newIntro == null)
		{
			newIntro = (Instantiate(ResMgr.GetInstance().Load("Prefabs/Model/Display/" + intro.displayRes, false)) as GameObject).transform;
			newIntro.parent = displayRoot.transform;
			// A new preview's camera is bound to the panel camera and the backbox corners so it
			// renders inside that frame.
			UIViewport viewport = newIntro.FindChild("Camera").GetComponent<UIViewport>();
			viewport.sourceCamera = base.transform.parent.FindChild("Camera").GetComponent<Camera>();
			viewport.topLeft = base.transform.FindChild("backbox/Sprite/TopLeft");
			viewport.bottomRight = base.transform.FindChild("backbox/Sprite/BottomRight");
		}
		else
		{
			newIntro.gameObject.SetActive(true);
		}

		// DestroyImmediate removes the old rows at once, so the Reposition below sees an empty
		// grid.
		foreach (Transform item in introList.GetChildList())
		{
			UnityEngine.Object.DestroyImmediate(item.gameObject);
		}
		introList.Reposition();

		Core.Singleton<DataMgr>.Inst.LoadHeroData();
		DesiHeroData heroDatas = Core.Singleton<DataMgr>.Inst.heroData;
		List<HeroData> levelList = new List<HeroData>();
		// Collects every hero record whose id/100 equals this type, one per level; the count sets
		// how many rows are built.
		for (int i = 0; i < heroDatas.data.Count; i++)
		{
			if (heroDatas.data[i].id / 100 == hero2Datas[int.Parse(name[1])].id)
			{
				levelList.Add(heroDatas.data[i]);
			}
		}

		for (int lvl = 0; lvl < levelList.Count; lvl++)
		{
			lsitgrid = UIMgr.LoadUI(UIMgr.UiWeaponIntro, true, false);
			lsitgrid.transform.parent = introList.transform;
			lsitgrid.transform.localScale =  new Vector3(1f,1f,1f);
			// The D3 padding ("lockedlist_007") keeps the grid's alphabetic sort in numeric order
			// for up to 1000 levels.
			lsitgrid.name = "lockedlist_" + string.Format("{0:D3}", lvl);
			// Level rows are read as lvl + id*100 from 0 upward, so this assumes the levels of a
			// type are numbered 0 to count-1 without gaps.
			data = Core.Singleton<DataMgr>.Inst.GetHeroData(lvl + hero2Datas[int.Parse(name[1])].id * 100);
			lsitgrid.transform.FindChild("dadiban/icon").GetComponent<UISprite>().spriteName = data.modelname;
			lsitgrid.transform.FindChild("dadiban/update_btn/Sprite/cost").GetComponent<UILabel>().text = data.lvlupNeedGold.ToString();
			lsitgrid.transform.FindChild("dadiban/lvl").GetComponent<UILabel>().text = Core.Singleton<DataMgr>.Inst.GetSkillData(data.id).cost.ToString() + "x";
			lsitgrid.transform.FindChild("current/Label").GetComponent<UILabel>().text = data.description1;
			Hero2Data hero2data = Core.Singleton<DataMgr>.Inst.GetHero2Data(hero2Datas[int.Parse(name[1])].id);

			// The unlock condition picks the "describe" text: 0 hides it, 1 shows a gold cost (in
			// a different colour when gold is short), 2 a rank name, 3 a VIP level, 4 spent gold
			// against the target, and 5 a fixed message.
			switch (hero2data.condition)
			{
				case 0:
					lsitgrid.transform.FindChild("describe").gameObject.SetActive(false);
					break;
				case 1:

					if (GameMgr.gold >= hero2data.param)
					{
						lsitgrid.transform.FindChild("describe").GetComponent<UILabel>().text = "花费[EEAD0E]" + hero2data.param + "[-]金币解锁";
					}
					else
					{
						lsitgrid.transform.FindChild("describe").GetComponent<UILabel>().text = "花费[FF3030]" + hero2data.param + "[-]金币解锁";
					}
					break;
				case 2:
					lsitgrid.transform.FindChild("describe").GetComponent<UILabel>().text = "军衔等级达到[5CACEE]" + Core.Singleton<DataMgr>.Inst.GetRankData(hero2data.param).name + "[-]解锁";
					break;
				case 3:
					lsitgrid.transform.FindChild("describe").GetComponent<UILabel>().text = "VIP等级达到[5CACEE]VIP" + hero2data.param + "[-]解锁";
					break;
				case 4:
					lsitgrid.transform.FindChild("describe").GetComponent<UILabel>().text = "战斗累积金币消耗达到[FF3030]" + GameMgr.allCostGold + "[-]/[FF3030]" + hero2data.param + "[-]解锁";
					break;
				case 5:
					lsitgrid.transform.FindChild("describe").GetComponent<UILabel>().text = "新手特权解锁";
					break;
			}

			// The last level has no next-level text, so its "next" block is hidden.
			if (lvl < levelList.Count - 1)
			{
				lsitgrid.transform.FindChild("next/Label").GetComponent<UILabel>().text = data.description2;
			}
			else
			{
				lsitgrid.transform.FindChild("next").gameObject.SetActive(false);
			}

			bool isOwn = false;
			for (int i1 = 0; i1 < GameMgr.ownHero.Count; i1++)
			{
				if (GameMgr.ownHero[i1] == hero2Datas[int.Parse(name[1])].id)
				{
					isOwn = true;
					break;
				}
			}

			// A type that is not owned gets a single locked row. It shows the grey "_g" icon and
			// an unlock button, shows the cost for gold unlocks or the "free" mark otherwise,
			// turns off drag scrolling, and stretches its anchors over the scroll view.
			if (!isOwn)
			{
				lsitgrid.transform.FindChild("dadiban/icon").GetComponent<UISprite>().spriteName = "vippao_" + hero2Datas[int.Parse(name[1])].id + "_g";
				lsitgrid.transform.FindChild("dadiban/update_btn/Sprite").gameObject.SetActive(false);
				lsitgrid.transform.FindChild("dadiban/lvl").gameObject.SetActive(false);
				lsitgrid.transform.FindChild("current/Label").GetComponent<UILabel>().text = data.description1;
				lsitgrid.transform.FindChild("next").gameObject.SetActive(false);
				lsitgrid.transform.FindChild("dadiban/update_btn").gameObject.SetActive(true);
				lsitgrid.transform.FindChild("dadiban/update_btn/Label").GetComponent<UILabel>().text = "解锁";
				UIEventListener.Get(lsitgrid.transform.FindChild("dadiban/update_btn").gameObject).onClick = UnlockIntro;
				lsitgrid.transform.GetComponent<UIDragScrollView>().enabled = false;
				if (hero2data.condition == 1)
				{
					lsitgrid.transform.FindChild("dadiban/update_btn/Sprite").gameObject.SetActive(true);
					lsitgrid.transform.FindChild("dadiban/update_btn/Sprite/cost").GetComponent<UILabel>().text = hero2data.param.ToString();
				}
				else
				{
					lsitgrid.transform.FindChild("dadiban/free").gameObject.SetActive(true);
				}
				UIWidget uiWdiget = lsitgrid.GetComponent<UIWidget>();
				uiWdiget.topAnchor.target = introList.transform.parent;
				uiWdiget.bottomAnchor.target = introList.transform.parent;
				uiWdiget.leftAnchor.target = introList.transform.parent;
				uiWdiget.rightAnchor.target = introList.transform.parent;
				uiWdiget.topAnchor.absolute = 0;
				uiWdiget.bottomAnchor.absolute = 0;
				uiWdiget.leftAnchor.absolute = 0;
				uiWdiget.rightAnchor.absolute = 0;

				uiWdiget.ResetAnchors();
				UIEventListener.Get(lsitgrid).onClick = GetRemind;
				// Returning here leaves the detail grid with just this row and skips the final
				// Reposition and CenterOn.
				return;
			}

			// The row matching the current level becomes the centre target only during a battle.
			if (lvl == GameMgr.CurHeroLv && Core.MonSingleton<Battle>.IsExist(false, true))
			{
				centerTemp = lsitgrid.transform;
			}
			lsitgrid.transform.FindChild("describe").gameObject.SetActive(false);
			// Owned levels get a darkened button with its collider turned off, so the unlocked
			// label cannot be clicked.
			lsitgrid.transform.FindChild("dadiban/update_btn").GetComponent<UISprite>().color = Color.black;
			lsitgrid.transform.FindChild("dadiban/update_btn").GetComponent<BoxCollider>().enabled = false;
			lsitgrid.transform.FindChild("dadiban/update_btn/Label").GetComponent<UILabel>().text = "已解锁";
			lsitgrid.transform.FindChild("dadiban/update_btn/Sprite").gameObject.SetActive(false);
			introList.AddChild(lsitgrid.transform, true);
		}

		introList.Reposition();
		// centerTemp can still hold a row from an earlier rebuild when no row matched in this
		// call.
		centerSp.CenterOn(centerTemp);
   	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Loadlist(int listNum)
	{
		int the1 = 0;
		// Sorts again on every rebuild so that newly owned types move ahead of locked ones.
		ListSort();
		UIGrid grid = base.transform.FindChild("weapons_btn/queren/Scroll View/Grid").GetComponent<UIGrid>();
		grid.sorting = UIGrid.Sorting.Alphabetic;
		foreach (Transform item in grid.GetChildList())
		{
			UnityEngine.Object.DestroyImmediate(item.gameObject);
		}
		grid.Reposition();
        for (int i = 0; i < hero2Datas.Count; i++)
        {
			lsitgrid = UIMgr.LoadUI(UIMgr.UiWeaponList, true, false);
			lsitgrid.transform.parent = grid.transform;
			lsitgrid.transform.localScale = new Vector3(1f, 1f, 1f);
            lsitgrid.name = "list_" + string.Format("{0:D3}", i);
            // The side-list icon uses the current hero level for every type.
            data = Core.Singleton<DataMgr>.Inst.GetHeroData(GameMgr.CurHeroLv + hero2Datas[i].id * 100);
            lsitgrid.transform.FindChild("icon").GetComponent<UISprite>().spriteName = data.modelname;
            UIEventListener.Get(lsitgrid).onClick = ChangeIntro;
            int level = hero2Datas[i].level;
            
            // Level 2 and level 3 types get different frame sprites, and level 3 also shows its
            // param on a VIP badge. ListSort has already dropped level-0 entries.
            switch (level)
            {
                case 0:
                case 1:
                    break;
                case 2:
                    {
                        lsitgrid.transform.FindChild("state").GetComponent<UISprite>().spriteName = "wpk1_1";
                        lsitgrid.GetComponent<UISprite>().spriteName = "wpk1";
                    } break;
                case 3:
                    {
                        lsitgrid.transform.FindChild("state").GetComponent<UISprite>().spriteName = "wpk2_1";
                        lsitgrid.GetComponent<UISprite>().spriteName = "wpk2";
                        lsitgrid.transform.FindChild("vip").gameObject.SetActive(true);
                        lsitgrid.transform.FindChild("vip/Label").GetComponent<UILabel>().text = hero2Datas[i].param.ToString();
                    } break;
            }
            // For listNum 4, the type with id 5 gets the selection marker.
            if (listNum == hero2Datas[i].id - 1)
            {
                lsitgrid.transform.FindChild("state").gameObject.SetActive(true);
                the1 = i;
            }
            if (GameMgr.CurHeroType == hero2Datas[i].id)
            {
                lsitgrid.transform.FindChild("ok").gameObject.SetActive(true);
            }
            // Owned types lose the lock, and show the "new" badge only while their id is still in
            // newOwnHero.
            if (GameMgr.ownHero.Contains(hero2Datas[i].id))
            {
                lsitgrid.transform.FindChild("locked").gameObject.SetActive(false);
                lsitgrid.transform.FindChild("new").gameObject.SetActive(false);
                if (GameMgr.newOwnHero.Contains(hero2Datas[i].id))
                {
                    lsitgrid.transform.FindChild("new").gameObject.SetActive(true);
                }
            }
            else
            {
                lsitgrid.transform.FindChild("locked").gameObject.SetActive(true);
            }
            grid.AddChild(lsitgrid.transform, true);
        }

		grid.Reposition();
		// Opening a type whose "new" badge is showing records it as viewed, passing listNum + 1 to
		// get its id back.
		if (grid.transform.FindChild("list_" + string.Format("{0:D3}", the1) + "/new").gameObject.activeSelf)
		{
			GameMgr.HasViewOwnHero(listNum + 1);
			GameMgr.UpdateNewOwnHero();
		}
		LoadIntro(grid.transform.FindChild("list_" + string.Format("{0:D3}", the1)).gameObject);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void ListSort()
	{
		// The sort key packs ownership, level, param and id into one long as flag*10^11 +
		// level*10^10 + param*100 + id.
		listTmp.Clear();
        for (int i = 0; i < hero2Datas.Count; i++)
        {
			Hero2Data data = hero2Datas[i];
            if (data.level == 0)
            {
                continue;
            }
			int flag;
            if (GameMgr.ownHero.Contains(hero2Datas[i].id))
            {
				flag = 0;
            }
            else
            {
				flag = 1;
            }
			
			// Owned (flag 0), level 2, param 500, id 7 gives 20000050007. Unowned, level 1, param
			// 0, id 3 gives 110000000003, so the owned type comes first. The fields stay separate
			// only while id < 100 and param < 10^8, and SortedList.Add throws if two entries
			// produce the same key.
			long temp =(long)flag*100000000000+ (long)data.level*10000000000 + (long)data.param*100 +(long)data.id;
			listTmp.Add(temp,data);

		}
		hero2Datas.Clear();
		for (int e = 0; e < listTmp.Count;e++ )
		{
			// GetByIndex walks the keys in ascending order, so owned types come first, then lower
			// level, then lower param, then lower id.
			hero2Datas.Add((Hero2Data)listTmp.GetByIndex(e));
		}
	}
	#region 按钮事件
	[MethodImpl(MethodImplOptions.NoInlining)]
	void GetRemind(GameObject obj)
	{
		// Shows the row's unlock condition text in the success popup.
		base.transform.FindChild("weapons_btn/queren/successprompt").gameObject.SetActive(true);
		base.transform.FindChild("weapons_btn/queren/successprompt/content").GetComponent<UILabel>().text = obj.transform.FindChild("describe").GetComponent<UILabel>().text;
        UIEventListener.Get(base.transform.FindChild("weapons_btn/queren/successprompt/back").gameObject).onClick = ExitSuccess;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	void ChangeIntro(GameObject obj)
	{
		clicklist = obj;
		string[] name = clicklist.name.Split('_');
		// The index is read before Loadlist sorts again, so the id still refers to the clicked
		// row.
		Loadlist(hero2Datas[int.Parse(name[1])].id - 1);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	void UnlockIntro(GameObject obj)
	{
		// The hero comes from clicklist, the side-list row shown in the detail grid, and not from
		// the clicked button.
		string[] name = clicklist.name.Split('_');
        Hero2Data data= Core.Singleton<DataMgr>.Inst.GetHero2Data(hero2Datas[int.Parse(name[1])].id);
		// Only gold unlocks (condition 1) open the confirmation dialog; a click for any other
		// condition does nothing here.
		if (data.condition == 1)
		{
            base.transform.FindChild("weapons_btn/queren/prompt").gameObject.SetActive(true);
            base.transform.FindChild("weapons_btn/queren/prompt/xiaotishimianban/hero").GetComponent<UISprite>().spriteName = obj.transform.parent.FindChild("icon").GetComponent<UISprite>().spriteName;
            base.transform.FindChild("weapons_btn/queren/prompt/xiaotishimianban/Label").GetComponent<UILabel>().text = "是否花费[EEAD0E]" + Core.Singleton<DataMgr>.Inst.GetHero2Data(hero2Datas[int.Parse(name[1])].id).param + "[-]金币解锁";
            base.transform.FindChild("weapons_btn/queren/prompt/xiaotishimianban/prompt").gameObject.SetActive(false);
			UIEventListener.Get(base.transform.FindChild("weapons_btn/queren/prompt/xiaotishimianban/promptdetermine_btn").gameObject).onClick = SurePayHero;
            UIEventListener.Get(base.transform.FindChild("weapons_btn/queren/prompt/xiaotishimianban/cancel_btn").gameObject).onClick = ExitSure;
            UIEventListener.Get(base.transform.FindChild("weapons_btn/queren/prompt/promptexit").gameObject).onClick = ExitSure;
		}
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	void SurePayHero(GameObject obj)
	{
		AudioMgr.GetInstance().PlaySound("ok",false,true, 1f,false);
		string[] name = clicklist.name.Split('_');

		int gold = Core.Singleton<DataMgr>.Inst.GetHero2Data(hero2Datas[int.Parse(name[1])].id).param;
		// The gold check runs on the client before the request is sent. With a cost of 500 and 320
		// gold, the shortfall prompt shows 180.
		if (GameMgr.gold >= gold)
		{
			isAdd=true;
			Core.Singleton<GlobalClient>.Inst.UnlockHero(0, hero2Datas[int.Parse(name[1])].id);
			base.transform.FindChild("weapons_btn/queren/prompt").gameObject.SetActive(false);
		}
		else
		{
			base.transform.FindChild("weapons_btn/queren/tishi").gameObject.SetActive(true);
			base.transform.FindChild("weapons_btn/queren/tishi/weaponprompt/content").GetComponent<UILabel>().text = "长官还差[EEAD0E]" + (gold - GameMgr.gold) + "[-]金币，去充值？";
			UIEventListener.Get(base.transform.FindChild("weapons_btn/queren/tishi/weaponprompt/determine_btn").gameObject).onClick = GoMall;
            UIEventListener.Get(base.transform.FindChild("weapons_btn/queren/tishi/back").gameObject).onClick = Exit;
		}
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	void ChangeHero(GameObject obj)
	{
		AudioMgr.GetInstance().PlaySound("ok",false,true, 1f,false);
		// The clicked button sits two levels under a "lockedlist_NNN" row, so lvl[1] is the level
		// index.
		string[] lvl = obj.transform.parent.parent.name.Split('_');
		string[] name = clicklist.name.Split('_');

        RoomListData data = Core.Singleton<DataMgr>.Inst.GetRoomList(GameMgr.curRoom);
        // During a battle the level must lie within the room's HeroLvMap, whose first and last
        // entries are used as the lower and upper bounds.
        if (int.Parse(lvl[1]) > data.HeroLvMap[data.HeroLvMap.Length - 1] && Core.MonSingleton<Battle>.IsExist(false, true))
        {
            Helpers.TipsHelper.ShowMsgbox("不能高于当前房间允许倍率！", 0, 0);
            return;
        }
        if (int.Parse(lvl[1]) < data.HeroLvMap[0] && Core.MonSingleton<Battle>.IsExist(false, true))
        {
            Helpers.TipsHelper.ShowMsgbox("不能低于当前房间允许倍率！", 0, 0);
            return;
        }
		
		centerTemp=obj.transform.parent.parent;

		// The request code is level + (side-list row index + 1)*100: level 3 on row 2 sends 303.
		Core.Singleton<GlobalClient>.Inst.ChangeHero(int.Parse(lvl[1])+(int.Parse(name[1])+1)*100);

	}

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ChangeNameBtn(GameObject obj)
    {
        AudioMgr.GetInstance().PlaySound("button", false, true, 1f, false);
        GameObject obj2 = UIMgr.LoadUI(UIMgr.UiChangeName,false,false);
        // The rename panel is given this panel as its parent page.
        obj2.GetComponent<ChangeName_UI>().parent_page = this.gameObject;
		GameMgr.FinishGuideChangeName();
    }
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Unlocked(GameObject obj)
	{
        AudioMgr.GetInstance().PlaySound("ok", false, true, 1f, false);
        string[] name = obj.transform.parent.parent.name.Split('_');
		int lvl = 0;
	}

    [MethodImpl(MethodImplOptions.NoInlining)]
    void GoMall(GameObject obj)
    {
        AudioMgr.GetInstance().PlaySound("button", false, true, 1f, false);
        Core.MonSingleton<Module.Buy.BuyModule>.Inst.ShowMallPanel(ShopTypes.SLT_Gold);
    }

	[MethodImpl(MethodImplOptions.NoInlining)]
	void SurePay(GameObject obj)
	{
		AudioMgr.GetInstance().PlaySound("ok",false,true, 1f,false);
		// Sends a level unlock with hero id 0 and clears the lock mark on clickObj.
		Core.Singleton<GlobalClient>.Inst.UnlockHero(unlockLvl,0);
		clickObj.transform.FindChild("dadiban/lock").gameObject.SetActive(false);
		base.transform.FindChild("weapons_btn/queren/prompt").gameObject.SetActive(false);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Exit(GameObject obj)
	{
		base.transform.FindChild("weapons_btn/queren/tishi").gameObject.SetActive(false);
	}
    [MethodImpl(MethodImplOptions.NoInlining)]
    void ExitSure(GameObject obj)
    { 
        base.transform.FindChild("weapons_btn/queren/prompt").gameObject.SetActive(false);
    }

	[MethodImpl(MethodImplOptions.NoInlining)]
	void ExitSuccess(GameObject obj)
	{
        base.transform.FindChild("weapons_btn/queren/successprompt").gameObject.SetActive(false);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void ChangeSuccess()
	{
		string[] name = clicklist.name.Split('_');
		Loadlist(hero2Datas[int.Parse(name[1])].id - 1);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UnlockedSuccess()
	{
        string[] name = clicklist.name.Split('_');

        // The hero is added to ownHero only after a gold unlock sent from this panel, and the list
        // is sorted again afterwards.
        if (!isUnlocked && isAdd)
        {
            GameMgr.ownHero.Add(hero2Datas[int.Parse(name[1])].id);
            GameMgr.ownHero.Sort();
        }
		// The rebuild sorts again, so the newly owned type moves into the owned group.
		Loadlist(hero2Datas[int.Parse(name[1])].id - 1);

		base.transform.FindChild("weapons_btn/queren/successprompt").gameObject.SetActive(true);
		base.transform.FindChild("weapons_btn/queren/successprompt/content").GetComponent<UILabel>().text = "武器解锁成功！";
        UIEventListener.Get(base.transform.FindChild("weapons_btn/queren/successprompt/back").gameObject).onClick = ExitSuccess;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	void ExitBtn(GameObject obj)
	{
		AudioMgr.GetInstance().PlaySound("cancel",false,true, 1f,false);
        // Clears stopGame before the panel destroys itself.
        GameMgr.stopGame= false;
        Destroy(this.gameObject);
    }
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	void LeftBtn(GameObject obj)
	{
		AudioMgr.GetInstance().PlaySound("button",false,true, 1f,false);
		// Scrolls the side list by a fixed step; RightBtn uses the same step in the opposite
		// direction.
		scrollView.Scroll(1.3f);
		
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	void RightBtn(GameObject obj)
	{
		AudioMgr.GetInstance().PlaySound("button", false, true, 1f, false);
		scrollView.Scroll(-1.3f);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	void PhoneVolumeBtn(GameObject obj)
	{
		AudioMgr.GetInstance().PlaySound("button", false, true, 1f, false);
		// Opens the mall on the diamond tab, where MallBtn and GoMall open the gold tab.
		Core.MonSingleton<Module.Buy.BuyModule>.Inst.ShowMallPanel(ShopTypes.SLT_Diamond);
	}
		
	#endregion
}
