/*
 * Shows a completed (1) or failed (-1) mark on each of five missile slots in a UI panel. Callers
 * write bossShootState and bossShootTime directly, and UpdateShootState sets a slot to 1 once none
 * of the local user's hero-aimed missiles from that round remain. UpdateData copies the states
 * into a snapshot and raises a flag. Update then redraws the sprites once and clears the flag.
 * ResetBossData zeroes every slot and destroys every missile.
 */
using UnityEngine;

public class TaskBossBlack : MonoBehaviour
{
    UISprite[] spr_missile = new UISprite[5];
    UISprite[] spr_state = new UISprite[5];
    /// <summary>
    /// Snapshot read by Update, so the display only changes after UpdateData, not whenever
    /// bossShootState is written.
    /// </summary>
    int[] isFinished = new int[5];
    /// <summary>
    /// Set by UpdateData and cleared after one redraw, so sprites are rewritten once per call
    /// instead of every frame.
    /// </summary>
    bool isChanged = false;
    /// <summary>
    /// Per-slot state that Update handles: 1 shows the "gougou" sprite, 0 hides the mark, and -1
    /// shows "chacha".
    /// </summary>
    public int[] bossShootState;
    public int bossShootTime;

    void Awake()
    {
        bossShootState = new int[5];

        // Assigning parent keeps the world transform, so the local scale is reset to one
        // afterwards.
        transform.parent = GameObject.FindObjectOfType<UIRoot>().transform;
        transform.localScale = Vector3.one;

        for (int i = 0; i < 5; ++i)
        {
            // Children are found by index, daodan0 through daodan4; a missing child makes
            // GetComponent throw.
            spr_missile[i] = transform.Find("touxiang/daodan" + i).GetComponent<UISprite>();
            spr_state[i] = transform.Find("touxiang/daodan" + i + "/daodandikuang/state").GetComponent<UISprite>();
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isChanged)
        {
            for (int i = 0; i < 5; ++i)
            {
                int temp = isFinished[i];
                switch (temp)
                {
                    case 1:
                        spr_state[i].spriteName = "gougou";
                        spr_state[i].gameObject.SetActive(true);
                        break;
                    case 0:
                        spr_state[i].spriteName = "gougou";
                        spr_state[i].gameObject.SetActive(false);
                        break;
                    case -1:
                        spr_state[i].spriteName = "chacha";
                        spr_state[i].gameObject.SetActive(true);
                        break;
                    // Values other than 1, 0 and -1 leave that slot's sprite as it was.
                    default:
                        break;
                }
            }
            isChanged = false;
        }
    }

    public void UpdateData()
    {
        isChanged = true;
        for (int i = 0; i < 5; ++i)
        {
            isFinished[i] = bossShootState[i];
        }
    }

    public void UpdateShootState()
    {
        // Zero means no round has started, and it also keeps the index below from reaching -1.
        // Valid rounds are 1 to 5.
        if (bossShootTime == 0)
            return;

        BossMissile[] shootlist = Battle.GetInstance().bossMissile.GetComponentsInChildren<BossMissile>();
        int curCount = 0;
        int lastCount = 0;
        for (int index = 0; index < shootlist.Length; ++index)
        {
            if (shootlist[index].aimHero == 1 && shootlist[index].user_id == GameMgr.userID)
            {
                // curCount holds this round's missiles and lastCount holds missiles from every
                // other round.
                if (shootlist[index].shootTimes == bossShootTime)
                    curCount++;
                else
                    lastCount++;
            }
        }

        // A -1 is never overwritten. For example, with bossShootTime 3 and no current missiles,
        // slot 2 goes from 0 to 1.
        if (curCount == 0 && bossShootState[bossShootTime - 1] != -1)
            bossShootState[bossShootTime - 1] = 1;

        // Checks slot bossShootTime-2 using lastCount, which counts every earlier round, not only
        // the previous one.
        if (lastCount == 0 && bossShootTime > 1 && bossShootState[bossShootTime - 2] != -1)
            bossShootState[bossShootTime - 2] = 1;
    }

    public void ResetBossData()
    {
        for (int i = 0; i < 5; ++i)
        {
            bossShootState[i] = 0;
        }
        bossShootTime = 0;
        ClearMissile();
    }

    /// <summary>
    /// A user_id of 0 destroys every missile; otherwise only that user's missiles are destroyed.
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
                if(shootlist[index].user_id == user_id)
                {
                    Destroy(shootlist[index].gameObject);
                }
            }
        }
    }
}
