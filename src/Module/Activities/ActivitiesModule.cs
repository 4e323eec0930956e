/*
 * Registers the activities module's newbie gift panel and a shop-update notification when the
 * module initializes, and opens that panel by name on request through the base module's panel
 * methods.
 */
using Core.Module;
using FairyGUI;
using Module.Activities.View;
using UIBase.NewbieGift;
using UnityEngine;

namespace Module.Activities
{
    public class ActivitiesModule : BaseModule<ActivitiesModule>
    {
        protected override string GetId()
        {
            return "activities";
        }

        protected override void OnInit()
        {
            // FairyGUI binders register the package's component extension types, so this runs
            // before the panel that may create them is registered.
            NewbieGiftBinder.BindAll();

            RegisterPanel<NewbieGiftPanel>("NewbieGift.NewbieGiftPanel", "ui://t8k26z96kxwx2",
                Core.Panel.LayerType.Panel);

            RegisterNotify("BuyNotify_UpdateShopDataSet", UiNotifyHandler);
        }

        protected override void OnDispose()
        {
        }

        public void ShowNewbieGiftPanel()
        {
            OpenPanel("NewbieGiftPanel");
        }
    }
}
