/*
 * Moves one battle unit along a waypoint path, keeps its progress in step with a target waypoint
 * index, and handles hit feedback, reward pickups and boss-specific setup. Start sorts the unit by
 * layer, swaps unlit shaders so materials can be brightened, runs SpecialInit to load waypoints
 * and per-SizeType state, and maps each BoxCollider transform to this monster in a shared cache
 * that OnDestroy clears. Each frame, Update runs SyncPosition to turn the gap between curWayPoint
 * and cliWayPoint into a speed multiplier, then Move steers and advances through GetNextPoint,
 * which fires that waypoint's events. ResetData and InitData prepare a reused instance, with
 * needInit gating InitData.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using ProtoMsg;
using Data.Model.Battle;
using DG.Tweening;
using Helpers;
using Data;

public partial class Monster : MonoBehaviour
{
    #region ColliderRect
    /// <summary>
    /// Filled in Start from every child BoxCollider; OnDestroy walks this same array to remove
    /// those transforms from the shared map, so replacing it in between would leave stale entries.
    /// </summary>
    public BoxCollider[] ColliderList;

    /// <summary>
    /// Only used in a test room: Update steps this index along wayPoints on a local timer and
    /// copies index + 1 into cliWayPoint, which SyncPosition then chases.
    /// </summary>
    private int mCurWayPointIdx = 0;
    /// <summary>
    /// Seconds left before the test-room index moves on; set to the segment length divided by
    /// data.velocity.
    /// </summary>
    private float mArriveNeedTime = 0f;
    #endregion

    public bool enemy = true;
    /// <summary>
    /// Set in Start from the layer: 1 for FeiJi, 0 for Chuan, 3 for Building. Move applies banking
    /// only when it is 1, and UpdateBuildingPos snaps position only when it is 3.
    /// </summary>
    public int type = 0;
    public BuildingInfo info = null;
    /// <summary>
    /// Set by Clear: makes CanWork false, pins speedAdded at 1 in SyncPosition and stops
    /// GetNextPoint from running waypoint events.
    /// </summary>
    public bool clear = false;
    public MonsterData data = null;
    /// <summary>
    /// id / 1000 == 1, so ids 1000 to 1999, marks the unit as not an enemy in Start and InitData;
    /// the id also keys way-event lookups together with curWayPoint and path.
    /// </summary>
    public int id;
    /// <summary>
    /// Waypoint path id; SpecialInit loads wayPoints only when it is above zero.
    /// </summary>
    public int path;
    public int insID;
    public Vector3 curTargetPos;
    public Vector3 curTargetDir;
    public Animator anim;
    /// <summary>
    /// BeShootServer overwrites it with the given value, BeShootLocal subtracts damage from it, and
    /// BossHurtState divides it by data.hpmax.
    /// </summary>
    public float life;
    /// <summary>
    /// When positive, BeShootLocal counts hits down instead of subtracting damage, and calls Die
    /// when it reaches zero.
    /// </summary>
    public int lifeCount;
    public float speed;
    public float angular;
    /// <summary>
    /// While positive, Update only counts it down and neither syncs nor moves the unit; way event
    /// 14 sets it when its speed factor is zero or less.
    /// </summary>
    public float stopTime = 0;
    /// <summary>
    /// Once event 14 sets it, GetNextPoint restores base velocity and angular speed at every
    /// waypoint index divisible by 10.
    /// </summary>
    public bool speedChange = false;
    /// <summary>
    /// Index into wayPoints of the point the unit is heading for. It is -1 until SpecialInit places
    /// the unit, which keeps Update from moving it.
    /// </summary>
    public int curWayPoint;
    /// <summary>
    /// Waypoint index SyncPosition tries to match. Clear and the long-lag branch of SyncPosition
    /// push it to wpCountMax - 1.
    /// </summary>
    public int cliWayPoint = 0;
    /// <summary>
    /// Seconds of travel beyond cliWayPoint; SpecialInit uses it to place a unit joining mid-path,
    /// after subtracting any stop configured there.
    /// </summary>
    public float cliTime = 0;
    public int cliState = 0;
    public float cliDelay = 0;
    public float calcDelay = 0;
    /// <summary>
    /// Tint passed to SetColor for 0.25 s by each hit handler.
    /// </summary>
    private static Color mDefalutHurt = new Color(0.5f, -0.1f, -0.1f);

    public float gravity = 0;
    public Transform shadow;
    public bool isDie = false;

    private int lineOrHelix = 0;
    private float rAngel = 0;
    private float rSpeedRandom = 0f;

    private Vector3 secAxis;
    private Vector3 secPoint;
    private float rangeOfLighting;
    private float bombInterval;
    private int hurtPointIndex = 0;
    private Transform psOfwater;
    private GameObject fallParticle;
    /// <summary>
    /// Child transforms whose names start with ref0, gathered by SpecialInit. Smoke picks the one
    /// closest to a hit, and IsVisible tests each against the camera.
    /// </summary>
    private List<Transform> hurtPoint = new List<Transform>();
    /// <summary>
    /// Smoke returns early once this holds half of data.SizeType entries. OnDisable and OnDestroy
    /// expire each particle and empty the list.
    /// </summary>
    private List<hurtPointPs> hurtPs = new List<hurtPointPs>();
    /// <summary>
    /// Child transforms whose names start with ref1, gathered by SpecialInit.
    /// </summary>
    private List<Transform> bossHurtPoint = new List<Transform>();
    private List<hurtPointPs> bossHurtPs = new List<hurtPointPs>();
    /// <summary>
    /// Only rises in BossHurtState: 0 above 80% life, then 1, 2 and 3 once life falls below 80%,
    /// 50% and 20%; ResetData returns it to 0.
    /// </summary>
    private int hurtState = 0;
    /// <summary>
    /// Loaded per path by SpecialInit; BindWayPoints shifts every entry in place.
    /// </summary>
    private Vector3[] wayPoints;
    /// <summary>
    /// Materials from Start whose shader was swapped to a custom version, or that already use the
    /// flow-light shader.
    /// </summary>
    private List<Material> brightMaterials = new List<Material>();
    private float changeBrightTime = 0;
    private float bright = 0;

    private int beKilledUserID = 0;
    /// <summary>
    /// Non-zero means SetBright already accepted a light from that user; only ResetData clears it.
    /// </summary>
    private int beLightingUserID = 0;

    private float changeColorTime = 0;
    private Color groundColor;
    private Quaternion mainRot;
    public float allDist;
    public float delayTime;
    /// <summary>
    /// Multiplier that Update applies to both speed and angular; SyncPosition rewrites it each
    /// moving frame.
    /// </summary>
    private float speedAdded = 1f;
    /// <summary>
    /// While positive, SyncPosition adds accelerateTime / speed to the multiplier and counts it
    /// down.
    /// </summary>
    public float accelerateTime = 0f;
    public float showAccelerateTime;


    private bool overWater = false;
    /// <summary>
    /// Set by Sink; IsVisible returns false while it holds.
    /// </summary>
    public bool sinkHind = false;

    public Monster boss;
    /// <summary>
    /// r1 and r2 spread spawn positions: InitBomb scales them by 4 and 8, InitMissile by 10 and 8.
    /// </summary>
    public float r1 = 0;
    public float r2 = 0;
    public int callCount = 0;
    private Transform aroundPos;
    /// <summary>
    /// Set one above the largest aroundId held by any unit of the same SizeType (-3 or -5), then
    /// used as the child name under the boss's around nodes.
    /// </summary>
    public int aroundId = 0;
    private float aroundSpeed = 8.5f;
    public bool canKill = false;
    public int aroundCount = 0;

    public bool beLinked = false;
    public float linkedTime = 0;

    public GameObject dianjiParticle;

    private Transform deathPoint;

    /// <summary>
    /// Pairs a hurt point with the particle object shown on it; Smoke matches entries by p.
    /// </summary>
    private class hurtPointPs
    {
        public Transform p;
        public GameObject ps;
    }
    /// <summary>
    /// Pairs a reference transform with a particle; InitShield expires the entries whose refTrans
    /// name starts with ref2 plus the colour digit.
    /// </summary>
    private class EnergyInfo
    {
        public Transform refTrans;
        public GameObject ps;
    }
    private List<EnergyInfo> energyInfos = new List<EnergyInfo>();
    private float[] genShieldTime;
    public int callPosID = 0;
    /// <summary>
    /// ShieldOpen and ShieldClose keep this in step with the active state of the jingyu_tx child.
    /// </summary>
    public bool shield;
    public int aimHeroUserId = 0;
    public Vector3 firstPos;
    public bool isCannon;
    private Vector3 bombPos;
    private float rotateAngle;
    private int rotateEndPos;
    private float curAngle;
    private int shake = 0;

    private Animation eventAnim;
    /// <summary>
    /// Waypoint index at which GetNextPoint stops eventAnim; ResetData sets it to -1.
    /// </summary>
    private int eventAnimEnd;
    private float delayInactive = 0;
    public bool needInit = false;
    public Monster bindBoss;
    /// <summary>
    /// When set, hit tint, smoke and the gold spawn position go to this unit instead of to this
    /// one.
    /// </summary>
    public Monster bindBossMon;
    public bool bindStartPos = false;
    public Vector3 startPos;
    public static GUIStyle labelStyle = new GUIStyle();

    /// <summary>
    /// False once the unit is dying, has been cleared, or has no life left.
    /// </summary>
    public bool CanWork {
        get {
			return !(isDie || clear || life<=0);		}
	}

    /// <summary>
    /// Runs once when the component starts. The steps must stay in this order: layer type and
    /// shader swaps come first, then SpecialInit, which needs data and path already assigned, and
    /// collider registration comes last.
    /// </summary>
    public void Start()
    {
        // -1 keeps Update from moving the unit until SpecialInit below picks a waypoint.
        curWayPoint = -1;

        if (base.gameObject.layer == LayerMask.NameToLayer("FeiJi"))
        {
            type = 1;
        }
        else if (base.gameObject.layer == LayerMask.NameToLayer("Chuan"))
        {
            type = 0;
            // The water effect is moved under the scene's ParticleSystems object so it no longer
            // follows this hierarchy; that is why OnDisable and OnDestroy handle it by hand.
            psOfwater = base.transform.FindChild("quzujian_tx");
            if (psOfwater != null)
            {
                psOfwater.parent = GameObject.Find("ParticleSystems").transform;
            }
        }
        else if (base.gameObject.layer == LayerMask.NameToLayer("Building"))
        {
            type = 3;
            // Buildings switch on every direct child, then hide the feixu child.
            SetChildActive(this.transform, true);

            //描边
            var outline = base.gameObject.transform.FindChild("feixu");
            if (outline != null)
            {
                outline.gameObject.SetActive(false);
            }
        }

        // The shadow is lifted to the unit's parent so it no longer inherits the unit's transform;
        // because it stops being a child, OnDestroy must destroy it explicitly.
        shadow = base.transform.FindChild("shadow");
        if (shadow != null)
            shadow.parent = base.transform.parent;

        brightMaterials.Clear();
        // Renderer.materials gives per-renderer material instances, so swapping shaders here does
        // not touch shared materials. Each built-in unlit shader gets a custom counterpart found
        // by name, or loaded from Resources when Shader.Find fails, and the material is kept for
        // brightening.
        Renderer[] renderers = base.gameObject.GetComponentsInChildren<Renderer>();
        foreach (var ren in renderers)
        {
            foreach (var mat in ren.materials)
            {
                if (mat == null)
                    continue;
                if (mat.shader == null)             //解决Shader找不到
                    continue;
                if (mat.shader.name == "Unlit/Texture")
                {
                    mat.shader = TryGetShader("Custom/Unlit-Texture", "Shader/Unlit-Normal");
                    brightMaterials.Add(mat);
                }
                else if (mat.shader.name == "Unlit/Transparent")
                {
                    mat.shader = TryGetShader("Custom/Unlit-Transparent1", "Shader/Unlit-Alpha1");
                    brightMaterials.Add(mat);
                }
                else if (mat.shader.name == "Unlit/Transparent Cutout")
                {
                    mat.shader = TryGetShader("Custom/Unlit-TransparentCutout", "Shader/Unlit-AlphaTest");
                    brightMaterials.Add(mat);
                }
                else if (mat.shader.name == "Custom/Unlit-Transparent3")
                {
                    mat.shader = TryGetShader("Custom/Unlit-Transparent3", "Shader/Unlit-Alpha3");
                    brightMaterials.Add(mat);
                }
                else if (mat.shader.name == "Custom/shader_flowlight_unlit")
                {
                    brightMaterials.Add(mat);
                }
            }
        }

        // SpecialInit loads waypoints and places the unit; UpdateBuildingPos then overrides the
        // position for buildings only.
        SpecialInit();
        UpdateBuildingPos();

        if (id / 1000 == 1)
        {
            enemy = false;
        }

        // Every child BoxCollider transform maps back to this monster in the shared cache, so a
        // hit on any collider resolves to the unit. A transform already in the map is overwritten.
        ColliderList = base.gameObject.GetComponentsInChildren<BoxCollider>();
        var dic = Core.Singleton<Data.Model.Battle.BattleCache>.Inst.Trans2MonDic;
        for (int i = 0; i < ColliderList.Length; i++)
        {
            var collider = ColliderList[i];
            if (collider == null)
            {
                Debug.LogError("collider == null");
                continue;
            }
            dic[collider.transform] = this;
        }
    }

    /// <summary>
    /// Looks the shader up by name, then falls back to a Resources asset. It returns null when both
    /// fail, and the caller assigns that result anyway.
    /// </summary>
    private Shader TryGetShader(string shaderPath, string defShaderPath)
    {
        Shader shader = Shader.Find(shaderPath);
        if (shader == null)
            shader = (Resources.Load(defShaderPath, typeof(Shader)) as Shader);
        return shader;
    }

    /// <summary>
    /// Only direct children are toggled; deeper descendants keep their own active flag.
    /// </summary>
    private void SetChildActive(Transform father, bool state)
    {
        foreach (Transform t in father)
        {
            t.gameObject.SetActive(state);
        }
    }

    /// <summary>
    /// Returns a reused instance to spawn defaults. overWater, canKill and shield become true here,
    /// although their field initialisers are false. curWayPoint goes back to -1, so Update stays
    /// idle until a path is set up again. Waypoints are not reloaded here; InitData does that when
    /// needInit is set.
    /// </summary>
    public void ResetData()
    {
        enemy = true;
        info = null;
        clear = false;
        life = 1f;
        stopTime = 0;
        curWayPoint = -1;
        cliWayPoint = 0;
        cliTime = 0;
        cliState = 0;
        cliDelay = 0;
        calcDelay = 0;
        gravity = 0;
        isDie = false;
        rAngel = 0;
        rangeOfLighting = 0;
        bombInterval = 0;
        hurtPointIndex = 0;
        changeBrightTime = 0;
        bright = 0;
        beKilledUserID = 0;
        beLightingUserID = 0;
        changeColorTime = 0;
        groundColor = Color.black;
        mainRot = Quaternion.identity;
        allDist = 0;
        delayTime = 0;
        speedAdded = 1f;
        overWater = true;
        sinkHind = false;
        boss = null;
        r1 = r2 = 0;
        callCount = 0;
        aimHeroUserId = 0;
        aroundId = 0;
        aroundSpeed = 8.5f;
        canKill = true;
        aroundCount = 0;
        shield = true;
        eventAnim = null;
        eventAnimEnd = -1;
        delayInactive = 0;
        linkedTime = 0;
        beLinked = false;
        hurtState = 0;
        bindBoss = null;
        bindBossMon = null;
        bindStartPos = false;
        ResetTestData();
    }

    /// <summary>
    /// One-shot reinitialisation guarded by needInit, for an instance whose Start already ran. It
    /// repeats Start's SpecialInit, building placement and enemy check, and data id 51 also opens
    /// its shield.
    /// </summary>
    public void InitData()
    {
        if (needInit)
        {
            needInit = false;
            SpecialInit();
            UpdateBuildingPos();
            if (id / 1000 == 1)
            {
                enemy = false;
            }
            if (data.id == 51)
            {
                ShieldOpen();
            }
        }
    }

    /// <summary>
    /// Ignored for SizeType -1 and for non-enemies. The first light that lands while the unit is
    /// visible wins, because beLightingUserID stays non-zero until ResetData. A call with user_id 0
    /// leaves the slot open for the next caller.
    /// </summary>
    public void SetBright(float value, float time, int user_id = 0)
    {
        if (data.SizeType == -1)
            return;
        if (enemy)
        {
            if (beLightingUserID == 0 && IsVisible())
            {
                bright = value;
                changeBrightTime = time;
                beLightingUserID = user_id;
            }
        }
    }

    /// <summary>
    /// Stores the tint and its duration, and a later call overwrites an earlier one; SizeType -1
    /// units ignore it.
    /// </summary>
    public void SetColor(Color col, float time)
    {
        if (data.SizeType == -1)
            return;
        groundColor = col;
        changeColorTime = time;
    }

    /// <summary>
    /// Marks the unit as linked for 0.3 s and spawns a dianji particle at its position; OnDisable
    /// hides that particle.
    /// </summary>
    public void BeLinked()
    {
        beLinked = true;
        linkedTime = 0.3f;
        dianjiParticle = ParticleSystemMgr.GetInstance().GenParticleSystem("dianji", false);
        dianjiParticle.transform.position = base.transform.position;
    }

    /// <summary>
    /// Shifts the whole path, the unit and its current target by the gap between refPos and the
    /// first waypoint, so the path starts at refPos. It runs once until ResetData clears
    /// bindStartPos. For example, with first point (0,0,10) and refPos (2,0,10), everything moves
    /// by (2,0,0).
    /// </summary>
    public void BindWayPoints(Vector3 refPos)
    {
        if (!bindStartPos)
        {
            bindStartPos = true;
            startPos = refPos;
            var offset = startPos - wayPoints[0];

            for (int i = 0; i < wayPoints.Length; ++i)
            {
                wayPoints[i] += offset;
            }

            base.transform.position += offset;
            curTargetPos += offset;
        }
    }

    /// <summary>
    /// Movement needs the unit alive, waypoints loaded and curWayPoint set; a positive stopTime
    /// freezes it. SyncPosition must run before Move because Move uses the multiplier it sets. The
    /// test-room part below runs even for dead units.
    /// </summary>
    void Update()
    {
        if (!isDie && wayPoints != null && curWayPoint >= 0)
        {
            if (stopTime > 0)
                stopTime -= Time.deltaTime;
            else
            {
                SyncPosition();
                Move(speed * speedAdded, angular * speedAdded);
            }
        }
        if (!GlobalMono.GetInstance().IsTestRoom) { return; }

        // When the timer runs out, the index steps forward one segment and the timer becomes that
        // segment's length over data.velocity. For example, a 10-unit segment at velocity 5 waits
        // 2 s before the next step.
        if (mArriveNeedTime <= 0)
        {
            // Stepping ends once the index reaches 98, and it never starts from below -1.
            if (mCurWayPointIdx >= 98)
            {
                return;
            }
            if (mCurWayPointIdx < -1)
            {
                return;
            }

            mCurWayPointIdx += 1;
            Vector3 from = wayPoints[mCurWayPointIdx];
            Vector3 to = wayPoints[mCurWayPointIdx + 1];
            float dist = Vector3.Distance(from, to);
            mArriveNeedTime = dist / data.velocity;
            cliWayPoint = mCurWayPointIdx + 1;
        }
        else
        {
            mArriveNeedTime -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Returns the stepper to -1, so the first Update step reads the segment from point 0 to point
    /// 1.
    /// </summary>
    private void ResetTestData()
    {
        if (!GlobalMono.GetInstance().IsTestRoom) { return; }
        mCurWayPointIdx = -1;
        mArriveNeedTime = 0f;
    }

    /// <summary>
    /// Converts how far curWayPoint is behind or ahead of cliWayPoint into speedAdded. Being
    /// exactly 10 points behind counts as on schedule. Further behind, the unit gains 0.1 per extra
    /// point; ahead, it loses 0.1 per point. For example, with curWayPoint 20 and cliWayPoint 35,
    /// sub is 5 and the multiplier starts at 1.5. With curWayPoint 13 and cliWayPoint 10, the
    /// multiplier is 0.7.
    /// </summary>
    void SyncPosition()
    {
        // Cleared units run at plain speed, since Clear has already raised their base speed.
        if (clear)
        {
            speedAdded = 1f;
            return;
        }
        //差点步数
        int index = curWayPoint + 10;
        // An accelerate burst overrides the catch-up logic. It ends as soon as the unit is fewer
        // than 10 points behind, unless cliWayPoint is within the last 10 points. Otherwise it
        // decays, for example accelerateTime 2 at speed 4 gives 1.5.
        if (accelerateTime > 0)
        {
            if (index > cliWayPoint && cliWayPoint <= GlobalConstants.wpCountMax - 10)
            {
                accelerateTime = 0;
                speedAdded = 1f;
                return;
            }
            accelerateTime = Mathf.Max(0, accelerateTime - Time.deltaTime);
            speedAdded = 1f + accelerateTime * 1f / speed;
            return;
        }

        if (index <= cliWayPoint)
        {
            int sub = cliWayPoint - index;
            speedAdded = 1f + sub * 0.1f;
            // At the first waypoint there is no previous point to measure the segment from, so the
            // whole-point bonus stands.
            if (curWayPoint <= 0)
                return;
            // b is the current segment length and a the distance still to go, so 1 - a/b is the
            // fraction covered. Up to 0.1 is removed as the segment completes, which smooths the
            // drop to the next point's bonus. The result never falls below 1.
            float b = Vector3.Distance(wayPoints[curWayPoint - 1], curTargetPos);
            float a = Vector3.Distance(base.transform.position, curTargetPos);
            speedAdded -= (1f - a / b) * 0.1f;
            speedAdded = Mathf.Max(1, speedAdded);
        }
        else if (curWayPoint <= cliWayPoint)
        {
            // Within the window, a slowdown left from running ahead is eased to at least 1 - 0.1 ×
            // (cliWayPoint - curWayPoint). That reaches 1 when the indices match; a multiplier
            // already at 1 or above is left alone.
            if (speedAdded < 1f)
            {
                int sub = cliWayPoint - curWayPoint;
                speedAdded = Mathf.Max(1f - sub * 0.1f, speedAdded);
            }
        }
        else
        {
            //异常处理（服务器发过来了有延迟）
            int sub = curWayPoint - cliWayPoint;
            speedAdded = Mathf.Max(0, 1f - sub * 0.1f);
            delayTime += Time.deltaTime;
            if (delayTime > 5f)
            {
                delayTime = 0;
                cliWayPoint = GlobalConstants.wpCountMax - 1;
            }
        }
    }

    /// <summary>
    /// Advances curWayPoint by one and aims curTargetPos at that point, with z negated on a
    /// mirrored client. At the last point it returns false and changes nothing. With trigger set
    /// and the unit not cleared, the events of the index being left fire first, because the lookup
    /// uses the value before the increment.
    /// </summary>
    private bool GetNextPoint(bool trigger = true)
    {
        if (curWayPoint >= wayPoints.Length - 1)
        {
            return false;
        }

        if (trigger && !clear)
        {
            if (speedChange && curWayPoint % 10 == 0)
            {
                speed = data.velocity;
                angular = data.angularVelocity;
            }
            // A roll from event -4 ends on reaching its end index; Move then lerps curAngle back
            // toward 0.
            if (curWayPoint == rotateEndPos)
            {
                rotateEndPos = 0;
                rotateAngle = 0;
            }

            var eventData = Core.Singleton<DataMgr>.Inst.GetWayEventData(id, curWayPoint, path);
            if (eventData != null)
            {
                // Offline only: events 2 and 4 fire parameter1 missiles, the first parameter2 of
                // them with aimHero 1, each with five random values in 0..1. Event -2 scales speed
                // and turning by parameter1.
                if (GameMgr.offlineMode)
                {
                    switch (eventData.eventtype)
                    {
                        case 2://随机炮弹
                            {
                                TaskController.GetInstance().taskBossBlackScript.bossShootTime++;
                                var childAnim = base.GetComponentInChildren<Animation>();
                                if (childAnim != null)
                                    childAnim.Play();
                                // Parameters are parsed with int.Parse on each loop test, so a
                                // non-numeric value throws FormatException. For example,
                                // parameter1 3 with parameter2 1 sends one aimed missile and two
                                // unaimed.
                                for (int count = 0; count < int.Parse(eventData.parameter1); count++)
                                {
                                    int aimHero = count < int.Parse(eventData.parameter2) ? 1 : 0;
                                    float[] pos = { UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value };
                                    GenMissile(0, GameMgr.userID, aimHero, pos);
                                }
                                break;
                            }
                        case 3:
                            break;
                        case 4:
                            {
                                base.GetComponent<Animator>().SetTrigger("fashe");
                                for (int count = 0; count < int.Parse(eventData.parameter1); count++)
                                {
                                    int aimHero = count < int.Parse(eventData.parameter2) ? 1 : 0;
                                    float[] pos = { UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value };
                                    GenMissile(0, GameMgr.userID, aimHero, pos);
                                }
                                break;
                            }
                        case -2:
                            speed = data.velocity * float.Parse(eventData.parameter1);
                            angular = data.angularVelocity * float.Parse(eventData.parameter1);
                            break;
                    }
                }

                // Always run: -3 plays the sound named by parameter2, through PlaySoundSingle when
                // parameter1 is 1. -1 plays the child animation until waypoint parameter1. -4
                // rolls to parameter1 degrees until waypoint parameter2. 14 scales speed by
                // parameter1, or pauses for parameter2 seconds when the factor is 0 or less.
                switch (eventData.eventtype)
                {
                    case -3:
                        if (int.Parse(eventData.parameter1) == 1)
                            AudioMgr.GetInstance().PlaySoundSingle(eventData.parameter2, false, true);
                        else
                            AudioMgr.GetInstance().PlaySound(eventData.parameter2, false, false, 1, false);
                        break;
                    case -1:
                        eventAnim = base.GetComponentInChildren<Animation>();
                        if (eventAnim != null)
                            eventAnim.Play();
                        this.eventAnimEnd = int.Parse(eventData.parameter1);
                        break;
                    case -4:
                        //旋转
                        rotateAngle = float.Parse(eventData.parameter1);
                        rotateEndPos = int.Parse(eventData.parameter2);
                        break;
                    case 14:
                        if (float.Parse(eventData.parameter1) > 0)
                        {
                            speed = data.velocity * float.Parse(eventData.parameter1);
                            angular = data.angularVelocity * float.Parse(eventData.parameter1);
                            speedChange = true;
                        }
                        else
                        {
                            stopTime = float.Parse(eventData.parameter2);
                        }
                        break;
                }
            }

            // Checked on every triggered step, so the animation stops on the step that leaves
            // index eventAnimEnd.
            if (eventAnim != null && curWayPoint == eventAnimEnd)
                eventAnim.Stop();
        }

        curWayPoint++;
        curTargetPos = wayPoints[curWayPoint];

        if (Core.Singleton<GlobalClient>.Inst.IsMirror())
        {
            curTargetPos.z = -curTargetPos.z;
        }

        return true;
    }

    /// <summary>
    /// Steps back one point without events, with the same mirroring as GetNextPoint; it returns
    /// false at index 0.
    /// </summary>
    private bool GetPrePoint()
    {
        if (curWayPoint <= 0)
        {
            return false;
        }

        curWayPoint--;
        curTargetPos = wayPoints[curWayPoint];

        if (Core.Singleton<GlobalClient>.Inst.IsMirror())
        {
            curTargetPos.z = -curTargetPos.z;
        }

        return true;
    }

    /// <summary>
    /// Faces the next waypoint without advancing curWayPoint, leaving curTargetPos on that next
    /// point.
    /// </summary>
    public bool LookAtNextPoint()
    {
        if (curWayPoint >= wayPoints.Length - 1)
        {
            return false;
        }
        curTargetPos = wayPoints[curWayPoint + 1];

        if (Core.Singleton<GlobalClient>.Inst.IsMirror())
        {
            curTargetPos.z = -curTargetPos.z;
        }

        this.transform.LookAt(curTargetPos);

        curTargetDir = (this.transform.forward);

        return true;
    }

    /// <summary>
    /// Moves the unit dist units forward along the path at once, passing points without events. A
    /// final triggered step then fires the reached point's events and aims the unit past it. For
    /// example, with points 10 apart, curWayPoint 0 and dist 25, the unit lands on 1 and 2, moves 5
    /// toward 3, and then targets 4. At the last point nothing moves.
    /// </summary>
    public void GoAhead(float dist)
    {
        if (dist <= 0)
        {
            return;
        }

        bool isArrive = false;
        float distTileToCurPos = 0;

        while (GetNextPoint(false))
        {
            isArrive = true;
            distTileToCurPos = Vector3.Distance(this.transform.position, curTargetPos);
            if (distTileToCurPos > dist)
            {
                Vector3 direction = (this.curTargetPos - this.transform.position);
                direction.Normalize();
                this.transform.position += direction * dist;
                break;
            }

            this.transform.position = curTargetPos;
            dist -= distTileToCurPos;
        }

        if (!isArrive)
        {
            return;
        }
        GetNextPoint(true);
        this.transform.LookAt(curTargetPos);
        this.curTargetDir = (this.transform.forward);
    }

    /// <summary>
    /// Same walk as GoAhead but toward earlier points through GetPrePoint. It ends with the same
    /// forward triggered step, so the unit is left aimed at the point after the one it stopped
    /// short of.
    /// </summary>
    public void GoBack(float dist)
    {
        if (dist <= 0)
        {
            return;
        }

        bool isArrive = false;
        float distTileToCurPos = 0;

        while (GetPrePoint())
        {
            isArrive = true;
            distTileToCurPos = Vector3.Distance(this.transform.position, curTargetPos);
            if (distTileToCurPos > dist)
            {
                Vector3 direction = (this.curTargetPos - this.transform.position);
                direction.Normalize();
                this.transform.position += direction * dist;
                break;
            }

            this.transform.position = curTargetPos;
            dist -= distTileToCurPos;
        }

        if (!isArrive)
        {
            return;
        }
        GetNextPoint(true);
        this.transform.LookAt(curTargetPos);
        this.curTargetDir = (this.transform.forward);
    }

    /// <summary>
    /// Steers and moves the unit for one frame. Rotation lerps toward the target at deltaTime ×
    /// realAngular. A -4 roll overrides z; otherwise type 1 units bank. Position spends the whole
    /// frame's distance budget, crossing waypoints if needed. It returns false only after reaching
    /// the last waypoint, when Battle removes the unit.
    /// </summary>
    private bool Move(float realSpeed, float realAngular)
    {
        if (realSpeed == 0 && realAngular == 0)
        {
            return true;
        }

        if (curTargetPos != this.transform.position)
        {
            curTargetDir = curTargetPos - this.transform.position;
            curTargetDir.Normalize();
            mainRot = Quaternion.LookRotation(curTargetDir);
            this.transform.rotation = Quaternion.Lerp(this.transform.rotation, mainRot, Time.deltaTime * realAngular);
        }

        curAngle = Mathf.Lerp(curAngle, rotateAngle, Time.deltaTime * realAngular);
        if (rotateAngle != 0)
        {
            this.transform.rotation = Quaternion.Euler(this.transform.rotation.eulerAngles.x, this.transform.rotation.eulerAngles.y, curAngle);
        }
        else
        {
            Vector3 localTarget = this.transform.InverseTransformPoint(curTargetPos).normalized;
            if (type == 1)
            {
                // localTarget.x is the target's sideways offset in -1..1, so a target on the
                // positive-x side rolls by a negative z angle. For example, x 0.5 with realAngular
                // 2 adds -5 degrees this frame, then the roll is clamped to ±data.maxAngle.
                this.transform.rotation *= Quaternion.Euler(0, 0, -localTarget.x * realAngular * 5f);
                float angleZ = this.transform.rotation.eulerAngles.z;
                // eulerAngles.z runs 0..360; folding it to -180..180 lets the clamp and curAngle
                // use signed angles, so 350 becomes -10.
                if (angleZ > 180f)
                    angleZ -= 360f;
                if (angleZ > data.maxAngle)
                    this.transform.rotation = Quaternion.Euler(this.transform.rotation.eulerAngles.x, this.transform.rotation.eulerAngles.y, data.maxAngle);
                if (angleZ < -data.maxAngle)
                    this.transform.rotation = Quaternion.Euler(this.transform.rotation.eulerAngles.x, this.transform.rotation.eulerAngles.y, -data.maxAngle);
                curAngle = this.transform.rotation.eulerAngles.z;
                if (curAngle > 180f)
                    curAngle -= 360f;
            }
        }

		// Time budget still unspent this frame; crossing a waypoint consumes part of it.
		var delTime = Time.deltaTime;
        while (true)
		{
            Vector3 nextPos = Vector3.MoveTowards(this.transform.position, curTargetPos, realSpeed * delTime);
			float distTileToCurPos = Vector3.Distance(this.transform.position, curTargetPos);
            // When the target is farther than one step, take the step and finish; otherwise it is
            // reached within this frame.
            if (distTileToCurPos > Vector3.Distance(this.transform.position, nextPos))
            {
                this.transform.position = nextPos;
                return true;
            }

            // Reaching the last waypoint removes the unit from Battle. SizeType -1 units in task
            // type 16 also run ClearHangmu, and the time of leaving is stored by insID.
            if (curWayPoint == wayPoints.Length - 1)
            {
                Core.MonSingleton<Battle>.Inst.RemoveMon(this);
                if (data.SizeType == -1 && CurTaskData.data != null && CurTaskData.data.type == 16)
                {
                    ClearHangmu();
                }
                Data.AppCache.BattleCache.MonDieTimeMap[insID] = Time.realtimeSinceStartup;
                return false;
            }

            // Snaps onto the reached waypoint and charges the time that segment took; for example,
            // 3 units at speed 6 uses 0.5 s before looping onto the next segment.
            this.transform.position = curTargetPos;
            if (!GetNextPoint(true))
            {
                return true;
            }
            delTime -= distTileToCurPos / realSpeed;
        }
    }

    /// <summary>
    /// Finds the ref0 hurt point nearest to the hit and checks whether hurtPs already has a
    /// particle there. It returns first when there are no hurt points or, for non-boss units, when
    /// hurtPs holds at least half of SizeType entries, so SizeType 4 stops at 2.
    /// </summary>
    void Smoke(Vector3 pos)
    {
        if (hurtPoint.Count <= 0)
            return;
        if (hurtPs.Count >= data.SizeType * 0.5f && data.SizeType != -1)
            return;

        Transform mindPoint = hurtPoint[0];
        float minDist = Vector3.Distance(pos, hurtPoint[0].position);
        for (int i = 1; i < hurtPoint.Count; ++i)
        {
            if (minDist > Vector3.Distance(pos, hurtPoint[i].position))
            {
                minDist = Vector3.Distance(pos, hurtPoint[i].position);
                mindPoint = hurtPoint[i];
            }
        }
        bool isSmoke = false;
        for (int i = 0; i < hurtPs.Count; ++i)
        {
            if (hurtPs[i].p.Equals(mindPoint))
            {
                isSmoke = true;
                break;
            }
        }
    }

    /// <summary>
    /// Applies a hit whose resulting life comes from the caller. Bosses in task types 2 and 4
    /// ignore hits. Tint and smoke go to bindBossMon when it is set. Data ids 29 and 30 set shake
    /// to 4 unless a shake is still running. Life is overwritten with curlife, not reduced.
    /// </summary>
    public void BeShootServer(Vector3 pos, float curlife)
    {
        if (data.SizeType == -1 && CurTaskData.data != null)
        {
            if (CurTaskData.data.type == 2 || CurTaskData.data.type == 4)
            {
                return;
            }
        }

        if (bindBossMon != null)
        {
            bindBossMon.SetColor(mDefalutHurt, 0.25f);
            bindBossMon.Smoke(pos);
            TaskController.GetInstance().taskContent.ShowBindMonster(bindBossMon, true);
        }
        else
        {
            SetColor(mDefalutHurt, 0.25f);
            Smoke(pos);
        }

        if (data.id.Equals(29) || data.id.Equals(30))
        {
            if (shake <= 0)
            {
                shake = 4;
            }
        }

        life = curlife;

        // Requires CurTaskData.data whenever GameMgr.doTask is true; in task types 13 to 16 a boss
        // pushes its new life to the task data and refreshes the HP bar.
        if (GameMgr.doTask)
        {
            switch (CurTaskData.data.type)
            {
                case 13:
                case 14:
                case 15:
                case 16:
                    if (data.SizeType == -1)
                    {
                        CurTaskData.UpdateLife(curlife);
                        TaskController.GetInstance().taskBossHPScript.UpdateHP(0);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Applies a hit computed on this client, credited to the local user. A positive lifeCount
    /// takes priority: each call removes one count, and the unit dies at zero whatever hurtNum is.
    /// Otherwise hurtNum is subtracted from life, and zero or less kills. A zero hurtNum with no
    /// lifeCount only plays the effects.
    /// </summary>
    public void BeShootLocal(Vector3 pos, float hurtNum = 0)
    {
        if (data.SizeType == -1 && CurTaskData.data != null)
        {
            if (CurTaskData.data.type == 2 || CurTaskData.data.type == 4)
            {
                return;
            }
        }

        SetColor(mDefalutHurt, 0.25f);

        if (data.id.Equals(110) || data.id.Equals(822))
        {
            if (shake <= 0)
            {
                shake = 4;
            }
        }

        Smoke(pos);

        if (lifeCount > 0)
        {
            lifeCount--;
            if (lifeCount <= 0)
            {
                Die(0, 0, 0, GameMgr.userID, true);
            }
        }
        else if (hurtNum > 0)
        {
            life -= hurtNum;
            if (life <= 0)
            {
                Die(0, 0, 0, GameMgr.userID, true);
            }
        }
    }

    /// <summary>
    /// Visible when any hurt point, or else the unit's own position, lies in the viewport widened
    /// by 0.1 on each side. On a perspective camera, points at or behind the camera plane do not
    /// count. For example, viewport x 1.05 counts and 1.15 does not. A sinking unit is never
    /// visible.
    /// </summary>
    public bool IsVisible()
    {
        if (sinkHind)
        {
            return false;
        }

        for (int i = 0; i < hurtPoint.Count; ++i)
        {
            Vector3 viewport = Camera.main.WorldToViewportPoint(hurtPoint[i].position);
            if (!Camera.main.isOrthoGraphic && !(viewport.z > 0))
            {
                continue;
            }
            if (viewport.x > -0.1f && viewport.x < 1.1f && viewport.y > -0.1f && viewport.y < 1.1f)
            {
                return true;
            }
        }

        Vector3 selfViewport = Camera.main.WorldToViewportPoint(base.transform.position);
        if (!Camera.main.isOrthoGraphic && !(selfViewport.z > 0))
        {
            return false;
        }
        return selfViewport.x > -0.1f && selfViewport.x < 1.1f && selfViewport.y > -0.1f && selfViewport.y < 1.1f;
    }

    /// <summary>
    /// Starts chain lightning from this unit. Monsters outside the strict 0..1 viewport die at
    /// once, credited to userId, or to the local user when userId is negative. The rest go to a
    /// LinkBomb spawned here. With createNew, GetRange makes a shallow copy, so the caller's list
    /// is left untouched.
    /// </summary>
    public void LinkBombEff(List<Monster> allMon,int userId = -1,bool createNew=true)
    {
        Debug.Log("开始闪电链");
        if (userId < 0)
        {
            userId = GameMgr.userID;
        }
        if(createNew){
        	allMon =  allMon.GetRange(0, allMon.Count);
        }
        for (int i = 0; i < allMon.Count; ++i)
        {
			var monster = allMon[i];
			Vector3 viewport = Camera.main.WorldToViewportPoint(monster.transform.position);
			bool check = viewport.x > 0 && viewport.x < 1 && viewport.y > 0 && viewport.y < 1;
			if (!check)
			{
				monster.Die(1, 5, 0, userId, false);
				// --i re-checks the element that moved into slot i after RemoveAt.
				allMon.RemoveAt(i);
				--i;
	        }
        }
        if (allMon.Count > 0)
        {
            LinkBomb bomb = LinkBomb.Init(base.transform.position);
            bomb.Monsters = allMon;
        }
    }

    /// <summary>
    /// Hands the unit back to MonsterPool instead of destroying it directly.
    /// </summary>
    public void DieOver()
    {
        MonsterPool.GetInstance().DestroyMonster(this);
    }

    /// <summary>
    /// Linear scan of every Monster in the scene; returns the first whose data.id equals bossID, or
    /// null.
    /// </summary>
    Transform GetBossTransform(float bossID)
    {
        Monster[] monsters = GameObject.FindObjectsOfType<Monster>();
        for (int i = 0; i < monsters.Length; ++i)
        {
            if (monsters[i].data.id == bossID)
            {
                return monsters[i].transform;
            }
        }
        return null;
    }

    /// <summary>
    /// Spawns one boss projectile chosen by task type 2, 4 or 7; types 4 and 7 fire from the ref001
    /// child with a muzzle effect. The projectile is parented under Battle.bossMissile and a
    /// BossMissile is configured. pos[0] and pos[1] set the first target, offset from the spawn by
    /// x -5..5, y +2, z -3..0; pos[4] and pos[2] set the stop point at x -8..8, y 5, z 0.5..3.5.
    /// </summary>
    public void GenMissile(int instanceId, int user_id, int aimHero,float[] pos)
    {
        Transform refNode = this.transform;
        GameObject go = null;
        switch (CurTaskData.data.type)
        {
            case 2:
                go = GameObject.Instantiate(ResMgr.GetInstance().Load("Prefabs/Skill/boss_missile"), refNode.position, refNode.rotation) as GameObject;
                break;
            case 4:
                refNode = Battle.GetInstance().GetChildFromAllChild(this.transform, "ref001");
                ParticleSystemMgr.GetInstance().GenParticleSystem("XieZi_duyan", refNode.position, refNode.rotation, true);
                go = GameObject.Instantiate(ResMgr.GetInstance().Load("Prefabs/Skill/boss_xiezi_zidan"), refNode.position, refNode.rotation) as GameObject;
                break;
            case 7:
                {
                    refNode = Battle.GetInstance().GetChildFromAllChild(this.transform, "ref001");
                    GameObject fireEffect = ParticleSystemMgr.GetInstance().GenParticleSystem("jingyu_fashe", refNode.position, refNode.rotation, true);
                    fireEffect.transform.parent = refNode;
                    go = GameObject.Instantiate(ResMgr.GetInstance().Load("Prefabs/Skill/boss_jingyu_daodan"), refNode.position, refNode.rotation) as GameObject;
                }
                break;
        }

        go.transform.parent = Battle.GetInstance().bossMissile;
        BossMissile script = go.AddComponent<BossMissile>();
        script.user_id = user_id;
        script.ins_id = instanceId;
        script.aimHero = aimHero;
        if (CurTaskData.data.type == 2)
            script.shootTimes = TaskController.GetInstance().taskBossBlackScript.bossShootTime;
        script.curTargetPos = go.transform.position + new Vector3(-5 + (pos[0] * 10f), 2f, -3 + (pos[1] * 3f));
        script.stopPos = new Vector3(-8 + (pos[4] * 16f), 5f, 0.5f + (pos[2] * 3f));
    }

    /// <summary>
    /// Plays the hurt sound and tint, then flies gold to user_id's hero. When that user is the
    /// local player during a task with a gold panel, the amount is also added to the task totals.
    /// </summary>
    public void BossGoldBeShoot(int gold, int user_id = 0)
    {
        AudioMgr.GetInstance().PlaySound(this.data.soundHurt, false, false, 1, false);
        SetColor(mDefalutHurt, 0.25f);
        GenGold(gold, user_id, this.data.uiName);

        if (GameMgr.userID == user_id && GameMgr.doTask && TaskController.GetInstance().taskBossGoldScript != null)
        {
            CurTaskData.GetGold(gold);
            TaskController.GetInstance().taskBossGoldScript.UpdateGold(gold);
        }
    }

    /// <summary>
    /// Spawns pickups at this unit, or at bindBossMon, flying to user_id's hero; nothing happens if
    /// that hero is missing. Negative gold gives one gem labelled with data.DropGem. Up to 10 gold
    /// gives one pickup per coin, and 0 gives none. From 11 to 40 gold it gives 11 with exactly
    /// three heroes, 15 with one or two, and 10 with four or more. Above 40 it gives 13, 20 or 10.
    /// </summary>
    private void GenGold(int gold, int user_id, string ui_name = "", int divideNum = 0, bool bShowAddNum = true)
    {
        Hero hero = Battle.GetInstance().GetHero(user_id);
        if (hero == null)
        {
            return;
        }

        int count = 1;
        if (Core.MonSingleton<Battle>.IsExist(true, true))
        {
            count = Core.MonSingleton<Battle>.Inst.GetBattleHeroCount();
        }

        int diamond_num = 0;
        if (gold < 0)
        {
            diamond_num = 1;
        }
        else if (gold <= 10)
        {
            diamond_num = System.Math.Abs(gold);
        }
        else if (gold <= 40)
        {
            if (count == 3)
                diamond_num = 11;
            else if (count < 4)
                diamond_num = 15;
            else
                diamond_num = 10;
        }
        else
        {
            if (count == 3)
                diamond_num = 13;
            else if (count < 4)
                diamond_num = 20;
            else
                diamond_num = 10;
        }

        int num = Mathf.Abs(gold);
        Vector3 targetPos = Battle.GetInstance().GetHeroPos(user_id);
        Vector3 pos = base.transform.position;
        if (bindBossMon != null)
        {
            pos = bindBossMon.transform.position;
        }
        int heroPosId = Core.MonSingleton<Battle>.Inst.GetHeroPosId(user_id);

        for (int j = 0; j < diamond_num; j++)
        {
            GoldFly gf = null;
            if (gold >= 0)
            {
                gf = DiamondPool.Inst.GetGoldFromPool();
            }
            else
            {
                gf = DiamondPool.Inst.GetGemFromPool();
                if (user_id == GameMgr.userID)
                {
                    AudioMgr.GetInstance().PlaySound("collect_jz", false, true, 1, false);
                }
            }

            GameObject go = gf.gameObject;
            go.transform.position = pos;

            if (gold < 0)
            {
                // Digits are placed from the right: child k shows the k-th digit from the end at x
                // = startX - 0.6k. For example, 25 puts 5 at x 0.3 and 2 at x -0.3, centred on the
                // pickup.
                string numStr = this.data.DropGem.ToString();
                int digitNum = numStr.Length;
                float startX = (digitNum - 1) * 0.3f;
                for (int k = 0; k < digitNum; k++)
                {
                    Transform gem = go.transform.Find("jiangjuan/Num/" + k);
                    if (gem == null)
                        continue;
                    SpriteRenderer gemSR = gem.GetComponent<SpriteRenderer>();
                    if (gemSR == null)
                        continue;
                    string s = numStr.Substring(digitNum - 1 - k, 1);
                    gemSR.sprite = Core.MonSingleton<ResMgr>.Inst.LoadGemSprite(s);
                    gem.gameObject.SetActive(true);
                    Vector3 localPos = Vector3.zero;
                    localPos.x = startX - 0.6f * k;
                    gem.localPosition = localPos;
                }
            }

            gf.targetPos = targetPos;
            gf.user_id = user_id;
            gf.monsterType = data.SizeType;
            if (gold < 0)
            {
                gf.BIsGem = true;
            }
            // Only the last pickup carries the total, name sprite and multiplier; the multiplier
            // is the hero's current skill cost, or -1 for gems.
            if (j == diamond_num - 1)
            {
                gf.allGoldNum = num;
                gf.bossNameSprite = ui_name;
                gf.times = hero.skillData[hero.curState].cost;
                if (gold < 0)
                {
                    gf.times = -1;
                }
            }
            gf.Init();
        }

        // Split-reward pickups named bossfencheng skip the floating number.
        if (ui_name == "bossfencheng")
        {
            return;
        }
        if (bShowAddNum)
        {
            TopCamera.GetInstance().ShowAddNum(pos, num, gold < 0, user_id);
        }
    }

    /// <summary>
    /// 金币奖励均分
    /// </summary>
    /// <param name="user_id"></param>
    private void DivideGold(int user_id)
    {
        // Splits a boss reward: the player with the least gold gets 5% of data.gold and the others
        // 2%; on equal gold the higher pos_id wins. The killer's hero must exist. If the local
        // player is the killer, only otherUserInfos compete. Otherwise the killer's entry is left
        // out, and the local player competes using GameMgr.gold and posID. For example, gold 1000
        // gives 50 and 20.
        var hero = Battle.GetInstance().GetHero(user_id);
        int multiple = hero.skillData[hero.curState].cost;

        var userInfos = Core.Singleton<GlobalClient>.Inst.otherUserInfos;
        // With no other players listed, nobody receives a share.
        if (userInfos.Count <= 0)
        {
            return;
        }

        var list = new List<OtherUserInfo>();
        if (GameMgr.userID == user_id)
        {
            OtherUserInfo userInfo = userInfos[0];
            list.Add(userInfo);
            for (int i = 1; i < userInfos.Count; i++)
            {
                var user = userInfos[i];
                list.Add(user);
                if (user.user_gold < userInfo.user_gold
                    || (user.user_gold == userInfo.user_gold && user.pos_id > userInfo.pos_id))
                {
                    userInfo = user;
                }
            }

            GenGold((int)(data.gold * 0.05f), userInfo.user_id, "bossfencheng", (int)(data.gold * 0.05f * multiple), true);
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] == userInfo)
                    continue;
                GenGold((int)(data.gold * 0.02f), list[i].user_id, "bossfencheng", (int)(data.gold * 0.02f * multiple), true);
            }
        }
        else
        {
            OtherUserInfo userInfo = null;
            for (int i = 0; i < userInfos.Count; i++)
            {
                var user = userInfos[i];
                if (user.user_id == user_id)
                    continue;
                list.Add(user);
                if (userInfo == null
                    || user.user_gold < userInfo.user_gold
                    || (user.user_gold == userInfo.user_gold && user.pos_id > userInfo.pos_id))
                {
                    userInfo = user;
                }
            }

            // When the killer was the only other entry, the local player takes the 5% share alone.
            if (userInfo == null)
            {
                GenGold((int)(data.gold * 0.05f), GameMgr.userID, "bossfencheng", (int)(data.gold * 0.05f * multiple), true);
                return;
            }

            if (GameMgr.gold < userInfo.user_gold
                || (GameMgr.gold == userInfo.user_gold && Core.Singleton<GlobalClient>.Inst.posID > userInfo.pos_id))
            {
                GenGold((int)(data.gold * 0.05f), GameMgr.userID, "bossfencheng", (int)(data.gold * 0.05f * multiple), true);
                for (int i = 0; i < list.Count; i++)
                {
                    GenGold((int)(data.gold * 0.02f), list[i].user_id, "bossfencheng", (int)(data.gold * 0.02f * multiple), true);
                }
            }
            else
            {
                GenGold((int)(data.gold * 0.05f), userInfo.user_id, "bossfencheng", (int)(data.gold * 0.05f * multiple), true);
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i] == userInfo)
                        continue;
                    GenGold((int)(data.gold * 0.02f), list[i].user_id, "bossfencheng", (int)(data.gold * 0.02f * multiple), true);
                }
                GenGold((int)(data.gold * 0.02f), GameMgr.userID, "bossfencheng", (int)(data.gold * 0.02f * multiple), true);
            }
        }
    }


    /// <summary>
    /// Sends the unit off fast: events and catch-up scaling stop, and cliWayPoint jumps to the end.
    /// Speed becomes 26, and angular is scaled by the same ratio, so speed 13 with angular 4
    /// becomes 26 and 8.
    /// </summary>
    public void Clear()
    {
        clear = true;
        cliWayPoint = GlobalConstants.wpCountMax - 1;
        float old;
        old = speed;
        speed = 26f;
        angular = angular * speed / old;
    }

    /// <summary>
    /// Undoes Start's registration by removing each collider transform from the shared map. The
    /// shadow and water effect are destroyed explicitly, because they were moved out from under
    /// this object. Fall and hurt particles get a 0.01 life through ParticleScaling instead of
    /// being destroyed here.
    /// </summary>
    private void OnDestroy()
    {
        var dic = Core.Singleton<Data.Model.Battle.BattleCache>.Inst.Trans2MonDic;
        for (int i = 0; i < ColliderList.Length; ++i)
        {
            var c = ColliderList[i];
            if (c == null)
            {
                Debug.LogError("collider == null");
                continue;
            }
            dic.Remove(c.transform);
        }

        if (shadow != null)
        {
            Destroy(shadow.gameObject);
        }

        if (fallParticle != null)
        {
            fallParticle.GetComponent<ParticleScaling>().life = 0.01f;
            fallParticle = null;
        }

        for (int i = 0; i < hurtPs.Count; ++i)
        {
            if (hurtPs[i].ps != null)
            {
                hurtPs[i].ps.GetComponent<ParticleScaling>().life = 0.01f;
            }
        }
        hurtPs.Clear();

        for (int i = 0; i < bossHurtPs.Count; ++i)
        {
            if (bossHurtPs[i].ps != null)
            {
                bossHurtPs[i].ps.GetComponent<ParticleScaling>().life = 0.01f;
            }
        }
        bossHurtPs.Clear();

        if (psOfwater != null)
        {
            Destroy(psOfwater.gameObject);
        }
    }

    /// <summary>
    /// Hides the shadow, lightning particle and water effect so OnEnable can show them again. Fall
    /// and hurt particles are expired and their lists emptied, since Smoke refills them after
    /// reuse.
    /// </summary>
    private void OnDisable()
    {
        if (shadow != null)
        {
            shadow.gameObject.SetActive(false);
        }
        if (dianjiParticle != null)
        {
            dianjiParticle.SetActive(false);
        }

        if (fallParticle != null)
        {
            fallParticle.GetComponent<ParticleScaling>().life = 0.01f;
            fallParticle = null;
        }

        for (int i = 0; i < hurtPs.Count; ++i)
        {
            if (hurtPs[i].ps != null)
            {
                hurtPs[i].ps.GetComponent<ParticleScaling>().life = 0.01f;
            }
        }
        hurtPs.Clear();

        for (int i = 0; i < bossHurtPs.Count; ++i)
        {
            if (bossHurtPs[i].ps != null)
            {
                bossHurtPs[i].ps.GetComponent<ParticleScaling>().life = 0.01f;
            }
        }
        bossHurtPs.Clear();

        if (psOfwater != null)
        {
            psOfwater.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Shows again the shadow and water effect that OnDisable hid; the dianji particle stays hidden
    /// until the next BeLinked. fallParticle is dropped without being touched.
    /// </summary>
    private void OnEnable()
    {
        if (shadow != null)
        {
            shadow.gameObject.SetActive(true);
        }

        if (fallParticle != null)
        {
            fallParticle = null;
        }

        if (psOfwater != null)
        {
            psOfwater.gameObject.SetActive(true);
        }
    }

    #region Boss特殊处理
    /// <summary>
    /// Hides the unit from IsVisible, and so from SetBright, and spawns a splash at its position;
    /// only ResetData clears the flag.
    /// </summary>
    public void Sink()
    {
        sinkHind = true;

        ParticleSystemMgr.GetInstance().GenParticleSystem("boss_zhangyu_shuihua", base.transform.position, Quaternion.identity, true);
    }

    /// <summary>
    /// Requires a jingyu_tx child; without one, FindChild yields null and the call throws.
    /// </summary>
    public void ShieldClose()
    {
        shield = false;
        this.transform.FindChild("jingyu_tx").gameObject.SetActive(false);
    }

    public void ShieldOpen()
    {
        shield = true;
        this.transform.FindChild("jingyu_tx").gameObject.SetActive(true);
    }

    /// <summary>
    /// Maps the life fraction to a stage that only rises. For example, life 300 of hpmax 1000 is
    /// 0.3, stage 2; healing to 0.9 later leaves it at 2.
    /// </summary>
    void BossHurtState()
    {
        float per = (float)life / (float)data.hpmax;
        int state = 0;
        if (per < 0.2f)
        {
            state = 3;
        }
        else if (per < 0.5f)
        {
            state = 2;
        }
        else if (per < 0.8f)
        {
            state = 1;
        }
        if (state > hurtState)
        {
            hurtState = state;
        }
    }
    #endregion

    /// <summary>
    /// Buildings take the position of their info reference transform when both exist.
    /// </summary>
    private void UpdateBuildingPos()
    {
        if (type == 3 && info != null && info.transRef != null)
        {
            transform.position = info.transRef.position;
        }
    }

    /// <summary>
    /// Applies data.scale, gathers hurt points from child names, loads the path, places the unit,
    /// then runs the SizeType-specific setup. With cliWayPoint and cliTime both positive, the unit
    /// joins mid-path. Otherwise, starting from curWayPoint -1, two triggered steps leave it
    /// standing on point 0 facing point 1.
    /// </summary>
    public void SpecialInit()
    {
        base.transform.localScale = new Vector3(data.scale, data.scale, data.scale);
        hurtPoint.Clear();
        bossHurtPoint.Clear();

        var trans = base.transform.GetComponentsInChildren<Transform>();
        foreach (var t in trans)
        {
            // Names need more than four characters, so a bare ref0 is not collected.
            if (t.name.Length <= 4)
            {
                continue;
            }
            if (t.name.Substring(0, 4) == "ref0")
            {
                hurtPoint.Add(t);
            }
            else if (t.name.Substring(0, 4) == "ref1")
            {
                bossHurtPoint.Add(t);
            }
        }

        if (this.path > 0)
        {
            wayPoints = Core.Singleton<DataMgr>.Inst.GetWayPoints(this.path);

            if (cliWayPoint > 0 && cliTime > 0)
            {
                curWayPoint = cliWayPoint;
                bool followPath = this.data.SizeType != -2;
                if (followPath)
                {
                    // Starting 10 points before cliWayPoint makes SyncPosition see sub 0, a
                    // multiplier of 1, before GoAhead moves the unit further. SizeType -2 sits
                    // exactly on cliWayPoint and skips the catch-up below.
                    curWayPoint = Mathf.Max(curWayPoint - 10, 0);
                }
                MirrorHelper.Set(base.transform, wayPoints[curWayPoint]);

                if (followPath)
                {
                    WayEventData eventData = Core.Singleton<DataMgr>.Inst.GetWayEventData(id, curWayPoint, path);
                    if (eventData != null && eventData.eventtype == 14)
                    {
                        float scale = float.Parse(eventData.parameter1);
                        if (scale > 0)
                        {
                            speed = data.velocity * scale;
                            angular = data.angularVelocity * scale;
                            speedChange = true;
                        }
                        else
                        {
                            stopTime = float.Parse(eventData.parameter2);
                            // A stop at the join point uses up cliTime first. For example, a 3 s
                            // stop with cliTime 1 leaves 2 s of stop and cliTime 0.01. A 1 s stop
                            // with cliTime 3 clears the stop and leaves 2 s to travel.
                            if (stopTime >= cliTime)
                            {
                                stopTime -= cliTime;
                                cliTime = 0.01f;
                            }
                            else
                            {
                                cliTime -= stopTime;
                                stopTime = 0;
                            }
                        }
                    }
                    // Covers the remaining time at the speed set just above, whether that is the
                    // event-scaled speed or the current one.
                    GoAhead(cliTime * speed);
                }
            }
            else
            {
                GetNextPoint(true);
                base.transform.position = curTargetPos;
                GetNextPoint(true);
                base.transform.LookAt(curTargetPos);
                curTargetDir = base.transform.forward;
            }
        }

        // Each negative SizeType picks its own setup; SizeType -8 and other values get none.
        switch (data.SizeType)
        {
            case -1:
                InitBoss();
                break;
            case -4:
                InitBomb();
                break;
            case -5:
                InitHwj();
                break;
            case -7:
                InitZbfj();
                break;
            case -3:
                InitFirefly();
                break;
            case -6:
                InitMissile();
                break;
            case -2:
                InitOctopus();
                break;
            case -9:
                InitShield();
                break;
            case -8:
                break;
        }
    }

    /// <summary>
    /// Starts below the surface at y -5, with a splash at the target's height.
    /// </summary>
    private void InitOctopus()
    {
        base.transform.position = new Vector3((float)base.transform.position.x, -5f, (float)base.transform.position.z);
        ParticleSystemMgr.GetInstance().GenParticleSystem("boss_xiaozhangyu_shuihua", new Vector3(base.transform.position.x, curTargetPos.y, base.transform.position.z), Quaternion.identity, true);
    }

    /// <summary>
    /// Takes the next slot number among SizeType -3 units and binds to the boss's around child with
    /// that name, so boss must be set. In cliState 1 the unit starts parked on its slot and cannot
    /// be killed.
    /// </summary>
    private void InitFirefly()
    {
        int num = 0;
        Monster[] monsters = GameObject.FindObjectsOfType<Monster>();
        for (int i = 0; i < monsters.Length; i++)
        {
            if (monsters[i].data.SizeType == -3)
            {
                if (monsters[i].aroundId > num)
                {
                    num = monsters[i].aroundId;
                }
            }
        }
        this.aroundId = num + 1;
        this.aroundPos = this.boss.transform.FindChild("around").FindChild(this.aroundId.ToString());
        if (this.data.SizeType == -3 && this.cliState == 1)
        {
            this.canKill = false;
            base.transform.position = this.aroundPos.position;
        }
    }

    /// <summary>
    /// Starts at the boss, optionally jittered by r1 and r2. The local wayPoints here is the boss's
    /// path, not this unit's. bombPos sits 5 times the normalised first-point x away in the
    /// opposite direction, at y -8.
    /// </summary>
    private void InitBomb()
    {
        if (this.boss == null)
        {
            return;
        }
        base.transform.position = this.boss.transform.position;
        Vector3[] wayPoints = Core.Singleton<DataMgr>.Inst.GetWayPoints(this.boss.path);
        if (this.r1 > 0f || this.r2 > 0f)
        {
            base.transform.position = base.transform.position + new Vector3(wayPoints[0].normalized.x * 2f + this.r1 * 4f, 0f, -4f + this.r2 * 8f);
        }
        this.bombPos = new Vector3(base.transform.position.x + wayPoints[0].normalized.x * -5f, -8f, base.transform.position.z);
        base.transform.rotation = this.boss.transform.localRotation;
    }

    /// <summary>
    /// Takes the next slot number among SizeType -5 units. It uses around_2 when the boss's
    /// aroundCount is 1, otherwise around_1. It needs a TrailRenderer child to enable.
    /// </summary>
    private void InitHwj()
    {
        int num = 0;
        Monster[] monsters = GameObject.FindObjectsOfType<Monster>();
        for (int i = 0; i < monsters.Length; i++)
        {
            if (monsters[i].data.SizeType == -5)
            {
                if (monsters[i].aroundId > num)
                {
                    num = monsters[i].aroundId;
                }
            }
        }
        this.aroundId = num + 1;
        if (this.boss != null)
        {
            base.transform.position = this.boss.transform.position;
            if (this.boss.aroundCount == 1)
            {
                this.aroundPos = this.boss.transform.FindChild("around_2").FindChild(this.aroundId.ToString());
            }
            else
            {
                this.aroundPos = this.boss.transform.FindChild("around_1").FindChild(this.aroundId.ToString());
            }
        }
        ((TrailRenderer)base.GetComponentInChildren(typeof(TrailRenderer))).enabled = true;
    }

    /// <summary>
    /// firstPos is offset from the start by r1 and r2 and then fixed at height 7; for example, r1
    /// and r2 of 0.5 give no horizontal offset.
    /// </summary>
    private void InitMissile()
    {
        if (this.boss)
        {
            base.transform.position = this.boss.transform.position;
        }
        this.firstPos = base.transform.position + new Vector3(-5f + this.r1 * 10f, 5f, -4f + this.r2 * 8f);
        this.firstPos.y = 7f;
    }

    /// <summary>
    /// Picks a random ref0 hurt point of the unit Battle returns for 1016 as the death point.
    /// </summary>
    private void InitZbfj()
    {
        Monster monster = Battle.GetInstance().GetMonster(1016);
        int index = UnityEngine.Random.Range(0, monster.hurtPoint.Count - 1);
        this.deathPoint = monster.hurtPoint[index];
    }

    /// <summary>
    /// With a boss set, kills the first other unit in allMonsters that has the same data.color,
    /// reporting it through GlobalClient.Kill before Die. Energy particles on matching ref2
    /// references are then expired and moved back under the particle root.
    /// </summary>
    private void InitShield()
    {
        if (this.boss == null)
        {
            return;
        }
        for (int i = 0; i < EndlessMgr.GetInstance().allMonsters.Count; i++)
        {
            Monster current = EndlessMgr.GetInstance().allMonsters[i];
            if (current.insID == this.insID)
            {
                continue;
            }
            if (current.data.color != this.data.color)
            {
                continue;
            }
            current.transform.parent = GameObject.Find("Monsters").transform;
            Core.Singleton<GlobalClient>.Inst.Kill(current.insID);
            current.Die(0, 0, 0, 0, true);
            break;
        }
        // The colour's last digit picks the reference names; for example, colour 23 gives digit 3,
        // so refs whose names start with ref23 are expired.
        int num = this.data.color % 10;
        Transform[] componentsInChildren = base.transform.GetComponentsInChildren<Transform>();
        for (int j = 0; j < componentsInChildren.Length; j++)
        {
            Transform child = componentsInChildren[j];
            if (child.name.StartsWith("ref3" + num))
            {
                base.transform.parent = child;
            }
        }
        for (int k = 0; k < this.energyInfos.Count; k++)
        {
            Monster.EnergyInfo energyInfo = this.energyInfos[k];
            if (energyInfo.ps != null && energyInfo.refTrans.name.StartsWith("ref2" + num))
            {
                energyInfo.ps.GetComponent<ParticleScaling>().life = 0.01f;
                energyInfo.ps.transform.parent = ParticleSystemMgr.GetInstance().transParticleSystems;
                energyInfo.ps = null;
            }
        }
    }
}
