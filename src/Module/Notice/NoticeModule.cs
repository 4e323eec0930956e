/*
 * Registers the notice UI package and panel. On request, it fetches the notice list over HTTP in a
 * coroutine, turns the JSON array into NoticeVo objects and opens NoticePanel with them. A failed
 * request still opens the panel, with no list.
 */
using System.Collections;
using System.Collections.Generic;
using Core.Module;
using Core.Param;
using Core.Panel;
using Managers;
using Managers.Datas;
using Module.Notice.View;
using SimpleJSON;
using UIBase.Notice;
using UnityEngine;
using Data.Model.Notice;
using Core.Utils;

namespace Module.Notice
{
    public class NoticeModule : BaseModule<NoticeModule>
    {
        /// <summary>
        /// Blocks a second request while one is in flight; it is reset as soon as the response
        /// arrives, before any parsing.
        /// </summary>
        bool mOpening;
        protected override string GetId()
        {
            return "Notice";
        }
        protected override void OnInit()
        {
            FairyGUI.UIPackage.AddPackage("UIRes/Notice");
            NoticeBinder.BindAll();
            RegisterPanel<NoticePanel>("Notice.NoticePanel", "ui://wq2554yv8hfw3", LayerType.Panel);
        }
        protected override void OnDispose()
        {

        }
        public void OpenNoticeWnd()
        {
            if (mOpening) return;
            mOpening = true;
            StartCoroutine(ReqNoticeData());
        }
        /// <summary>请求大厅公告数据</summary>
        private IEnumerator ReqNoticeData()
        {
            WWW www = new WWW(NetMgr.GetApiUrl("notice.aspx", true));
            yield return www;
            mOpening = false;
            if (www.error != null)
            {
                Debug.LogError("获取公告数据失败:" + www.error);
                // The panel is still opened on failure, just without notice data.
                PanelMgr.Inst.OpenPanel("NoticePanel", null);
            }
            else
            {
                var json = JSON.Parse(www.text);
                var array = json.AsArray;
                int cnt = array.Count;
                // One NoticeVo per array element, in array order; an empty array gives an empty
                // list.
                List<NoticeVo> data = new List<NoticeVo>(cnt);
                for (int i = 0; i < cnt; ++i)
                {
                    var content = array[i];
                    NoticeVo vo = new NoticeVo();
                    vo.SetDataByJson(content);
                    data.Add(vo);
                }
                PanelMgr.Inst.OpenPanel("NoticePanel", data);
            }
        }
    }
}
