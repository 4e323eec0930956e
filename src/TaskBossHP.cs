/*
 * Builds a task panel showing a remaining value as a label and a slider, plus a countdown. Awake
 * reads CurTaskData for the sprite name and starting value, and sets the slider to full. Other
 * code calls UpdateHP to play an optional popup and resync the slider and label. Update formats
 * CurTaskData.time as mm:ss every frame.
 */
using UnityEngine;

public class TaskBossHP : MonoBehaviour
{
    public UISprite progress_sprite;

    public Transform current_gold;

    /// <summary>
    /// Shows curFinish[0] as a raw number.
    /// </summary>
    UILabel surplusHp;

    UILabel lab_taskTime;

    private string timeRemain;

    public UISprite taskSprite;

    void Awake()
    {
        surplusHp = transform.Find("biankuang/max_num").gameObject.GetComponent<UILabel>();
        current_gold = transform.FindChild("biankuang/huode_num");
        taskSprite = transform.FindChild("biankuang/dajibi/Sprite").GetComponent<UISprite>();
        taskSprite.spriteName = CurTaskData.data.progresstarget;
        lab_taskTime = transform.Find("daojishi/limtime").gameObject.GetComponent<UILabel>();
        progress_sprite = transform.FindChild("biankuang/jingdu").GetComponent<UISprite>();
        surplusHp.text = CurTaskData.curFinish[0].ToString();
        // The slider starts full regardless of the data until UpdateHP is called.
        progress_sprite.gameObject.GetComponent<UISlider>().value = 1;
        current_gold.GetComponent<UILabel>().text = CurTaskData.curFinish[0].ToString();
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// With the default 0, or any value not above 0, no popup plays and only the slider and label
    /// are refreshed.
    /// </summary>
    public void UpdateHP(int hp = 0)
    {
        if (hp > 0)
        {
            current_gold.GetComponent<UILabel>().text = hp.ToString();
            current_gold.gameObject.SetActive(true);
            current_gold.GetComponent<TweenPosition>().ResetToBeginning();
            current_gold.GetComponent<TweenPosition>().PlayForward();
            current_gold.GetComponent<TweenScale>().ResetToBeginning();
            current_gold.GetComponent<TweenScale>().PlayForward();
            EventDelegate scalefinish = new EventDelegate(finished);
            current_gold.GetComponent<TweenScale>().onFinished.Add(scalefinish);
        }
        // The float division sets the slider to a 0 to 1 ratio; for example, 40 of 100 gives 0.4.
        progress_sprite.gameObject.GetComponent<UISlider>().value = (float)CurTaskData.curFinish[0] / (float)CurTaskData.target[0][0];
        surplusHp.text = CurTaskData.curFinish[0].ToString();
    }

    void finished()
    {
        current_gold.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Truncates fractional seconds before formatting.
        ChangeNum((int)CurTaskData.time);
        lab_taskTime.text = timeRemain;
    }
    /// <summary>
    /// Pads values below 10 to two digits, so 7 becomes "07".
    /// </summary>
    string CheckNum(int num)
    {
        string timeNum;
        if(num < 10)
        {
            timeNum = "0" + num.ToString();
        }else
        {
            timeNum = num.ToString();
        }
        return timeNum;
    }

    /// <summary>
    /// For example, 125 seconds gives "02:05".
    /// </summary>
    void ChangeNum(int num)
    {
        if(num < 60)
        {
            timeRemain = "00:" + CheckNum(num);
        }else
        {
            timeRemain = CheckNum(num / 60) + ":" + CheckNum(num % 60);
        }
    }
}
