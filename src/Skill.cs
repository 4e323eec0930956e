/*
 * Drives one pooled projectile fired by a hero. Shoot arms it and LateUpdate moves it each frame
 * by attack type: rebounding shots for types 3 and 4, a steering missile for type 5, or a shot
 * that homes on a live target and otherwise rebounds. CheckCollider raycasts a small grid of
 * points from the projectile. Hits go to OnColliderIn, RangeBomb or OnColliderInOneShot, which
 * send hits to the server in online mode (curMode 1) or apply damage or boss gold locally. Most
 * hit paths return the object through SkillPool.ClearSkill, and ResetData restores per-shot state
 * before reuse.
 */
using Core;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Skill : MonoBehaviour
{
	private SkillPool mPool;

	/// <summary>
	/// Layer mask for the FeiJi, Chuan, Building and BossMissile layers, built once in the static
	/// constructor and used by every raycast.
	/// </summary>
	private static readonly int SkillMask;

	private static SphereCollider HitTestSc;

	/// <summary>
	/// Set when Rebound turns the shot at a screen edge; a rebounding shot that has also hit
	/// something is cleared.
	/// </summary>
	private bool mIsRebound;

	/// <summary>
	/// Edge latch: allows only one turn per crossing of the left or right viewport edge, and
	/// re-arms once the shot is back inside.
	/// </summary>
	private bool colliderOnceX;

	private bool colliderOnceY;

	private GameObject Monsters;

	public float life;

	/// <summary>
	/// 1 once Shoot has run, 0 after ResetData; LateUpdate does nothing unless it is 1.
	/// </summary>
	private int state;

	public SkillData data;

	public bool server;

	private Vector3 moveDir;

	private Camera heroCamera;

	private Camera feijiCamera;

	public Hero owner;

	public bool IsSelf;

	/// <summary>
	/// Damage or gold divisor taken from the owner's model name in Shoot.
	/// </summary>
	public int divide;

	public Monster target;

	public Vector3 tarPos;

	private bool hasPassTarPos;

	private float missileSpeed;

	/// <summary>
	/// Monsters already damaged by this rebounding shot, so each one is hurt at most once per
	/// flight.
	/// </summary>
	private List<Monster> beHurtMonsters = new List<Monster>();

	public int Id;

	public bool IsHit;

	/// <summary>
	/// Largest number of monsters one area hit can collect.
	/// </summary>
	private readonly int MaxMonsterOneShort = 5;

	static Skill()
	{
		SkillMask = (1 << LayerMask.NameToLayer("FeiJi") | 1 << LayerMask.NameToLayer("Chuan") | 1 << LayerMask.NameToLayer("Building") | 1 << LayerMask.NameToLayer("BossMissile"));
	}

	private void Awake()
	{
		mPool = SkillPool.GetInstance();
	}

	private void Start()
	{
		heroCamera = Battle.GetInstance().heroCamera;
		feijiCamera = Battle.GetInstance().feijiCamera;
		Monsters = GameObject.Find("Monsters");
	}

	private void LateUpdate()
	{
		// Movement freezes only while the game is stopped in offline mode and monsters are not
		// being directed.
		if (GameMgr.stopGame && GameMgr.offlineMode && !GameMgr.directMonster)
		{
			return;
		}
		if (state != 1)
		{
			return;
		}
		if (data.attacktype == 3 || data.attacktype == 4)
		{
			Rebound();
			if (IsHit && mIsRebound)
			{
				mPool.ClearSkill(this);
			}
			if (life > 0f)
			{
				life -= Time.deltaTime;
			}
			if (data.attacktype == 3)
			{
				CheckCollider(1, 11);
			}
			else
			{
				CheckCollider(3, 1);
			}
			return;
		}
		if (data.attacktype == 5)
		{
			Vector3 pos = heroCamera.WorldToViewportPoint(base.transform.position);
			// The missile is cleared once it leaves the hero camera viewport widened by 0.2 on
			// every side.
			if (!TestRect(ref pos, -0.2f, -0.2f, 1.2f, 1.2f))
			{
				mPool.ClearSkill(this);
			}
			// Launch phase: speed creeps up by 0.02 per frame with no steering or hit tests until
			// it reaches 0.5.
			if (missileSpeed < 0.5f)
			{
				missileSpeed = Mathf.MoveTowards(missileSpeed, data.velocity, 0.02f);
			}
			else
			{
				// Steering toward tarPos stops for good after the missile has come within 1.5
				// units of it, so it flies straight from there.
				if (!hasPassTarPos && base.transform.rotation != Quaternion.LookRotation(tarPos - base.transform.position))
				{
					base.transform.rotation = Quaternion.Lerp(base.transform.rotation, Quaternion.LookRotation(tarPos - base.transform.position), 0.2f);
				}
				missileSpeed = Mathf.MoveTowards(missileSpeed, data.velocity, 0.5f);
				CheckCollider(3, 1);
			}
			base.transform.Translate(moveDir * missileSpeed * Time.deltaTime, Space.World);
			if (Vector3.Distance(base.transform.position, tarPos) < 1.5f)
			{
				hasPassTarPos = true;
			}
			return;
		}
		if (target != null && !target.isDie)
		{
			// Homing only goes on while the target is inside the feijiCamera viewport; otherwise
			// the target is dropped and this frame ends.
			Vector3 viewPos = feijiCamera.WorldToViewportPoint(target.transform.position);
			if (!TestRect(ref viewPos, 0f, 0f, 1f, 1f))
			{
				target = null;
				return;
			}
			// The target's screen position is mapped into the hero camera's world, then flattened
			// to the hero's height, so the shot chases where the target appears on screen.
			Vector3 screenPos = feijiCamera.WorldToScreenPoint(target.transform.position);
			Vector3 dv = heroCamera.ScreenToWorldPoint(screenPos);
			Vector3 position = Battle.GetInstance().heroObj.transform.position;
			dv.y = position.y;
			Vector3 forward = dv - base.transform.position;
			base.transform.forward = forward;
			base.transform.position = Vector3.MoveTowards(base.transform.position, dv, data.velocity * Time.deltaTime);
			// Exact arrival at the projected point counts as a hit on the target's BoxCollider,
			// handled as a range hit.
			if (base.transform.position == dv)
			{
				BoxCollider box = target.GetComponentInChildren<BoxCollider>();
				if (box != null)
				{
					OnColliderIn(box.gameObject, true);
				}
			}
		}
		else
		{
			Rebound();
		}
		if (life > 0f)
		{
			life -= Time.deltaTime;
		}
		CheckCollider(3, 2);
	}

	private void Rebound()
	{
		Vector3 position = heroCamera.WorldToViewportPoint(base.transform.position);
		// Crossing the left or right edge mirrors the yaw: a yaw of 30 degrees becomes 330.
		if (position.x <= 0f || position.x >= 1f)
		{
			if (colliderOnceX)
			{
				Quaternion rotation = base.transform.rotation;
				float num2 = 360f - rotation.eulerAngles.y;
				Transform transform = base.transform;
				Quaternion rotation2 = base.transform.rotation;
				float x = rotation2.eulerAngles.x;
				Quaternion rotation3 = base.transform.rotation;
				transform.rotation = Quaternion.Euler(x, num2, rotation3.eulerAngles.z);
				colliderOnceX = false;
				mIsRebound = true;
			}
		}
		else
		{
			colliderOnceX = true;
		}
		// Top and bottom bounces are only allowed once life is below 9.5, that is about half a
		// second after a reset to 10 and the start of the countdown.
		if ((position.y <= 0f || position.y >= 1f) && life < 9.5f)
		{
			if (colliderOnceY)
			{
				int num = 1;
				if (position.y <= 0f)
				{
					num = -1;
				}
				Quaternion rotation4 = base.transform.rotation;
				// The yaw turns by twice the angle between the shot's forward and world right,
				// positive at the top edge and negative at the bottom.
				float num3 = rotation4.eulerAngles.y + (float)num * Vector3.Angle(base.transform.TransformDirection(Vector3.forward), Vector3.right) * 2f;
				Transform transform2 = base.transform;
				Quaternion rotation5 = base.transform.rotation;
				float x2 = rotation5.eulerAngles.x;
				Quaternion rotation6 = base.transform.rotation;
				transform2.rotation = Quaternion.Euler(x2, num3, rotation6.eulerAngles.z);
				colliderOnceY = false;
				mIsRebound = true;
			}
		}
		else
		{
			colliderOnceY = true;
		}
		// Movement is in local space, so after a bounce the shot moves along its new heading.
		base.transform.Translate(moveDir * data.velocity * Time.deltaTime, Space.Self);
	}

	private void CheckCollider(int vertical, int horizontal)
	{
		// Samples a vertical by horizontal grid centred on the shot with 0.3 spacing. With 3 by 1
		// the local points are z = -0.3, 0, 0.3 at x = 0; with 1 by 11, x runs from -1.5 to 1.5.
		Vector3 vector = new Vector3(0f, 0f, -(((float)vertical - 1f) / 2f) * 0.3f);
		int num = 0;
		while (num < vertical)
		{
			Vector3 localPosition = new Vector3(-(((float)horizontal - 1f) / 2f) * 0.3f, 0f, vector.z);
			int num2 = 0;
			while (num2 < horizontal)
			{
				Vector3 position = base.transform.TransformPoint(localPosition);
				localPosition.x += 0.3f;
				Vector3 vector2 = heroCamera.WorldToScreenPoint(position);
				// Each sample is projected through the hero camera to the screen, then cast from
				// the main camera up to 50 units against SkillMask.
				Ray ray = Camera.main.ScreenPointToRay(vector2);
				RaycastHit hitInfo;
				if (!Physics.Raycast(ray, out hitInfo, 50f, SkillMask))
				{
					num2++;
					continue;
				}
				Monster monsterScrip = GlobalFunctions.GetMonsterScrip(hitInfo.transform);
				// The first sample that hits anything ends the whole check, even when the monster
				// there cannot take damage.
				if (monsterScrip != null && (!monsterScrip.enemy || monsterScrip.life <= 0f || monsterScrip.clear || monsterScrip.beLinked))
				{
					return;
				}
				bool isTarget = false;
				if (target != null && !target.isDie)
				{
					if (!target.Equals(monsterScrip))
					{
						return;
					}
					isTarget = true;
				}
				// Shots that are not the local player's only show the impact and are pooled; they
				// never deal damage.
				if (!IsSelf)
				{
					ShouJiEffect(hitInfo.point);
					mPool.ClearSkill(this);
					return;
				}
				if (hitInfo.transform.gameObject.layer == LayerMask.NameToLayer("BossMissile"))
				{
					OnColliderIn(hitInfo.transform.gameObject, false);
					ShouJiEffect(hitInfo.point);
					return;
				}
				if (data.attacktype == 1 || data.attacktype == 5 || data.attacktype == 6)
				{
					if (isTarget)
					{
						Singleton<GlobalClient>.Inst.Hit(monsterScrip.insID, data.id, Id, base.transform.position, data.cost);
						ShouJiEffect(hitInfo.point);
						mPool.ClearSkill(this);
					}
					else if (RangeBomb(hitInfo.point))
					{
						ShouJiEffect(hitInfo.point);
					}
					return;
				}
				if (data.attacktype == 3 || data.attacktype == 4)
				{
					if (monsterScrip != null && !beHurtMonsters.Contains(monsterScrip))
					{
						OnColliderIn(hitInfo.transform.gameObject, false);
						beHurtMonsters.Add(monsterScrip);
						ShouJiEffect(hitInfo.transform.position);
					}
					return;
				}
				OnColliderIn(hitInfo.transform.gameObject, false);
				ShouJiEffect(hitInfo.point);
				return;
			}
			vector.z += 0.3f;
			num++;
		}
	}

	private void ShouJiEffect(Vector3 point)
	{
		AudioMgr.GetInstance().PlaySound(data.sound2, false, false, 1f, false);
		// The impact effect is tilted by a random angle of up to 45 degrees on the x and z axes.
		Quaternion quaternion = Quaternion.Euler(UnityEngine.Random.Range(-45, 45), 0f, UnityEngine.Random.Range(-45, 45));
		ParticleSystemMgr.GetInstance().GenParticleSystem(data.se2, point, quaternion, true, 0f);
	}

	private bool RangeBomb(Vector3 point)
	{
		Monster[] array = new Monster[MaxMonsterOneShort];
		// Collects up to MaxMonsterOneShort monsters within attackRange of the point; num is how
		// many were found.
		int num = MonSingleton<Battle>.Inst.HitTestAllMon(point, data.attackRange, MaxMonsterOneShort, ref array);
		if (num >= 1)
		{
			// Outside online mode each monster found is hurt locally; online, one batched request
			// is made.
			if (GameMgr.curMode != 1)
			{
				// 单机：范围内的怪物本地受伤
				for (int i = 0; i < num; i++)
				{
					OnColliderIn(array[i].gameObject, true);
				}
				return true;
			}
			return OnColliderInOneShot(array);
		}
		return false;
	}

	public void Shoot(float offset = 0f)
	{
		moveDir = Vector3.forward;
		state = 1;
		string[] array = owner.heroData.modelname.Split('_');
		// A model name like "x_y_b" gives divide 2 and "x_y_c" gives 3; other names leave divide
		// unchanged.
		if (array.Length == 3)
		{
			string left = array[2];
			if (string.Equals("b", left))
			{
				divide = 2;
			}
			else if (string.Equals("c", left))
			{
				divide = 3;
			}
		}
		base.transform.Translate(offset, 0f, 0f, Space.World);
	}

	private void OnColliderIn(GameObject other, bool range = false)
	{
		IsHit = true;
		if (other.layer == LayerMask.NameToLayer("BossMissile"))
		{
			GameObject obj = ParticleSystemMgr.GetInstance().GenParticleSystem("FeiJiBaoZa01", base.transform.position, base.transform.rotation, false, 0f);
			obj.GetComponent<ParticleScaling>().life = 1f;
			// Hitting a boss missile destroys it, credits the owner's userID, and always pools
			// this shot.
			other.GetComponent<BossMissile>().UpdateAndDestroy(owner.userID);
			mPool.ClearSkill(this);
			return;
		}
		if (other.transform.parent == null)
		{
			return;
		}
		Monster monsterScrip = GlobalFunctions.GetMonsterScrip(other.transform);
		if (monsterScrip == null || monsterScrip.beLinked || !monsterScrip.enemy || monsterScrip.life <= 0f || monsterScrip.clear)
		{
			return;
		}
		if (GameMgr.curMode == 1)
		{
			// Online, only the local player's shots report hits. Cost is split by divide for the
			// boss-gold task's bosses and their bound monsters, and hits on a bound monster go to
			// its boss's insID.
			if (owner.userID == GameMgr.userID && monsterScrip.canKill)
			{
				float num = data.cost;
				if (TaskController.GetInstance().taskBossGoldScript != null && (monsterScrip.data.SizeType == -1 || monsterScrip.bindBoss != null))
				{
					num /= (float)divide;
				}
				int obj2 = monsterScrip.insID;
				if (monsterScrip.bindBoss != null)
				{
					obj2 = monsterScrip.bindBoss.insID;
				}
				Singleton<GlobalClient>.Inst.Hit(obj2, data.id, Id, base.transform.position, num);
			}
		}
		else if (CurTaskData.data != null && CurTaskData.data.type == 4 && monsterScrip.data.SizeType == -1)
		{
			WayEventData wayEventData = Singleton<DataMgr>.Inst.GetWayEventData(monsterScrip.id, 1, monsterScrip.path);
			if (wayEventData != null)
			{
				int num6 = UnityEngine.Random.Range(0, 100);
				int num7 = 0;
				// Each entry packs a weight and a gold amount: 1030 means 30 percent weight and 10
				// gold. With "1030;2070", a roll of 45 passes 30 and lands in the second entry,
				// giving 20 gold divided by divide, but at least 1.
				string[] array = wayEventData.parameter2.Split(';');
				for (int i = 0; i < array.Length; i++)
				{
					num7 += int.Parse(array[i]) % 100;
					if (num6 < num7)
					{
						int gold = int.Parse(array[i]) / 100 / divide;
						gold = Mathf.Max(gold, 1);
						monsterScrip.BossGoldBeShoot(gold, GameMgr.userID);
						break;
					}
				}
			}
		}
		else
		{
			float power = 0f;
			// Local damage is dealt with probability hitFactor. The cube of a random value in the
			// divisor makes the factor grow large for small rolls: a roll of 0.5 gives 8 times
			// damageFactor, scaled by a factor from 0.5 to 1 that slowly rises and falls with
			// online time.
			if (UnityEngine.Random.value <= monsterScrip.data.hitFactor)
			{
				float value = UnityEngine.Random.value;
				float num5 = monsterScrip.data.damageFactor / (value * value * value);
				power = data.power * (0.5f + 0.5f * Mathf.Sin(Battle.GetInstance().curOnlineTime / 100f)) * num5;
			}
			monsterScrip.BeShootLocal(base.transform.position, power);
		}
		// Rebounding types 3 and 4 go on through more monsters; all other types are pooled after a
		// hit.
		if (data.attacktype != 3 && data.attacktype != 4)
		{
			mPool.ClearSkill(this);
		}
	}

	private bool OnColliderInOneShot(Monster[] mons)
	{
		int num2 = -1;
		IsHit = true;
		int num = mons.Length;
		List<int> list = new List<int>(num);
		for (int i = 0; i < num; i++)
		{
			Monster monster = mons[i];
			if (monster == null || monster.transform.parent == null || monster.beLinked || !monster.enemy || monster.clear)
			{
				continue;
			}
			int group = monster.data.Group;
			// A monster of group 4, 5 or 6 makes num2 its insID and is then sent alone through
			// Hit; other monsters are only collected while no such monster has been found.
			if (group == 6 || group == 5 || group == 4)
			{
				if (group > num2)
				{
					num2 = monster.insID;
				}
			}
			else if (num2 < 0)
			{
				list.Add(monster.insID);
			}
		}
		if (list.Count < 1 && num2 < 0)
		{
			return false;
		}
		if (data.attacktype != 3 && data.attacktype != 4)
		{
			mPool.ClearSkill(this);
		}
		if (num2 > 0)
		{
			Singleton<GlobalClient>.Inst.Hit(num2, data.id, Id, base.transform.position, data.cost);
		}
		else
		{
			Singleton<GlobalClient>.Inst.HitRange(list, data.id, Id, base.transform.position, data.cost);
		}
		return true;
	}

	public bool IsVisible()
	{
		Vector3 vector = Camera.main.WorldToViewportPoint(base.transform.position);
		// Visible means in front of the main camera, or any depth for an orthographic camera, and
		// within the viewport widened by 0.1 per side.
		if ((Camera.main.isOrthoGraphic || vector.z > 0f) && (vector.x > -0.1f && vector.x < 1.1f) && vector.y > -0.1f)
		{
			return vector.y < 1.1f;
		}
		return false;
	}

	private bool TestRect(ref Vector3 p, float left, float top, float right, float bottom)
	{
		bool flag;
		// True when p lies inside the box, edges included: left <= x <= right and top <= y <=
		// bottom.
		if (p.x >= left && p.y >= top && p.x <= right)
		{
			flag = p.y > bottom;
		}
		else
		{
			flag = true;
		}
		return !flag;
	}

	/// <summary>
	/// Call before reuse from the pool: clears hit and bounce state, sets life back to 10 and
	/// disarms the shot until Shoot runs again.
	/// </summary>
	public void ResetData()
	{
		server = false;
		state = 0;
		life = 10f;
		missileSpeed = 0f;
		hasPassTarPos = false;
		colliderOnceX = true;
		colliderOnceY = true;
		IsHit = false;
		mIsRebound = false;
		owner = null;
		beHurtMonsters.Clear();
	}
}
