/*
 * Loads monster data through DataMgr, copies it into a list sorted by ascending id, and builds
 * AllName with one "id,name" entry per monster, in that order.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;

public class TestRoom : MonoBehaviour
{
    public string[] AllName;
    List<MonsterData> AllMonsterDatas;

    [SerializeField]
    public List<FlyPath> points = new List<FlyPath>();

    private void Start()
    {
        Singleton<DataMgr>.Inst.LoadMonsterData();
        AllMonsterDatas = new List<MonsterData>(Singleton<DataMgr>.Inst.monsterData.data);

        AllMonsterDatas.Sort(SortById);

        AllName = new string[AllMonsterDatas.Count];
        for (int i = 0; i < AllMonsterDatas.Count; i++)
        {
            var data = AllMonsterDatas[i];
            AllName[i] = data.id + "," + data.name;
        }
    }

    private int SortById(MonsterData x, MonsterData y)
    {
        // Subtracting ids gives a negative, zero or positive result, so lower ids sort first.
        return x.id - y.id;
    }

    private void Update()
    {

    }
}
