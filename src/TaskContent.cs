/*
 * Drives an NGUI panel that shows room history text, a task guide, timed boss speech and a
 * portrait that follows a bound monster. InitData must run before the Show methods because it
 * resolves the portrait, labels and talk sprite, while Start resolves the guide and the
 * place1/place2 anchors. Each Show method sets showState and a countdown, and Update ticks the
 * countdown down and reacts when it expires. ShowBindMonster separately starts a portrait that
 * tracks a monster's screen position and swaps sprites on a 2-second timer.
 */
using UnityEngine;

public class TaskContent : MonoBehaviour {

	public GameObject headSprite;
	public GameObject showSprite;
	public UILabel spackingLabel;
	public UILabel dialogueLable;

	string content;
	BossTalkData bossTalk;
	Monster boss;

	//头显示状态，1-task，2-boss
	int showState;
	/// <summary>
	/// Any value above zero makes ShowBossTalk1 refuse to start and makes ShowBossTalk2 hide
	/// everything first.
	/// </summary>
	float showTime;

	/// <summary>
	/// Seconds the guide stays up; Update deactivates it on the frame this drops to zero or below.
	/// </summary>
	float showGuide;
	public TweenPosition Tween;
	public UILabel guideLable;
	public UISprite guideSprite;
	public GameObject guide;
	TweenPosition guideTween;

	Transform place1;
	Transform place2;
	
	// Use this for initialization
	void Start () {
		place1 = transform.FindChild("place1");
		guideSprite = transform.FindChild("guide/Sprite").GetComponent<UISprite>();
		guide = transform.FindChild("guide").gameObject;
		Tween = transform.FindChild("Sprite").gameObject.GetComponent<TweenPosition>();
		place2 = transform.FindChild("place2");
		guideLable = transform.FindChild("guide/Label").GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
		if(showGuide>0){
			showGuide -= Time.deltaTime;
			if(showGuide<=0){
				guide.SetActive(false);
			}
		}

		if(showTime>0){
			showTime -= Time.deltaTime;
			// State 3 comes from ShowBossTalk2. Each case fires once, on the frame showTime
			// crosses zero, because the outer check stops any further decrement.
			switch(showState){
			case 1:
				if(showTime<=0){
					dialogueLable.gameObject.SetActive(false);
				}
				break;
			case 2:
				if(showTime<=0){
					// Slides the portrait over 0.5 s to an offset of 820, 94 from this panel's
					// local position, away from the place2 spot it tweened into.
					Tween = TweenPosition.Begin(showSprite,.5f,new Vector3(transform.localPosition.x+820f,transform.localPosition.y+94f,transform.localPosition.z));
					Tween.method = UITweener.Method.BounceOut;
				}
				break;
			case 3:
				if(showTime<=0){
					showSprite.SetActive(false);
				}
				break;
			}
		}

		// When the bound monster or its boss is dead or missing, return ends Update here; the
		// timers above have already run this frame.
		if(bindMonster != null)
		{
			if(bindMonster.isDie)
				return;
			if(bindMonster.bindBoss == null)
				return;
			if(bindMonster.bindBoss.isDie)
				return;
			showSprite.transform.position = GlobalFunctions.WorldToNGUI(bindMonster.transform.position);
			if(showBossStateTime>0){
				showBossStateTime -= Time.deltaTime;
				if(showBossStateTime<=0){
					// Trace after a hurt call: state 2 restores the normal icon at t=2 and moves
					// to 0, state 0 waits until t=4 and moves to 1, and state 1 shows the talk
					// sprite at t=6. The timer is not reset there, so the cycle halts until
					// ShowBindMonster runs again.
					switch(showBossState)
					{
					case 0:
						showBossStateTime = 2;
						showBossState = 1;
						break;
					case 1:
						talkSprite.gameObject.SetActive(true);
						talkSprite.spriteName = "baga";
						break;
					case 2:
						showBossState = 0;
						headSprite.GetComponent<UISprite>().spriteName = bindMonster.bindBoss.data.icon;
						talkSprite.gameObject.SetActive(false);
						break;
					}
				}
			}
		}
	}

