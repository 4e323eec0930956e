/*
 * Shows a timed warning banner: Start looks up its labels and sprites and, in mode 1, styles them
 * from the task's difficulty. Update blinks the inner label and, after four seconds of real time,
 * destroys the parent object and, outside mode 2, shows the task history.
 */
using UnityEngine;
using Core;

public class Warnning : MonoBehaviour {
	private UILabel obj_warnshow;
	private UILabel spr_warnshow;
	private UISprite warning_sanjiao1;
	private UISprite warning_sanjiao2;
	private UISprite warning_right;
	private UISprite warning_left;
	int frame_warnshow;
	private float startTime;
	public int event_id;
	private void Start () {
		obj_warnshow = transform.Find("warning-zi01/Label").gameObject.GetComponent<UILabel>();
		spr_warnshow = transform.Find("warning-zi01/warning-zi02/Label").gameObject.GetComponent<UILabel>();
		warning_sanjiao1 = transform.Find("warning-sanjiao1").gameObject.GetComponent<UISprite>();
		warning_sanjiao2 = transform.Find("warning-sanjiao2").gameObject.GetComponent<UISprite>();
		warning_right = transform.Find("Container_R/warning-bg").gameObject.GetComponent<UISprite>();
		warning_left = transform.Find("Container_L/warning-bg").gameObject.GetComponent<UISprite>();
		// Only mode 1 restyles; other modes keep the prefab's text and sprites. Difficulty values
		// other than 1, 2 or 3 match no case and change nothing.
		if(GameMgr.curMode == 1)
		{
			TaskData taskdata = Core.Singleton<DataMgr>.Inst.GetTaskData(event_id);
			int dizzy_value = taskdata.difficulty;
			switch(dizzy_value)
				{
				case 3:{
				obj_warnshow.text = taskdata.name;
				obj_warnshow.color = UnityEngine.Color.red;
				obj_warnshow.effectColor = UnityEngine.Color.black;
					spr_warnshow.text = taskdata.name;
					spr_warnshow.color = UnityEngine.Color.black;
					spr_warnshow.effectColor = UnityEngine.Color.red;
					warning_sanjiao1.spriteName ="warning-sanjiao";
					warning_sanjiao2.spriteName = "warning-sanjiao";
					warning_right.spriteName = "warning-bg";
					warning_left.spriteName = "warning-bg";
					break;
				}
				case 2:{
				obj_warnshow.text = taskdata.name;
				obj_warnshow.color = new Color(1f,     0.467f,     0.11f);
				obj_warnshow.effectColor = new Color(1f,     0.074f,     0.074f);
					spr_warnshow.text = taskdata.name;
					spr_warnshow.color = new Color(1f,     0.074f,     0.074f);
					spr_warnshow.effectColor = new Color(1f,     0.467f,     0.11f);
					warning_sanjiao1.spriteName ="warning-sanjiaoz-c";
					warning_sanjiao2.spriteName = "warning-sanjiaoz-c";
					warning_right.spriteName = "warning-bg-c";
					warning_left.spriteName = "warning-bg-c";
					break;
				}
				case 1:{
				obj_warnshow.text = taskdata.name;
				obj_warnshow.color = new Color(   0.99f,        0.8f, 0.24f);
				obj_warnshow.effectColor = new Color(0.98f,     0.39f,     0.074f);
					spr_warnshow.text = taskdata.name;
					spr_warnshow.color = new Color(0.98f,     0.39f,     0.074f);
					spr_warnshow.effectColor = new Color(   0.99f,        0.8f, 0.24f);
					warning_sanjiao1.spriteName ="warning-sanjiaoz-h";
					warning_sanjiao2.spriteName = "warning-sanjiaoz-h";
					warning_right.spriteName = "warning-bg-h";
					warning_left.spriteName = "warning-bg-h";
					break;
				}
			}
		}
		// Update compares RealTime.time against this value to end the banner after four seconds.
		startTime = RealTime.time;
	}

	private void Update () {
		if(gameObject.activeSelf)
		{
			// The counter makes the inner label toggle once every 16 frames: after a flip it
			// counts down from 15 to 0, then flips again. The first Update flips at once because
			// the field starts at 0.
			if(frame_warnshow != 0)
			{
				frame_warnshow -= 1;
			}
			else
			{
				spr_warnshow.enabled = !spr_warnshow.enabled;
				frame_warnshow = 15;
			}
		}
		if(RealTime.time - startTime > 4f)
		{
			// Removes the parent, not just this object, so the whole loaded warning UI goes; the
			// history is shown only when a task content exists and the mode is not 2.
			Destroy(transform.parent.gameObject);
			if(GameMgr.curMode != 2 && TaskController.GetInstance().taskContent != null)
			{
				TaskController.GetInstance().taskContent.ShowHistory();
			}
		}
	}
}
