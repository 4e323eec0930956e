/*
 * Shows a narration text; the first click on the back button shows the whole text and turns off
 * its typewriter effect, and the next click removes the narration and advances the story.
 */
using UnityEngine;

public class Aside : MonoBehaviour {

	//旁白类
	private UILabel showLab;
	private GameObject eventBtn;
	private string content;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void BtnClick(GameObject obj)
	{
		// Matching text means everything is already shown.
		if(showLab.text == content)
		{
			DestroyImmediate(gameObject);
			StoryMgr.GetInstance().NextStory();
		}
		else
		{
			//直接渲染所有文字
			showLab.text = content;
			showLab.transform.GetComponent<TypewriterEffect>().enabled = false;
		}
	}

	public void UpdateData(StoryData data)
	{
		content = data.content;
		eventBtn = transform.Find("back").gameObject;
		UIEventListener.Get(eventBtn).onClick = BtnClick;
		showLab = transform.Find("label").gameObject.GetComponent<UILabel>();
		showLab.text = content;
	}
}
