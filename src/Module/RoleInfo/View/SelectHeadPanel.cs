/*
 * Shows the head-portrait choices, marks each one locked or unlocked by rank or VIP level, and
 * sends the chosen id to the owner. OnInit loads the face list and attaches the renderer with no
 * items. OnOpen then sets the item count, which renders every item through faceRenderer, and
 * selects the current face. Clicking a locked item shows its unlock text. OK sends a change-face
 * request, and the owner can close the panel through an event.
 */
using UIBase.RoleInfo;
using System.Collections.Generic;
using FairyGUI;
using Core.Module;
using Data;
using Data.Model.RoleInfo;
using Helpers;

namespace Module.RoleInfo.View
{
    public class SelectHeadPanel : UIBaseSelectHeadPanel
    {
        private List<FaceData> faceData;       //头像列表
        private GList listFace;

        protected override void OnInit()
        {
            DataMgr.Inst.LoadFaceData();//加载多级头像列表
            faceData = DataMgr.Inst.faceData.data;
            xe.visible = false;
            listFace = m_listFace;
            listFace.itemRenderer = new ListItemRenderer(faceRenderer);
            // Starts empty; OnOpen fills the list once the panel opens.
            listFace.numItems = 0;
        }

        //头像显示自定义
        private void faceRenderer(int index, GObject item)
        {
            var m_face = item as UIBaseRoleHeadComponent;
            m_face.icon = UserHelper.GetUserFaceIcon(faceData[index].id);
            FaceData face = faceData[index];
            int condition = face.condition;

            //判断是否有解锁条件
            bool isLockFace = condition != 0;

            //设置解锁条件文字说明
            string strCondition = string.Empty;

            if (condition > 0)
            {
                // The hundreds digit picks the condition type and the last two digits the required
                // level. For example, 105 means rank 5, so the face stays locked while
                // GameMgr.rank is below 5. 203 means VIP level 3.
                int condNo1 = condition / 100;
                int condNo2 = condition % 100;

                if (condNo1 == 1)
                {
                    isLockFace = GameMgr.rank < condNo2;
                    RankData rankDt = DataMgr.Inst.GetRankData(condNo2);//根据id获取军衔数据
                    strCondition = ("军衔等级达到" + rankDt.name + "解锁");
                }
                else
                {
                    isLockFace = GameMgr.vipLvl < condNo2;//vip等级不足时锁定
                    strCondition = "会员等级达到" + condNo2 + "解锁";
                }
            }

            // Controller index 0 shows the locked state and 1 the unlocked state.
            m_face.m_lock.selectedIndex = isLockFace ? 0 : 1;
            // List items are reused, so the old handler is removed before one may be added.
            // Without this, handlers would stack up, and an unlocked item would keep a handler it
            // had while locked.
            m_face.onClick.Remove(OnClickFace);
            // OnClickFace reads this text back from data.
            m_face.data = strCondition;
            if (!isLockFace) return;

            //点击事件
            m_face.onClick.Add(OnClickFace);
        }


        //头像点击事件
        private void OnClickFace(EventContext context)
        {
            var face = context.sender as UIBaseRoleHeadComponent;
            var strCondition = (string)face.data;

            TipsHelper.PopTips(strCondition);
        }


        public override bool OnOpen(object[] paramList)
        {
            m_btnRechargeBack.onClick.Add(Close);
            m_btnUnsetPwdOk.onClick.Add(OnOk);
            mOwner.AddEventListener("RoleInfoEvent_CloseSelectHeadPanel", CloseHandler);
            // Setting the count renders the items, so faceData must already be loaded in OnInit.
            // If no id matches GameMgr.curFace, the selection is left unchanged.
            listFace.numItems = faceData.Count;
            for (int i = 0; i < faceData.Count; i++)
            {
                if (faceData[i].id == GameMgr.curFace)
                {
                    listFace.selectedIndex = i;
                    break;
                }
            }
            return true;
        }


        private void OnOk(EventContext context)
        {
            // The owner handles the request. This panel only passes along the id.
            int faceId = faceData[listFace.selectedIndex].id;
            //主界面调用拉起修改方法
            mOwner.DispatchEvent("RoleInfoEvent_ProtoReqChangeFace", faceId);
        }


        protected override void OnClose()
        {
            // Removes the handlers OnOpen added, so that reopening the panel does not register
            // them twice.
            m_btnRechargeBack.onClick.Remove(Close);
            m_btnUnsetPwdOk.onClick.Remove(OnOk);
            mOwner.RemoveEventListener("RoleInfoEvent_CloseSelectHeadPanel", CloseHandler);
        }



        private void CloseHandler(CallbackVo obj)
        {
            Close();
        }

    }
}
