/*
 * Destroys its own GameObject once lostTime, counted down each frame, drops below zero.
 */
using UnityEngine;
public class Lost_UI : MonoBehaviour
{
	public float lostTime = 0;

	void Start()
	{
	
	}
	
	void Update()
	{
	    lostTime -= Time.deltaTime;

		if( lostTime < 0 )
		{
			Destroy(this.gameObject);
		}
	}

}
