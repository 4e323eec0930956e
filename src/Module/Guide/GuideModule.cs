/*
 * Tracks the player's progress through guide sequences in the shared GuideCache.GuideList, keeping
 * one entry per guide type, and reports each accepted change to the server. FinishGuide either
 * advances an existing entry in place or appends a new one. It then sends a C2S11210 message
 * holding that single entry and raises "GuideNotify_FinishGuide" with the type and step.
 * GetGuideStep reads the same list, so an accepted step is visible at once.
 */
using System;
using System.Collections.Generic;
using Core.Module;
using Enums;
using DG.Tweening;
using static Data.AppCache;
using Protocol.Attr;
using Protocol.Common;

namespace Module.Guide
{
    public class GuideModule : BaseModule<GuideModule>
    {
#region 初始化ui

        protected override String GetId()
        {
            return "guide";
        }

        protected override bool IsGlobalModule()
        {
            return true;
        }

        protected override void OnInit()
        {
        }

        protected override void OnDispose()
        {
        }

#endregion

#region 向server发送引导信息

        /// <summary>
        /// 向服务器发送引导记录
        /// </summary>
        /// <param name="step">引导步骤</param>
        /// <param name="type">引导类型</param>
        public bool FinishGuide(int step, GuideType type)
        {
            // This record is used only when the list has no entry for this type; otherwise the
            // existing entry is updated.
            UserGuideInfo msg = new UserGuideInfo();
            msg.Step = step;
            msg.Type = (int)type;
            bool hadGuide = false;
            foreach (UserGuideInfo info in GuideCache.GuideList)
            {
                if (info.Type == (int)type)
                {
                    // Steps must advance one at a time. With a stored step of 3, step 4 is stored
                    // and sent, while step 5 or a repeated 3 is rejected and nothing is sent.
                    // Scene-switch guides accept any step.
                    if (type == GuideType.SwitchScene || info.Step + 1 == step)//切换场景引导，或者比服务器记录大1
                    {
                        info.Step = step;
                        C2S11210 tmp = new C2S11210();
                        tmp.UserGuide = new List<UserGuideInfo>();
                        tmp.UserGuide.Add(info);
                        SendMsg(tmp);
                        SendNotify("GuideNotify_FinishGuide", new object[] { type, step }, false, true);
                        return true;
                    }
                    hadGuide = true;
                    // Only the first entry of the matching type is checked.
                    break;
                }
            }

            if (!hadGuide)
            {
                GuideCache.GuideList.Add(msg);
                C2S11210 tmp = new C2S11210();
                tmp.UserGuide = new List<UserGuideInfo>();
                tmp.UserGuide.Add(msg);
                SendMsg(tmp);
                SendNotify("GuideNotify_FinishGuide", new object[] { type, step }, false, true);
            }

            // True means the step was stored and sent; false means an entry existed but the step
            // was not its successor.
            return hadGuide ? false : true;//--如果库里没记录，那么就发一条新记录
        }
#endregion

#region 获取当前引导步骤
        /// <summary>
        /// 获取当前引导步骤
        /// </summary>
        /// <returns></returns>
        public int GetGuideStep(GuideType type)
        {
            foreach (UserGuideInfo guide in GuideCache.GuideList)
            {
                if (guide.Type == (int)type)
                {
                    return guide.Step;
                }
            }
            // A type with no entry reads as step 0.
            return 0;
        }
#endregion
    }
}
