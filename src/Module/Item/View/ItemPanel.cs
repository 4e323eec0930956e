/*
 * Shows the player's item list on the left and the selected item's details on the right, with
 * buttons to buy, sell, give or view give records. OnOpen wires the button and list callbacks,
 * subscribes to item-update events and fills the list at once through ItemUpdateHandler. It can
 * then preselect an item whose id came in the open parameters. ItemUpdateHandler feeds the list
 * either the cache's full Skills list or a filtered copy, chosen by AppCache.WarheadCache.IsOpen.
 * SelectItemById must read from the same list so that its indexes match the rows shown.
 */
using System.Collections.Generic;
using Core;
using Core.Module;
using Core.Utils;
using Data;
using Data.Model.Item;
using FairyGUI;
using FairyGUI.Extend;
using Helpers;
using UIBase;
using UIBase.Common;
using UIBase.Item;
using UnityEngine;

namespace Module.Item.View
{
	public class ItemPanel : UIBaseItemPanel
	{
		private ItemCache mCache;

		private GListExt<ItemVo> mItemList;

		/// <summary>
		/// Filtered copy of mCache.Skills without the item whose Id is 1003, used only while
		/// WarheadCache is not open. It is cleared and refilled in place, so its capacity is set
		/// once here.
		/// </summary>
		private List<ItemVo> mCacheItemVoList;

		private Module.Common.View.UserInfoTopBar mBaseInfo;

		protected override void OnInit()
		{
			mCache = AppCache.ItemCache;
			mCacheItemVoList = new List<ItemVo>(mCache.Skills.Count);
			mBaseInfo = (m_BannerCom as Module.Common.View.UserInfoTopBar);
			mItemList = new GListExt<ItemVo>(m_ItemList, ItemRenderer, true, true);
			UIBaseBtnTab uIBaseBtnTab = (UIBaseBtnTab)m_btnBackpack;
			uIBaseBtnTab.m_cMsg.selectedPage = "no msg";
			m_ItemDetails.m_txtNumLimt.text = "数量上限: " + 999999;
		}

		public override bool OnOpen(params object[] paramList)
		{
			int itemid = -1;
			// A non-empty returned string cancels preselection by forcing the id back to -1.
			string msgName = ParamsHelper.GetParams(paramList, out itemid);
			if (!string.IsNullOrEmpty(msgName))
			{
				itemid = -1;
			}
			mBaseInfo.m_btnBack.onClick.Add(ClosePanel);
			m_ItemDetails.m_btnBuy.onClick.Add(EnterBuyPanel);
			m_ItemDetails.m_btnBuy2.onClick.Add(EnterBuyPanel);
			m_ItemDetails.m_btnSell.onClick.Add(ShellItemHandler);
			m_ItemDetails.m_btnGive.onClick.Add(GiveItemHandler);
			m_ItemDetails.m_btnGiveRecord.onClick.Add(ShowGiveRecodeHandler);
			m_ItemList.onClickItem.Add(OnClickItem);
			// Resetting to row 0 before the first fill makes the ItemUpdateHandler call below show
			// details for the first row.
			mItemList.SelectIndex = 0;
			mOwner.AddEventListener("ItemNotify_UpdateItem", ItemUpdateHandler);
			mOwner.AddEventListener("CommonNotify_UpdateSwitch", ItemUpdateHandler);
			if (!AppCache.WarheadCache.IsOpen)
			{
				// Rank changes refresh the list only when the panel opens in filtered mode.
				mOwner.AddEventListener("UserNotify_ChangeRank", ItemUpdateHandler);
			}
			ItemUpdateHandler(null);
			if (itemid != -1)
			{
				SelectItemById(itemid);
			}
			return true;
		}

