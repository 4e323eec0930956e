/*
 * The gold mall button. A click plays the button sound and opens the mall panel for the gold shop
 * type. If the buy module does not exist, it logs an empty error and returns.
 */
using Core;
using Core.Module;
using static Data.AppCache;
using Data.Model.Broadcast;
using DG.Tweening;
using FairyGUI;
using Module.Buy;
using UnityEngine;

namespace Module.Common.View
{
    public class BtnGameMallView : BaseFunBtn
    {
        public BtnGameMallView( GComponent btn ) : base( btn )
        {
            
        }

        protected override void OnClick()
        {
            AudioMgr.GetInstance().PlaySound("button");
            if (!MonSingleton<BuyModule>.IsExist())
            {
                Debug.LogError(string.Empty);
                return;
            }

            MonSingleton<BuyModule>.Inst.ShowMallPanel(ShopTypes.SLT_Gold);
        }
    }

}
