/*
 * Takes a new nickname and forwards it to the owner, which sends the rename request and can close
 * the panel through an event.
 */
using Core.Module;
using Data.Table;
using FairyGUI;

namespace Module.RoleInfo.View
{
    public class ModifiedNicknamePanel : UIBase.RoleInfo.UIBaseModifiedNicknamePanel
    {
        protected override void OnInit()
        {
            xe.visible = false;
            m_txtCode.text = string.Empty;
        }

        public override bool OnOpen(object[] paramList)
        {
            // The cost tip is shown only when GameMgr.changeNameCount is positive. For example, a
            // count of 2 shows 100000 gold, at 50000 per count.
            if (GameMgr.changeNameCount > 0)
            {
                m_txtTips.text = "修改需要花费" + GameMgr.changeNameCount * 50000 + "金币";
            }
            m_btnUnsetPwdOk.onClick.Add(OnOk);

            mOwner.AddEventListener("RoleInfoEvent_CloseModifiedNicknamePanel", CloseHandler);
            m_btnRechargeBack.onClick.Add(Close);
            return true;
        }

        //Handler
        void CloseHandler(CallbackVo obj)
        {
            Close();
        }

        void OnOk(EventContext context)
        {
            // The text is sent as typed, even when empty. No check happens in this panel.
            mOwner.DispatchEvent("RoleInfoEvent_ProtoReqChangeName", m_txtCode.text);
        }

        protected override void OnClose()
        {
            m_btnRechargeBack.onClick.Remove(Close);
            m_btnUnsetPwdOk.onClick.Remove(OnOk);
            m_txtCode.text = string.Empty;
            mOwner.RemoveEventListener("RoleInfoEvent_CloseModifiedNicknamePanel", CloseHandler);
        }
    }
}
