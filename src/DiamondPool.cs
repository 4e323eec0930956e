/*
 * Hands out reusable GoldFly objects for two kinds of flying pickups, each kept in its own list
 * under this object. The first inactive entry is reactivated; otherwise a new instance is loaded
 * from a prefab and added. Gold is capped at 40 entries, after which the oldest tracked coin is
 * recycled while still active, while gems grow without limit.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class DiamondPool : MonoBehaviour
{
    private static DiamondPool mInst;
    public List<GoldFly> GoldPool;
    public List<GoldFly> GemPool;
    private GoldFly mEarliestGold;
    public static DiamondPool Inst
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // Unity's bool conversion treats a destroyed object as false, so a destroyed instance
            // triggers a fresh scene search.
            if (!mInst)
            {
                mInst = FindObjectOfType<DiamondPool>();
            }
            return mInst;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public GoldFly GetGoldFromPool()
    {
        GoldFly goldFly = null;
        var num = 0;
        while (num < GoldPool.Count)
        {
            var gold = GoldPool[num];
            // mEarliestGold persists between calls, and only items with an empty bossNameSprite
            // can become it; because the loop breaks at the first inactive item, later items are
            // not compared on that call.
            if (string.IsNullOrEmpty(gold.bossNameSprite))
            {
                if (mEarliestGold == null)
                {
                    mEarliestGold = gold;
                }
                else if (gold.BornTime < mEarliestGold.BornTime)
                {
                    mEarliestGold = gold;
                }
            }

            if (gold.gameObject.activeSelf)
            {
                num++;
                continue;
            }

            goldFly = gold;
            goldFly.gameObject.SetActive(true);
            break;
        }

        if (goldFly == null)
        {
            // Example: with 40 coins all active, no new coin is made and the oldest tracked coin
            // is handed back to be restarted.
            if (GoldPool.Count >= 40)
            {
                goldFly = mEarliestGold;
            }
            else
            {
                var gameObject = Object.Instantiate(ResMgr.GetInstance().Load("Prefabs/Model/Other/jinbi", false)) as GameObject;
                gameObject.transform.parent = transform;
                gameObject.transform.localScale = Vector3.one;
                gameObject.layer = LayerMask.NameToLayer("Hero");
                goldFly = gameObject.AddComponent<GoldFly>();
                GoldPool.Add(goldFly);
            }
        }

        // Stamping the time on every returned coin, recycled ones included, makes it the newest
        // for later oldest-coin comparisons.
        goldFly.BornTime = Time.realtimeSinceStartup;
        return goldFly;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public GoldFly GetGemFromPool()
    {
        var num = 0;
        while (num < GemPool.Count)
        {
            var goldFly = GemPool[num];
            if (goldFly.gameObject.activeSelf)
            {
                num++;
                continue;
            }

            // A reused gem has its SpriteRenderer children hidden and its rotation reset, so no
            // display state from its last use shows.
            goldFly.gameObject.SetActive(true);
            var componentsInChildren = goldFly.gameObject.GetComponentsInChildren<SpriteRenderer>();
            foreach (var spriteRenderer in componentsInChildren)
            {
                spriteRenderer.gameObject.SetActive(false);
            }

            goldFly.transform.localRotation = Quaternion.identity;
            return goldFly;
        }
        var gameObject = Object.Instantiate(ResMgr.GetInstance().Load("Prefabs/Particle/eff_jiangjuan", false)) as GameObject;
        gameObject.transform.parent = transform;
        gameObject.transform.localScale = Vector3.one;
        gameObject.layer = LayerMask.NameToLayer("Hero");
        var goldFly2 = gameObject.AddComponent<GoldFly>();
        GemPool.Add(goldFly2);
        return goldFly2;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RemoveGoldToPool()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RemoveGemToPool()
    {
    }
}
