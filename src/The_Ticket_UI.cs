/*
 * Wires the ticket popup's close and confirm buttons; each one plays its own sound, reactivates
 * parent_page and destroys the popup.
 */
using UnityEngine;

public class Ticket_UI : MonoBehaviour {
    public GameObject receive_btn;
    public GameObject parent_page;

    // Use this for initialization
    void Start () {        
        UIEventListener.Get(transform.FindChild("damianban/ticketexit").gameObject).onClick = ExitBtn;
        // GameObject.Find searches by hierarchy path and only finds active objects, so this button
        // must be active when Start runs.
        receive_btn = GameObject.Find("damianban/determine_btn");                
        UIEventListener.Get(receive_btn).onClick = ReceiveBtn;
    }

    private void ExitBtn(GameObject obj)
    {
        AudioMgr.GetInstance().PlaySound("cancel");
        // parent_page has to be assigned before either button is clicked.
        parent_page.SetActive(true);
        Destroy(this.gameObject);       
    }

    private void ReceiveBtn(GameObject obj)
    {
        AudioMgr.GetInstance().PlaySound("ok");
        parent_page.SetActive(true);
        Destroy(this.gameObject);
    }

    // Update is called once per frame
    void Update () {
	
	}

}
