/*
 * Shows a speech bubble over the monster whose id equals the story parameter; clicking the back
 * button removes the bubble and advances StoryMgr to the next story.
 */
using UnityEngine;

//气泡
public class Bubble : MonoBehaviour {

	private GameObject showLab;
	private GameObject eventBtn;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
		
	void BtnClick(GameObject obj)
	{
		DestroyImmediate(gameObject);
		StoryMgr.GetInstance().NextStory();
	}

	public void UpdateData(StoryData data)
	{
		showLab = transform.Find("guiziback").gameObject;
		eventBtn = transform.Find("back").gameObject;
		UIEventListener.Get(eventBtn).onClick = BtnClick;

		//获取怪物
		for(int i = 0; i < StoryMgr.GetInstance().allMonsters.Count; i++)
		{
			Monster monster = StoryMgr.GetInstance().allMonsters[i];
			// Only the first matching monster is used; with no match the bubble stays where it was
			// placed.
			if(monster.id == data.parameter)
			{
				showLab.transform.position = GlobalFunctions.WorldToNGUI(monster.transform.position);
				break;
			}
		}
	}
}
