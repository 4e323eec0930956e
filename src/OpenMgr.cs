/*
 * Plays the opening music and starts a resource sync when assets come from bundles and no sync has
 * been done yet. It then loads the "Load" scene from Update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OpenMgr : MonoBehaviour {
	void Start () {
		AudioMgr.GetInstance().PlayMusic("op_bgm", false, true);
		GameMgr.GetInstance();
		if (ResMgr.GetInstance().loadFromAssetBundle){
			if (GameMgr.hasSyncRes == 0){
				StartCoroutine(SyncRes());
			}
		}
	}
	
	private IEnumerator SyncRes()
	{
		StartCoroutine(ResMgr.GetInstance().SyncRes());
		yield return 0;
	}

	private void Awake()
	{
		// Set in Awake so the frame rate cap applies before Start and the first Update.
		Application.targetFrameRate = GlobalConstants.FPS;
	}

	void Update () {
		// Runs from the first frame on, so the scene switch starts right after Start.
		Application.LoadLevel("Load");
	}

	void OnGUI()
	{
	}
}
