/*
 * Hides its own sprite object after a countdown that runs only while the object is active and the
 * timer is positive.
 */
using UnityEngine;

public class Dailytask_Pop_UI : MonoBehaviour {
	public GameObject dailytask_pop;

	//倒计时
	public float rdailytask_popTime;

	void Start () {
		dailytask_pop = this.GetComponent<UISprite>().gameObject;
	}

	void Update(){
		if (rdailytask_popTime > 0) {
			if(dailytask_pop.activeSelf){
				rdailytask_popTime -=Time.deltaTime;
				if (rdailytask_popTime <=0) {
					dailytask_pop.gameObject.SetActive(false);
					// Rearms two seconds for the next showing.
					rdailytask_popTime = 2;
				}
			}
		}
	}
}
