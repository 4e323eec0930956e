/*
 * Deactivates the GameObject this component sits on whenever HideThis is called.
 */
using UnityEngine;

public class HideObj : MonoBehaviour {

	public void HideThis(){
		gameObject.SetActive (false);
	}
}
