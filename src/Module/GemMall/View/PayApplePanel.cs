/*
 * Payment-choice panel. Opening it reads a data id from the open parameters and wires up two pay
 * buttons and the info frame's close button. Each pay button asks the shared BuyModule to buy that
 * id, passing its own type code and a callback that closes the panel. OnClose unhooks all three
 * click handlers and clears both buy callbacks from BuyModule.
 */
using UIBase.GemMall;

namespace Module.GemMall.View
{
    public class PayApplePanel : UIBasePayApplePanel
    {
        private int mDataId;

        protected override void OnInit()
        {
            
        }

        public override bool OnOpen(params object[] paramList)
        {
            m_btnIapp.onClick.Add(OnIappPay);

            // mDataId is read here, before either pay button is clicked, because both buy calls
            // pass it.
            Core.Utils.ParamsHelper.GetParams(paramList, out mDataId);
            m_btnApple.onClick.Add(OnApplePay);

            (m_frameInfo as UIBase.Common.UIBaseInfoFrame).m_btnClose.onClick.Add(OnBtnClose);
            
            return true;
        }

        void OnIappPay(FairyGUI.EventContext context)
        {
            Core.MonSingleton<Module.Buy.BuyModule>.Inst.Buy(mDataId, 3, IappBuyEndHandler, null);
        }

        void IappBuyEndHandler(Data.Model.Buy.BuyResultVo result)
        {
            Close();
        }

        void OnApplePay(FairyGUI.EventContext context)
        {
            Core.MonSingleton<Module.Buy.BuyModule>.Inst.Buy(mDataId, 2, AppleBuyHandler, null);
        }

        void AppleBuyHandler(Data.Model.Buy.BuyResultVo result)
        {
            Close();
        }

        protected override void OnClose()
        {
            m_btnIapp.onClick.Remove(OnIappPay);
            Core.MonSingleton<Module.Buy.BuyModule>.Inst.ClearBuyCallback(IappBuyEndHandler);

            (m_frameInfo as UIBase.Common.UIBaseInfoFrame).m_btnClose.onClick.Remove(OnBtnClose);

            m_btnApple.onClick.Remove(OnApplePay);
            Core.MonSingleton<Module.Buy.BuyModule>.Inst.ClearBuyCallback(AppleBuyHandler);
        }

        void OnBtnClose(FairyGUI.EventContext context)
        {
            // When the user backs out without paying, the module's buy buttons are re-enabled
            // before the panel closes.
            SetViewEnable(true);
            Close();
        }

        void SetViewEnable(bool bEnabled)
        {
            Core.MonSingleton<Module.Buy.BuyModule>.Inst.SetBuyBtnEnabled(bEnabled);
        }
    }
}
