/*
 * Drives a loading screen that shows resource-sync progress from ResMgr and rotates tip text, and
 * once syncing starts or the network fails, runs a click mini-game to fill the wait. Anchor
 * transforms under the "ClickGame" node move between spritePos (free) and spritePosH (occupied).
 * UpdateSprites claims a free anchor for each spawned sprite, and SpriteDispear hands anchors back
 * and counts hits in hitNum. Update refills anchors every 0.2 s and turns hitNum into the
 * percentage shown on the "HitNum" label. Start must run before sprites spawn, because it fills
 * the anchor list and finds that label.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadAB_UI : MonoBehaviour
{
	public  UILabel      labcontent;
	public  bool         updateContent;
    public UISprite progressUi;
    /// <summary>
    /// Free anchors; an anchor sits in this list or in spritePosH, and moves between them.
    /// </summary>
    List<Transform> spritePos = new List<Transform>();
    List<Transform> spritePosH = new List<Transform>();

    public int hitNum = 0;
    float uTime = 0;
    public  UILabel   hitNumLabel;

    bool updateSprites = false;

	private static LoadAB_UI instance;

	/// <summary>
	/// Finds the instance lazily and caches it; if none exists it logs an error and returns null.
	/// </summary>
	public static LoadAB_UI GetInstance()
	{
		if(!instance)
		{
			instance = (LoadAB_UI) FindObjectOfType(typeof (LoadAB_UI));
			if (!instance)
				Debug.LogError ("There needs to be one active MyClass script on a GameObject in your scene.");
		}
		
		return instance;
	}

	void Awake()
	{ 
		labcontent    = transform.FindChild("Label").GetComponent<UILabel>();
        progressUi = transform.FindChild("progress/Foreground").GetComponent<UISprite>();
        progressUi.fillAmount = 0;
    }
    /// <summary>
    /// Looks two levels up the hierarchy, so this object must sit under a grandparent that holds
    /// "HitNum" and "ClickGame".
    /// </summary>
    void Start() {
        hitNumLabel = transform.parent.parent.FindChild("HitNum").GetComponent<UILabel>();
        Transform tempSpritePos = transform.parent.parent.FindChild("ClickGame");

        for (int i = 0; i < tempSpritePos.childCount; i++) {
            spritePos.Add(tempSpritePos.GetChild(i));
        }
    }
    /// <summary>
    /// Places up to num sprites, each on a randomly chosen free anchor that then becomes occupied;
    /// it stops early once no anchor is free.
    /// </summary>
    void UpdateSprites(int num) {

        if (!updateSprites) {
            return;
        }
        for (int i = num; i > 0; i--)
        {
            if (spritePos.Count > 0)
            {
                int randomIndex = Random.Range(0, spritePos.Count);
                Transform sprite = RandomSprite();
                sprite.position = spritePos[randomIndex].position;
                sprite.GetComponent<ClickSprite>().curTartetTrans = spritePos[randomIndex];
                sprite.GetComponent<ClickSprite>().loadAB_UI = this;
                // Hands the sprite its anchor, this controller and the hit label's position, so
                // the sprite can report back through SpriteDispear.
                sprite.GetComponent<ClickSprite>().targetPos = hitNumLabel.transform.position;
                spritePosH.Add(spritePos[randomIndex]);
                spritePos.RemoveAt(randomIndex);
            }
            else {

                break;
            }
        }
    }
    /// <summary>
    /// A clicked sprite of type 4 resets hitNum and destroys every ClickSprite, returning only the
    /// unclicked ones' anchors. Any other clicked sprite adds one hit, and in every other case the
    /// target anchor is freed.
    /// </summary>
    public void SpriteDispear(Transform target,bool beClick,int type) {

        if (beClick)
        {
            if (type == 4)
            {
                hitNum = 0;
                ClickSprite[] sprites = GameObject.FindObjectsOfType<ClickSprite>();
                for (int i = 0; i < sprites.Length ; i++)
                {
                    if (!sprites[i].beClick)
                    {
                        if (!spritePos.Contains(sprites[i].curTartetTrans))
                        {
                            spritePos.Add(sprites[i].curTartetTrans);
                        }
                        spritePosH.Remove(sprites[i].curTartetTrans);
                    }
                    Object.DestroyImmediate(sprites[i].gameObject);
                }
                return;
            }
            else {
                hitNum++;
            }
        }
        // The Contains guard keeps an anchor from being listed twice as free; Remove does nothing
        // if the anchor is absent.
        if (!spritePos.Contains(target)) {
            spritePos.Add(target);
        }
        spritePosH.Remove(target);
    }
   

	/// <summary>
	/// Picks a prefab with weights that shift as hitNum grows, using inum in 0..99. Below 10 hits:
	/// 80 type 1, 20 type 4. Below 20: 70/10/20 for types 1, 2 and 4. Below 30: 60/10/5/25 for
	/// types 1 to 4. Otherwise 45/15/10/30. For example, hitNum 25 with inum 72 falls past 60 and
	/// 70 but under 75, so it gives type 3.
	/// </summary>
	Transform RandomSprite()
	{
        Transform  startTrans = null;

        int inum = Random.Range(0, 100);
            if (hitNum < 10)
            {
                if (inum < 80)
                {
                    startTrans = UIMgr.LoadUI(UIMgr.UiClickSprite_1, false, true).transform;

                }
                else
                {
                    startTrans = UIMgr.LoadUI(UIMgr.UiClickSprite_4, false, true).transform;
                }
            }
            else if (hitNum < 20)
            {
                if (inum < 70)
                {
                    startTrans = UIMgr.LoadUI(UIMgr.UiClickSprite_1, false, true).transform;
                }
                else
                {
                    if (inum < 80)
                    {
                        startTrans = UIMgr.LoadUI(UIMgr.UiClickSprite_2, false, true).transform;
                    }
                    else
                    {
                        startTrans = UIMgr.LoadUI(UIMgr.UiClickSprite_4, false, true).transform;
                    }
                }
            }
            else if (hitNum < 30)
            {
                if (inum < 60)
                {
                    startTrans = UIMgr.LoadUI(UIMgr.UiClickSprite_1, false, true).transform;
                }
                else
                {
                    if (inum < 70)
                    {
                        startTrans = UIMgr.LoadUI(UIMgr.UiClickSprite_2, false, true).transform;
                    }
                    else
                    {
                        if (inum < 75)
                        {
                            startTrans = UIMgr.LoadUI(UIMgr.UiClickSprite_3, false, true).transform;
                        }
                        else
                        {
                            startTrans = UIMgr.LoadUI(UIMgr.UiClickSprite_4, false, true).transform;
                        }
                    }
                }
            }
            else
            {
                if (inum < 45)
                {
                    startTrans = UIMgr.LoadUI(UIMgr.UiClickSprite_1, false, true).transform;

                }
                else
                {
                    if (inum < 60)
                    {
                        startTrans = UIMgr.LoadUI(UIMgr.UiClickSprite_2, false, true).transform;
                    }
                    else
                    {
                        if (inum < 70)
                        {
                            startTrans = UIMgr.LoadUI(UIMgr.UiClickSprite_3, false, true).transform;
                        }
                        else
                        {
                            startTrans = UIMgr.LoadUI(UIMgr.UiClickSprite_4, false, true).transform;
                        }
                    }
                }
            }

        return startTrans;
    }

    void Update()
    {
        ShowUpdate();

        // updateSprites is only ever set true in this class, so once the game starts it keeps
        // running.
        if (!updateSprites)
        {
            return;
        }
        if (!hitNumLabel.gameObject.activeSelf)
        {
            hitNumLabel.gameObject.SetActive(true);
        }
        if (hitNum > 0)
        {
            hitNumLabel.enabled = true;
            hitNumLabel.transform.FindChild("text").gameObject.SetActive(false);
            hitNumLabel.transform.FindChild("num").gameObject.SetActive(true);
        }
        else
        {
            hitNumLabel.enabled = false;
        }
        // uTime starts at 0, so the first active frame spawns at once. Fewer occupied anchors
        // means faster refill, and 9 or more means none.
        if (uTime <= 0)
        {
            uTime = 0.2f;
            if (spritePosH.Count == 0)
            {
                UpdateSprites(10);
            }
            else if (spritePosH.Count < 7)
            {
                UpdateSprites(2);
            }
            else if (spritePosH.Count < 9)
            {
                UpdateSprites(1);
            }
        }
        uTime -= Time.deltaTime;

        // Maps hits to a display percentage: 10 hits gives 10 - 0.01 + 0.2 = 10.19%; 100 hits
        // gives 101, which the clamp turns into 99.99%.
        float num = hitNum - 0.0001f * (hitNum * hitNum) + 0.02f * hitNum;
        if (num > 99.99)
        {
            num = 99.99f;
        }
        hitNumLabel.transform.FindChild("num").GetComponent<UILabel>().text = num.ToString("f2") + "%";
    }

    /// <summary>
    /// Runs every frame, so the tip text set here is overwritten by the progress text whenever a
    /// sync total is known.
    /// </summary>
    public void ShowUpdate()
	{
		if( GameMgr.hasSyncRes == 1 && updateContent )
		{
			updateContent = false;
			labcontent.text = Core.Singleton<DataMgr>.Inst.GetRandTips();
		}

		// All three nodes are hidden first and then shown again as needed. The "Sprite" node stays
		// visible only until the mini-game starts.
		this.transform.FindChild("promptlable").gameObject.SetActive(false);
		this.transform.FindChild("progress").gameObject.SetActive(false);
		this.transform.FindChild("Sprite").gameObject.SetActive(false);
		if( !updateSprites )
		{
			this.transform.FindChild("Sprite").gameObject.SetActive(true);
		}

		if( ResMgr.GetInstance().resSyncCountTotal > 0 )
		{
			this.transform.FindChild("promptlable").gameObject.SetActive(true);
			this.transform.FindChild("progress").gameObject.SetActive(true);

			// This counts finished items, not remaining ones. With a total of 40 and 10 remaining
			// it gives 30, then 30/40*100 = 75 after truncation, so the fill is 0.75.
			int countRemain  = ResMgr.GetInstance().resSyncCountTotal - ResMgr.GetInstance().resSyncCountRemain;
			int progressValue = (int) ((float) countRemain / (float) ResMgr.GetInstance().resSyncCountTotal * 100);
			string dsp      = "当前加载进度: " + progressValue + "% (" + countRemain + "/" + ResMgr.GetInstance().resSyncCountTotal + ")";

            progressUi.fillAmount = progressValue * 0.01f;
			labcontent.text = dsp;
            updateSprites = true;
		}
		else if( GameMgr.hasSyncRes == 0 )
		{
			labcontent.text = "正在查找更新，请耐心等待";
		}
		else if( GameMgr.hasSyncRes == -1 )
		{
			labcontent.text = "网络异常，请稍后再试";
            // A network failure also starts the mini-game, even though no progress is shown.
            updateSprites = true;
		}
	}
}
