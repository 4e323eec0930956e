using System.Collections.Generic;
using Core;
using Data.CfgData.CfgFile;
using Data.CfgData.Excel;
using UnityEngine;

namespace Data.CfgData.Dao
{
    /// <summary>
    /// 配置表访问：从 Resources/Data/&lt;GetName()&gt; 加载一次，按主键查询
    /// </summary>
    public abstract class BaseDao<TDao, TKey, TCfg, TExcel> : Singleton<TDao>
        where TDao : class, new()
        where TCfg : BaseCfg<TExcel>
        where TExcel : IExcel<TKey>
    {
        private TExcel[] mCfgs;
        private Dictionary<TKey, TExcel> mCfgDic;

        /// <summary>
        /// 表文件名，如 "data_tips"
        /// </summary>
        public abstract string GetName();

        public int Count
        {
            get
            {
                Load();
                return mCfgs.Length;
            }
        }

        protected override void OnCreate()
        {
            base.OnCreate();
            Load();
        }

        protected virtual void ProcessCfgsAfter(ref TExcel[] cfgs)
        {
        }

        protected virtual void ProcessDataAfter(List<TExcel> data, Dictionary<TKey, TExcel> cfgDic)
        {
        }

        public TExcel GetCfg(TKey key)
        {
            Load();
            TExcel cfg;
            mCfgDic.TryGetValue(key, out cfg);
            return cfg;
        }

        public TExcel[] GetCfgs()
        {
            Load();
            return mCfgs;
        }

        private void Load()
        {
            if (mCfgs != null)
            {
                return;
            }

            List<TExcel> data = null;
            TCfg cfgFile = Resources.Load<TCfg>("Data/" + GetName());
            if (cfgFile != null)
            {
                data = cfgFile.data;
            }
            else
            {
                Debug.LogError("配置表加载失败: Data/" + GetName());
            }
            if (data == null)
            {
                data = new List<TExcel>();
            }

            TExcel[] cfgs = data.ToArray();
            ProcessCfgsAfter(ref cfgs);

            mCfgDic = new Dictionary<TKey, TExcel>();
            for (int i = 0; i < cfgs.Length; i++)
            {
                mCfgDic[cfgs[i].GetKey()] = cfgs[i];
            }
            mCfgs = cfgs;
            ProcessDataAfter(data, mCfgDic);
        }
    }
}
