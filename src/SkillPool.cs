/*
 * Pools battle skill objects. GetSkill reuses an inactive pooled skill that matches the data and
 * side, or loads a side-specific prefab and instantiates a new one. Active skills are tracked in
 * two lists, one for local skills and one for server skills. When a new skill would exceed
 * GlobalConstants.skillCountMax, DeleteOldestSkill deactivates the owner's lowest-life skill
 * first. ClearSkill deactivates one skill or all of them, keeps the local ShootCount in step, and
 * in a Djs scene may report the round as over.
 */
using Core;
using Data.Model.Battle;
using Module.Battle;
using System;
using System.Collections.Generic;
using UnityEngine;


public class SkillPool : MonoBehaviour
{

    //单例  
    private static SkillPool instance;

    public List<Skill> pool;
    public List<Skill> skillsMine;
    public List<Skill> skillsOthers;

    public int StartId;

    //静态共有成员，外部通过类名访问  
    public static SkillPool GetInstance()
    {
        // If no instance is found, the field stays null and the next call searches the scene
        // again.
        if (!instance)
        {
            //查找场景中的SkillPool实例  
            instance = (SkillPool)FindObjectOfType(typeof(SkillPool));

            if (!instance)
                Debug.LogError("There needs to be one active MyClass script on a GameObject in your scene.");
        }

        return instance;
    }

    //获取一颗子弹实例
    public Skill GetSkill(SkillData data, bool server, Hero owner)    //获取一颗子弹
    {
        Skill skill = null;

        //检查对象池是否有未使用的对象
        for (int i = 0; i < pool.Count; i++)
        {
            // A pooled skill is reused only when it has the same data reference, is inactive and
            // has the same server flag.
            if (pool[i].data != data)
                continue;
            if (pool[i].gameObject.activeSelf)
                continue;
            if (server != pool[i].server)
                continue;
            skill = pool[i];
            skill.gameObject.SetActive(true);
            skill.ResetData();
            (server ? skillsOthers : skillsMine).Add(skill);
            break;
        }

        //如果没有则实例化一颗
        if (skill == null)
        {
            // The side-specific prefab is tried first. For example, prefab "fire" loads
            // "Prefabs/Skill/fire_l" for server and "fire_r" for local, then falls back to the
            // path without a suffix.
            string path = ("Prefabs/Skill/" + data.prefab + (server ? "_l" : "_r"));
            Core.MonSingleton<ResMgr>.Inst.IgnoreWarning = true;
            UnityEngine.Object original = Core.MonSingleton<ResMgr>.Inst.Load(path, false);
            if (original == null)
            {
                original = Core.MonSingleton<ResMgr>.Inst.Load("Prefabs/Skill/" + data.prefab, false);
            }
            if (original == null)
            {
                Debug.LogWarning("子弹资源不存在：" + data.prefab);
                // Returns null when neither prefab loads, so callers must handle a null skill; no
                // Id is consumed in that case.
                return null;
            }

            GameObject go = Instantiate(original) as GameObject;
            skill = go.AddComponent<Skill>();
            skill.data = data;
            // New skills join the pool at once, so later calls can reuse them after they are
            // deactivated.
            pool.Add(skill);

            if (!server)
            {
                Transform trans = GameObject.Find("SkillsMine").transform;

                //检查SkillsMine父节点下面是否子弹已满
                if (skillsMine.Count >= GlobalConstants.skillCountMax)
                {
                    // With skillCountMax 10 and 10 local skills, the owner's lowest-life local
                    // skill is deactivated before the new one is added.
                    DeleteOldestSkill(ref skillsMine, owner);
                }
                skill.transform.parent = trans;
                skillsMine.Add(skill);
            }
            else
            {
                Transform trans = GameObject.Find("SkillsOthers").transform;
                int count = 0;

                // For server skills, only skills belonging to this owner count toward the cap.
                for (int i = 1; i < skillsOthers.Count; i++)
                {
                    if (skillsOthers[i].owner == owner)
                    {
                        count++;
                    }
                }
                //检查是否超出数量
                if (count >= GlobalConstants.skillCountMax)
                {
                    DeleteOldestSkill(ref skillsOthers, owner);
                }
                skill.transform.parent = trans;
                skillsOthers.Add(skill);
            }
        }
        // Ids rise by one on every successful call, for reused and new skills alike.
        skill.Id = StartId++;
        return skill;
    }


    private void DeleteOldestSkill(ref List<Skill> sklls, Hero owner)
    {
        if (sklls.Count == 0)
            return;

        Skill skill = null;
        float minLife = 99f;

        for (int i = 1; i < sklls.Count; i++)
        {
            //其他的子弹检查是不是自己的
            Skill curSkill = sklls[i];
            if (curSkill.owner != owner)
                continue;

            // The first matching skill is taken, then replaced only by one with strictly lower
            // life, so ties keep the earlier skill.
            if (skill != null && !(curSkill.life < minLife))
                continue;
            skill = curSkill;
            minLife = curSkill.life;
        }

        if (skill != null)
        {
            // The skill stays in the pool, so GetSkill can reuse it.
            skill.gameObject.SetActive(false);
            sklls.Remove(skill);
        }
    }

    //清除子弹
    public void ClearSkill(Skill s = null)
    {
        BattleCache cache = Data.AppCache.BattleCache;
        BattlerVo selfVo = cache.Self;

        if (null != s)
        {
            // Active state is read before deactivating, so clearing an already inactive skill does
            // not reduce ShootCount again.
            bool IsDel = s.gameObject.activeSelf;//是否仍在激活状态

            s.gameObject.SetActive(false);
            if (!s.server)
            {
                skillsMine.Remove(s);
                if (IsDel)
                {
                    selfVo.ShootCount--;  //扣减自己的子弹
                    if (selfVo.ShootCount < 0)
                        selfVo.ShootCount = 0;
                }
            }
            else
            {
                skillsOthers.Remove(s);
            }
        }
        else
        {
            for (int i = 0; i < pool.Count; i++)  //清除物品池里的子弹
            {
                pool[i].gameObject.SetActive(false);
            }
            skillsMine.Clear();
            skillsOthers.Clear();
            selfVo.ShootCount = 0;
        }

        // The round end is sent only in a Djs scene, when the local ShootCount and the GrandPrix
        // BulletCount are both used up and attacking is still allowed.
        if (!cache.IsDjsScene)
            return;
        // 如果此时已经子弹扣减完了
        if (selfVo.ShootCount > 0)
            return;
        if (cache.GrandPrixVo.BulletCount > 0)
            return;
        if (!GameMgr.canAttack)
            return;

        Core.MonSingleton<BattleModule>.Inst.SendDjsOver();
    }

}
