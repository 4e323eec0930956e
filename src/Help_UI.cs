/*
 * Runs a help menu whose buttons sit under the damianban child. Start wires the click handlers.
 * The contact and encyclopedia buttons open another page, hand it this object as its parent and
 * hide this one. Exit reactivates the stored parent page and destroys this menu. The feedback and
 * recharge-query buttons are tinted black and their UIButton is disabled.
 */
using UnityEngine;

public class Help_UI : MonoBehaviour {

    public GameObject exit_btn;
    public GameObject panrt_page;
    public GameObject lianxiwomen_btn;
    public GameObject wikipedia_btn;
    public GameObject chongzhichaxun_btn;

    // Use this for initialization

    void Start ()
    {
        exit_btn = this.transform.FindChild("damianban").gameObject;
        UIEventListener.Get(this.transform.FindChild("damianban/helpexit").gameObject).onClick = Exit_Btn;
        //联系我们
        lianxiwomen_btn = GameObject.Find("damianban/lianxiwomen");
        UIEventListener.Get(lianxiwomen_btn).onClick = LianxiwomenBtn;
        //百科 
        this.transform.FindChild("damianban/fankui").GetComponent<UISprite>().color = Color.black;
        this.transform.FindChild("damianban/fankui").GetComponent<UIButton>().enabled = false;
        UIEventListener.Get(this.transform.FindChild("damianban/baike_btn").gameObject).onClick = BaikeBtn;
        //充值查询
        chongzhichaxun_btn = GameObject.Find("damianban/chongzhichaxun");
        this.transform.FindChild("damianban/chongzhichaxun").GetComponent<UISprite>().color = Color.black; 
        this.transform.FindChild("damianban/chongzhichaxun").GetComponent<UIButton>().enabled = false;
        // Query_Btn only plays a sound and logs; it opens no page.
        UIEventListener.Get(chongzhichaxun_btn).onClick = Query_Btn;
    }


    void Exit_Btn(GameObject obj) {
        AudioMgr.GetInstance().PlaySound("cancel");
        // panrt_page must be set by whoever opened this menu before exit is pressed.
        panrt_page.SetActive(true);
        Destroy(this.gameObject);
    }

    void Query_Btn(GameObject obj)
    {
        AudioMgr.GetInstance().PlaySound("button");
        GlobalFunctions.Log("query success!");
    }

    //维基百科 Wikipedia
    void WikipediaBtn(GameObject obj) {
        AudioMgr.GetInstance().PlaySound("button");
        UIMgr.LoadUI(UIMgr.UiBaike, false).GetComponent<BaikeList_UI>().panrt_page = this.gameObject;
        this.gameObject.SetActive(false);
    }

    //联系我们
    void LianxiwomenBtn(GameObject obj) {
        AudioMgr.GetInstance().PlaySound("button");
        // The opened page gets this object as its panrt_page so it can bring this menu back.
        // Hiding this menu instead of destroying it keeps it available for that return.
        UIMgr.LoadUI(UIMgr.UiContactUs, false).GetComponent<Contact_us_UI>().panrt_page = this.gameObject;
        this.gameObject.SetActive(false);
    }

    void BaikeBtn(GameObject obj) {
        AudioMgr.GetInstance().PlaySound("button");
        UIMgr.LoadUI(UIMgr.UiBaike, false).GetComponent<BaikeList_UI>().panrt_page = this.gameObject;
        this.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update () {
	    
	}
}
