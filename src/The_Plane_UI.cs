/*
 * Shows one plane's info card in an NGUI panel. UpdateData fills icon, flag, name and three star
 * counts from DataMgr, so it must run before Start. Start then lays out the card and slides it in,
 * Update slides it back out when planeObjTime expires, and the object is destroyed once
 * DestroyTime runs out.
 */
using UnityEngine;

public class The_Plane_UI : MonoBehaviour
{
    private string iconName;
    private string iconFlag;
    private string planeName;
    private int velocityStar;
    private int hpStar;
    private int priceStar;
    private int planePos;
    public float planeObjTime;
    public float DestroyTime;
    private TweenPosition planeTween;
    /// <summary>
    /// Visible width in UIRoot virtual units; it stays 0 when no UIRoot is found, which puts the
    /// card at x 0.
    /// </summary>
    private float width;
    private void Start()
    {
        //根据分辨率自动调整位置
        UIRoot root = FindObjectOfType<UIRoot>();
        if (root != null)
        {
            // Example: activeHeight 720 on a 1920x1080 screen gives ratio 0.667 and width 1280.
            float ratio = (float)root.activeHeight / (float)Screen.height;
            width = Mathf.CeilToInt((Screen.width * ratio));
        }

        planeTween = transform.GetComponent<TweenPosition>();

        // Starts at half the width and stacks rows by planePos: pos 0 gives y 350, pos 1 gives
        // 175, pos 2 gives 0.
        transform.localPosition = new Vector3(width / 2.0f, 175 * (2 - planePos), 0);

        transform.FindChild("back/icon").GetComponent<UISprite>().spriteName = iconName;
        transform.FindChild("back/guoqi").GetComponent<UISprite>().spriteName = iconFlag;

        transform.FindChild("back/name").GetComponent<UILabel>().text = planeName;

        for (int i = 1; i <= hpStar; i++)
        {
            // Fills cells 1 through hpStar, so each child index up to the star value must exist; a
            // full 10 uses the other sprite for every filled cell.
            transform.FindChild("back/armor/lvl/" + i).gameObject.GetComponent<UISprite>().spriteName = hpStar == 10 ? "gezi02" : "gezi01";
        }
        for (int i = 1; i <= velocityStar; i++)
        {
            transform.FindChild("back/speed/lvl/" + i).gameObject.GetComponent<UISprite>().spriteName = velocityStar == 10 ? "gezi02" : "gezi01";
        }
        for (int i = 1; i <= priceStar; i++)
        {
            transform.FindChild("back/price/lvl/" + i).gameObject.GetComponent<UISprite>().spriteName = priceStar == 10 ? "gezi02" : "gezi01";
        }

        // Slides the card 600 units left over 0.5 seconds, starting after a one-second delay.
        planeTween = TweenPosition.Begin(this.gameObject, 0.5f, new Vector3(transform.localPosition.x - 600f, transform.localPosition.y, transform.localPosition.z));
        planeTween.delay = 1.0f;


        planeTween.method = UITweener.Method.BounceIn;
    }

    private void Update()
    {
        DestroyTime -= Time.deltaTime;
        if(DestroyTime < 0)
        {
            Destroy(this.gameObject);
        }

        // The exit tween starts only once, on the frame the timer first drops below zero, because
        // later frames fail this check.
        if(planeObjTime > 0)
        {
            planeObjTime -= Time.deltaTime;

            if(planeObjTime < 0)
            {
                planeTween = TweenPosition.Begin(this.gameObject, 0.5f, new Vector3(transform.localPosition.x + 600f, transform.localPosition.y, transform.localPosition.z));
                planeTween.method = UITweener.Method.BounceOut;
            }
        }
    }
    public void UpdateData(int pos,int monster)
    {
        planePos = pos;
        // When no data is found, the fields keep their defaults: null strings and zero stars.
        MonsterData data = Core.Singleton<DataMgr>.Inst.GetMonsterData(monster);

        if (data != null)
        {
            iconName = data.icon;
            iconFlag = data.nation; 
            planeName = data.name;
            // The first argument selects the stat scale, paired here as 1 with velocity, 2 with
            // hpmin and 3 with gold.
            velocityStar = Core.Singleton<DataMgr>.Inst.GetMonsterStar(1, data.velocity);
            hpStar = Core.Singleton<DataMgr>.Inst.GetMonsterStar(2, data.hpmin);
            priceStar = Core.Singleton<DataMgr>.Inst.GetMonsterStar(3, data.gold);
        }

    }
}