	public void InitData(){
		bossTalk = DataMgr.Inst.GetBossTalkData(GameMgr.curRoom);
		showSprite = transform.FindChild("Sprite").gameObject;
		headSprite = transform.FindChild("Sprite/Sprite").gameObject;
		spackingLabel = transform.FindChild("Sprite/Label").GetComponent<UILabel>();
		talkSprite = transform.FindChild("Sprite/talk").GetComponent<UISprite>();
		dialogueLable = transform.FindChild("dialogueLable").GetComponent<UILabel>();
	}

	void HideAll(){
		dialogueLable.gameObject.SetActive(false);
		showSprite.SetActive(false);
	}

	public void ShowHistory(){
		dialogueLable.text = DataMgr.Inst.GetHistory(GameMgr.curRoom);
		// Time grows with text length: 40 characters gives 40/10 + 4 = 8 seconds.
		showTime = dialogueLable.text.Length/10f+4;
		dialogueLable.gameObject.SetActive(true);
		showState = 1;

		if(GameMgr.doTask&&CurTaskData.data != null){
			guide.SetActive(true);
			showGuide = 4;
			guideSprite.spriteName = CurTaskData.data.guidehead;
			guideLable.text = CurTaskData.data.guidecontent;

			// Bounces the guide to place1 over 1 s; it hides 4 s after this call.
			guideTween = TweenPosition.Begin(guide,1f,place1.localPosition);
			guideTween.method = UITweener.Method.BounceIn;
		}
	}

	public void ShowBossTalk1(Monster mon){
		if(mon == null)
			return;
		if(!mon.enemy)
			return;
		if(bossTalk == null)
			return;
		// Refuses to start while any timed display is running, so the current text is not cut
		// short.
		if(showTime > 0)
			return;

		showState = 2;
		showTime = 3f;
		boss = mon;
		showSprite.SetActive(true);
		Tween = TweenPosition.Begin(showSprite,.5f,place2.localPosition);
		// The portrait starts moving 1 s after activation; the 3 s showTime then triggers the exit
		// tween in Update.
		Tween.delay = 1;
		Tween.method = UITweener.Method.BounceIn;
		headSprite.GetComponent<UISprite>().spriteName = bossTalk.res;
		// Picks one ';'-separated line at random. Range's int upper bound is exclusive, so "a;b;c"
		// yields index 0 to 2.
		content = bossTalk.content1.Split(';')[UnityEngine.Random.Range(0,bossTalk.content1.Split(';').Length)];
		spackingLabel.text = bossTalk.name+content;
	}

	public void ShowBossTalk2(){
		if(bossTalk == null)
			return;
		// Unlike ShowBossTalk1, this overrides a running display by hiding it first.
		if(showTime > 0)
			HideAll();
		showState = 3;
		showTime = 5;
		showSprite.transform.position = new Vector2(0,0);
		showSprite.SetActive(true);
		// Restores the background and label that ShowBindMonster turns off.
		showSprite.GetComponent<UISprite>().enabled = true;
		showSprite.transform.FindChild("Label").gameObject.SetActive(true);
		headSprite.GetComponent<UISprite>().spriteName = bossTalk.res+"_1";
		content = bossTalk.content2.Split(';')[UnityEngine.Random.Range(0,bossTalk.content2.Split(';').Length)];
		spackingLabel.text = bossTalk.name+content;
	}

	Monster bindMonster;
	public void ShowBindMonster(Monster mon,bool hurt = false){
		if(mon == null)
			return;
		bindMonster = mon;
		showSprite.SetActive(true);
		showSprite.transform.position = GlobalFunctions.WorldToNGUI(bindMonster.transform.position);
		// Only the head and talk sprites stay visible over the monster. If the boss is missing or
		// dead, the returns below leave the portrait shown without setting sprites or the timer.
		showSprite.GetComponent<UISprite>().enabled = false;
		showSprite.transform.FindChild("Label").gameObject.SetActive(false);
		if(bindMonster.bindBoss == null)
			return;
		if(bindMonster.bindBoss.isDie)
			return;
		if(hurt){
			headSprite.GetComponent<UISprite>().spriteName = bindMonster.bindBoss.data.icon + "_1";
			talkSprite.gameObject.SetActive(true);
			talkSprite.spriteName = "aiya";
			showBossState = 2;
		}
		else{
			headSprite.GetComponent<UISprite>().spriteName = bindMonster.bindBoss.data.icon;
			talkSprite.gameObject.SetActive(false);
			showBossState = 1;
		}
		showBossStateTime = 2;
	}

	float showBossStateTime;
	int showBossState;
	public UISprite talkSprite;
}
