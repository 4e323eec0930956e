/*
 * Shows a hero picture named by the story data under a button; clicking removes this panel and
 * moves the story on.
 */
using UnityEngine;

public class UnlockHero : MonoBehaviour {
	GameObject btn; // 按键
	UISprite heroSprite; // 英雄图
	string nname;

	// Use this for initialization
	void Start () {
		btn = transform.Find("renwumubiaokuang/huangseanniu").gameObject;
		UIEventListener.Get(btn).onClick = btnClick;

		heroSprite = transform.Find("renwumubiaokuang/sprite").gameObject.GetComponent<UISprite>();
		heroSprite.spriteName = nname;
	}

	void btnClick(GameObject obj)
	{
		Destroy(gameObject);
		StoryMgr.GetInstance().NextStory();
	}
	
	// Update is called once per frame
	void Update () {
		// Reapplied every frame, so a name set by UpdateData after Start still shows.
		heroSprite.spriteName = nname;
	}

	public void UpdateData(StoryData data)
	{
		nname = data.sprite;
	}
}
