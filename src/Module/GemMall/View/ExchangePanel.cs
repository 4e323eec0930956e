/*
 * Shows one goods item's icon, name and medal price next to the player's medal count, fetches the
 * item's description from the server, and sends the exchange button to a popup. OnOpen needs a
 * GoodsInfo at parameter 0 and refuses to open without one. It registers the S2C11316 listener
 * before sending C2S11316, so the reply cannot arrive before the listener is in place. Both the
 * reply handler and OnClose remove that listener, so it is gone whether or not a reply comes.
 */
namespace Module.GemMall.View
{
    using FairyGUI;
    using Game.Data;
    using Protocol.Common;
    using Core.Panel;
    using Core.Utils;
    using Managers;
    using Protocol.Exchange;
    using System.Collections;
    using UIBase.GemMall;
    using Random = UnityEngine.Random;

    public class ExchangePanel : UIBaseExchangePanel
    {
        private GoodsInfo mGoodsInfo;

        protected override void OnInit()
        {
        }

        public override bool OnOpen(params object[] paramList)
        {
            GoodsInfo goodsInfo = ParamsHelper.TryGetParam((IList)paramList, 0, (GoodsInfo)null);

            if (goodsInfo == null)
            {
                UnityEngine.Debug.LogError(ParamsHelper.LastGetParamError);
                return false;
            }

            this.mGoodsInfo = goodsInfo;
            this.m_itemIcon.url = this.mGoodsInfo.Icon.ToString();
            this.m_txtItemName.text = this.mGoodsInfo.Name;
            this.m_txtItemGem.text = this.mGoodsInfo.Price.ToString();
            // Placeholder text, kept until ReqItemDescHandler swaps in the server's description.
            this.m_txtDetails.text = "正在加载商品详细信息...";
            this.m_txtUserGem.text = GameMgr.gem.ToString();
            this.m_btnExchange.onClick.Add(this.OnClickHandler);
            NetMgr.Inst.AddMsgListener<S2C11316>(ReqItemDescHandler);

            C2S11316 msg = new C2S11316();
            msg.GoodsId = mGoodsInfo.GoodsId;
            NetMgr.Inst.SendMsg(msg);

            return true;
        }

        /// <summary>
        /// 收到服务器消息请求实物描述内容
        /// </summary>
        /// <param name="msg"></param>
        void ReqItemDescHandler(S2C11316 msg)
        {
            this.m_txtDetails.text = msg.Describe;
            // Only the first reply is used, because the listener removes itself after it.
            NetMgr.Inst.RemoveMsgListener<S2C11316>(ReqItemDescHandler);
        }

        protected override void OnClose()
        {
            NetMgr.Inst.RemoveMsgListener<S2C11316>(ReqItemDescHandler);
            this.m_btnExchange.onClick.Remove(this.OnClickHandler);
        }

        private void OnClickHandler()
        {
            if (this.mGoodsInfo == null)
                return;

            OpenPanelParam param = new OpenPanelParam();
            param.obj = this.mGoodsInfo;

            // Players without a safe password get the UnsetPwd popup instead of the Exchange
            // popup. Both popups receive the goods info through param.obj, and this panel closes
            // after either one opens.
            if (!Data.AppCache.UserCache.HasSafePwd)
            {
                this.mPanelMgr.OpenPanel("PopupPanel",
                    GemMallPopType.UnsetPwd, param);
            }
            else
            {
                mPanelMgr.OpenPanel("PopupPanel",
                    GemMallPopType.Exchange, param);
            }

            this.Close();
        }
    }
}
