/*
 * Finds the scene's EventMgr lazily; LoadEvent opens the hazard UI, gives its Warnning the event
 * id and closes BombTipPanel if open.
 */
using UnityEngine;
using Core;
using Core.Panel;
using DG.Tweening;

public class EventMgr : MonoBehaviour {
	private static EventMgr instance;
	public static EventMgr GetInstance() {
		// Searches the scene only when nothing is cached; logs an error and returns null if none
		// exists.
		if (!instance)
		{
			instance = (EventMgr) FindObjectOfType(typeof(EventMgr));
			if (!instance)
				Debug.LogError("There needs to be one active MyClass script on a GameObject in your scene.");
		}
		return instance;
	}
	public void LoadEvent(int event_id = 3){
		UIMgr.LoadUI(UIMgr.UiHazard, false, false).GetComponentInChildren<Warnning>().event_id = event_id;
		if(Core.Singleton<PanelMgr>.Inst.IsOpenPanelByName("BombTipPanel")){
			Core.Singleton<PanelMgr>.Inst.ClosePanel("BombTipPanel", true);
		}
	}
	private void Start () { }
	private void Update () { }
}
