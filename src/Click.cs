/*
 * Runs one tutorial guide step: a dialogue box with a portrait, text and a cursor placed over a
 * target. UpdateData splits the story parameter into a guide type and ID, and positions the cursor
 * on a monster, a UI element or a boss missile. Update then polls each frame, and clicks and
 * presses on the cursor feed into it. Once a step completes, the object destroys itself and
 * StoryMgr moves to the next story.
 */
using UnityEngine;
using System.Collections.Generic;

public class Click : MonoBehaviour {

    public delegate void EventHandler(GameObject e);

	//指引类
	private UISprite leftSpt;
	private UISprite rightSpt;
	private UILabel showLab;
	private GameObject eventBtn;
	private GameObject cursorBtn;

	private int side;
	private string sprite;
	private string content;
	private int directID;
	private int directType;
	private Monster directMonster;
	/// <summary>
	/// Set by a press on the cursor; Update acts on it for types 1 and 3.
	/// </summary>
	private bool directPress;
	private GameObject directBtn;
	public List<GameObject> directObjects;//单点指引

    public event EventHandler EventClick;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		switch(directType)
		{
		case 1:
			// Type 1: the skill cooldown runs down every frame, and once the cursor was pressed,
			// attacks repeat each frame until the target monster is gone.
			Battle.GetInstance().skillCd -= Time.deltaTime;
			if(directPress)
			{
				Battle.GetInstance().Attack(true);
				if(directMonster != null && directMonster.gameObject.activeSelf)
				{
					// Monsters with id 38 or 39 keep the guide open while their object is active;
					// others end it once dead or inactive.
					if(directMonster.id == 38 || directMonster.id == 39 || !directMonster.isDie)
						return;
				}
				directMonster = null;
				GameMgr.directMonster = false;
				Destroy(gameObject);
				StoryMgr.GetInstance().NextStory();
			}
			break;
		case 2:
			switch(directID)
			{
			case 2:
				// The unlock list may not exist yet, so the lookup repeats each frame; the handler
				// is subscribed once, when the list entry is first found.
				if(directBtn == null)
				{
					directBtn = GameObject.Find("battle_story(Clone)/relievelocked(Clone)/backbox/Scroll View/list/lockedlist_000");
					if(directBtn != null)
					{
						cursorBtn.SetActive(true);
						cursorBtn.transform.position = directBtn.transform.position;
						EventClick += GameObject.Find("relievelocked(Clone)").GetComponent<Relievelocked_UI>().Unlocked;
					}
				}
				break;
			case 3:
				// Any held left mouse button ends this step, not only a click on the cursor.
				if(Input.GetMouseButton(0))
				{
					Destroy(gameObject);
					StoryMgr.GetInstance().NextStory();
				}
				break;
			case 4:
				if(directBtn == null)
				{
					directBtn = GameObject.Find("battle_story(Clone)/jiesuan(Clone)/win/exp_num0");
					if(directBtn != null)
					{
						cursorBtn.SetActive(true);
						cursorBtn.transform.position = directBtn.transform.position;
					}
				}
				else if(Input.GetMouseButton(0))
				{
					Destroy(gameObject);
					StoryMgr.GetInstance().NextStory();
				}
				break;
			}
			break;
		case 3:
			if(directPress)
			{
				Battle.GetInstance().Attack(true);
				Destroy(gameObject);
				StoryMgr.GetInstance().NextStory();
			}
			break;
		}
	}

	void BtnClick(GameObject obj)
	{
		AudioMgr.GetInstance().PlaySound("ok", false, true, 1);
	}

	void DirectClick(GameObject obj)
	{
		AudioMgr.GetInstance().PlaySound("ok", false, true, 1);
		switch(directType)
		{
		case 2:
			switch(directID)
			{
			case 1:
				// The story advances only if a handler is subscribed; the object is destroyed
				// either way.
				if(null != EventClick)
				{
					EventClick(obj);
					StoryMgr.GetInstance().NextStory();
				}
				Destroy(gameObject);
				break;
			case 2:
				if(null != EventClick)
				{
					// The found list entry, not the clicked cursor, is passed to the handlers;
					// this path does not advance the story.
					EventClick(directBtn);
				}
				Destroy(gameObject);
				break;
			}
			break;
		}
	}

	void DirectPress(GameObject go, bool isPressed)
	{
		AudioMgr.GetInstance().PlaySound("ok", false, true, 1);
		// isPressed is not checked, so both press and release set the flag.
		if(1 == directType || 3 == directType)
		{
			directPress = true;
		}
	}

	public void UpdateData(StoryData data, int ofs = 0)
	{
		//左右头像
		leftSpt = transform.Find("duihuakuang/sprite_left").gameObject.GetComponent<UISprite>();
		rightSpt = transform.Find("duihuakuang/sprite_right").gameObject.GetComponent<UISprite>();

		//对话框内容
		showLab = transform.Find("duihuakuang/label").gameObject.GetComponent<UILabel>();
		//点击继续按钮
		eventBtn = transform.Find("duihuakuang/back").gameObject;
		//光标
		cursorBtn = transform.Find("duihuakuang/cursor_1").gameObject;

		side = data.side;
		sprite = data.sprite;
		content = data.content;
		// For example, with a gap of 100, a parameter of 203 gives type 2 and ID 3.
		directType = data.parameter / GlobalConstants.storyParamGap;
		directID = data.parameter % GlobalConstants.storyParamGap;

		//单击事件
		UIEventListener.Get(eventBtn).onClick = BtnClick;

		UIEventListener.Get(cursorBtn).onClick = DirectClick;
		UIEventListener.Get(cursorBtn).onPress = DirectPress;

		switch(side)
		{
		case 1:
			leftSpt.enabled = false;
			rightSpt.enabled = true;
			break;
		default:
			leftSpt.enabled = true;
			rightSpt.enabled = false;
			break;
		}

		leftSpt.spriteName = sprite;
		showLab.text = content;

		switch(directType)
		{
		case 1:
			cursorBtn.SetActive(true);
			for(int i = 0; i < StoryMgr.GetInstance().allMonsters.Count; i++)
			{
				Monster monster = StoryMgr.GetInstance().allMonsters[i];
				if(monster.id == directID)
				{
					cursorBtn.transform.position = GlobalFunctions.WorldToNGUI(monster.transform.position);
					directMonster = monster;
					// Monsters with SizeType -1 or above 2 get their lifeCount set to 6 for the
					// guide.
					if(directMonster.data.SizeType == -1 || directMonster.data.SizeType > 2)
					{
						directMonster.lifeCount = 6;
					}
					GameMgr.directMonster = true;
					break;
				}
			}
			break;
		case 2:
			switch(directID)
			{
			case 1:
				// Type 2, ID 1 closes the guide straight away and clears GameMgr.stopGame.
				Destroy(gameObject);
				GameMgr.stopGame = false;
				break;
			case 3:
				directBtn = GameObject.Find("battle_story(Clone)/task_gold(Clone)/biankuang");
				if(directBtn != null)
				{
					cursorBtn.SetActive(true);
					cursorBtn.transform.position = directBtn.transform.position;
				}
				break;
			}
			break;
		case 3:
			bool found = false;
			BossMissile[] bossMissile = Battle.GetInstance().bossMissile.GetComponentsInChildren<BossMissile>();
			for(int i = 0; i < bossMissile.Length; i++)
			{
				cursorBtn.transform.position = GlobalFunctions.WorldToNGUI(bossMissile[i].transform.position);
				// The cursor takes the first missile whose converted y is below 1; without one,
				// the guide closes and stopGame is cleared.
				if(cursorBtn.transform.position.y < 1f)
				{
					found = true;
					cursorBtn.SetActive(true);
					break;
				}
			}
			if(!found)
			{
				Destroy(gameObject);
				GameMgr.stopGame = false;
			}
			break;
		}
	}
}
