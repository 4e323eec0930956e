/*
 * Turns S2C11002 server messages into broadcast text by looking up each message id in BroadcastDao
 * config, formatting the message parameters into that config's description and passing the result
 * with the config to BroadcatCache.AddInfo. The listener and a reusable parameter buffer exist
 * only between OnInit and OnDispose.
 */
using Core;
using Core.Module;
using static Data.AppCache;
using Data.CfgData.Dao;
using Protocol.Share;

using UnityEngine;

namespace Module.Broadcast
{
    public class BroadcastModule : BaseModule<BroadcastModule>
    {
        /// <summary>
        /// Reused string.Format argument buffer, which starts at 10 slots and only grows.
        /// </summary>
        private object[] mCacheParam;


        protected override string GetId()
        {
            return "Broadcast";
        }


        protected override void OnInit()
        {
            mCacheParam = new object[10];

            this.AddMsgListener<S2C11002>(RevInfoHandler);
        }


        protected override void OnDispose()
        {
            mCacheParam = null;

            this.RemoveMsgListener<S2C11002>(RevInfoHandler);
        }


        private void RevInfoHandler(S2C11002 msg)
        {
            var data = Singleton<BroadcastDao>.Inst.GetCfg((int) msg.Id);

            if (data == null)
            {
                Debug.LogWarning("找不到跑马灯配置: " + msg.Id);
                return;
            }

            // With no parameters the description is passed on unformatted.
            if (msg.Params.Count < 1)
            {
                BroadcatCache.AddInfo(data.description, data);
                return;
            }

            if (mCacheParam.Length < msg.Params.Count)
            {
                mCacheParam = new object[msg.Params.Count];
            }

            for (int i = 0; i < msg.Params.Count; i++)
            {
                mCacheParam[i] = msg.Params[i].Value;
            }

            // Leftover slots get "$value" plus their index, so values from earlier messages never
            // reach the text; with 2 parameters in 10 slots, slots 2 to 9 are overwritten.
            for (int i = msg.Params.Count; i < mCacheParam.Length; i++)
            {
                mCacheParam[i] = "$value" + i;
            }

            var str = string.Format(data.description, mCacheParam);
            BroadcatCache.AddInfo(str, data);
        }
    }
}
