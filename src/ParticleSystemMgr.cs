/*
 * A singleton MonoBehaviour that hands out particle-effect GameObjects by prefab name from
 * Prefabs/Particle. It reuses an inactive pooled instance where it can and otherwise loads and
 * instantiates a new one. GenParticleSystem gets the object through a GetParticleSystem overload,
 * then sets a life value on its ParticleScaling component. That value is either a given time or
 * one computed from the effect's child particle systems. Start must have found the
 * "ParticleSystems" parent before any effect is requested, and Clear sets life to 0.01 on every
 * pooled instance.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Resource;
using Utils;

public class ParticleSystemMgr:MonoBehaviour
{
    private static ParticleSystemMgr instance;
    /// <summary>
    /// Every instance this class creates is added here and no shown code removes it; an entry is
    /// reused only while it is inactive.
    /// </summary>
    public List<GameObject> pool = new List<GameObject>(); //用于存储特效系统的池子
    public Transform transParticleSystems;

    public static ParticleSystemMgr GetInstance()
    {
        // The instance is found lazily; if no object in the scene has the script, the error is
        // logged and null is returned.
        if (!instance)
        {
            instance = (ParticleSystemMgr)FindObjectOfType(typeof(ParticleSystemMgr));
            // 没有活动实例
            if (!instance)
            {
                Debug.LogError("There needs to be one active MyClass script on a GameObject in your scene.");
            }
        }

        return instance;
    }
    private void Start()
    {
        // Every spawned or reused effect is parented under this transform, so GetParticleSystem
        // needs Start to have run first.
        transParticleSystems = GameObject.Find("ParticleSystems").transform;
    }

	private void Update ()
    {
	}
    //加载资源
    IEnumerator PreLoadRes()
    {
        string[] files = Directory.GetFiles((Application.dataPath + "/Resources/Prefabs/Particle"));
        string[] split = null;
        string[] last = new string[1];
        foreach (string file in files)
        {
            // Splits on "/Particle\" so split[1] is the bare file name. For example,
            // ".../Particle\Fire.prefab" becomes "Fire.prefab", and ".prefab" is then cut off to
            // leave "Fire". Meta files are skipped.
            split = file.Split(new string[] { "/Particle\\" }, StringSplitOptions.None);
            if (split[1].EndsWith(".meta"))
            {
                continue;
            }
            last[0] = ".prefab";
            split = split[1].Split(last, StringSplitOptions.None);
            ResMgr.GetInstance().Load("Prefabs/Particle/"+split[0], false);
            // One prefab is loaded per frame so preloading is spread out.
            yield return 0;
        }
        yield return 0;
    }
    
    /// <summary>
    /// 获取单个特效系统的最长生命周期
    /// </summary>
    private static float ParticleSystemLength(System.Object psObj)
    {
        //获取所有的特效系统，时间会有不同
        ParticleSystem[] psArray = ((GameObject)psObj).GetComponentsInChildren<ParticleSystem>();
        float result = 0;
        ParticleSystem temp;
        if (psArray.Length > 0)
        {
            for (int i = 0; i < psArray.Length; i++)
            {
                temp = psArray[i];
                // Only emitting systems count. For one with delay 0.5, duration 2, lifetime 1.5
                // and a positive emission rate, the length is 0.5 + max(2, 1.5) = 2.5. With a rate
                // of 0 or less it is 0.5 + 1.5 = 2.
                if (temp.enableEmission)
                {
                    if (temp.loop)
                    {
                        // Any looping emitter returns the large sentinel at once, skipping the
                        // remaining children.
                        return 100000;
                    }
                    float currentLength;
                    if (temp.emissionRate <= 0)
                    {
                        currentLength = temp.startDelay + temp.startLifetime;
                    }
                    else
                    {
                        currentLength = temp.startDelay + Mathf.Max(temp.duration, temp.startLifetime);
                    }
                    if (currentLength > result)
                    {
                        result = currentLength;
                    }
                }
            }
            return result;
        }
        else {
            //没有特效系统
            return 0;
        }

    }
    /// <summary>
    /// 加载一个特效系统
    /// </summary>
    public GameObject GenParticleSystem(string name, Vector3 position, Quaternion rotation, bool del = true,float destroyTime=0)
    {
        GameObject go = GetParticleSystem(name, position, rotation);
        if (go != null)
        {
            if (del)
            {
                // A destroyTime of 0 means the length is computed from the effect; any other value
                // is used as it stands. When del is false, life is left as GetParticleSystem set
                // it.
                if (destroyTime == 0)
                {
                    go.GetComponent<ParticleScaling>().life = ParticleSystemLength(go);
                }
                else
                {
                    go.GetComponent<ParticleScaling>().life = destroyTime;
                }
            }
        }

        return go;
    }
    public GameObject GenParticleSystem(string name, bool del=true)
    {
        GameObject go = GetParticleSystem(name);
        if (go != null)
        {
            if (del)
            {
                go.GetComponent<ParticleScaling>().life = ParticleSystemLength(go);
            }
        }

        return go;
    }
    /// <summary>
    /// 获取一个特效系统,并播放,不设置生命周期
    /// </summary>
    private GameObject GetParticleSystem(string name)
    {
        GameObject go = null;
        //name是系统特效的名称，为Prefabs/Particle下的文件名字
        string goName = name + "(Clone)";
        UnityEngine.Object prafab;
        //在池子里面找没有隐藏的特效系统
        for (int i = 0; i < pool.Count; i++)
        {
            if (pool[i].name == goName)
            {
                if (!pool[i].activeSelf)
                {
                    go = pool[i];
                    go.gameObject.SetActive(true);//设置为显示
                    break;
                }
            }
        }
        //没有直接加载(pool中没有隐藏的特效系统，即pool没有用于该特效的可用对象)
        if (go == null)
        {
            
            string path = "Prefabs/Particle/" + name;
            // The Load call's result is only used if it is non-null; otherwise go stays null and
            // null is returned without a warning.
            prafab = ResMgr.GetInstance().Load(path, false);

            if (prafab != null)
            {
                go = GameObject.Instantiate(prafab) as GameObject;
                go.transform.parent = transParticleSystems;//移动游戏物体（包括各种属性，rotation、localposition）到transParticleSystems中，可以设置transParticleSystems进行管理
                go.AddComponent<ParticleScaling>();
                pool.Add(go);
            }
            // A fresh instance returns here without resetting life or calling Play, and it keeps
            // the prefab's own position.
            return go;
        }

        go.transform.parent = transParticleSystems;

        // Only a reused instance gets life reset to 0 and its first child ParticleSystem
        // restarted.
        go.GetComponent<ParticleScaling>().life = 0;
        go.GetComponentInChildren<ParticleSystem>().Play();
        return go;
    }

    /// <summary>
    /// 获取一个特效系统,并播放,设置生命周期
    /// </summary>
    private GameObject GetParticleSystem(string name,Vector3 position,Quaternion rotation)
    {
        GameObject go = null;
        //name是系统特效的名称，为Prefabs/Particle下的文件名字
        string goName = name + "(Clone)";
        UnityEngine.Object prafab = null;
        //在池子里面找没有隐藏的特效系统
        for (int i = 0; i < pool.Count; i++) {
            if (pool[i].name == goName)
            {
                if (!pool[i].activeSelf)
                {
                    go = pool[i];
                    go.gameObject.SetActive(true);//设置为显示
                    break;
                }
            }
        }
        //没有直接加载
        if (go == null)
        {
            string path = "Prefabs/Particle/" + name;
            prafab = ResMgr.GetInstance().Load(path, false);

            if (prafab == null)
            {
                Debug.LogWarning("特效资源丢失：" + path);
                return null;
            }

            // Instantiate is given the pose, but position and rotation are still set again after
            // parenting, matching the reuse path below.
            go = UnityEngine.GameObject.Instantiate(prafab, position, rotation) as GameObject;//生成实例
            go.transform.parent = transParticleSystems;//设置父物体
            go.transform.position = position;
            go.transform.rotation = rotation;
            go.AddComponent<ParticleScaling>();

            pool.Add(go);
            return go;
        }

        go.transform.parent = transParticleSystems;
        go.transform.position = position;
        go.transform.rotation = rotation;
        //特效生命周期
        go.GetComponent<ParticleScaling>().life = 0;
        ParticleSystem particleSystem = go.GetComponentInChildren<ParticleSystem>();
        // Unlike the overload without a position, this one tolerates an effect with no
        // ParticleSystem child.
        if (particleSystem != null)
        {
            particleSystem.Play();
        }

        return go;
    }

    //清除所有特效
    public void Clear()
    {
        for (int i = 0; i < this.pool.Count; i++)
        {
            // Inactive pooled objects get the same value too; nothing is removed from the pool.
            pool[i].GetComponent<ParticleScaling>().life = 0.01f;
        }
    }

}
