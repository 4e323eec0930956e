/*
 * Drives the scripted naval battle effects of a story scene, running one step of each sub-system
 * per frame from Update unless GameMgr.stopGame is set. ShipUpdate keeps a list of friendly type-0
 * ships in StoryMgr.allMonsters, and for each ship it records the named child transforms that act
 * as gun, cannon and water points. ShipShoot, RandomExplode and TorpedoHit then read and change
 * the per-point state held in those records. BossStage runs a frame-counted timeline for the boss
 * from Battle, ending in the hero swap and the return to the menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoryStage
    : MonoBehaviour
{
	/// <summary>
	/// Cached scene instance, filled on the first GetInstance call.
	/// </summary>
	static StoryStage instance;
	/// <summary>
	/// Lazy singleton: the first call searches the scene with FindObjectOfType and caches the
	/// result. Later calls return the cached component. If no StoryStage exists it logs an error
	/// and returns null, so callers must handle null.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public static StoryStage GetInstance()
	{
		if(StoryStage.instance==null)
		{
			StoryStage.instance = ((StoryStage)UnityEngine.Object.FindObjectOfType(typeof(StoryStage)));
			if(StoryStage.instance==null)
			{
				UnityEngine.Debug.LogError("There needs to be one active MyClass script on a GameObject in your scene.");
			}
		}
		return StoryStage.instance;
	}
    
    /// <summary>
    /// Ties one friendly ship Monster to the reference points found among its child transforms;
    /// ShipUpdate builds and removes these records.
    /// </summary>
    class ShipInfo
    {
        public Monster ship;
        public List<RefInfo> allRefs = new List<RefInfo>();
    }
    
    /// <summary>
    /// Runtime state for one reference point (a gun, cannon, water spout or boss part). It holds
    /// cooldowns, the particle effects attached to it, its current target and its gun sound.
    /// </summary>
    class RefInfo
    {
        /// <summary>
        /// For ships, 1 = "ref_pao", 2 = "ref_qiang", 3 = "ref_shui". For the boss, 2 = child "f"
        /// (a cannon) and 1 = a child whose name starts with "Object" (an explode point).
        /// </summary>
        public int type;
        /// <summary>
        /// Ship points: 0 intact, 1 light smoke, 2 heavy smoke and out of action (ShipSmoking never
        /// leaves 2). Boss cannons: nonzero once they have started smoking.
        /// </summary>
        public int state;
        /// <summary>
        /// Shooting timer in seconds, counted down by Time.deltaTime; its meaning depends on
        /// whether an effect is active (see ShipShoot).
        /// </summary>
        public float scd;
        /// <summary>
        /// Seconds until this point may explode again; RandomExplode and BossRandomExplode count it
        /// down.
        /// </summary>
        public float ecd;
        public Transform reftrans;
        public GameObject shootps;
        public GameObject smokeps;
        public Monster target;
        public GameAudio sound;
    }
    
    /// <summary>
    /// Tracked friendly ships, kept in step with StoryMgr.allMonsters by ShipUpdate at the start of
    /// each frame.
    /// </summary>
    List<ShipInfo> ships = new List<ShipInfo>();
    /// <summary>
    /// Type-2 ship guns that may fire this frame, rebuilt by ShipShoot each frame while any type-1
    /// monster exists.
    /// </summary>
    List<RefInfo> refCannon = new List<RefInfo>();
    /// <summary>
    /// Boss cannon and explode points, collected once when BossStage first finds the boss.
    /// </summary>
    List<RefInfo> refBossCannon = new List<RefInfo>();
    List<RefInfo> refBossExplode = new List<RefInfo>();
    Monster boss;
    bool bossTurnOver;
    /// <summary>
    /// Boss timeline counter: set to 800 at setup, then lowered by 1 per frame, not per second.
    /// Thresholds below and above zero trigger each phase.
    /// </summary>
    int bossLifeTime;
    bool heroDestroy;
    bool heroChange;
    public int stage;
    /// <summary>
    /// Countdown for RandomHitMonster, which only acts while this is positive and hitMonster is
    /// true. ShipShoot sets hitMonster each frame.
    /// </summary>
    float hitMonsterCD;
    bool hitMonster;
    /// <summary>
    /// Countdown for RandomTorpedo, which does nothing while it is zero or below.
    /// </summary>
    float torpedoCD;
    /// <summary>
    /// Scratch list reused by RandomGetMonster and cleared at the start of every call.
    /// </summary>
    List<Monster> calcMonsters = new List<Monster>();
    /// <summary>
    /// Point that guns aim at when they have no target: the camera position moved 2.6 units down.
    /// </summary>
    Vector3 shootCameraPos;
    Camera perspCamera;
    
	/// <summary>
	/// Finds the camera tagged "perspCamera"; Start throws if no object has that tag. IsRefVisible
	/// and the idle aim in ShipShoot and BossStage use this camera.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Start()
    {
        perspCamera = GameObject.FindGameObjectWithTag("perspCamera").GetComponent<Camera>();
        shootCameraPos = perspCamera.transform.position;
        shootCameraPos.y -= 2.6f;
        // Only stage 1 spawns the "haiou" prefab and starts the looping "bird" sound.
        if (stage == 1)
        {
            Instantiate(ResMgr.GetInstance().Load("Prefabs/Model/Other/haiou", false));
            AudioMgr.GetInstance().PlaySound("bird", false, true, 1.0f, false);
        }
    }
    
	/// <summary>
	/// The order matters. ShipUpdate runs first, so dead ships are dropped and new ones registered
	/// before the explode, torpedo and shoot steps read the ships list. ShipShoot sets hitMonster,
	/// which RandomHitMonster reads on the next frame.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Update()
    {
        if (GameMgr.stopGame)
            return;
        // The stage only moves upward to match StoryMgr; a lower StoryMgr stage never lowers it.
        if (stage < StoryMgr.GetInstance().stage)
            stage = StoryMgr.GetInstance().stage;
        ShipUpdate();
        RandomHitMonster();
        RandomExplode();
        RandomTorpedo();
        ShipShoot();
        BossStage();
    }
    
	/// <summary>
	/// Returns a uniformly random monster of the given type (1 by default) that has a SizeType
	/// other than -1, life above 0, is not cleared and reports IsVisible. It returns null when
	/// nothing qualifies.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    Monster RandomGetMonster(int type = 1)
    {
        Monster ret = null;
        if (StoryMgr.GetInstance().allMonsters.Count <= 0)
            return ret;
        calcMonsters.Clear();
        for (int i = 0; i < StoryMgr.GetInstance().allMonsters.Count; ++i)
        {
            ret = StoryMgr.GetInstance().allMonsters[i];
            if (ret.type != type)
                continue;
            if (ret.data.SizeType == -1)
                continue;
            if (ret.life <= 0)
                continue;
            if (ret.clear)
                continue;
            if (!ret.IsVisible())
                continue;
            calcMonsters.Add(ret);
        }
        if (calcMonsters.Count <= 0)
            return null;
        // Random.Range with int arguments excludes the upper bound, so with 3 candidates m is 0, 1
        // or 2.
        int m = UnityEngine.Random.Range(0, calcMonsters.Count);
        ret = calcMonsters[m];
        return ret;
    }
    
    
	/// <summary>
	/// While hitMonster is set and the countdown is positive, it counts down. When the countdown
	/// expires it kills one random visible type-1 monster and waits 0.3 to 1.2 seconds before the
	/// next kill.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void RandomHitMonster()
    {
        if (hitMonsterCD <= 0)
            return;
        if (hitMonster)
        {
            hitMonsterCD -= Time.deltaTime;
            if (hitMonsterCD > 0)
                return;
            Monster m = RandomGetMonster();
            if (m != null)
            {
                // A monster with id 113 is never killed here. As with no pick at all, the
                // countdown becomes 0.01 so another roll happens next frame.
                if (m.id != 113)
                {
                    m.Die(0, 0, 0, GameMgr.userID, true);
                    hitMonsterCD = Random.Range(0.3f, 1.2f);
                    return;
                }
            }
            hitMonsterCD = 0.01f;
        }
    }
    
    
	/// <summary>
	/// After the countdown expires, it spawns one "yulei" prefab with a Torpedo component, but only
	/// when any friendly type-0 ship exists. The next torpedo follows in 2 to 5 seconds; with no
	/// ship it retries each frame.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void RandomTorpedo()
    {
        if (torpedoCD <= 0)
            return;
        torpedoCD -= Time.deltaTime;
        if (torpedoCD > 0)
            return;
        // 0.01 keeps the countdown positive so the method does not go idle; a spawn below replaces
        // it with the longer delay.
        torpedoCD = 0.01f;
        Monster ship;
        for (int i = 0; i < StoryMgr.GetInstance().allMonsters.Count; ++i)
        {
            ship = StoryMgr.GetInstance().allMonsters[i];
            if (ship.enemy)
                continue;
            if (ship.type != 0)
                continue;

            GameObject tmp = Instantiate(ResMgr.GetInstance().Load("Prefabs/Skill/yulei", false)) as GameObject;
            tmp.AddComponent<Torpedo>();
            // Mixing an int and a float argument selects the float overload, so any value from 2
            // to 5 seconds can come out.
            torpedoCD = Random.Range(2, 5.0f);
            return;
        }
    }
    
	/// <summary>
	/// Spawns one torpedo aimed at each monster whose id matches; matching ids in the list each get
	/// their own torpedo.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void FixTorpedo(int monster)
    {
        Monster ship;
        for (int i = 0; i < StoryMgr.GetInstance().allMonsters.Count; ++i)
        {
            ship = StoryMgr.GetInstance().allMonsters[i];
            if (ship.id == monster)
            {
                GameObject tmp = Instantiate(ResMgr.GetInstance().Load("Prefabs/Skill/yulei", false)) as GameObject;
                Torpedo t = tmp.AddComponent<Torpedo>();
                t.target = ship;
            }
        }
    }
    
	/// <summary>
	/// Applies a torpedo hit to a tracked ship. It finds the ship's type 1 or 2 point closest to
	/// the hit transform and forces it into state 2 through ShipSmoking. Hits on untracked ships,
	/// or with no such point within 100 units, do nothing.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void TorpedoHit(Monster ship, Transform trans)
    {
        ShipInfo si = null;
        for (int i = 0; i < ships.Count; ++i)
        {
            ShipInfo tsi = ships[i];
            if (tsi.ship == ship)
            {
                si = tsi;
                break;
            }
        }
        if (si == null)
            return;

        RefInfo ri = null;
        float range = 100;
        for (int j = 0; j < si.allRefs.Count; ++j)
        {
            RefInfo tri = si.allRefs[j];
            if (tri.type > 2)
                continue;
            // The Vector3 positions convert to Vector2 by dropping z, so this distance is measured
            // in the x-y plane, not the x-z plane used elsewhere.
            float d = Vector2.Distance(tri.reftrans.position, trans.position);
            if (d < range)
            {
                ri = tri;
                range = d;
            }
        }
        if (ri == null)
        {
            return;
        }
        ShipSmoking(ref ri, 2);
    }
    
	/// <summary>
	/// Kills every monster in StoryMgr whose id matches, through the same Die call RandomHitMonster
	/// uses.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void ForceMonsterDie(int monster)
    {
        Monster m;
        for (int i = 0; i < StoryMgr.GetInstance().allMonsters.Count; ++i)
        {
            m = StoryMgr.GetInstance().allMonsters[i];
            if (m.id == monster)
            {
                m.Die(0, 0, 0, GameMgr.userID, true);
            }
        }
    }
    
	/// <summary>
	/// Treats a point as on screen if its viewport position is inside a margin of 0.1 around the
	/// 0..1 range. For example, x = 1.05 passes and x = 1.1 fails. With a perspective camera,
	/// points at or behind the camera plane (z &lt;= 0) also fail.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    bool IsRefVisible(Transform tRef)
    {
        Vector3 relativePos = perspCamera.WorldToViewportPoint(tRef.position);
        if (!perspCamera.isOrthoGraphic)
        {
            if (relativePos.z <= 0)
                return false;
        }
        if (relativePos.x <= -0.1f)
            return false;
        if (relativePos.x >= 1.1f)
            return false;
        if (relativePos.y <= -0.1f)
            return false;
        if (relativePos.y >= 1.1f)
            return false;
        return true;
    }
    
	/// <summary>
	/// For every on-screen ship point whose cooldown is over, it checks for an enemy monster within
	/// 1 unit on the x-z plane. Cannon and gun points (types 1, 2) get a "chuanBaoZa01" burst plus
	/// a random smoke roll; water points (type 3) get "shuizhu".
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void RandomExplode()
    {
        ShipInfo ship;
        RefInfo r;
        Monster monster;
        for (int i = 0; i < ships.Count; ++i)
        {
            ship = ships[i];
            for (int j = 0; j < ship.allRefs.Count; ++j)
            {
                r = ship.allRefs[j];
                if (!IsRefVisible(r.reftrans))
                    continue;
                // The cooldown only counts down while the point is on screen, so off-screen points
                // keep their remaining wait.
                if (r.ecd > 0)
                {
                    r.ecd -= Time.deltaTime;
                    continue;
                }
                if (StoryMgr.GetInstance().allMonsters.Count <= 0)
                    continue;
                for (int m = 0; m < StoryMgr.GetInstance().allMonsters.Count; ++m)
                {
                    monster = StoryMgr.GetInstance().allMonsters[m];
                    if (!monster.enemy)
                        continue;
                    Vector2 tPos = new Vector2(r.reftrans.position.x, r.reftrans.position.z);
                    Vector2 monPos = new Vector2(monster.transform.position.x, monster.transform.position.z);
                    if (Vector2.Distance(tPos, monPos) < 1)
                    {
                        GameObject ps = null;
                        switch (r.type)
                        {
                            case 1:
                            case 2:
                                ps = ParticleSystemMgr.GetInstance().GenParticleSystem("chuanBaoZa01", r.reftrans.position, Quaternion.Euler(0, 0, 0), true, 0.0f);
                                ShipSmoking(ref r, 0);
                                break;
                            case 3:
                                ps = ParticleSystemMgr.GetInstance().GenParticleSystem("shuizhu", r.reftrans.position, Quaternion.Euler(0, 0, 0), true, 0.0f);
                                break;
                        }
                        // Next explosion waits the effect's duration plus 3 to 7 seconds. If no
                        // effect was created (a type outside 1 to 3), it waits 1 second. Breaking
                        // here limits each point to one explosion per frame.
                        if (ps != null)
                            r.ecd = ps.GetComponentInChildren<ParticleSystem>().duration + Random.Range(3f, 7f);
                        else
                            r.ecd = 1;
                        break;
                    }
                }
            }
        }
    }
    
	/// <summary>
	/// Sets a ship point's damage state and its smoke effect. Points of type above 2 and points
	/// already in state 2 are left alone. A state of 0 asks for a random roll; any other value is
	/// applied directly.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void ShipSmoking(ref RefInfo r, int state = 0)
    {
        if (r.type > 2)
            return;
        if (r.state == 2)
            return;
        if (state == 0)
        {
            // Roll p in [0, 1): values of 0.5 and above leave the state unchanged. For type 1, p <
            // 0.25 gives state 2 and 0.25..0.5 gives state 1. For type 2, p < 0.4 gives state 2
            // and 0.4..0.5 gives state 1.
            float p = UnityEngine.Random.value;
            if (p < 0.5f)
            {
                r.state = 1;
                if (r.type == 1)
                {
                    if (p < 0.25f)
                        r.state = 2;
                }
                else if (p < 0.4f)
                {
                    r.state = 2;
                }
            }
        }
        else
        {
            r.state = state;
        }

        if (r.state == 1)
        {
            if (r.smokeps == null)
            {
                r.smokeps = ParticleSystemMgr.GetInstance().GenParticleSystem("yanx", r.reftrans.position, Quaternion.Euler(0, 0, 0), false, 0.0f);
            }
        }
        else if (r.state == 2)
        {
            // Heavy smoke replaces the light one; the old effect is ended by setting its
            // ParticleScaling life to 0.01 and dropping the reference.
            if (r.smokeps != null)
            {
                r.smokeps.GetComponent<ParticleScaling>().life = 0.01f;
                r.smokeps = null;
            }
            r.smokeps = ParticleSystemMgr.GetInstance().GenParticleSystem("yand", r.reftrans.position, Quaternion.Euler(0, 0, 0), false, 0.0f);
            // A knocked-out cannon has its PaoRotation disabled, so that barrel stops turning.
            if (r.type == 1)
            {
                if (r.reftrans.GetComponent<PaoRotation>() != null)
                {
                    r.reftrans.GetComponent<PaoRotation>().enabled = false;
                }
            }
        }
        // Parenting the smoke to the point makes it follow the moving ship.
        if (r.smokeps != null)
        {
            r.smokeps.transform.parent = r.reftrans.transform;
        }
    }
    
	/// <summary>
	/// Runs ship gunfire each frame, and only while any type-1 monster exists. Type-1 points fire a
	/// "chuanpao" burst on their own cooldown. Type-2 points join refCannon, where at most one idle
	/// gun per frame starts a "zidan" stream aimed at a random monster.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void ShipShoot()
    {
        bool found = false;
        ShipInfo ship;
        RefInfo r;
        for (int j = 0; j < StoryMgr.GetInstance().allMonsters.Count; ++j)
        {
            Monster m = StoryMgr.GetInstance().allMonsters[j];
            if (m.type == 1)
            {
                found = true;
                break;
            }
        }
        // With no type-1 monster left, every gun from last frame's list ends its stream, stops and
        // clears its sound, and the list is emptied.
        if (!found)
        {
            if (refCannon.Count <= 0)
                return;
            for (int i = 0; i < refCannon.Count; ++i)
            {
                r = refCannon[i];
                if (r.shootps != null)
                {
                    r.shootps.GetComponent<ParticleScaling>().life = 0.01f;
                    r.shootps = null;
                    r.scd = 0;
                }
                if (r.sound != null)
                {
                    r.sound.source.Stop();
                    r.sound.source.clip = null;
                    r.sound = null;
                }
            }
            refCannon.Clear();
            return;
        }

        // hitMonster ends up true if any point skips the state-2 checks, including type-3 water
        // points. It drives RandomHitMonster.
        hitMonster = false;
        refCannon.Clear();
        for (int i = 0; i < ships.Count; ++i)
        {
            ship = ships[i];
            for (int k = 0; k < ship.allRefs.Count; ++k)
            {
                r = ship.allRefs[k];
                if (r.type == 1)
                {
                    if (r.state == 2)
                        continue;
                    // For type 1 the scd value is only a refire delay: after each burst it is the
                    // effect duration plus 3 to 7 seconds, or 1 second if no effect was made.
                    if (r.scd > 0)
                    {
                        r.scd -= Time.deltaTime;
                    }
                    else
                    {
                        GameObject tmp = ParticleSystemMgr.GetInstance().GenParticleSystem("chuanpao", r.reftrans.position, r.reftrans.rotation, true, 0.0f);
                        if (tmp != null)
                            r.scd = tmp.GetComponentInChildren<ParticleSystem>().duration + Random.Range(3f, 7f);
                        else
                            r.scd = 1;
                    }
                }
                else if (r.type == 2)
                {
                    if (r.state == 2)
                    {
                        if (r.shootps != null)
                        {
                            r.shootps.GetComponent<ParticleScaling>().life = 0.01f;
                            r.shootps = null;
                            r.scd = 0;
                            if (r.sound != null)
                            {
                                r.sound.source.Stop();
                                r.sound.source.clip = null;
                                r.sound = null;
                            }
                        }
                        continue;
                    }
                    refCannon.Add(r);
                }
                // A gun in state 2 skips this line, so broken guns never enable hitMonster.
                hitMonster = true;
            }
        }

        if (refCannon.Count <= 0)
            return;
        int busy = 0;
        int count = refCannon.Count;
        // pick is 1..count inclusive, and the loop below picks the pick-th idle gun. For example,
        // with 4 guns of which 2 are firing, a pick of 2 takes the second idle gun. A pick of 3 or
        // 4 finds no candidate, so nothing starts this frame.
        int pick = Random.Range(1, count + 1);
        int candicate = -1;
        for (int ss = 0; ss < refCannon.Count; ++ss)
        {
            r = refCannon[ss];
            // For a firing gun, scd is the time left in its burst. When it runs out the stream and
            // sound stop. Otherwise the stream follows its target, or turns slowly toward the low
            // camera point if it has none.
            if (r.shootps != null)
            {
                busy++;
                r.scd -= Time.deltaTime;
                if (r.scd <= 0)
                {
                    r.shootps.GetComponent<ParticleScaling>().life = 0.01f;
                    r.shootps = null;
                    r.scd = 0;
                    if (r.sound != null)
                    {
                        r.sound.source.Stop();
                        r.sound.source.clip = null;
                        r.sound = null;
                    }
                }
                else if (r.target != null)
                {
                    #region aim
                    r.shootps.transform.LookAt(r.target.transform.position);
                    // A target that goes off screen is dropped; the gun keeps firing but swings
                    // toward the camera point from the next frame.
                    if (!r.target.IsVisible())
                        r.target = null;
                    #endregion
                }
                else
                {
                    r.shootps.transform.rotation = Quaternion.Slerp(r.shootps.transform.rotation, Quaternion.LookRotation(shootCameraPos - r.shootps.transform.position), 2 * Time.deltaTime);
                }
                continue;
            }
            if (candicate != -1)
                continue;
            if (pick <= 0)
                continue;
            pick--;
            if (pick == 0)
                candicate = ss;
        }
        // A gun whose burst ended this frame still counted as busy, so it cannot restart in the
        // same frame.
        if (busy >= count)
            return;
        if (candicate == -1)
            return;
        if (candicate >= refCannon.Count)
            return;

        r = refCannon[candicate];
        // The new burst lasts 3 to 6 seconds. The stream is parented to the point so it moves with
        // the ship, and it starts aimed at a random visible type-1 monster when one exists.
        r.shootps = ParticleSystemMgr.GetInstance().GenParticleSystem("zidan", r.reftrans.position, Quaternion.Euler(0, 0, 0), false, 0.0f);
        r.shootps.transform.parent = r.reftrans.transform;
        r.scd = Random.Range(3f, 6f);
        r.target = RandomGetMonster();
        if (r.target != null)
        {
            r.shootps.transform.LookAt(r.target.transform.position);
        }
        else
        {
            r.shootps.transform.rotation = Quaternion.Slerp(r.shootps.transform.rotation, Quaternion.LookRotation(shootCameraPos - r.shootps.transform.position), 2 * Time.deltaTime);
        }

        // A gun keeps its GameAudio between bursts and replays a random clip on it; a new one is
        // requested only when none is held.
        if (r.sound != null)
        {
            r.sound.RandomPlayAudioClip("gun_1;gun_2", false, false);
        }
        else
        {
            r.sound = AudioMgr.GetInstance().RandomPlay("gun_1;gun_2", false, false, 1.0f);
        }
    }

	/// <summary>
	/// Boss timeline. The first frame that Battle has a boss only sets up: it sets lifeCount,
	/// starts the counter at 800 and collects the cannon and explode points. Later frames run the
	/// turn, the forced death and the smoke, fire and explosion effects; once the boss has died
	/// they run the ending sequence.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void BossStage()
    {
        RefInfo rinfo;
        if (boss == null)
        {
            boss = Battle.GetInstance().GetBoss();
            if (boss == null)
                return;
            // Setup returns early, so the countdown and effects start on the next frame.
            boss.lifeCount = 10000;
            bossLifeTime = 800;
            Transform[] children = boss.transform.GetComponentsInChildren<Transform>(true);
            for (int j = 0; j < children.Length; ++j)
            {
                Transform t1 = children[j];
                if (t1.name == "f")
                {
                    rinfo = new RefInfo();
                    rinfo.reftrans = t1;
                    rinfo.type = 2;
                    refBossCannon.Add(rinfo);
                }
                else if (t1.name.StartsWith("Object"))
                {
                    rinfo = new RefInfo();
                    rinfo.reftrans = t1;
                    rinfo.type = 1;
                    refBossExplode.Add(rinfo);
                }
            }
            return;
        }

        // One step per frame even after the boss dies, so the ending thresholds below are reached
        // by counting further into negative values.
        bossLifeTime--;
        if (boss.isDie)
        {
            // Ending steps, counted from the frame the boss died: below -45 the hero explodes, the
            // screen shakes and attacks stop. Below -65 hero 10001 is loaded. Below -300 gold and
            // story completion are sent and the "Menu" scene loads; the counter is reset to 0
            // first.
            if (!heroDestroy && bossLifeTime < -45)
            {
                heroDestroy = true;
                ParticleSystemMgr.GetInstance().GenParticleSystem("paobaozha", Battle.GetInstance().heroObj.transform.position, Quaternion.Euler(0, 0, 0), true, 0.0f);
                ParticleSystemMgr.GetInstance().GenParticleSystem("pinglie", Vector3.zero, Quaternion.Euler(0, 0, 0), true, 0.0f);
                CameraShake.GetInstance().Shake(2, 0.5f);
                GameMgr.canAttack = false;
            }
            if (!heroChange && bossLifeTime < -65)
            {
                heroChange = true;
                Battle.GetInstance().LoadHero(10001);
            }
            if (bossLifeTime < -300)
            {
                bossLifeTime = 0;
                Core.Singleton<GlobalClient>.Inst.GoldUpdateToSever();
                Core.Singleton<GlobalClient>.Inst.CompleteStory();
                GameMgr.LoadScene("Menu");
            }
            return;
        }

        // From 450 frames after setup, the boss moves 10% of the remaining angle per frame toward
        // the rotation (0, 180, -180). The move ends when it is within 1 degree.
        if (!bossTurnOver && bossLifeTime < 350)
        {
            boss.transform.rotation = Quaternion.Lerp(boss.transform.rotation, Quaternion.Euler(0, 180, -180), 0.1f);
            if (Quaternion.Angle(boss.transform.rotation, Quaternion.Euler(0, 180, -180)) < 1)
                bossTurnOver = true;
        }
        // Once the counter passes 0 the boss is made to die, with a "fushe" effect on each frame
        // this runs.
        if (bossLifeTime < 0)
        {
            boss.Die(0, 0, 0, GameMgr.userID, true);
            ParticleSystemMgr.GetInstance().GenParticleSystem("fushe", boss.transform.position, Quaternion.Euler(0, 0, 0), true, 0.0f);
        }

        int candicate = -1;
        int changed = 0;
        // Allowed number of smoking cannons grows by one per 100 frames. For example, at a counter
        // of 550 it is (800 - 550) / 100 = 2. At most one new cannon, the first still at state 0,
        // starts "paomaoyan" smoke per frame.
        int toChange = (800 - bossLifeTime) / 100;
        for (int i = 0; i < refBossCannon.Count; ++i)
        {
            rinfo = refBossCannon[i];
            if (rinfo.state != 0)
            {
                changed++;
                continue;
            }
            if (candicate == -1)
                candicate = i;
        }
        if (candicate != -1 && changed < toChange && candicate < refBossCannon.Count)
        {
            rinfo = refBossCannon[candicate];
            rinfo.state = 1;
            rinfo.smokeps = ParticleSystemMgr.GetInstance().GenParticleSystem("paomaoyan", rinfo.reftrans.position, Quaternion.Euler(0, 0, 0), false, 0.0f);
            if (rinfo.smokeps != null)
                rinfo.smokeps.transform.parent = rinfo.reftrans.transform;
        }

        // With no monsters left, every boss cannon stops firing, but explode points still run.
        if (StoryMgr.GetInstance().allMonsters.Count <= 0)
        {
            for (int i = 0; i < refBossCannon.Count; ++i)
            {
                rinfo = refBossCannon[i];
                if (rinfo.shootps != null)
                {
                    rinfo.shootps.GetComponent<ParticleScaling>().life = 0.01f;
                    rinfo.shootps = null;
                    rinfo.scd = 0;
                }
                if (rinfo.sound != null)
                {
                    rinfo.sound.source.Stop();
                    rinfo.sound.source.clip = null;
                    rinfo.sound = null;
                }
            }
            BossRandomExplode();
            return;
        }

        Quaternion newRot = Quaternion.identity;
        for (int i = 0; i < refBossCannon.Count; ++i)
        {
            rinfo = refBossCannon[i];
            // Boss cannons fire without pause: a missing stream is recreated at once, with a gun
            // sound, until the monster list is empty.
            if (rinfo.shootps == null)
            {
                rinfo.shootps = ParticleSystemMgr.GetInstance().GenParticleSystem("zidan_boss", rinfo.reftrans.position, Quaternion.Euler(0, 0, 0), false, 0.0f);
                rinfo.shootps.transform.parent = rinfo.reftrans;
                if (rinfo.sound != null)
                {
                    rinfo.sound.RandomPlayAudioClip("gun_1;gun_2", false, false);
                }
                else
                {
                    rinfo.sound = AudioMgr.GetInstance().RandomPlay("gun_1;gun_2", false, false, 1.0f);
                }
            }
            if (rinfo.shootps == null)
                continue;

            rinfo.scd -= Time.deltaTime;
            #region aim
            // scd is the re-aim interval here. Every 3 to 6 seconds a new random target is chosen;
            // in between the cannon tracks its target, or turns slowly toward the low camera point
            // if it has none.
            if (rinfo.scd <= 0)
            {
                rinfo.scd = Random.Range(3f, 6f);
                rinfo.target = RandomGetMonster();
                if (rinfo.target != null)
                    newRot = Quaternion.LookRotation(rinfo.target.transform.position - rinfo.reftrans.position);
                else
                    newRot = Quaternion.Slerp(rinfo.reftrans.rotation, Quaternion.LookRotation(shootCameraPos - rinfo.reftrans.position), 2 * Time.deltaTime);
            }
            else if (rinfo.target != null)
            {
                newRot = Quaternion.LookRotation(rinfo.target.transform.position - rinfo.reftrans.position);
                if (!rinfo.target.IsVisible())
                    rinfo.target = null;
            }
            else
            {
                newRot = Quaternion.Slerp(rinfo.reftrans.rotation, Quaternion.LookRotation(shootCameraPos - rinfo.reftrans.position), 2 * Time.deltaTime);
            }
            #endregion
            // One rotation is written to the point's parent, the point and its stream, so the
            // cannon model and the fire face the same way.
            rinfo.reftrans.parent.rotation = newRot;
            rinfo.reftrans.rotation = newRot;
            rinfo.shootps.transform.rotation = newRot;
        }
        BossRandomExplode();
    }
 
	/// <summary>
	/// Explode points on the boss go off when a monster with an id from 1000 to 1999 is within 7
	/// units on the x-z plane. Each then waits the effect duration plus 3 to 7 seconds, or 1 second
	/// if no effect was made.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void BossRandomExplode()
    {
        RefInfo info;
        Monster ret;
        for (int i = 0; i < refBossExplode.Count; ++i)
        {
            info = refBossExplode[i];
            if (info.ecd > 0)
            {
                info.ecd -= Time.deltaTime;
                continue;
            }
            if (StoryMgr.GetInstance().allMonsters.Count <= 0)
                continue;
            for (int j = 0; j < StoryMgr.GetInstance().allMonsters.Count; ++j)
            {
                ret = StoryMgr.GetInstance().allMonsters[j];
                // Integer division groups ids by thousands; for example 1005 / 1000 = 1 passes,
                // while 2005 or 999 fail.
                if (ret.id / 1000 != 1)
                    continue;
                Vector3 xz = info.reftrans.position;
                Vector2 tPos = new Vector2(xz.x, xz.z);
                Vector2 monPos = new Vector2(ret.transform.position.x, ret.transform.position.z);
                if (Vector2.Distance(tPos, monPos) < 7)
                {
                    GameObject ps = null;
                    ps = ParticleSystemMgr.GetInstance().GenParticleSystem("FeiJiBaoZa02", info.reftrans.position, Quaternion.Euler(0, 0, 0), true, 0.0f);
                    if (ps != null)
                        info.ecd = ps.GetComponentInChildren<ParticleSystem>().duration + Random.Range(3f, 7f);
                    else
                        info.ecd = 1;
                    break;
                }
            }
        }
    }
    
	/// <summary>
	/// Keeps ships in step with StoryMgr.allMonsters. First it drops ships that are dead, cleared
	/// or inactive, ending their effects and sounds. Then it adds a record for each friendly type-0
	/// monster not yet tracked and collects its reference points.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void ShipUpdate()
    {
        for (int i = 0; i < ships.Count; ++i)
        {
            ShipInfo si = ships[i];
            if (!si.ship.isDie && !si.ship.clear && si.ship.gameObject.activeSelf)
                continue;
            for (int j = 0; j < si.allRefs.Count; ++j)
            {
                RefInfo ri = si.allRefs[j];
                if (ri.shootps != null)
                {
                    ri.shootps.GetComponent<ParticleScaling>().life = 0.01f;
                    ri.shootps = null;
                }
                if (ri.sound != null)
                {
                    ri.sound.source.Stop();
                    ri.sound.source.clip = null;
                    ri.sound = null;
                }
                if (ri.smokeps != null)
                {
                    ri.smokeps.GetComponent<ParticleScaling>().life = 0.01f;
                    ri.smokeps = null;
                }
            }
            si.allRefs.Clear();
            ships.Remove(si);
            // Stepping back after Remove keeps the loop from skipping the record that moved into
            // this index.
            --i;
        }
        Monster m;
        ShipInfo newShip;
        for (int i = 0; i < StoryMgr.GetInstance().allMonsters.Count; ++i)
        {
            m = StoryMgr.GetInstance().allMonsters[i];
            if (m.type != 0)
                continue;
            if (m.enemy)
                continue;
            int find = 0;
            for (int j = 0; j < ships.Count; ++j)
            {
                ShipInfo chip = ships[j];
                if (chip.ship == m)
                {
                    find = 1;
                    break;
                }
            }
            if (find == 1)
                continue;
            newShip = new ShipInfo();
            newShip.ship = m;
            ships.Add(newShip);
            // Passing true includes inactive children, so points under currently hidden parts are
            // registered too.
            Transform[] objt = m.transform.GetComponentsInChildren<Transform>(true);
            for (int k = 0; k < objt.Length; ++k)
            {
                Transform t = objt[k];
                // Barrel transforms whose names start with "paoguan" get a PaoRotation, or have an
                // existing one re-enabled. They are not recorded as points.
                if (t.name.StartsWith("paoguan"))
                {
                    if (t.gameObject.GetComponent<PaoRotation>() == null)
                    {
                        t.gameObject.AddComponent<PaoRotation>();
                    }
                    else
                    {
                        t.gameObject.GetComponent<PaoRotation>().enabled = true;
                    }
                    continue;
                }

                // Only exact names become points; any other child is ignored.
                switch (t.name)
                {
                    case "ref_pao":
                        {
                            RefInfo tmp = new RefInfo();
                            tmp.reftrans = t;
                            tmp.type = 1;
                            newShip.allRefs.Add(tmp);
                        }
                        break;
                    case "ref_qiang":
                        {
                            RefInfo tmp = new RefInfo();
                            tmp.reftrans = t;
                            tmp.type = 2;
                            newShip.allRefs.Add(tmp);
                        }
                        break;
                    case "ref_shui":
                        {
                            RefInfo tmp = new RefInfo();
                            tmp.reftrans = t;
                            tmp.type = 3;
                            newShip.allRefs.Add(tmp);
                        }
                        break;
                }
            }
        }
    }
}
