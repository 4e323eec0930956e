/*
 * Runs one clickable sprite with a lifetime set by its type. Clicking it reports a hit to
 * loadAB_UI, then it flies to targetPos and is destroyed. If time runs out first, a type 3 sprite
 * is replaced by a new sprite at the same spot, and the other types report a miss.
 */
using UnityEngine;
using DG.Tweening;

public class ClickSprite : MonoBehaviour {

	public int type;
	float existTime;
	public bool beClick = false;

	public Vector3 targetPos;
	public Transform curTartetTrans;
	public LoadAB_UI loadAB_UI;

	/// <summary>
	/// Lifetime in seconds is 3 for types 1 and 4, 2 for type 2 and 1 for type 3; any other type
	/// keeps 0 and expires on its first Update.
	/// </summary>
	void Start () {
		UIEventListener.Get(gameObject).onClick = Click;
		switch (type) {
		case 1:
		case 4:
			existTime = 3;
			break;
		case 2:
			existTime = 2;
			break;
		case 3:
			existTime = 1;
			break;
		}
	}
	void Update () {
		if (beClick) {
			if(transform.position != targetPos){
				// Moves 0.1 units per frame, not per second, so flight speed depends on frame
				// rate.
				transform.position = Vector3.MoveTowards (transform.position, targetPos, 0.1f);
			}else{
				loadAB_UI.hitNumLabel.text = loadAB_UI.hitNum + "连击";
				Destroy(gameObject);
			}
		}
		if (existTime <= 0 && !beClick) {
			if(type == 3){
				// The new sprite takes over the same target transform, UI owner and fly-to point,
				// so its hit or miss still reaches loadAB_UI.
				Transform temp = UIMgr.LoadUI(UIMgr.UiClickSprite_4, true, false).transform;
				temp.position = transform.position;
				temp.GetComponent<ClickSprite>().curTartetTrans = curTartetTrans;
				temp.GetComponent<ClickSprite>().loadAB_UI = loadAB_UI;
				temp.GetComponent<ClickSprite>().targetPos = targetPos;
			}else{
				loadAB_UI.SpriteDispear(curTartetTrans, false, type);
			}
			Destroy(gameObject);
		}
		// Counts down after the expiry check, so the first frame always runs with the full
		// lifetime.
		existTime -= Time.deltaTime;
	}
	void Click(GameObject obj){
		AudioMgr.GetInstance().PlaySound("hit", false, false, 1f, true);
		GetComponent<TweenScale> ().enabled = false;
		GetComponent<TweenRotation> ().enabled = true;
		// Also sets beClick, which stops the expiry branch in Update.
		loadAB_UI.SpriteDispear (curTartetTrans, true, type);
		if (type == 4) {
			loadAB_UI.hitNumLabel.text = loadAB_UI.hitNum + "连击";
			CameraShake.GetInstance().Shake (0.5f, 0.1f);
			AudioMgr.GetInstance().PlaySound("gameover", false, false, 1f, true);
		}
		beClick = true;
	}


}
