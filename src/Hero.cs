/*
 * A player's turret in battle: it holds the hero's two skill entries, aims at points or monsters,
 * fires pooled skills and runs a list of timed buffs. Update ticks buffs down each frame, reports
 * the local player's expired buffs to the server and draws the aim indicator for a locked target.
 * Attak decides from cooldown, mouse input, auto-shoot and lock-target buffs whether a shot may
 * fire, and Shoot aims and spawns it through InstantiateAndShoot. TriggerSkill switches curState
 * to the second skill and adds a buff whose expiry in Update calls EndSecondSkill to switch back.
 * heroID and userID must be set before InitData, and Start must find both tagged cameras before
 * SetTarget or Update rely on them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using Protocol;
using Protocol.Battle;
using Managers;
using Module.Battle.Enums;

public class Hero : MonoBehaviour
{
    Transform mPaokouTran;//炮口
    /// <summary>
    /// Ids of the local player's buffs that ran out this frame; Update sends one C2S10230 per id
    /// and then clears the list.
    /// </summary>
    List<int> mRemoveBufCache = new List<int>();
    /// <summary>
    /// Last point given to PointAt, so repeated calls with the same point return early; it starts
    /// at Vector3.zero, so a first call aimed at zero does nothing.
    /// </summary>
    Vector3 mLastTarPos;
    /// <summary>
    /// True while the current left-button press began over UI; Attak suppresses shots for such a
    /// press.
    /// </summary>
    bool mStartOnUi;

    public int heroID;//飞机ID
    public int userID;//玩家ID
    public bool IsSelf;
	public int pos_id;//位置编号
    private Animator anim;
    public HeroData heroData;
    /// <summary>
    /// Index 0 is the primary skill and index 1 the second-weapon skill; curState selects which one
    /// fires and which cooldown applies.
    /// </summary>
    public SkillData[] skillData = new SkillData[2];
    /// <summary>
    /// Set only to 0 or 1 by StartSecondSkill and EndSecondSkill, because it indexes the two-entry
    /// skillData array.
    /// </summary>
    public int curState;//当前动作 1- 副武器技能
    public float baozouTime;
    public GameObject psBaozou;//副武器粒子
    public List<Buff> buffs = new List<Buff>();//副武器技能buff
    public Monster target;

    /// <summary>
    /// Kept when a lock-target buff expires so AddBuff can restore the lock; the id is compared
    /// later to check the object still holds the same monster instance.
    /// </summary>
    public Monster LastTarget;
    public int LastTargetId;

    public Buff secondSkillBuff;//副武器，buff
    public List<GameObject> buffParticles = new List<GameObject>();//buff 粒子.
    Camera heroCamera;
    Camera feijiCamera;
    /// <summary>
    /// Arguments that DelayShoot5 and DelayShoot6 pass on to InstantiateAndShoot.
    /// </summary>
    Boolean delayServer;
    Vector3 delayPos;
    SkillData delaySkillData;
    public GameObject aimParticle;//瞄准特效
    GameObject fuParticle;
    GameObject fuObject;
    GameObject fuParticleTip;
    UILabel fuLabel;//副武器技能倒计时
    /// <summary>
    /// Copies of the countdown font materials, loaded only for the local player; the countdown
    /// label is switched between them in Update and EndSecondSkill.
    /// </summary>
    Material redMaterial;
    Material oldMaterial;
    TweenScale tweenScale;
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void InitData()
    {
        heroData = Core.Singleton<DataMgr>.Inst.GetHeroData(heroID);
        skillData[0] = Core.Singleton<DataMgr>.Inst.GetSkillData(heroData.skill1);
        skillData[1] = Core.Singleton<DataMgr>.Inst.GetSkillData(heroData.skill2);
        IsSelf = GameMgr.userID == userID;
        if (IsSelf)
        {
            // Instantiating gives a separate material, so the SetColor calls made later change the
            // copy and not the loaded asset.
            UnityEngine.Object material = ResMgr.GetInstance().Load("FontTTF/countdownred", false);
            if (material != null)
            {
                redMaterial = UnityEngine.Object.Instantiate(material) as Material;
            }
            material = ResMgr.GetInstance().Load("FontTTF/countdown", false);
            if (material != null)
            {
                oldMaterial = UnityEngine.Object.Instantiate(material) as Material;
            }
        }
        anim = this.transform.FindChild("paokou").GetComponent<Animator>();
    }

	/// <summary>
	/// awake.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Awake () {
        // Cached early; PointAt looks it up again if it is still null.
        mPaokouTran = this.transform.FindChild("paokou");
	}

    /// <summary>
    /// start.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        heroCamera = GameObject.FindGameObjectWithTag("heroCamera").GetComponent<Camera>();
        feijiCamera = GameObject.FindGameObjectWithTag("feijiCamera").GetComponent<Camera>();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetTarget(Monster mon, Camera pHeroCamera = null, Camera pFeijiCamera = null)
    {
        Vector3 leftPos;
        // A repeated target leaves the turret as it is, and null clears the target without turning
        // it.
        if (target == mon){
			return;
		}
        target = mon;
        if (target == null)
            return;
        if (pHeroCamera == null)
            pHeroCamera = heroCamera;
        if (pFeijiCamera == null)
            pFeijiCamera = feijiCamera;
        // The monster is seen by the feiji camera and the turret by the hero camera, so the point
        // goes to screen space through one and back to world through the other, keeping the screen
        // depth as distance.
        Vector3 mWorldPos = pFeijiCamera.WorldToScreenPoint(mon.transform.position);
        leftPos = pHeroCamera.ScreenToWorldPoint(mWorldPos);
        // Flattening to the turret's height keeps LookAt from tilting it up or down; unlike
        // PointAt, the angle here is not clamped.
        leftPos.y = transform.position.y;
        transform.FindChild("paokou").LookAt(leftPos);
    }

	/// <summary>
	/// update
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Update(){
		// The list can shrink inside the loop; the i-- after a removal keeps the next buff from
		// being skipped.
		for (int i = 0; i < buffs.Count; i++){
			Buff buff = buffs[i];

			//触发技能处理.
			if (buff == secondSkillBuff && IsSelf){
				// Whole seconds shown on the countdown, taken before this frame's tick: 4.2 s
				// remaining gives 5, and 5.0 gives 6.
				int Sec = (int)(buff.time) + 1;
				// While Sec stays 5 this runs every frame, turning on the scale tween and the red
				// material.
				if (Sec == 5){
					tweenScale.enabled = true;
					fuLabel.material = redMaterial;
				}
				if (Sec > 5){
					fuLabel.material = oldMaterial;
				}else{
					fuLabel.color = Color.red;
					fuLabel.material.SetColor("_Color", Color.red);
				}
				fuLabel.text = Sec.ToString();
			}
			// A buff already at zero or below stays in the list and is not ended here; only a buff
			// that crosses zero this frame is removed.
			if (buff.time <= 0){
				continue;
			}
			buff.time -= Time.deltaTime;
			if (buff.time > 0){
				continue;
			}
			buff.time = 0;
			// The expiring lock is remembered for the local player so a later AddBuff can lock the
			// same monster again.
			if (buff.data.type == Module.Battle.Enums.BuffType.LockTarget){
				if (IsSelf && target != null){
					LastTarget = target;
					LastTargetId = target.insID;
				}
				target = null;
			}
			if (buff == secondSkillBuff){
				EndSecondSkill();
			}
			//移除buff
			if (IsSelf){
				mRemoveBufCache.Add(buff.data.id);
			}
			buffs.Remove(buff);
			i--;
			// Particles are matched by the name Unity gives instantiated copies, the resource name
			// plus "(Clone)"; here the object is only taken off the list, not hidden.
			for (int j = 0; j < buffParticles.Count; j++){
				if (buffParticles[j].name.Equals(buff.data.spres + "(Clone)")){
					buffParticles.Remove(buffParticles[j]);
				}
			}
			GlobalFunctions.Log("buff: " + buff.data.id + " end");
		}

		// Reports are sent newest-first, one message per expired buff id.
		if (IsSelf && mRemoveBufCache.Count > 0){
		    for (int i = mRemoveBufCache.Count-1; i > -1; i--)
		    {
				C2S10230 msg = new C2S10230();
                msg.Buff = mRemoveBufCache[i];
				NetMgr.Inst.SendMsg(msg);
		    }
		    mRemoveBufCache.Clear();
		}

		if (target != null && !target.isDie){
			Vector3 mViewPos = feijiCamera.WorldToViewportPoint(target.transform.position);
			// A target outside the 0..1 viewport range is dropped together with the remembered
			// lock; the return skips the aim update, and next frame's else branch hides the
			// indicator.
			if (mViewPos.x < 0 || mViewPos.x > 1 || mViewPos.y < 0 || mViewPos.y > 1){
				target = null;
				LastTarget = null;
				LastTargetId = -1;
				return;
			}
			if (IsSelf == false){
				return;
			}
			if (aimParticle == null){
				// The aim particle is made once and moved each frame while the lock lasts.
				aimParticle = ParticleSystemMgr.GetInstance().GenParticleSystem("miaozhunqi", false);
			}
			Vector3 mScreenPos = feijiCamera.WorldToScreenPoint(target.transform.position);
			Vector3 mWorldPos = heroCamera.ScreenToWorldPoint(mScreenPos);
	        Vector3 pos = transform.position;
		    mWorldPos.y = pos.y;
			aimParticle.transform.position = mWorldPos;
	        LineRenderer mLinePoints;
			mLinePoints = aimParticle.GetComponentInChildren<LineRenderer>();
			// The aim line runs from the target's projected point to the paokou child.
			mLinePoints.SetPosition(0, mWorldPos);
			mLinePoints.SetPosition(1, transform.FindChild("paokou").position);
		}else{
			if (aimParticle != null){
				// Hidden and dropped, so a later lock generates a fresh indicator.
				aimParticle.SetActive(false);
				aimParticle = null;
			}
		}
	}
    
	/// <summary>
	/// change state.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void ChangeState(int state){}

    /// <summary>
    /// current skill type.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public int CurSkillType()
    {
        // Returns 1 whatever curState is.
        return 1;
    }

    /// <summary>
    /// point at
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void PointAt(Vector3 tarPos)
    {
        // mLastTarPos is updated only once the paokou child is known, so a failed lookup lets the
        // same point be tried again.
        if (mLastTarPos == tarPos)
        {
            return;
        }
        if (mPaokouTran == null)
        {
            mPaokouTran = transform.FindChild("paokou");
        }
        if (mPaokouTran == null)
        {
            return;
        }
        mLastTarPos = tarPos;
        Vector3 pos = mPaokouTran.position;
        tarPos.y = pos.y;
        mPaokouTran.LookAt(tarPos);
        Vector3 mRotation = mPaokouTran.localEulerAngles;
        float y = mRotation.y;

        // LookAt leaves a local yaw in [0, 360); values in (89, 180] snap to 89 and (180, 271) to
        // 271, keeping the turret within 89 degrees of forward. Example: 120 becomes 89, 200
        // becomes 271, and 300 or 45 are kept.
        if (y > 89 && y <= 180)
        {
            mPaokouTran.localEulerAngles = new Vector3(0, 89f, 0f);
            return;
        }
        if (y > 180 && y < 271)
        {
            mPaokouTran.localEulerAngles = new Vector3(0, 271f, 0f);
            return;
        }
    }

    //主动技能可以同屏并发生成多发
    [MethodImpl(MethodImplOptions.NoInlining)] 
    public Skill InstantiateAndShoot(bool server, Transform shootPoint, Vector3 tarPos, SkillData sData, bool shootPs = true)
    {
        // When the local player may not shoot, nothing is spawned and the muzzle effect is skipped
        // too.
        if (IsSelf && !Data.AppCache.BattleCache.CanShoot)
            return null;

        // A null skill from the pool skips all setup, but the muzzle effect below still plays.
        var skill = SkillPool.GetInstance().GetSkill(sData, server, this);
        if (skill != null)
        {
            Vector3 pos = shootPoint.position;
            // The skill starts one unit below the shoot point; attack type 5 is then pushed 0.7
            // forward along its own z axis.
            pos.y = pos.y - 1f;
            skill.transform.position = pos;
            skill.transform.rotation = shootPoint.rotation;
            if (skill.data.attacktype == 5)
            {
                skill.transform.Translate(0, 0, 0.7f);
            }
            // Owner, target and position are set before Shoot(0) so the skill starts with them.
            skill.owner = this;
            skill.server = server;
            skill.target = target;
            skill.tarPos = tarPos;
            skill.IsSelf = IsSelf;
            skill.Shoot(0);

            if (IsSelf)
            {
                Core.MonSingleton<Module.Battle.BattleModule>.Inst.SelfShoot();
            }
        }

		if (shootPs) {
			// The effect comes from skillData[curState], not from sData, so a shot made with
			// delaySkillData shows the current state's effect.
			ParticleSystemMgr.GetInstance().GenParticleSystem (skillData [curState].se1, shootPoint.position, shootPoint.rotation, true, 0f);
		}

        return skill;
    }

    //开炮：从炮口朝目标发射一颗子弹，返回是否发射，bulletId为子弹编号
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool Shoot(Vector3 tarPos, out int bulletId, bool server = true)
    {
        // bulletId stays 0 whenever no shot is made.
        bulletId = 0;
        // Aiming first also fetches mPaokouTran when Awake did not find it.
        PointAt(tarPos);
        SkillData sData = skillData[curState];
        if (mPaokouTran == null || sData == null)
            return false;
        Skill skill = InstantiateAndShoot(server, mPaokouTran, tarPos, sData);
        if (skill == null)
            return false;
        bulletId = skill.Id;
        // The firing sound plays only for the local player's shots.
        if (IsSelf && !string.IsNullOrEmpty(sData.sound1) && AudioMgr.GetInstance() != null)
            AudioMgr.GetInstance().PlaySound(sData.sound1, false, true, 1f, false);
        return true;
    }

    //主动技能可以同屏并发生成多发
    [MethodImpl(MethodImplOptions.NoInlining)]
    void DelayShoot5()
    {
        // Fires once from each transform under this turret whose name starts with "fupao", all
        // with the stored delay arguments.
        Transform[] fupaos = this.GetComponentsInChildren<Transform>();
        for (int i = 0; i < fupaos.Length; ++i)
        {
            Transform fupaoTran = fupaos[i];
            if (!fupaoTran.name.StartsWith("fupao"))
            {
                continue;
            }
            InstantiateAndShoot(delayServer, fupaoTran, delayPos, delaySkillData);
        }
    }

    //主动技能可以同屏并发生成多发
    [MethodImpl(MethodImplOptions.NoInlining)]
    void DelayShoot6()
    {
        // Does nothing unless fuObject exists and is active; otherwise it fires from its "fupao"
        // children like DelayShoot5.
        if (fuObject == null || !fuObject.activeSelf)
        {
            return;
        }
        Transform[] fupaos = fuObject.transform.GetComponentsInChildren<Transform>();
        for (int i = 0; i < fupaos.Length; ++i)
        {
            Transform fupaoTran = fupaos[i];
            if (!fupaoTran.name.StartsWith("fupao"))
            {
                continue;
            }
            InstantiateAndShoot(delayServer, fupaoTran, delayPos, delaySkillData);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public float GetCurSkillCD(float cd = -1){
        // A negative cd means use the current skill's cooldown.
        if(cd<0)
            cd = skillData[curState].cd;
        for(int i=0; i<buffs.Count; i++)
        {
            Buff buff = buffs[i];
            if(buff.data.type==Module.Battle.Enums.BuffType.ShootSpeed)
            {
                // Each ShootSpeed buff with a positive factor multiplies the cooldown: 1.0 with
                // factors 0.5 and 0.8 gives 0.4; zero or negative factors are ignored.
                float cdpr = float.Parse(buff.data.parameter1);
                if (cdpr > 0)
                {
                    cd *= cdpr;
                }
            }
        }

        return cd;
    }

    //英雄是否可以发射炮弹(根据cd时间)
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool Attak(ref float skillCd, ref bool normalAttack)
    {
        // Taken once, so the press and release checks below use the same UI state.
        bool localOnUi = UIMgr.IsOnUi;
        if (Input.GetMouseButtonDown(0))
        {
            mStartOnUi = localOnUi;//是否在ui层面点击的
        }
        else if (Input.GetMouseButtonUp(0))
        {
            mStartOnUi = false;
        }
        bool canShoot = false;

        // Runs once per lock-target buff; each such buff can take a click and allow a shot.
        for (int i = 0; i < buffs.Count; i++)
        {
            Buff buff = buffs[i];
            if (buff.data.type != Module.Battle.Enums.BuffType.LockTarget)
            {
                continue;
            }
            if (target != null)
            {
                // A dead or hidden target is dropped along with the remembered lock.
                if (target.isDie || !target.transform.gameObject.activeSelf)
                {
                    target = null;
                    LastTarget = null;
                    LastTargetId = -1;
                }
            }
            if (Input.GetMouseButtonDown(0) && !UIMgr.IsOnUi)
            {
                // A click off the UI casts up to 50 units from the feiji camera; only an active
                // enemy that can work becomes the target, and the server is told of the lock.
                Ray ray = GameObject.FindGameObjectWithTag("feijiCamera").camera.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 50, LayerMaskConst.FjAndChuan))
                {
                    target = GlobalFunctions.GetMonsterScrip(hit.transform);
                    if (target == null || !target.enemy || target.CanWork == false)
                    {
                        target = null;
                        LastTarget = null;
                        LastTargetId = -1;
                    }
                    else
                    {
                        SendLockMsg(buff);
                    }
                }
            }
            if (target != null)
            {
                if (skillCd <= 0)
                {
                    skillCd = GetCurSkillCD();
                    canShoot = true;
                }
                // While locked, normal fire is turned off for this call and the caller's flag is
                // changed through ref.
                normalAttack = false;
            }
        }

        bool autoShoot = false;
        if (normalAttack)
        {
            autoShoot = Core.Singleton<Data.Model.Battle.BattleCache>.Inst.IsAutoShoot;
            // Normal fire needs the button held or auto-shoot on, and an elapsed cooldown.
            if ((Input.GetMouseButton(0) || autoShoot) && skillCd <= 0)
            {
                skillCd = GetCurSkillCD();
                canShoot = true;
            }
        }

        if (!canShoot)
        {
            return false;
        }
        // A press that began over UI blocks the shot even though skillCd was already reset above,
        // so that cooldown is used up.
        if (!mStartOnUi)
        {
            return true;
        }
        // Once the pointer is off the UI, or auto-shoot is on, the flag clears; this call still
        // returns false and the next ready cooldown may fire.
        if (!localOnUi || autoShoot)
        {
            mStartOnUi = false;
        }
        return false;
    }

    /// <summary>
    /// send lock target msg
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SendLockMsg(Buff b)
    {
        if(target==null)
        {
            return;
        }
        // Tells the server which buff holds the lock and which monster instance it is on.
        C2S10231 msg = new C2S10231();
        msg.Buff = b.data.id;
        msg.Param = target.insID;
        NetMgr.Inst.SendMsg(msg);
    }

	/// <summary>
	/// start second skill.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	void StartSecondSkill()
	{
		curState = 1;
	}
	
	/// <summary>
	/// end second skill.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	void EndSecondSkill()
	{
		// curState is reset first so the battle cooldown below takes the primary skill's value.
		curState = 0;
		secondSkillBuff = null;
		if (fuParticle != null) {
			fuParticle.SetActive (false);
			fuParticle = null;
		}
		Battle.GetInstance ().skillCd = skillData[curState].cd;
        if (fuParticleTip != null) {
			fuParticleTip.SetActive (false);
            // The fire tip is destroyed, while fuParticle above is only hidden and dropped.
            DestroyImmediate(fuParticleTip);
        }
		if (fuLabel != null) {
            // The label goes back to the plain material and white color before it is hidden.
            fuLabel.material = oldMaterial;
            fuLabel.material.SetColor("_Color", Color.white);
			fuLabel.gameObject.SetActive (false);
			tweenScale.enabled = false;
		}
	}
	
	/// <summary>
	/// add buffs
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void AddBuffsByInfos(List<Protocol.Common.BuffInfo> buffInfos){
		if (buffInfos == null){
			return;
		}
		int len = buffInfos.Count;
		for (int i = 0; i < len; ++i){
			AddBuffByInfo (buffInfos[i]);
		}
	}
	
	/// <summary>
	/// add buff by info.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public Buff AddBuffByInfo(Protocol.Common.BuffInfo info){
		// RemainTime is in milliseconds: 2500 gives a 2.5 s buff, and anything under 1 is ignored.
		if(info.RemainTime < 1)
			return null;
		Buff buf = AddBuff (info.Id);
		if (buf == null) {
			Debug.LogError("buf == null");
			return null;
		}
		buf.time = (float)info.RemainTime / 1000f;
		if (info.Param > 0) {
			// A positive Param goes to UpdateBuff, which for a lock-target buff sets the target to
			// the monster with that id.
			UpdateBuff(info.Id, info.Param);
		}
		return buf;
	}

	/// <summary>
	/// add buffs
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]	
	public void AddBuffs(int[] buffIdArr)
	{
	    for (int index = 0; index < buffIdArr.Length; index++)
	    {
	        AddBuff(buffIdArr[index]);
	    }
	}

	/// <summary>
	/// find buff.
	/// </summary>
	/// <returns>The buff.</returns>
	/// <param name="id">Identifier.</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public Buff FindBuff(int id)
	{
	    for (int i = buffs.Count - 1; i > -1; i--)
	    {
	        // Matches Buff.Id, whereas AddBuff and Update match data.id.
	        if (buffs[i].Id == id)
	            return buffs[i];
	    }
	    return null;
	}
    /// <summary>
    /// find buff by type.
    /// </summary>
    /// <returns>The buff.</returns>
    /// <param name="type">Buff type.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Buff FindBuffByType(BuffType type)
    {
        // Searched newest-first; buffs without data are skipped.
        for (int i = buffs.Count - 1; i > -1; i--)
        {
            Buff buff = buffs[i];
            if (buff.data == null)
                continue;
            if (buff.data.type == type)
                return buff;
        }
        return null;
    }
    /// <summary>
    /// add buff
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Buff AddBuff(int id){
        Buff buff = null;
		//find same buff
		int index = 0;
		// A buff with the same data id is reset and reused, so one id is not listed twice.
		for (; index < buffs.Count; index++){
			buff = buffs[index];
			if (buff.data.id == id){
				buff.Init(0);
				break;
			}
		}
		// The loop ran to the end without a match, so a new buff is made.
		if (index == buffs.Count)
		{
			buff = new Buff();
			buff.Init(id);
            buffs.Add(buff);
		}
		GameObject particle = null;
		int len = buffParticles.Count;
		// If several particles match, the last one is used.
		for (int i = 0; i < len; ++i){
            if (buffParticles[i].name.Equals(buff.data.spres + "(Clone)")==false)
                continue;
			particle = buffParticles[i];
		}
		// A particle is made only when the buff names a particle resource and none exists yet.
		if (particle == null && buff.data.spres.Length > 0){
			particle = TopCamera.GetInstance().BuffParticle(transform.FindChild("paokou").position, buff.data.spres, buff.data.time);
			buffParticles.Add(particle);
		}
		if (particle != null){
            if (userID == GameMgr.userID && particle.name.Equals("kuangbao 1"))
            {
                TopCamera.GetInstance().KuangBaoPs(transform.FindChild("paokou").position, buff.data.time);
            }
            particle.SetActive(true);
            // The particle's life follows the buff's data time, not a time restored from the
            // server.
            particle.GetComponent<ParticleScaling>().life = buff.data.time;
		}
		if (IsSelf == false){
			return buff;
		}
		// For the local player, adding any buff, not only a lock, restores a remembered lock if
		// that monster is alive and still has the same id; the memory is cleared either way.
		if(LastTarget!=null)
		{
			if(!LastTarget.isDie && LastTarget.insID==LastTargetId)
			{
				SetTarget(LastTarget);
				SendLockMsg(buff);
			}
			LastTarget = null;
			LastTargetId = -1;	
		}
	    return buff;
	}
	
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool UpdateBuff(int bufId, int param)
    {
        Buff buff = FindBuff(bufId);
        if (buff == null)
            return false;
        BuffType type = buff.data.type;
        if(type == BuffType.LockTarget)
        {
            // For a lock buff, param is the monster instance id; a missing monster is logged and
            // assigned anyway, which clears the target.
            Monster mon = Core.MonSingleton<EndlessMgr>.Inst.GetMonster(param);
            if(mon == null)
            {
                Debug.LogError("mon == nul");
            }
            target = mon;
        }
        return true;
    }

    //当武器进入某种状态时， 另一个武器会触发技能
	[MethodImpl(MethodImplOptions.NoInlining)]
    public void LocalTriggerSkill(ref float cd)
    {
        SkillData skillData = this.skillData[1];
        if (skillData == null)
        {
            return;
        }
        // The cooldown is always reset to triggercd, even when the roll fails.
        cd = skillData.triggercd;
        int triggertype = skillData.triggertype;
        // Trigger type 2 fires at random: a triggerparam of 0.3 succeeds on about 30% of calls.
        if (triggertype == 2 && UnityEngine.Random.value < skillData.triggerparam)
        {
            TriggerSkill(-1);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void TriggerSkill(float time = -1)
    {
        SkillData skillData = this.skillData[1];
        if (skillData == null){
            UnityEngine.Debug.LogWarning(string.Format("副武器技能数据为空, userId={0}, heroId={1}", userID, heroID));
            return;
        }
        
        // Switching state first makes later shots and cooldowns use the second skill.
        StartSecondSkill();
        if (fuParticle == null || fuParticle.activeSelf == false)
        {
            fuParticle = ParticleSystemMgr.GetInstance().GenParticleSystem("fu", base.transform.Find("paokou").position, Quaternion.identity, true, 0f);
        }
        if (skillData.triggerbuff > 0)
        {
            secondSkillBuff = AddBuff(skillData.triggerbuff);
            if (time > 0)
            {
                // A positive time overrides the buff's duration in seconds.
                secondSkillBuff.time = time;
            }
        }

        // The fire tip is shown for every hero; the countdown below is only for the local player.
        if (fuParticleTip == null || !fuParticleTip.activeSelf)
        {
            fuParticleTip = Endless_UI.GetInstance().SetSkillFireEnable(pos_id, true);
        }
        if (!IsSelf)
        {
            return;
        }
        Endless_UI.GetInstance().SetSkillTipEnable(pos_id, true);
        // A countdown label already showing is kept as it is, so a repeat trigger only refreshes
        // the buff.
        if (fuLabel != null && fuLabel.gameObject.activeSelf)
        {
            return;
        }
        fuLabel = Endless_UI.GetInstance().GetCountLabel(pos_id);
        fuLabel.material = oldMaterial;
        fuLabel.color = Color.white;
        fuLabel.material.SetColor("_Color", Color.white);
        fuLabel.gameObject.SetActive(true);
        if (secondSkillBuff != null)
            fuLabel.text = secondSkillBuff.time.ToString();
        if (tweenScale == null)
        {
            // Fetched once and kept off until Update reaches five seconds.
            tweenScale = fuLabel.GetComponent<TweenScale>();
            tweenScale.enabled = false;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void HideSkillTip()
    {
        Endless_UI.GetInstance().SetSkillTipEnable(pos_id, false);
    }

	/// <summary>
	/// clear rubbish.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void ClearRubbish(){
		// The second-skill buff is taken off the list without a server report before the skill is
		// ended.
		for (int i = 0; i < buffs.Count; ++i){
			if (buffs[i] == secondSkillBuff){
				buffs.Remove(secondSkillBuff);
			}
		}
		EndSecondSkill();
	}

    /// <summary>
    /// destroy.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void OnDestroy(){
        // Buff particles are only hidden here; null entries are logged and skipped.
        if (buffParticles != null)
        {
            for (int i = 0; i < buffParticles.Count; ++i)
            {
                GameObject go = buffParticles[i];
                if (go == null)
                {
                    Debug.LogError("buffParticles[i] == null");
                    continue;
                }
                go.SetActive(false);
            }
        }

        if (fuParticle != null)
        {
            fuParticle.SetActive(false);
            fuParticle = null;
        }
    }
}
