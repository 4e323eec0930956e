/*
 * Holds a buff's table entry and duration; Init fetches the entry by id and copies its id and
 * time, or sets both to -1 when no entry exists.
 */
using UnityEngine;

public class Buff  {

    public int Id;

    public BuffData data;

    public float time;

    public Buff()
    {

    }
    public void Init(int id = 0)
    {
        // An id of 0 or less reuses any data set earlier.
        if (id > 0)
        {
            data = DataMgr.Inst.GetBuffData(id);
            if (data != null)
            {
                Id = data.id;
            }
        }
        if (data != null)
        {
            time = data.time;
        }
        else
        {
            Id = -1;
            time = -1;
            Debug.LogError("data == null");
        }
    }
}
