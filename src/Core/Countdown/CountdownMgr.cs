using System;
using System.Collections.Generic;
using UnityEngine;

namespace Core.Countdown
{
    /// <summary> 倒计时管理器, 按游戏时间(Time.realtimeSinceStartup)每帧推进所有倒计时 </summary>
    public class CountdownMgr : Singleton<CountdownMgr>, IManager
    {
        private readonly List<CountdownVo> mList = new List<CountdownVo>();

        public bool Enabled { get; set; }

        public void Initialize(MonoBehaviour mb)
        {
        }

        /// <summary> 从现在起seconds秒后结束的倒计时 </summary>
        public CountdownVo GetCountdownByEnd(int seconds)
        {
            var vo = new CountdownVo();
            vo.OverTime = Math.Max(0, seconds);
            vo.EndTime = Time.realtimeSinceStartup + vo.OverTime;
            mList.Add(vo);
            return vo;
        }

        public void Update()
        {
            if (mList.Count == 0)
            {
                return;
            }
            float now = Time.realtimeSinceStartup;
            CountdownVo[] list = mList.ToArray();
            for (int i = 0; i < list.Length; i++)
            {
                CountdownVo vo = list[i];
                int left = Math.Max(0, (int)Math.Ceiling(vo.EndTime - now));
                if (left <= 0)
                {
                    vo.OverTime = 0;
                    mList.Remove(vo);
                    if (vo.OnEnd != null)
                    {
                        vo.OnEnd(vo);
                    }
                    continue;
                }
                // 第一帧也报告一次, 让界面马上显示剩余时间
                if (left != vo.OverTime || !vo.Started)
                {
                    vo.Started = true;
                    vo.OverTime = left;
                    if (vo.OnUpdate != null)
                    {
                        vo.OnUpdate(vo);
                    }
                }
            }
        }
    }
}
