/*
 * Lists the weapons that have condition 3 in a FairyGUI list and draws each with its name, its
 * icon and one of three states based on the player's VIP level and current weapon. Choosing a
 * weapon only dispatches BattleEvent_SwitchWeapon on the owner and leaves the panel open. The list
 * is filtered once in OnInit and reassigned on open and on UserNotify_ChangeHero, which re-renders
 * it. The panel closes from its close button or from BattleEvent_CloseSwitchWeaponPanel. OnClose
 * removes the close-button and scroll handlers and forgets the edge items.
 */
using System.Collections.Generic;

using Core;
using Data;
using Data.Model.Vip;
using Data.Refactor;
using FairyGUI;
using FairyGUI.Extend;
using Helpers;
using UIBase.Battle;
using UIBase.Common;
using Core.Mgr;
using Core.Module;

namespace Module.Battle.View
{
    public class SwitchVipWeaponPanel : UIBase.Battle.UIBaseSwitchVipWeaponPanel
    {
        /// <summary>
        /// Filtered once in OnInit; the same list instance is reused on every open and refresh.
        /// </summary>
        private List<Hero2Data> mWeaponList;

        private GListExt<Hero2Data> mGListExt;

        /// <summary>
        /// First and last rendered items, captured by ItemRenderer and cleared on close.
        /// </summary>
        private GObject mFirstItem;
        private GObject mLastItem;

        protected override void OnInit()
        {
            mGListExt = new GListExt<Hero2Data>(m_list, ItemRenderer, false, true);

            mWeaponList = new List<Hero2Data>();

            var allWeapons = Singleton<DataMgr>.Inst.GetAllHero2Datas();
            foreach (var weapon in allWeapons)
            {
                if (weapon == null)
                {
                    continue;
                }

                // Null entries and entries whose condition is not 3 are skipped.
                if (weapon.condition != 3)
                {
                    continue;
                }

                mWeaponList.Add(weapon);
            }
        }


        public override bool OnOpen(object[] paramList)
        {
            // Assigning Data renders each entry through ItemRenderer.
            mGListExt.Data = mWeaponList;

            // A hero change refreshes the list so the current-weapon state is redrawn.
            mOwner.AddEventListener("UserNotify_ChangeHero", RefreshPanel);
            (m_frameInfo as UIBaseInfoFrame).m_btnClose.onClick.Add(ClosePanel);
            mOwner.AddEventListener("BattleEvent_CloseSwitchWeaponPanel", ClosePanelHandler);

            m_list.scrollPane.onScroll.Add(AdjustArrowBtnState);

            // Run once so the arrows match the starting scroll position before any scroll event.
            AdjustArrowBtnState();

            return true;
        }


        protected override void OnClose()
        {
            (m_frameInfo as UIBaseInfoFrame).m_btnClose.onClick.Remove(ClosePanel);

            m_list.scrollPane.onScroll.Remove(AdjustArrowBtnState);

            // Cleared because the rendered items belong to this open and may be reused later.
            mFirstItem = null;
            mLastItem = null;
        }


        private void ItemRenderer(int index, Hero2Data cfg, GObject item, bool isSelect)
        {
            // With a single weapon, index 0 is also the last index, but the else-if stores it only
            // in mFirstItem.
            if (index == 0)
            {
                mFirstItem = item;
            }
            else if (index == mWeaponList.Count - 1)
            {
                mLastItem = item;
            }

            var listItem = item as UIBaseVipWeaponItem;
            if (listItem == null)
            {
                return;
            }

            listItem.m_iconWeapName.url = HeroHelper.GetHeroName(cfg.param);

            listItem.m_texIcon.url = HeroHelper.GetHeroIcon(cfg.id);

            // The button carries its config so OnSwitchWeapon can read it back from the sender.
            listItem.m_btn.data = cfg;
            listItem.m_btn.onClick.Add(OnSwitchWeapon);

            // cfg.param acts as the VIP requirement, for example VIP level 2 against param 3 gives
            // state 0 with "VIP3" text. The current weapon gives state 2 with the button disabled,
            // and any other weapon gives state 1.
            if (Singleton<VipCache>.Inst.VipLevel < cfg.param)
            {
                listItem.m_ctrlType.selectedIndex = 0;
                listItem.m_btn.asButton.enabled = true;
                listItem.m_txtVipLimit.text = string.Format("VIP{0}激活", cfg.param);
            }
            else if (Singleton<VipCache>.Inst.CurWeaponId == cfg.id)
            {
                listItem.m_ctrlType.selectedIndex = 2;
                listItem.m_btn.asButton.enabled = false;
            }
            else
            {
                listItem.m_ctrlType.selectedIndex = 1;
                listItem.m_btn.asButton.enabled = true;
            }
        }


        private void RefreshPanel(CallbackVo callbackVo)
        {
            // Reassigns the unchanged list only to force a re-render.
            mGListExt.Data = mWeaponList;
        }


        private void ClosePanelHandler(CallbackVo callbackVo)
        {
            Close();
        }


        private void ClosePanel()
        {
            // Only the close button plays the cancel sound; ClosePanelHandler closes silently.
            AudioMgr.GetInstance().PlaySound("cancel");
            Close();
        }


        private void OnSwitchWeapon(EventContext context)
        {
            AudioMgr.GetInstance().PlaySound("button");

            var listItem = context.sender as GComponent;
            // The sender is the button whose data ItemRenderer set to the config.
            var cfg = listItem.data as Hero2Data;

            mOwner.DispatchEvent("BattleEvent_SwitchWeapon", cfg);
        }


        private void ManuallyScroll(EventContext context)
        {
        }


        private void AdjustArrowBtnState()
        {
        }
    }
}
