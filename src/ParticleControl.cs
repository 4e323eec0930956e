/*
 * Switches child particle emitters on and off on a repeating schedule. Each controlData entry
 * holds a state in x (1 turns emission on, 0 turns it off) and a duration in seconds in y. Update
 * applies the current entry's state, counts its time down, then moves to the next entry, wrapping
 * to the first after the last.
 */
using UnityEngine;

public class ParticleControl : MonoBehaviour {
	private int index;
    public float ttime;
    public float delayTime;
    private bool alive;
    public Vector2[] controlData;
	// Use this for initialization
    void Start()
    {
        index = 0;
        if (controlData.Length > 0)
        {
            ttime = controlData[index].y;
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (controlData.Length <= 0 || index >= controlData.Length)
        {
            return;
        }
        // Turning on can be postponed by delayTime through Invoke, but turning off takes effect at
        // once; alive flips first so setEmission reads the new state.
        if (controlData[index].x == 1 && !alive)
        {
            alive = true;
            if (delayTime > 0)
            {
                Invoke("setEmission", delayTime);
            }
            else
            {
                setEmission();
            }
        }
        else if (controlData[index].x == 0 && alive)
        {
            alive = false;
            setEmission();
        }
        ttime -= Time.deltaTime;
        if (ttime <= 0)
        {
            index++;
            if (index == controlData.Length)
            {
                index = 0;
            }
            // Adding rather than assigning carries the overshoot forward, e.g. ttime of -0.02 with
            // a next y of 2 gives 1.98.
            ttime += controlData[index].y;
        }
	}

    private void setEmission()
    {
        ParticleSystem[] emitters = GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem ps in emitters)
        {
            ps.enableEmission = alive;
        }
    }
}
