/*
 * Serves the "data_broadcast" table. ProcessDataAfter caches the rows of type 3 in mRobotCfgs, and
 * GetRandomRobotCfg picks uniformly from that cache. The other lookups read GetCfgs directly.
 */
using Data.CfgData.CfgFile;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Data.CfgData.Dao
{
    public class BroadcastDao : BaseDao<BroadcastDao, int, DesiBroadcastData, BroadcastData>
    {
        /// <summary>
        /// Filled only in ProcessDataAfter. It stays null until that hook has run.
        /// </summary>
        private BroadcastData[] mRobotCfgs;

        public override string GetName()
        {
            return "data_broadcast";
        }

        /// <summary>
        /// Rebuilds the cache from scratch on each call, keeping the rows in their list order.
        /// </summary>
        protected override void ProcessDataAfter(List<BroadcastData> data, Dictionary<int, BroadcastData> cfgDic)
        {
            var robots = new List<BroadcastData>();
            foreach (var d in data)
            {
                if (d.type == 3)
                {
                    robots.Add(d);
                }
            }

            mRobotCfgs = robots.ToArray();
        }

        /// <summary>
        /// Returns the first row whose type matches, or null if none does.
        /// </summary>
        public BroadcastData GetCfgByType(int type)
        {
            var cfgs = GetCfgs();
            foreach (var cfg in cfgs)
            {
                if (cfg.type == type)
                {
                    return cfg;
                }
            }
            return null;
        }

        public BroadcastData GetRandomRobotCfg()
        {
            // Null or empty covers both "not yet processed" and "no type 3 rows".
            if (mRobotCfgs == null || mRobotCfgs.Length == 0)
            {
                return null;
            }
            // The integer Random.Range excludes its upper bound, so the index runs from 0 to
            // Length-1.
            return mRobotCfgs[UnityEngine.Random.Range(0, mRobotCfgs.Length)];
        }

        public BroadcastData GetRandomCfg()
        {
            var cfgs = GetCfgs();
            // The `as` cast yields null if the helper returns anything other than a BroadcastData.
            return Helpers.RandomHelper.GetRandomByList(cfgs, 0, int.MaxValue) as BroadcastData;
        }
    }
}
