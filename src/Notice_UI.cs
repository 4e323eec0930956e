/*
 * Shows a notice panel: Start writes content into its label and wires two buttons, whose handlers
 * both play a sound, reactivate the main UI and destroy every Notice_UI object.
 */
using UnityEngine;

public class Notice_UI : MonoBehaviour {
    public GameObject
        determine_btn;//确定按钮
    public string content;//公告内容

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(
        transform.FindChild("damianban/noticeexit").gameObject).onClick =
        Exit_Btn;

        // Unlike the other lookups, this searches the whole scene by path rather than under this
        // transform, so it can return a matching active object outside this panel.
        determine_btn = GameObject.Find("damianban/lanseanniu");

        UIEventListener.Get(determine_btn).onClick = Determine_Btn;

        // content must be assigned before Start runs; later changes are not shown.
        transform.FindChild("damianban/Label").GetComponent<UILabel>().text = content;
    }

    //退出
    void Exit_Btn(GameObject obj)
    {
        AudioMgr.GetInstance().PlaySound("cancel", false, true);
        Main_UI.GetInstance().gameObject.SetActive(true);
        GlobalFunctions.DestroyAllGameObjects<Notice_UI>();
    }

  

    //公告界面销毁
    void Determine_Btn(GameObject obj) //确定按钮
    {

        AudioMgr.GetInstance().PlaySound("ok", false, true);
        Main_UI.GetInstance().gameObject.SetActive(true);
        GlobalFunctions.DestroyAllGameObjects<Notice_UI>();
    }


    void Update()
    {
       
    }
}
