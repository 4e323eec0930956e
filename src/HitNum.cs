/*
 * Shows the shared GameMgr.combo as two sprite digits over a red bar that drains each frame. Once
 * the bar empties with a combo of 2 or more, the combo resets and the digits fly off. Add feeds
 * new counts in through Reset.
 */
using UnityEngine;

public class HitNum : MonoBehaviour {

	public static HitNum instance ;

	public Transform[] FontIndex;
	UISprite[] redSprite ;
	UISprite[] blueSprite ;

	float curProgress = 0;
	float targetProgress = 0;
	float cd = 3;

	/// <summary>
	/// Finds the scene's HitNum once and caches it, logging an error if none is active.
	/// </summary>
	public static HitNum GetInstance()
	{
		if(!instance)
		{
			instance = (HitNum)FindObjectOfType(typeof(HitNum));
			if (!instance)
				Debug.LogError ("There needs to be one active MyClass script on a GameObject in your scene.");
		}
		return instance;
	}
	
	void Awake(){		
		// Pinning from.x and to.x to the current x keeps the panel's tween from moving it
		// sideways.
		GetComponent<TweenPosition> ().from.x = transform.localPosition.x;
		GetComponent<TweenPosition> ().to.x = transform.localPosition.x;
	}

	// Use this for initialization
	void Start () {
		redSprite = new UISprite[7];
		blueSprite = new UISprite[7];

		for(int i = 0 ; i < FontIndex.Length ; i++)
		{
			redSprite[i] = FontIndex[i].FindChild("red").GetComponent<UISprite>();
			blueSprite[i] = FontIndex[i].FindChild("blue").GetComponent<UISprite>();	
			FontIndex[i].GetComponent<TweenPosition>().from.x = FontIndex[i].transform.localPosition.x;
		}

		// A zero count hides the widget until Add reaches 2.
		Reset (0);
	}
	
	// Update is called once per frame
	void Update () {
		if (GetComponent<UIWidget>().alpha == 0) {
			return;
		}

		for (int i = 0; i < redSprite.Length ; i++) {
			// Each sprite i shows the part of the bar between i and i+1, so progress 2.5 fills
			// sprites 0 and 1 and half of sprite 2.
			redSprite [i].fillAmount = Mathf.Clamp (curProgress - i, 0, 1);
		}

		// Drains from 7 to the target in cd seconds: with target 1, 6 units over 3 s is 2 per
		// second.
		curProgress -= (7-targetProgress)*Time.deltaTime/cd;			
		curProgress = Mathf.Clamp(curProgress,targetProgress,7);

		if (curProgress <= targetProgress) {
			if(GameMgr.combo >= 2)
			{
				GameMgr.combo = 0;
				setBlueSprite (false);
				Fly();
			}
		}
	}

	public void Add()
	{
		GameMgr.combo ++;
		if (GameMgr.combo >= 2) {
			Reset (GameMgr.combo);
		}

	}

	void Reset(int num)
	{
		if (num <= 0) {
			GetComponent<UIWidget>().alpha = 0;
			return;
		} else {
			GetComponent<UIWidget>().alpha = 1;
		}

		setBlueSprite (true);
		curProgress = 7;
		targetProgress = 0;

		for(int i = 0 ; i < FontIndex.Length ; i++)
		{				
			TweenPosition tp = FontIndex[i].GetComponent<TweenPosition>();
			if(tp != null)
			{
				tp.ResetToBeginning();
				tp.enabled = false;
			}
		}

		GetComponent<TweenPosition>().ResetToBeginning();
		GetComponent<TweenPosition>().enabled = false;

		// Below 10 the bar stops at 1, which leaves the first red sprite full.
		if (num < 10) {
			targetProgress = 1;
		}

		// The tens digit goes in slot 0 and the ones digit in slot 1, so num 23 uses r-2 and r-3.
		if (num > 9) {
			FontIndex [0].gameObject.SetActive (true);
			FontIndex[0].FindChild("red").GetComponent<UISprite>().spriteName = "r-"+(num/10);
			FontIndex[0].FindChild("blue").GetComponent<UISprite>().spriteName = "b-"+(num/10);
			FontIndex [0].FindChild ("grew").GetComponent<UISprite> ().spriteName = "g-"+(num/10);
		} 
		else 
		{
			FontIndex[0].gameObject.SetActive(false);
		}

		FontIndex [1].FindChild ("red").GetComponent<UISprite> ().spriteName = "r-"+(num%10);
		FontIndex [1].FindChild ("blue").GetComponent<UISprite> ().spriteName = "b-"+(num%10);
		FontIndex [1].FindChild ("grew").GetComponent<UISprite> ().spriteName = "g-"+(num%10);
	}

	void setBlueSprite(bool show)
	{
		
		for (int i = 0; i < blueSprite.Length; i++) {
			if(show)
			{
				blueSprite[i].enabled = true;
				continue;
			}
			blueSprite[i].enabled = false;
		}
	}

	void Fly()
	{
		GetComponent<TweenPosition>().PlayForward();

		for (int i = 0; i < FontIndex.Length; i++) {					
			TweenPosition tp = FontIndex[i].GetComponent<TweenPosition>();		
			// Integer Random.Range(-1,1) yields -1 or 0, so each digit flies left or right with
			// equal odds.
			if(Random.Range(-1,1)>=0)
			{
				tp.to.x = FontIndex[i].localPosition.x + Random.Range(50f,150f);
			}
			else
			{
				tp.to.x = FontIndex[i].localPosition.x - Random.Range(50f,150f);
			}
			if(tp != null)
			{
				tp.PlayForward();
			}		
		}
	}
}
