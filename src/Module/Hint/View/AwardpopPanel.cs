/*
 * Pops up a list of reward items, each shown as an icon and a count, and closes when OK is
 * pressed. OnOpen reads parameter 0 either as an int that picks which manager's award list to
 * copy, or as a ready-made list of AwardObjVo. Parameter 1, when it is non-empty text, becomes the
 * title and switches the layout to its "Vip" page. SetDataByType turns the chosen manager's
 * entries into AwardObjVo items and passes them to SetData, which fills the list and decides
 * whether it can scroll. The OK handler is attached in OnOpen and detached in OnClose, so each
 * opening is paired with a closing.
 */
using UIBase.Hint;
using FairyGUI;
using FairyGUI.Extend;
using Data.Model.Item;
using UIBase.Common;
using Core;
using System.Collections.Generic;
using Module.Statistics;

namespace Module.Hint.View
{
    public class AwardpopPanel : UIBaseAwardpopPanel
    {
        #region 控件宏定义

        #endregion

        #region 方法

        private GListExt<AwardObjVo> mGListExt = null;

        protected override void OnInit()
        {
            // Created once per panel; every row is drawn by ItemRenderer, so the data is swapped
            // on each open without rebuilding the wrapper.
            mGListExt = new GListExt<AwardObjVo>(m_lstItem, ItemRenderer, false, true);
        }

        public override bool OnOpen(object[] paramList)
        {
            m_btnOk.onClick.Add(OnClickOk);
            string paramStr = string.Empty;
            // A result of -1 sends parameter 0 down the list path instead, so an int value of -1
            // is never treated as a type.
            int paramInt = Core.Utils.ParamsHelper.TryGetParam<int>(paramList, 0, ref paramStr, -1);
            if (paramInt != -1)
            {
                SetDataByType(paramInt);
            }
            else
            {
                List<AwardObjVo> list = Core.Utils.ParamsHelper.TryGetParam<List<AwardObjVo>>(paramList, 0, ref paramStr, null);
                // SetData reads list.Count, so on this path parameter 0 must hold a list.
                SetData(list);
            }
            string txt = Core.Utils.ParamsHelper.TryGetParam<string>(paramList, 1, ref paramStr, null);
            // Null and empty text both select the "Common" page and leave the title untouched.
            if (!string.IsNullOrEmpty(txt))
            {
                m_cType.selectedPage = "Vip";
                m_txtTitle.text = txt;
            }
            else
            {
                m_cType.selectedPage = "Common";
            }

            return true;
        }

        protected override void OnClose()
        {
            // Detaching here matches the Add in OnOpen, so reopening the panel does not stack
            // duplicate click handlers.
            m_btnOk.onClick.Remove(OnClickOk);

            // Clearing the data means the next open never briefly shows the previous rewards.
            mGListExt.Data = null;
            mOwner.DispatchEvent("HintEvent_CloseHintPanel");
        }

        private void ItemRenderer(int index, AwardObjVo info, GObject item, bool isSelect)
        {
            UIBaseBoxGoods tempItem = item as UIBaseBoxGoods;
            // Rows that are not box-goods items, or that have no data, are left as they are.
            if (tempItem == null || info == null)
                return;

            tempItem.m_texIcon.url = Helpers.ItemHelper.GetUiIconUrl(info.Icon);
            tempItem.m_txtCount.text = info.Count.ToString();
        }

        private void SetData(List<AwardObjVo> list)
        {
            mGListExt.Data = list;
            // Five or fewer items fit without scrolling: with 5 items dragging is off, and with 6
            // it is on.
            if (list.Count <= 5)
            {
                mGListExt.Owner.draggable = false;
            }
            else
            {
                mGListExt.Owner.draggable = true;
            }
        }

        private void SetDataByType(int type)
        {
            int count = 0;
            List<AwardObjVo> list = new List<AwardObjVo>();
            GiftMgr.GiftAward gift;
            AwardObjVo itemVo;
            GiftData giftData;
            ShareMgr.ShareAward shareVo;
            AwardObjVo itemVo2;
            NewPayAwardMgr.NewPayAwardGet newVo;
            AwardObjVo newPayVo;
            DailyMgr.DailyTaskAward dailyTaskVo;
            AwardObjVo dailyTaskItemVo;
            int giftcurrIndex, sharecurrIndex, newPaycurrIndex, dailycurrIndex;
            // Only types 0 to 3 fill the list; any other value leaves it empty, which SetData
            // shows as an empty, non-draggable list.
            switch (type)
            {
                case 0:
                    count = GiftMgr.GetInstance().giftAwardList.Count;
                    giftcurrIndex = 0;
                    while (giftcurrIndex < count)
                    {
                        gift = GiftMgr.GetInstance().giftAwardList[giftcurrIndex];
                        itemVo = new AwardObjVo();
                        // The "_b" suffix is added to each source icon name before the URL is
                        // built, so "x" is shown as "x_b".
                        itemVo.Icon = gift.icon + "_b";
                        itemVo.Count = gift.count;
                        list.Add(itemVo);

                        ++giftcurrIndex;
                    }
                    // Of the four types, only this one records a statistics event, and only when a
                    // current gift exists.
                    giftData = GiftMgr.GetInstance().GetGift;
                    if (giftData != null)
                    {
                        Core.MonSingleton<StatisticsModule>.Inst.GainItem("军衔礼包id:" + giftData.id, "军衔礼包", 1, "军衔达成", "");
                    }
                    break;
                case 1:
                    count = ShareMgr.GetInstance().shareAwardList.Count;
                    sharecurrIndex = 0;
                    while (sharecurrIndex < count)
                    {
                        shareVo = ShareMgr.GetInstance().shareAwardList[sharecurrIndex];
                        itemVo2 = new AwardObjVo();
                        itemVo2.Icon = shareVo.icon + "_b";
                        itemVo2.Count = shareVo.count;
                        list.Add(itemVo2);

                        ++sharecurrIndex;
                    }
                    break;
                case 2:
                    count = NewPayAwardMgr.GetInstance().newPayAwardList.Count;
                    newPaycurrIndex = 0;
                    while (newPaycurrIndex < count)
                    {
                        newVo = NewPayAwardMgr.GetInstance().newPayAwardList[newPaycurrIndex];
                        newPayVo = new AwardObjVo();
                        newPayVo.Count = newVo.count;
                        // Icons starting with "vippao" are used as they are: "vippao1" stays
                        // "vippao1", while "coin" becomes "coin_b".
                        if (newVo.icon.StartsWith("vippao"))
                        {
                            newPayVo.Icon = newVo.icon;
                        }
                        else
                        {
                            newPayVo.Icon = newVo.icon + "_b";
                        }
                        list.Add(newPayVo);

                        ++newPaycurrIndex;
                    }
                    break;
                case 3:
                    count = DailyMgr.GetInstance().dailyTaskAwardGet.Count;
                    dailycurrIndex = 0;
                    while (dailycurrIndex < count)
                    {
                        dailyTaskVo = DailyMgr.GetInstance().dailyTaskAwardGet[dailycurrIndex];
                        dailyTaskItemVo = new AwardObjVo();
                        dailyTaskItemVo.Icon = dailyTaskVo.icon + "_b";
                        dailyTaskItemVo.Count = dailyTaskVo.count;
                        list.Add(dailyTaskItemVo);

                        ++dailycurrIndex;
                    }
                    break;
            }

            SetData(list);
        }

        void OnClickOk()
        {
            // The sound is started before Close is called.
            AudioMgr.GetInstance().PlaySound("ok", false, true, 1);
            Close();
        }

        #endregion

        #region 消息

        #endregion
    }
}