		private bool SelectItemById(int itemId)
		{
			// Row indexes differ between the two lists. For example, if Skills holds ids [1003,
			// 7], id 7 is row 1 in Skills but row 0 in the filtered list. The search runs from the
			// end, and a miss leaves the current selection unchanged.
			List<ItemVo> list = AppCache.WarheadCache.IsOpen ? mCache.Skills : mCacheItemVoList;
			for (int num = list.Count - 1; num >= 0; num--)
			{
				if (list[num].Id == itemId)
				{
					mItemList.SelectIndex = num;
					ShowItemDetails(mItemList.SelectItem);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Rebuilds the list data on each update event, then redraws the details for whatever row
		/// is now selected.
		/// </summary>
		private void ItemUpdateHandler(CallbackVo callbackVo)
		{
			if (AppCache.WarheadCache.IsOpen)
			{
				mItemList.Data = Core.Singleton<ItemCache>.Inst.Skills;
			}
			else
			{
				mCacheItemVoList.Clear();
				List<ItemVo> skills = mCache.Skills;
				for (int num = 0; num < skills.Count; num++)
				{
					ItemVo itemVo = skills[num];
					if (itemVo.Id != 1003)
					{
						mCacheItemVoList.Add(itemVo);
					}
				}
				mItemList.Data = mCacheItemVoList;
			}
			// SelectItem can be null, for example when the list is empty. ShowItemDetails handles
			// that with placeholder text.
			ShowItemDetails(mItemList.SelectItem);
		}

		protected override void OnClose()
		{
			mBaseInfo.m_btnBack.onClick.Remove(ClosePanel);
			m_ItemDetails.m_btnBuy.onClick.Remove(EnterBuyPanel);
			m_ItemDetails.m_btnBuy2.onClick.Remove(EnterBuyPanel);
			m_ItemDetails.m_btnSell.onClick.Remove(ShellItemHandler);
			m_ItemDetails.m_btnGive.onClick.Remove(GiveItemHandler);
			m_ItemDetails.m_btnGiveRecord.onClick.Remove(ShowGiveRecodeHandler);
			m_ItemList.onClickItem.Remove(OnClickItem);
		}

		/// <summary>
		/// A null entry switches the cell to type index 2. An entry with Count 0 or below uses
		/// index 1, while a positive count uses index 0, and the number is still drawn in both
		/// cases.
		/// </summary>
		private void ItemRenderer(int index, ItemVo itemData, GObject item, bool isSelect)
		{
			UIBaseItem uIBaseItem = item as UIBaseItem;
			if (uIBaseItem == null)
			{
				return;
			}
			if (itemData == null)
			{
				uIBaseItem.m_ctrlType.selectedIndex = 2;
				return;
			}
			uIBaseItem.m_Icon.url = ItemHelper.GetUiIconUrl(itemData.Cfg.icon);
			uIBaseItem.selected = isSelect;
			uIBaseItem.m_ctrlType.selectedIndex = ((itemData.Count <= 0) ? 1 : 0);
			uIBaseItem.m_txtItemNum.text = itemData.Count.ToString();
		}

		private void OnClickItem(EventContext context)
		{
			AudioMgr.GetInstance().PlaySound("button", false, true, 1f, false);
			ItemVo selectItem = mItemList.SelectItem;
			ShowItemDetails(selectItem);
		}

		private void ShowItemDetails(ItemVo itemVo)
		{
			// Only Buy is disabled for an empty selection. Sell and Give keep their state and rely
			// on their own null checks.
			if (itemVo == null)
			{
				m_ItemDetails.m_ctrlType.selectedPage = "Skill";
				m_ItemDetails.m_ItemName.text = "未选择物品";
				m_ItemDetails.m_Icon.url = null;
				m_ItemDetails.m_txtItemDetails.text = "无";
				m_ItemDetails.m_txtItemPrice.text = "无";
				m_ItemDetails.m_txtItemNum.text = "无";
				m_ItemDetails.m_btnBuy.enabled = false;
				return;
			}
			m_ItemDetails.m_btnBuy.enabled = true;
			m_ItemDetails.m_ItemName.text = itemVo.Cfg.name;
			m_ItemDetails.m_Icon.url = ItemHelper.GetUiIconUrl(itemVo.Cfg.icon);
			m_ItemDetails.m_txtItemDetails.text = itemVo.Cfg.description;
			// The text is the price, then the coin name, then a per-unit suffix. For example,
			// price 50 with coin name "Gold" produces "50Gold" followed by the suffix.
			m_ItemDetails.m_txtItemPrice.text = itemVo.Cfg.price + itemVo.Cfg.CoinName + "/个";
			m_ItemDetails.m_txtItemNum.text = itemVo.Count + "个";
			// Id 1003 switches the details area to its "Warhead" page, and every other item uses
			// "Skill".
			if (itemVo.Id == 1003)
			{
				m_ItemDetails.m_ctrlType.selectedPage = "Warhead";
			}
			else
			{
				m_ItemDetails.m_ctrlType.selectedPage = "Skill";
			}
		}

		private string GetUseCoinName(ItemVo itemVo)
		{
			return itemVo.Cfg.CoinName;
		}

		private void EnterBuyPanel(EventContext context)
		{
			AudioMgr.GetInstance().PlaySound("button", false, true, 1f, false);
			if (mItemList.SelectItem != null)
			{
				MonSingleton<ItemModule>.Inst.ShowBuyItemPanel(mItemList.SelectItem);
			}
			else
			{
				Debug.LogError("mGListExt.SelectItem == null");
			}
		}

		private void ShellItemHandler()
		{
			AudioMgr.GetInstance().PlaySound("button", false, true, 1f, false);
			if (mItemList.SelectItem != null)
			{
				MonSingleton<ItemModule>.Inst.ShowSellItemPanel(mItemList.SelectItem);
			}
			else
			{
				Debug.LogError("mItemList.SelectItem == null");
			}
		}

		private void GiveItemHandler()
		{
			AudioMgr.GetInstance().PlaySound("button", false, true, 1f, false);
			if (mItemList.SelectItem != null)
			{
				MonSingleton<ItemModule>.Inst.ShowGiveItemPanel(mItemList.SelectItem, 1);
			}
			else
			{
				Debug.LogError("mItemList.SelectItem == null");
			}
		}

		private void ShowGiveRecodeHandler()
		{
			MonSingleton<ItemModule>.Inst.ShowGiveRecordPanel();
		}

		/// <summary>
		/// Resetting the selection and clearing the filtered copy means the next open starts from
		/// row 0 with a freshly built list.
		/// </summary>
		private void ClosePanel()
		{
			MonSingleton<AudioMgr>.Inst.PlaySound("cancel", false, true, 1f, false);
			mItemList.SelectIndex = 0;
			mCacheItemVoList.Clear();
			Close();
		}
	}
}
