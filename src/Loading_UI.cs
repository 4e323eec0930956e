/*
 * Turns a loading overlay on and off each frame to follow GlobalClient. While waitForCircleTime is
 * positive the label, sprites and children are hidden and the "back" widget is made fully
 * transparent. Otherwise they are shown and "back" gets 0.78 alpha. When showLoading is false
 * nothing here changes, so the last state stays. In a test room Awake skips its lookups and
 * ShowUpdate returns early, so the unset references are never used.
 */
using UnityEngine;
public class Loading_UI : MonoBehaviour
{
	public  UILabel      labcontent;
	public  UISprite     loadsprite;
	public  GameObject   loadairplane;
	public  GameObject   loading;
    public UIWidget back;
    public  bool         updateContent;

	private static Loading_UI instance;

	public static Loading_UI GetInstance()
	{
		if(!instance)
		{
			instance = (Loading_UI) FindObjectOfType(typeof (Loading_UI));
			if (!instance)
			Debug.LogError ("There needs to be one active MyClass script on a GameObject in your scene.");
		}
		
		return instance;
	}

	void Awake()
	{ 
		if( GlobalMono.GetInstance().IsTestRoom )
		{
			return;
		}
		labcontent    = transform.FindChild("Label").GetComponent<UILabel>();
		loadsprite    = transform.GetComponent<UISprite>();
		loadairplane    = transform.FindChild("Sprite").gameObject;
		loading  = transform.FindChild("loadSprite").gameObject;
        back = transform.FindChild("Sprite/back").GetComponent<UIWidget>();

    }

    void Update()
    {
        ShowUpdate();

    }

    public void ShowUpdate()
	{
		if( GlobalMono.GetInstance().IsTestRoom )
		{
			return;
		}

		if( Core.Singleton<GlobalClient>.Inst.showLoading )
		{
			if( Core.Singleton<GlobalClient>.Inst.waitForCircleTime > 0 )
			{
				labcontent.enabled  = false;
				loadsprite.enabled    = false;
				loadairplane.SetActive(false);
				loading.SetActive(false);
                back.color = new Color(back.color.r, back.color.g, back.color.b,0);
			}
			else
			{
				labcontent.enabled  = true;
				loadsprite.enabled    = true;
				loadairplane.SetActive(true);
                loading.SetActive(true);
                back.color = new Color(back.color.r, back.color.g, back.color.b,0.78f);
			}
		}

		// One-shot flag: each time a caller sets it, one new tip is drawn and the flag is cleared.
		if( updateContent )
		{
			updateContent = false;
			labcontent.text     = Core.Singleton<DataMgr>.Inst.GetRandTips();
		}
    }
}
