/*
 * Builds a timed task panel that shows a target count, a running count and a countdown, all taken
 * from CurTaskData. Awake reparents the panel under UIRoot and sets its sprites and labels from
 * the task data. Update rewrites the countdown label every frame as mm:ss. Other code calls
 * UpdateGold to play a "+n" popup and refresh the progress fill. ClearMissile destroys missiles,
 * either all of them or one user's.
 */
using UnityEngine;

public class TaskBossGold : MonoBehaviour
{
    /// <summary>
    /// Public fields, but Awake reassigns them, so any Inspector values are replaced.
    /// </summary>
    public UILabel target_gold;

    public Transform current_gold;

    public UISprite xiaojinbi;

    public UISprite progress_sprite;

    /// <summary>
    /// Scale tween on the icon, replayed on every gain.
    /// </summary>
    private TweenScale sprite_scale;

    UILabel lab_taskTime;

    /// <summary>
    /// Written by ChangeNum and copied to the label in Update.
    /// </summary>
    private string timeRemain;

    void Awake()
    {
        transform.parent = GameObject.FindObjectOfType<UIRoot>().transform;
        transform.localScale = Vector3.one;
        lab_taskTime = transform.Find("daojishi/limtime").gameObject.GetComponent<UILabel>();
        xiaojinbi = transform.FindChild("biankuang/dajibi").GetComponent<UISprite>();
        // The task's progresstarget names the sprite for both icons.
        xiaojinbi.spriteName = CurTaskData.data.progresstarget;
        transform.FindChild("biankuang/max_num/jinbi").GetComponent<UISprite>().spriteName = CurTaskData.data.progresstarget;

        // Task type 11 replaces this label's text.
        if (CurTaskData.data.type == 11)
        {
            transform.FindChild("biankuang/max_num/Sprite/Label").GetComponent<UILabel>().text = "击毁";
        }
        progress_sprite = transform.FindChild("biankuang/jingdu").GetComponent<UISprite>();
        target_gold = transform.FindChild("biankuang/max_num").GetComponent<UILabel>();
        current_gold = transform.FindChild("biankuang/huode_num");
        sprite_scale = xiaojinbi.gameObject.GetComponent<TweenScale>();
        // The initial value has no "+" prefix, unlike the values UpdateGold writes.
        current_gold.GetComponent<UILabel>().text = CurTaskData.curFinish[0].ToString();
        target_gold.text = CurTaskData.target[0][0].ToString();

        // The fill starts empty whatever curFinish holds, until the first UpdateGold call.
        progress_sprite.fillAmount = 0;

        // Type 8 overrides the sprite set above, and MakePixelPerfect resizes the icon to the new
        // sprite's native size.
        if (CurTaskData.data.type == 8)
        {
            xiaojinbi.GetComponent<UISprite>().spriteName = "xiaozhandan";
            xiaojinbi.MakePixelPerfect();
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The cast drops fractions, so 59.9 seconds shows as 59.
        ChangeNum((int)CurTaskData.time);
        lab_taskTime.text = timeRemain;
    }

    string CheckNum(int num)
    {
        string timeNum;
        if (num < 10)
        {
            timeNum = "0" + num.ToString();
        }
        else
        {
            timeNum = num.ToString();
        }
        return timeNum;
    }

    /// <summary>
    /// Worked examples: 125 gives "02:05" and 45 gives "00:45". Minutes are not capped, so 6000
    /// gives "100:00".
    /// </summary>
    void ChangeNum(int num)
    {
        if (num < 60)
        {
            timeRemain = "00:" + CheckNum(num);
        }
        else
        {
            timeRemain = CheckNum(num / 60) + ":" + CheckNum(num % 60);
        }
    }

    public void UpdateGold(int gold)
    {
        current_gold.GetComponent<UILabel>().text = "+" + gold.ToString();
        current_gold.gameObject.SetActive(true);
        // Resetting before PlayForward restarts the tween from its start even if it is mid-play.
        current_gold.GetComponent<TweenPosition>().ResetToBeginning();
        current_gold.GetComponent<TweenPosition>().PlayForward();
        current_gold.GetComponent<TweenScale>().ResetToBeginning();
        current_gold.GetComponent<TweenScale>().PlayForward();
        // When the scale tween finishes, the popup is hidden.
        EventDelegate scalefinish = new EventDelegate(finished);
        current_gold.GetComponent<TweenScale>().onFinished.Add(scalefinish);
        sprite_scale.ResetToBeginning();
        sprite_scale.PlayForward();
        xiaojinbi.gameObject.SetActive(true);

        // The float casts avoid integer division; for example, 3 of 10 gives a fill of 0.3 instead
        // of 0.
        progress_sprite.fillAmount = (float)CurTaskData.curFinish[0] / (float)CurTaskData.target[0][0];
    }

    void finished()
    {
        current_gold.gameObject.SetActive(false);
    }

    /// <summary>
    /// Same behaviour as TaskBossBlack.ClearMissile.
    /// </summary>
    public void ClearMissile(int user_id = 0)
    {
        BossMissile[] shootlist = Battle.GetInstance().bossMissile.GetComponentsInChildren<BossMissile>();

        for (int index = 0; index < shootlist.Length; ++index)
        {
            if (user_id == 0)
            {
                Destroy(shootlist[index].gameObject);
            }
            else
            {
                if (shootlist[index].user_id == user_id)
                {
                    Destroy(shootlist[index].gameObject);
                }
            }
        }
    }
}
