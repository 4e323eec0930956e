using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 怪物池：死掉(隐藏)的怪物按配置复用，没有就从模型创建
/// </summary>
public class MonsterPool : MonoBehaviour
{
    private static MonsterPool instance;

    public List<Monster> pool = new List<Monster>();

    public static MonsterPool GetInstance()
    {
        if (!instance)
        {
            instance = (MonsterPool)FindObjectOfType(typeof(MonsterPool));
            if (!instance)
            {
                instance = new GameObject("MonsterPool").AddComponent<MonsterPool>();
            }
        }
        return instance;
    }

    //获取一个怪物实例
    public Monster GetMonster(MonsterData data)
    {
        if (data == null)
        {
            return null;
        }

        for (int i = 0; i < pool.Count; i++)
        {
            Monster mon = pool[i];
            if (mon == null || mon.gameObject.activeSelf || mon.data == null || mon.data.id != data.id)
            {
                continue;
            }
            mon.gameObject.SetActive(true);
            mon.ResetData();
            mon.data = data;
            mon.needInit = true;
            return mon;
        }

        Object original = ResMgr.GetInstance().Load("Prefabs/Model/Monster/" + data.model, false);
        if (original == null)
        {
            Debug.LogWarning("怪物资源不存在：" + data.model);
            return null;
        }

        GameObject go = Instantiate(original) as GameObject;
        GameObject monsters = GameObject.Find("Monsters");
        if (monsters != null)
        {
            go.transform.parent = monsters.transform;
        }
        Monster monster = go.GetComponent<Monster>();
        if (monster == null)
        {
            monster = go.AddComponent<Monster>();
        }
        monster.ResetData();
        monster.data = data;
        pool.Add(monster);
        return monster;
    }

    //清除所有怪物(隐藏，留在池里)
    public void ClearMonster(Monster mon = null)
    {
        for (int i = 0; i < pool.Count; i++)
        {
            if (pool[i] == null || (mon != null && pool[i] != mon))
            {
                continue;
            }
            pool[i].gameObject.SetActive(false);
        }
    }

    //怪物死亡结束，回到池里
    public void DestroyMonster(Monster mon)
    {
        if (mon == null)
        {
            return;
        }
        if (Core.MonSingleton<Battle>.IsExist() && Battle.GetInstance().CurBattleMgr != null)
        {
            Battle.GetInstance().RemoveMon(mon);
        }
        mon.gameObject.SetActive(false);
        if (!pool.Contains(mon))
        {
            pool.Add(mon);
        }
    }
}
