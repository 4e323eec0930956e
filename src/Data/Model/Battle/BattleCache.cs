/*
 * Keeps one shared set of battle state: the player's battler data, monster death times, a
 * transform-to-monster lookup, entry data and grand-prix data. CanShoot combines a bullet check
 * with the player's shoot limit. GetMonsterByTrans fills the lookup on demand. Reset clears the
 * maps and resets the entry and grand-prix objects.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Core;
using Data.Model.Base;
using UnityEngine;

namespace Data.Model.Battle
{
    public class BattleCache : Singleton<BattleCache>, ICache
    {
        public BattlerVo Self = new BattlerVo();
        public Dictionary<int, float> MonDieTimeMap = new Dictionary<int, float>();
        public Dictionary<Transform, Monster> Trans2MonDic = new Dictionary<Transform, Monster>();
        public float ShowSkillGuidTime;
        public EnterBattleVo EnterBattleVo = new EnterBattleVo();

        public GrandPrixVo GrandPrixVo = new GrandPrixVo();
        public bool IsDjsScene { [MethodImpl(MethodImplOptions.NoInlining)] get { return GameMgr.curRoom == 1; } }
        public bool IsAutoShoot;

        /// <summary>
        /// Bullets are checked only when GameMgr.curRoom is 1, but ShootCount must always stay
        /// below GlobalConstants.ShootCountMax; for example, BulletCount 0 in room 1 gives false
        /// whatever ShootCount is.
        /// </summary>
        public bool CanShoot
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                bool validBullet;
                if (IsDjsScene)
                {
                    validBullet = GrandPrixVo.BulletCount > 0;
                }
                else
                {
                    validBullet = true;
                }
                if (validBullet)
                {
                    return Self.ShootCount < GlobalConstants.ShootCountMax;
                }
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Monster GetMonsterByTrans(Transform trans)
        {
            Monster mon;
            Trans2MonDic.TryGetValue(trans, out mon);
            // A missing key and a stored null both fall through to the lookup, and only non-null
            // results are stored, so a transform with no monster is looked up again on each call.
            if (mon == null)
            {
                mon = GlobalFunctions.GetMonsterScrip(trans);
                if (mon != null)
                {
                    Trans2MonDic[trans] = mon;
                }
            }
            return mon;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            ShowSkillGuidTime = -1f;
            IsAutoShoot = false;
            MonDieTimeMap.Clear();
            EnterBattleVo.Reset();
            Trans2MonDic.Clear();
            GrandPrixVo.Reset();
        }
    }
}
