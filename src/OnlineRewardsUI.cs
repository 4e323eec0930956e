/*
 * Shows the online-time reward panel. Start turns off the FGUI layer, which OnDestroy turns back
 * on. It then collects the grid's children, wires the exit and mall buttons and builds the five
 * reward slots. UpdateList prices each slot by rank, marks claimed slots and, for the slot equal
 * to id, shows the countdown and enables claiming once GameMgr.onlineAwardTime reaches zero.
 * Update redraws the countdown every frame. A claim is sent through GlobalClient, and
 * GetAwardSuccess marks the clicked slot, advances the cache's id and rebuilds the list.
 */
using Core;
using UnityEngine;
using System.Collections.Generic;
using Module.Buy;
using Data.CacheData;
using Vectrosity;
using LuaFramework;

public class Onlinerewards_UI : MonSingleton<Onlinerewards_UI>, IMonPanel {
    public List<Transform> award_List;//奖励列表
    public GameObject exit_btn;//退出按钮
    public GameObject clickObj;
    public int id;//在线奖励的编号
    /// <summary>
    /// One entry per reward slot: slot i uses index i-1.
    /// </summary>
    GameObject[] onlineTimeText = new GameObject[5];
    /// <summary>
    /// Set to the current slot and used to scroll the grid; if no slot equals id, it keeps its
    /// earlier value.
    /// </summary>
    Transform temp;//用来做中间变量
    UIScrollView scrollView;
    UIGrid list;
    void Start()
    {
        GameMgr.FguiEnable = false;
        //fgui界面非激活
        GameMgr.NguiKillFgui = true;
        list = transform.GetComponentInChildren<UIGrid>();
        award_List = list.GetChildList();
        exit_btn = transform.FindChild("damianban").gameObject;
        scrollView = transform.GetComponentInChildren<UIScrollView>();
        UIEventListener.Get(transform.FindChild("damianban/onlinerewardsexit").gameObject).onClick = Exitreward;
        UpdateList();
        // Grid child 6 opens the mall, children 1 to 5 are reward slots, and child 0 shows the
        // rate.
        UIEventListener.Get(award_List[6].gameObject).onClick = GotoMall;
        // Example: rank 3 gives (3-1)*50 = "100%", drawn green through the NGUI colour tag.
        string str = (GameMgr.rank - 1) * 50 + "%";
        award_List[0].FindChild("Rate").GetComponent<UILabel>().text = string.Format("[00EE00]{0}[-]", str);
    }

    void UpdateList()
    {
        for (int i = 1; i <= 5; i++)
        {
            onlineTimeText[i - 1] = award_List[i].FindChild("onlinetime_num").gameObject;
            //金币显示
            UILabel label = award_List[i].FindChild("Label").GetComponent<UILabel>();
            // The award is scaled by 0.5+0.5*rank: rank 1 gives 1.0x, and rank 3 gives 2.0x, so
            // 100 becomes 200.
            double goldnum = Data.AppCache.OnlineRewardsCache.GetData(i).award * (0.5 + 0.5 * GameMgr.rank);
            label.text = goldnum.ToString();

            // A time of -1 marks every slot as claimed; otherwise only slots before id are. The
            // claim button is dimmed in both cases.
            if (GameMgr.onlineAwardTime == -1 || i < id)
            {
                award_List[i].FindChild("lingqu_state").gameObject.SetActive(true);
                transform.FindChild("damianban/lingqubtn").GetComponent<UISprite>().color = Color.black;
            }
            else if (i == id)
            {
                temp = award_List[i];
                onlineTimeText[i - 1].SetActive(true);
                award_List[i].FindChild("lingqu_state").gameObject.SetActive(false);
                // Once time runs out, the slot gets a particle, and both the slot and the claim
                // button route clicks to Showonlienreward. clickObj remembers the slot for
                // GetAwardSuccess.
                if (GameMgr.onlineAwardTime <= 0)
                {
                    award_List[i].GetComponentInChildren<UIRenderTexture>().Load3DParticle("Prefabs/Particle/jingsexingxing", true);
                    UIEventListener.Get(award_List[i].gameObject).onClick = Showonlienreward;
                    UIEventListener.Get(transform.FindChild("damianban/lingqubtn").gameObject).onClick = Showonlienreward;
                    clickObj = award_List[i].gameObject;
                    transform.FindChild("damianban/lingqubtn").GetComponent<UISprite>().color = Color.white;
                }
                else
                {
                    transform.FindChild("damianban/lingqubtn").GetComponent<UISprite>().color = Color.black;
                }
            }
        }

        // Slots sit 250 units apart. With 8 children, index 4 gives a=750 and x=-1000, while index
        // 6 is clamped to a=1250 and x=-1500. Index 1 or less leaves the grid where it is.
        int index = list.GetIndex(temp);
        if (index > 1)
        {
            int a = (index - 1) * 250;
            if (index >= list.transform.childCount - 2)
            {
                a = (list.transform.childCount - 3) * 250;
            }
            scrollView.transform.FindChild("Grid").localPosition = new Vector3(-a - 250, 0, 0);
        }
    }

