/*
 * A hint panel telling the player gold is short: opening binds the close and confirm buttons, and
 * closing unbinds them and sends HintEvent_CloseHintPanel to the owner. Confirm plays a sound,
 * asks the BuyModule singleton to open the gold mall, then closes.
 */
using FairyGUI;
using UIBase.Hint;
using Core;

namespace Module.Hint.View
{
    public class GoldshortageTipsPanel : UIBaseGoldshortageTipsPanel
    {
        #region 方法

        public override bool OnOpen(object[] paramList)
        {
            m_btnClose.onClick.Add(ClickClose);
            m_btnOk.onClick.Add(ClickOk);
            return true;
        }

        protected override void OnClose()
        {
            // Unbinding the same handlers added in OnOpen keeps a reopened panel from stacking
            // duplicate click callbacks.
            m_btnClose.onClick.Remove(ClickClose);
            m_btnOk.onClick.Remove(ClickOk);
            mOwner.DispatchEvent("HintEvent_CloseHintPanel");
        }

        void ClickClose()
        {
            AudioMgr.GetInstance().PlaySound("cancel", false, true, 1);
            this.Close();
        }

        void ClickOk()
        {
            AudioMgr.GetInstance().PlaySound("button", false, true, 1);
            Module.Buy.BuyModule mBuyModule = Core.MonSingleton<Module.Buy.BuyModule>.Inst;
            mBuyModule.ShowMallPanel(ShopTypes.SLT_Gold);
            this.Close();
        }

        #endregion
    }
}
