/*
 * Shows an encyclopedia panel of monsters split into plane, boat and special tabs. Start runs
 * SortList once, which fills and orders the three lists from DataMgr. It then calls LoadItem,
 * which builds scrollable pages of up to six slots from the list for the chosen tab. Clicking a
 * slot calls ChangeIntro, which reads the slot's name back as an index into masterDate and fills
 * the detail panel. Opening the panel turns off FGUI and the stage camera, and OnDestroy turns
 * them back on.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Module.Battle;
/// <summary>
/// Only the plane, boat and special values have lists and buttons; LoadItem has no branch for
/// BLD_Defence, so passing it keeps whichever list masterDate already held.
/// </summary>
public enum BaikeListTypes
{
    BLT_Plane = 1,  //战机
    BLT_Boat,       //战船
    BLD_Defence,    //防御
    BLT_Special     //特殊战机
}
/// <summary>
/// Registered as a panel through IMonPanel, so back navigation can reach Close, which shuts the
/// panel the same way as the exit button.
/// </summary>
public class BaikeList_UI : Core.MonSingleton<BaikeList_UI>, IMonPanel 
{

    public GameObject exit_btn;
    public GameObject panrt_page;
    public GameObject scrollBtn;
    public GameObject plane_btn;
    public GameObject boat_btn;
    public GameObject special_btn;
    public UIScrollView scrollview;
    public UICenterOnChild centerObj;
    /// <summary>
    /// Tab currently shown; LoadItem sets it before it picks the list.
    /// </summary>
    private BaikeListTypes curType = BaikeListTypes.BLT_Plane;
    /// <summary>
    /// The three lists are filled only by SortList and keep their objects for the life of the
    /// panel.
    /// </summary>
    List<MonsterData> planeDate = new List<MonsterData>();
    List<MonsterData> boatDate = new List<MonsterData>();
    List<MonsterData> specialDate = new List<MonsterData>();
    /// <summary>
    /// Points at one of the three lists above, never a copy, so slot names written by LoadItem are
    /// indexes into whichever list was loaded last.
    /// </summary>
    List<MonsterData> masterDate;

    GameObject introduce ;
    /// <summary>
    /// Slot currently highlighted; LoadItem must set it before the first ChangeIntro call, which
    /// reads it.
    /// </summary>
    GameObject clickObj ;
    UIGrid list;
    /// <summary>
    /// Cached child list of the grid, refreshed by both LoadItem and NextButton before use.
    /// </summary>
    List<Transform> childs;
	/// <summary>
	/// Kept so OnDestroy can re-enable the same camera that Start disabled.
	/// </summary>
	Camera mStageCamera;
    //查看具体人物窗口
    void ChangeIntro(GameObject obj)
    {
        // LoadItem renamed each slot to its index in masterDate, so the name parses straight back
        // to the data row.
        int index = int.Parse(obj.name);
        // Moves the highlight only when a different slot is clicked; clicking the current slot
        // just keeps its highlight on.
        if (clickObj != obj)
        {
            obj.transform.FindChild("Sprite").gameObject.SetActive(true);
            clickObj.transform.FindChild("Sprite").gameObject.SetActive(false);
            clickObj = obj;
        }
        obj.transform.FindChild("Sprite").gameObject.SetActive(true);
        // The slot's frame sprite is named like pinjiekuang_cheng, so the second piece gives the
        // matching pillar sprite, for example guangzhu_cheng.
        string[] star = obj.transform.GetComponent<UISprite>().spriteName.Split('_');
        introduce.GetComponent<UISprite>().spriteName = "guangzhu_" + star[1];

        // Uses Public2_UI if the icon name is one of its sprites and Icon_UI otherwise; every miss
        // sets Icon_UI, and a match overrides it and stops. If the atlas has no sprites at all,
        // the atlas is left as it was.
        UIAtlas icons = (ResMgr.GetInstance().Load("Prefabs/UI/base/Public2_UI", false) as GameObject).GetComponent<UIAtlas>();
        BetterList<string> baike;
        baike = icons.GetListOfSprites();
        for (int i = 0; i < baike.size; i++)
        {
            if (masterDate[index].icon.ToString() == baike[i])
            {
                introduce.transform.FindChild("baike").GetComponent<UISprite>().atlas = icons;
                break;
            }
            introduce.transform.FindChild("baike").GetComponent<UISprite>().atlas = (ResMgr.GetInstance().Load("Prefabs/UI/base/Icon_UI", false) as GameObject).GetComponent<UIAtlas>();
        }
        introduce.transform.FindChild("baike").GetComponent<UISprite>().spriteName = masterDate[index].icon.ToString();
        introduce.transform.FindChild("name").GetComponent<UILabel>().text = masterDate[index].name.ToString();
        // The sign of gold picks the currency and the absolute value is shown: for example gold
        // -30 shows 30 with the dianquan sprite in blue, and gold 30 shows 30 with jiazhi in
        // orange.
        int gold = Mathf.Abs(masterDate[index].gold);
        introduce.transform.FindChild("gold/Label").GetComponent<UILabel>().text = gold.ToString();
        introduce.transform.FindChild("gold/Label").GetComponent<UILabel>().color = new Color(0.992f, 0.733f, 0.278f);
        introduce.transform.FindChild("gold").GetComponent<UISprite>().spriteName = "jiazhi";
        if (masterDate[index].gold < 0)
        {
            introduce.transform.FindChild("gold/Label").GetComponent<UILabel>().text = gold.ToString();
            introduce.transform.FindChild("gold/Label").GetComponent<UILabel>().color =new Color(0.204f,0.886f,0.984f);
            introduce.transform.FindChild("gold").GetComponent<UISprite>().spriteName = "dianquan";
        }
        introduce.transform.FindChild("introduce").GetComponent<UILabel>().text = masterDate[index].introduce.ToString();
        // A SizeType of -1 marks a boss; the flag is set both ways because the same panel is
        // reused for every click.
        if (masterDate[index].SizeType == -1)
        {
            introduce.transform.FindChild("boss").gameObject.SetActive(true);
        }
        else
        {
            introduce.transform.FindChild("boss").gameObject.SetActive(false);
        }
        // Fills ten gauge cells from the star level: at exactly 10 all cells use gezi02. Otherwise
        // cells up to the level use gezi01 and the rest use gezi04, so a level of 4 lights cells 1
        // to 4.
        int hujia = Core.Singleton<DataMgr>.Inst.GetMonsterStar(2, masterDate[index].hpmin);
        for (int i = 1; i <= 10; i++)
        {
            if (hujia == 10)
            {
                introduce.transform.FindChild("hujia/lvl/" + i).gameObject.GetComponent<UISprite>().spriteName = "gezi02";
            }
            else if (i > hujia)
            {
                introduce.transform.FindChild("hujia/lvl/" + i).gameObject.GetComponent<UISprite>().spriteName = "gezi04";
            }
            else
            {
                introduce.transform.FindChild("hujia/lvl/" + i).gameObject.GetComponent<UISprite>().spriteName = "gezi01";
            }
        }
        int velocity = Core.Singleton<DataMgr>.Inst.GetMonsterStar(1, masterDate[index].velocity);
        for (int i = 1; i <= 10; i++)
        {
            if (velocity == 10)
            {
                introduce.transform.FindChild("sudu/lvl/" + i).gameObject.GetComponent<UISprite>().spriteName = "gezi02";
            }
            else if (i > velocity)
            {
                introduce.transform.FindChild("sudu/lvl/" + i).gameObject.GetComponent<UISprite>().spriteName = "gezi04";
            }
            else
            {
                introduce.transform.FindChild("sudu/lvl/" + i).gameObject.GetComponent<UISprite>().spriteName = "gezi01";
            }
        }
    }

    //下一页
    void NextButton(GameObject obj)
    {
        AudioMgr.GetInstance().PlaySound("button", false, true);
        childs = list.GetChildList();
        // Pages are named 1, 2, 3 in build order, so the centred page's number, used as a
        // zero-based index, points at the page after it; on the last page that index equals Count
        // and nothing happens.
        if (int.Parse(centerObj.mCenteredObjectName) >= childs.Count)
        {
            return;
        }
        // For example, with three pages and page 2 centred, this centres childs[2], which is page
        // 3.
        centerObj.CenterOn(childs[int.Parse(centerObj.mCenteredObjectName)]);
    }

    void LoadItem(BaikeListTypes type)
    {
        // Running page number used as each page object's name.
        int a = 1;
        curType = type;
        if (curType == BaikeListTypes.BLT_Plane)
        {
            masterDate = planeDate;
        }
        else if (curType == BaikeListTypes.BLT_Boat)
        {
            masterDate = boatDate;
        }
        else if (curType == BaikeListTypes.BLT_Special)
        {
            masterDate = specialDate;
        }
        // Old pages are removed with DestroyImmediate so that GetChildList and Reposition no
        // longer see them before new pages are added.
        list = transform.GetComponentInChildren<UIGrid>();
        childs = list.GetChildList();
        //先销毁列表
        foreach (Transform child in childs)
        {
            DestroyImmediate(child.gameObject);
        }
        list.Reposition();
        int i = 0;
        // Rows with no name are skipped only when a page is about to start. Inside the slot loop
        // below, every row is placed, so a nameless row there still fills a slot.
        while (i < masterDate.Count)
        {
            if (string.IsNullOrEmpty(masterDate[i].name))
            {
                i++;
                continue;
            }
            GameObject itemobj = UIMgr.LoadUI(UIMgr.UiBaikeList, true, false);
            itemobj.transform.parent = list.transform;

            //初始化
            itemobj.transform.localScale = new Vector3(1, 1, 1);
            // NextButton and the final centring rely on these page names being 1, 2, 3 and so on.
            itemobj.name = (a++).ToString();

            int e = 1;
            // Fills up to six slots per page and advances i once per slot, so 14 named rows give
            // pages of 6, 6 and 2.
            for (; e <= 6 && i < masterDate.Count; e++)
            {
                GameObject go = itemobj.transform.FindChild("baike_" + e).gameObject;
                // The slot takes the data index as its name; ChangeIntro parses it back, so it
                // must stay a plain number.
                go.name = i.ToString();

                // Same atlas choice as in ChangeIntro: Public2_UI when it holds the icon name,
                // Icon_UI otherwise.
                UIAtlas icons = (ResMgr.GetInstance().Load("Prefabs/UI/base/Public2_UI", false) as GameObject).GetComponent<UIAtlas>();
                BetterList<string> baike;
                baike = icons.GetListOfSprites();
                for (int n = 0; n < baike.size; n++)
                {
                    if (masterDate[i].icon.ToString() == baike[n])
                    {
                        go.transform.FindChild("baike").GetComponent<UISprite>().atlas = icons;
                        break;
                    }
                    go.transform.FindChild("baike").GetComponent<UISprite>().atlas = (ResMgr.GetInstance().Load("Prefabs/UI/base/Icon_UI", false) as GameObject).GetComponent<UIAtlas>();
                }
                go.transform.FindChild("baike").GetComponent<UISprite>().spriteName = masterDate[i].icon.ToString();
                go.transform.FindChild("name").GetComponent<UILabel>().text = masterDate[i].name.ToString();

                // Shows one value when both ends match and a range otherwise: gold -10 with Gold2
                // 30 shows 价值：10-30.
                int val = Mathf.Abs(masterDate[i].gold);
                int gold2 = Mathf.Abs(masterDate[i].Gold2);
                if (val == gold2)
                {
                    go.transform.FindChild("gold").GetComponent<UILabel>().text = "价值：" + val;
                }
                else
                {
                    go.transform.FindChild("gold").GetComponent<UILabel>().text = string.Format("价值：{0}-{1}", val, gold2);
                }
                go.transform.FindChild("gold").GetComponent<UILabel>().color = new Color(0.992f, 0.733f, 0.278f);
                go.transform.FindChild("gold/Sprite").GetComponent<UISprite>().spriteName = "jiazhi";
                // Group 6 rows show their DropGem medal count instead, and gold2 is forced to 200
                // so the frame below is always the top tier.
                if (masterDate[i].Group == 6)
                {
                    go.transform.FindChild("gold").GetComponent<UILabel>().text = "奖章：" + masterDate[i].DropGem;
                    go.transform.FindChild("gold").GetComponent<UILabel>().color = new Color(0.204f, 0.886f, 0.984f);
                    go.transform.FindChild("gold/Sprite").GetComponent<UISprite>().spriteName = "dianquan";
                    gold2 = 200;
                }

                // Frame tier from Gold2: 150 or more is cheng, 50 to 149 zi, 15 to 49 lan, 6 to 14
                // lv and 0 to 5 bai. A negative value matches none and keeps the prefab's sprite.
                if (gold2 >= 150)
                {
                    go.transform.GetComponent<UISprite>().spriteName = "pinjiekuang_cheng";
                }
                else if (50 <= gold2 && gold2< 150)
                {
                    go.transform.GetComponent<UISprite>().spriteName = "pinjiekuang_zi";
                }
                else if (15 <= gold2 && gold2 < 50)
                {
                    go.transform.GetComponent<UISprite>().spriteName = "pinjiekuang_lan";
                }
                else if (6 <= gold2 && gold2 < 15)
                {
                    go.transform.GetComponent<UISprite>().spriteName = "pinjiekuang_lv";
                }
                else if (0 <= gold2 && gold2 < 6)
                {
                    go.transform.GetComponent<UISprite>().spriteName = "pinjiekuang_bai";
                }

                // The row index advances here, after the last read of masterDate[i] for this slot.
                if (masterDate[i++].SizeType == -1)
                {
                    go.transform.FindChild("boss").gameObject.SetActive(true);
                }
                UIEventListener.Get(go).onClick = ChangeIntro;
            }
            // Leftover slots on a short last page are removed; e continues from where the fill
            // loop stopped.
            for (; e <= 6; e++)
            {
                UnityEngine.Object.Destroy(itemobj.transform.FindChild("baike_" + e).gameObject);
            }
            // After AddChild, the page sits in the grid's list, which Reposition then lays out.
            list.AddChild(itemobj.transform, true);
        }
        list.Reposition();
        scrollview.ResetPosition();
        // Selects the first slot of page 1; the lookup needs row 0 to have a name, because
        // otherwise no slot is named 0 there.
        clickObj = list.transform.FindChild("1/0").gameObject;
        ChangeIntro(list.transform.FindChild("1/0").gameObject);
        centerObj.CenterOn(list.transform.FindChild("1"));
    }
    void PlaneBtn(GameObject obj)
    {
        LoadItem(BaikeListTypes.BLT_Plane);
    }
    void BoatBtn(GameObject obj)
    {
        LoadItem(BaikeListTypes.BLT_Boat);
    }
    void SpecialBtn(GameObject obj)
    {
        LoadItem(BaikeListTypes.BLT_Special);
    }

    void SortList()
    {
        // Reloads monster data each time; the rows are appended to the three lists, so this runs
        // once per panel.
        Core.Singleton<DataMgr>.Inst.LoadMonsterData();
        DesiMonsterData monster = Core.Singleton<DataMgr>.Inst.monsterData;

        for (int i = 0; i < monster.data.Count; i++)
        {
            // Rows without an icon never appear in any tab.
            if (string.IsNullOrEmpty(monster.data[i].icon))
            {
                continue;
            }
            bool contian = false;
            // The sort value chooses the tab. Within a tab, only the first row of each PlaneType
            // is kept and later rows with the same PlaneType are dropped.
            if (monster.data[i].sort == 1)
            {
                foreach (MonsterData t in planeDate)
                {
                    if (t.PlaneType == monster.data[i].PlaneType)
                    {
                        contian = true;
                        break;
                    }
                }
                if (!contian)
                    planeDate.Add(monster.data[i]);
            }
            else if (monster.data[i].sort == 2)
            {
                foreach (MonsterData t in boatDate)
                {
                    if (t.PlaneType == monster.data[i].PlaneType)
                    {
                        contian = true;
                        break;
                    }
                }
                if (!contian)
                    boatDate.Add(monster.data[i]);
            }
            else if (monster.data[i].sort == 3)
            {
                foreach (MonsterData t in specialDate)
                {
                    if (t.PlaneType == monster.data[i].PlaneType)
                    {
                        contian = true;
                        break;
                    }
                }
                if (!contian)
                    specialDate.Add(monster.data[i]);
            }
        }
        // Bubble sort for the special list. Group 6 rows move to the end, ordered by DropGem. The
        // others go by Gold2 ascending, with ties broken by id, and Gold2 of -1 goes after them.
        // For example, [A group 6, B Gold2 20, C Gold2 -1] ends as [B, C, A].
        for (int t = 0; t < specialDate.Count-1; t++)
        {
            for (int n = 0; n < specialDate.Count - t - 1; n++)
            {
                // A group 6 row before a non-group-6 row is swapped back, and the reverse pair is
                // left alone, so the two groups never mix.
                if (specialDate[n].Group == 6 && specialDate[n + 1].Group != 6)
                {
                    MonsterData value1 = specialDate[ n + 1];
                    specialDate[n + 1] = specialDate[n];
                    specialDate[n] = value1;
                    continue;
                }
                else if (specialDate[n].Group != 6 && specialDate[n + 1].Group == 6)
                {
                    continue;
                }
                if (specialDate[n].Group == 6)
                {
                    if (specialDate[n].DropGem > specialDate[n + 1].DropGem)
                    {
                        MonsterData value1 = specialDate[ n + 1];
                        specialDate[ n + 1] = specialDate[n];
                        specialDate[n] = value1;
                    }
                    continue;
                }
                // A Gold2 of -1 is pushed one step back on every pass, so it ends after all ranked
                // rows.
                if (specialDate[n].Gold2 == -1)
                {
                    MonsterData value1 = specialDate[ n + 1];
                    specialDate[ n + 1] = specialDate[n];
                    specialDate[n] = value1;
                    continue;
                }
                // The check on the next row keeps a -1 from being treated as the smallest value.
                if (specialDate[n].Gold2 > specialDate[n + 1].Gold2 && specialDate[n + 1].Gold2 != -1)
                {
                    MonsterData value1 = specialDate[ n + 1];
                    specialDate[ n + 1] = specialDate[ n];
                    specialDate[ n] = value1;
                    continue;
                }
                if (specialDate[n].Gold2 == specialDate[n + 1].Gold2 && specialDate[n].id > specialDate[n + 1].id)
                {
                    MonsterData value1 = specialDate[n + 1];
                    specialDate[n + 1] = specialDate[n];
                    specialDate[n] = value1;
                    continue;
                }
            }
        }
        // Plane and boat lists use the same bubble sort, by Gold2 ascending and then id ascending
        // for equal Gold2.
        for (int t = 0; t < planeDate.Count - 1; t++)
        {
            for (int n = 0; n < planeDate.Count - t - 1; n++)
            {
                if (planeDate[n].Gold2 > planeDate[n + 1].Gold2)
                {
                    MonsterData value2;
                    value2 = planeDate[n + 1];
                    planeDate[n + 1] = planeDate[n];
                    planeDate[n] = value2;
                    continue;
                }
                else if (planeDate[n].Gold2 < planeDate[n + 1].Gold2)
                {
                    continue;
                }
                if (planeDate[n].id > planeDate[n + 1].id)
                {
                    MonsterData value2;
                    value2 = planeDate[n + 1];
                    planeDate[n + 1] = planeDate[n];
                    planeDate[n] = value2;
                }
            }
        }
        for (int t = 0; t < boatDate.Count - 1; t++)
        {
            for (int n = 0; n < boatDate.Count - t - 1; n++)
            {
                if (boatDate[n].Gold2 > boatDate[n + 1].Gold2)
                {
                    MonsterData value = boatDate[n + 1];
                    boatDate[n + 1] = boatDate[n];
                    boatDate[n] = value;
                    continue;
                }
                else if (boatDate[n].Gold2 < boatDate[n + 1].Gold2)
                {
                    continue;
                }
                if (boatDate[n].id > boatDate[n + 1].id)
                {
                    MonsterData value = boatDate[n + 1];
                    boatDate[n + 1] = boatDate[n];
                    boatDate[n] = value;
                }
            }
        }
    }

    void OnDestroy()
    {
        // Undoes what Start did, including the case where the panel is destroyed by ExitBtn or
        // Close.
        if (mStageCamera != null)
            mStageCamera.enabled = true;
		GameMgr.FguiEnable = true;
        GameMgr.NguiKillFgui = false;
    }
    void Start()
    {
        // Hands input to NGUI while the panel is open and turns off automatic fire if a battle
        // module exists.
        GameMgr.FguiEnable = false;
        GameMgr.NguiKillFgui = true;
        GameObject camera = GameObject.Find("Stage Camera");
        if (camera)
        {
            mStageCamera = camera.GetComponent<Camera>();
            if (mStageCamera != null)
                mStageCamera.enabled = false;
        }
        if (Core.MonSingleton<Module.Battle.BattleModule>.IsExist(false,true))
        {
            Core.MonSingleton<Module.Battle.BattleModule>.Inst.SetAutoFire(false);
        }
        // Scales the panel and its particle sizes by aspect / 1.77, so an aspect of 1.77 keeps
        // scale 1 and an aspect of 1.33 gives about 0.75.
        float aspect = this.transform.FindChild("back").GetComponent<UIWidget>().anchorCamera.aspect;

        this.transform.localScale = aspect / 1.77f * Vector3.one;
        ParticleSystem[] particles = transform.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem particle in particles)
        {
            // Particle size is set separately because startSize does not follow the transform
            // scale.
            particle.startSize *=  aspect / 1.77f;
        }

        plane_btn = transform.FindChild("damianban/toggle_1").gameObject;
        UIEventListener.Get(plane_btn).onClick = PlaneBtn;
        boat_btn = transform.FindChild("damianban/toggle_2").gameObject;
        UIEventListener.Get(boat_btn).onClick = BoatBtn;
        special_btn = transform.FindChild("damianban/toggle_3").gameObject;
        UIEventListener.Get(special_btn).onClick = SpecialBtn;
        exit_btn = transform.FindChild("damianban/baikeexit_btn").gameObject;
        UIEventListener.Get(exit_btn).onClick = ExitBtn;

        scrollview = transform.GetComponentInChildren<UIScrollView>();
        centerObj = transform.GetComponentInChildren<UICenterOnChild>();
        introduce = transform.FindChild("damianban/dadiban").gameObject;
        scrollBtn = transform.FindChild("damianban/nextBtn").gameObject;
        UIEventListener.Get(scrollBtn).onClick = NextButton;

        // SortList must run before LoadItem, which reads the lists, and after introduce is found,
        // because LoadItem ends by calling ChangeIntro.
        SortList();
        LoadItem(BaikeListTypes.BLT_Plane);
    }
    void ExitBtn(GameObject obj)
    {
        AudioMgr.GetInstance().PlaySound("cancel", false, true);
        // Shows the page that opened this panel again when one was assigned.
        if(panrt_page != null)
        {
            panrt_page.SetActive(true);
        }
        
         // Destroying the object triggers OnDestroy, which restores the camera and the FGUI flags.
         Destroy(this.gameObject);
    }
    /// <summary>
    /// The panel always allows back navigation.
    /// </summary>
    public bool CanBack
    {
        get { return true; }
    }

    /// <summary>
    /// Closes through the same path as the exit button and reports success.
    /// </summary>
    public bool Close()
    {
        ExitBtn(null);
        return true;

    }
}
