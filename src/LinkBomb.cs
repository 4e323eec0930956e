/*
 * Sends one particle effect from this point to each monster in the list, weaving sideways as it
 * flies and linking each monster it reaches. Once no effect is still moving, it waits a short
 * delay, then calls Die on every monster, hides the effects and destroys its own object. Monsters
 * must be filled before Start runs, because Start sizes the effect and speed arrays from it.
 */
using System.Collections.Generic;
using UnityEngine;

public class LinkBomb : MonoBehaviour
{
    public List<Monster> Monsters;
    public int UserId;
    Transform[] ps;
    float[] speed;
    static LinkBomb instance;

    public static LinkBomb Init(Vector3 pos)
    {
        GameObject go = new GameObject();
        instance = go.AddComponent<LinkBomb>();
        go.transform.position = pos;
        return instance;
    }
    void Start()
    {
        // A negative UserId falls back to GameMgr.userID; the value is passed to Die for every
        // monster.
        if (UserId < 0)
            UserId = GameMgr.userID;
        ps = new Transform[Monsters.Count];
        speed = new float[Monsters.Count];
        for (var i = 0; i < Monsters.Count; i++)
        {
            ps[i] = ParticleSystemMgr.GetInstance().GenParticleSystem("liansuodian", transform.position, Quaternion.identity, true).transform;
            // Integer Random.Range(0, 2) gives 0 or 1, so speed is 0.5 to 2 units per frame.
            speed[i] = Random.Range(0, 2) + Random.Range(0.5f, 1f);
            ps[i].LookAt(Monsters[i].transform.position);
        }
        timeDelay = 0.3f;
    }

    private Vector3 ComputeDir(Vector3 p1, Vector3 p2)
    {
        Vector3 p3 = p2 - p1;
        Vector3 p4 = Camera.main.transform.forward;
        Vector3 p5 = p3.normalized;
        Vector3 p7 = Vector3.Cross(p5, p4);
        return p7.normalized;
    }
    float timeDelay;
    void Update()
    {
        bool stop = true;
        for (var i = 0; i < Monsters.Count; i++)
        {
            if (ps[i] == null)
                continue;
            if (Monsters[i].clear)
                continue;
            if (Vector3.Distance(ps[i].position, Monsters[i].transform.position) > 1)
            {
                ps[i].LookAt(Monsters[i].transform.position);
                ps[i].Translate(Vector3.forward * speed[i]);
                // t grows by about π/4 each frame, so the sine offset repeats every 8 frames.
                float t = Time.frameCount * 3.14f / 4;
                ps[i].position += ComputeDir(ps[i].position, Monsters[i].transform.position) * Mathf.Sin(t);
                stop = false;
            }
            else if (Monsters[i])
            {
                if (!Monsters[i].beLinked)
                    Monsters[i].BeLinked();
            }
        }
        if (stop)
        {
            // The 0.3 second countdown only runs on frames when nothing moved.
            if (timeDelay <= 0)
            {
                Destroy(this.gameObject);
                foreach (var j in Monsters)
                    j.Die(1, 5, 0, UserId, false);
                Monsters.Clear();
                for (var i = 0; i < ps.Length; i++)
                {
                    Transform tt = ps[i];
                    tt.gameObject.SetActive(false);
                }
            }
            timeDelay -= Time.deltaTime;
        }
    }
}