    void Update()
    {
        // The list is rebuilt every frame while the reward is claimable, meaning the time is at or
        // below zero but not -1.
        if (GameMgr.onlineAwardTime <= 0 && GameMgr.onlineAwardTime != -1)
        {
            UpdateList();
        }
        //显示倒计时
        if (id <= 5)
        {
            // Example: 3725 seconds shows as 01:02:05; a negative time shows as 00:00:00 before
            // the claim text replaces it.
            float _time = Mathf.Max(0, GameMgr.onlineAwardTime);
            int hour = (int)(_time / 3600);
            int minute = (int)(_time % 3600 / 60);
            int second = (int)(_time % 60);
            onlineTimeText[id - 1].GetComponent<UILabel>().text = hour.ToString("D2") + ":" + minute.ToString("D2") + ":" + second.ToString("D2");
            if (_time <= 0)
            {
                onlineTimeText[id - 1].GetComponent<UILabel>().text = "可领取";
            }
        }
    }

    //领取在线奖励
    void Showonlienreward(GameObject obj)
    {
        AudioMgr.GetInstance().PlaySound("button", false, true);
        // The time is rechecked before sending; the panel itself changes only in GetAwardSuccess.
        if (GameMgr.onlineAwardTime <= 0)
        {
            Singleton<GlobalClient>.Inst.GetOnlineAward();
        }
    }
    public void GetAwardSuccess()
    {
        AudioMgr.GetInstance().PlaySound("button", false, true);
        // Relies on the clickObj set when UpdateList found a claimable slot.
        clickObj.transform.FindChild("lingqu_state").gameObject.SetActive(true);
        clickObj.transform.FindChild("guangmang").GetComponentInChildren<UIRenderTexture>().DestroyParticle();
        clickObj.transform.FindChild("guangmang").GetComponentInChildren<UIRenderTexture>().gameObject.SetActive(false);
        clickObj.transform.FindChild("onlinetime_num").gameObject.SetActive(false);
        Data.AppCache.OnlineRewardsCache.AutoSetNextId();
        UpdateList();
    }
    //退出按钮
    void Exitreward(GameObject obj)
    {
        AudioMgr.GetInstance().PlaySound("cancel", false, true);
        GameObject.Destroy(this.gameObject);
    }

    /// <summary>
    /// 购买金币跳转函数
    /// </summary>
    /// <param name="obj"></param>
    void GotoMall(GameObject obj)
    {
        AudioMgr.GetInstance().PlaySound("button", false, true);
        BuyModule.Inst.ShowMallPanel(ShopTypes.SLT_Gold);
    }
    void OnDestroy()
    {
        //fgui界面打开
        GameMgr.FguiEnable = true;
        // Undoes the flags set in Start.
        GameMgr.NguiKillFgui = false;
    }
    public bool CanBack
    {
        get { return true; }
    }
    /// <summary>
    /// Back or close works like the exit button and always reports success.
    /// </summary>
    public bool Close()
    {
        Exitreward(null);
        return true;
    }
}
