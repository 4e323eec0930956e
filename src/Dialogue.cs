/*
 * Shows one story dialogue line with a portrait. UpdateData must run first to find the widgets and
 * hook the click. Each click then either completes the text or closes the box and advances the
 * story.
 */
using UnityEngine;

public class Dialogue : MonoBehaviour {
	private UISprite leftSpt;
	private UISprite rightSpt;
	private UILabel showLab;
	private GameObject eventBtn;

	private int side;
	private string sprite;
	private string content;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void BtnClick(GameObject obj)
	{
		// When the label already matches the full content, the click closes the box; otherwise it
		// only stops the typing and shows everything.
		if(showLab.text == content)
		{
			DestroyImmediate(gameObject);
			if(StoryMgr.GetInstance() != null)
			{
				StoryMgr.GetInstance().NextStory();
			}
		}
		else
		{
			showLab.transform.GetComponent<TypewriterEffect>().enabled = false;
			showLab.text = content;
		}
	}

	public void UpdateData(StoryData data)
	{
		leftSpt = transform.Find("duihuakuang/sprite_left").gameObject.GetComponent<UISprite>();
		rightSpt = transform.Find("duihuakuang/sprite_right").gameObject.GetComponent<UISprite>();
		showLab = transform.Find("duihuakuang/label").gameObject.GetComponent<UILabel>();
		eventBtn = transform.Find("duihuakuang/back").gameObject;

		UIEventListener.Get(eventBtn).onClick = BtnClick;

		side = data.side;
		sprite = data.sprite;
		content = data.content;


		// Side 1 puts the portrait on the right; any other value uses the left.
		if(side == 1)
		{
			leftSpt.enabled = false;
			rightSpt.enabled = true;
			rightSpt.spriteName = sprite;
		}
		else
		{
			leftSpt.enabled = true;
			rightSpt.enabled = false;
			leftSpt.spriteName = sprite;
		}

		showLab.text = content;
	}

}
