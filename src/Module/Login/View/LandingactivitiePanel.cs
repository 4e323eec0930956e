/*
 * Shows a login-activity panel with two reward lists, one for login days and one for gift packs,
 * bound through FairyGUI list wrappers. OnOpen wires the buttons, subscribes to three refresh
 * events on mOwner and fills the login list; OnClose removes those subscriptions. Button clicks
 * dispatch request events on mOwner, and the matching refresh events rebind list data so the item
 * renderers run again. Renderers and handlers set or clear GameMgr.attentionPoint flags, which
 * OnUpdate reads every frame to drive the red dots.
 */
using UIBase.Login;
using Op.Login;
using UnityEngine;
using Data.Model.Landingactivitie;

namespace Module.Login.View
{
    public class LandingactivitiePanel : UIBaseLandingactivitiePanel
    {
        FairyGUI.Extend.GListExt<GiftData> mGListExtGift;
        System.Collections.Generic.List<GiftData> mGiftRewardDatas;

        FairyGUI.Extend.GListExt<LoginAwardData> mGlistExtLogin;
        System.Collections.Generic.List<LoginAwardData> mLoginAwardDatas;

        UIBase.Common.UIBaseUserInfoTopBar mBaseInfo;
        /// <summary>
        /// Holds whichever gift GiftItemRenderer handled most recently; it is overwritten for every
        /// rendered item.
        /// </summary>
        GiftMgr.Gift g;

        protected override void OnInit()
        {
            mGiftRewardDatas = new System.Collections.Generic.List<GiftData>();
            mGListExtGift = new FairyGUI.Extend.GListExt<GiftData>(m_LevelReward.m_LevelRewardList, GiftItemRenderer);
            mBaseInfo = m_BannerCommon as UIBase.Common.UIBaseUserInfoTopBar;
        }

        public override bool OnOpen(object[] paramList)
        {
            // 添加按钮监听
            m_btnGift.onClick.Add(EnterGiftPanel);
            // Resets the tab controller so the panel opens on its first tab each time.
            m_Ctab.selectedIndex = 0;

            m_LogReward.m_btnReward1.onClick.Add(GetLogReward);
            mBaseInfo.m_btnBack.onClick.Add(ClosePanel);
            LoginAwardFillPanel();
     		// 添加数据监听
            mOwner.AddEventListener(LoginEvent.RefreshGetReward, RefreshGetRewardHandler);
            mOwner.AddEventListener(LoginEvent.RefreshGiftList, RefreshGiftListHandler);
            mOwner.AddEventListener(LoginEvent.RefreshGetGiftReward, RefreshGetGiftRewardHandler);
            return true;
        }

        protected override void OnClose()
        {
            // 清理按钮监听
            
            m_LogReward.m_btnReward1.onClick.Remove(GetLogReward);

			mBaseInfo.m_btnBack.onClick.Remove(ClosePanel);
     		// 清理数据监听
     		mOwner.RemoveEventListener(LoginEvent.RefreshGetReward, RefreshGetRewardHandler);
            mOwner.RemoveEventListener(LoginEvent.RefreshGiftList, RefreshGiftListHandler);
            mOwner.RemoveEventListener(LoginEvent.RefreshGetGiftReward, RefreshGetGiftRewardHandler);
        }

        /// <summary>
        /// Polls the two attention flags every frame; red-dot controller index 0 is used when a
        /// flag is true and index 1 when it is false.
        /// </summary>
        protected override void OnUpdate()
        {
            if (GameMgr.attentionPoint[(int)Enums.AttentionPoint.StandingactivitieAward])
            {
                m_btnLogReward.m_ctrlRedDot.selectedIndex = 0;
            }
            else
            {
                m_btnLogReward.m_ctrlRedDot.selectedIndex = 1;
            }
            if (GameMgr.attentionPoint[(int)Enums.AttentionPoint.DailleayWelfare])
            {
                m_btnGift.m_ctrlRedDot.selectedIndex = 0;
            }
            else
            {
                m_btnGift.m_ctrlRedDot.selectedIndex = 1;
            }
        }

        #region 首次登陆
        void LoginAwardFillPanel()
        {
            // A new list and a new GListExt are built on each open, so the login list is rebound
            // from DataMgr every time.
            mLoginAwardDatas = new System.Collections.Generic.List<LoginAwardData>();
            mGlistExtLogin = new FairyGUI.Extend.GListExt<LoginAwardData>(m_LogReward.m_LogRewardList, LoginAwardItemRenderer);
            //  填充数据
            mLoginAwardDatas.AddRange(Core.Singleton<DataMgr>.Inst.GetAllLoginAwardDatas());
            mGlistExtLogin.Data = mLoginAwardDatas;
        }

        void LoginAwardItemRenderer(int index, LoginAwardData loginAwardData, FairyGUI.GObject item, bool isSelect)
        {
            UIBaseReward01 itemReward = item as UIBaseReward01;
            if (itemReward == null) return;
            if (index < 0) return;

            // The particle prefab is instantiated only once per item; later renders reuse it and
            // just hide it until the second branch shows it.
            if (itemReward.m_Particle.displayObject == null)
            {
                GameObject mEff = UnityEngine.GameObject.Instantiate(ResMgr.GetInstance().Load("Prefabs/Particle/jingsexingxing", false)) as GameObject;
                itemReward.m_Particle.SetNativeObject(new FairyGUI.GoWrapper(mEff));
            }
            if (itemReward.m_Particle.displayObject != null)
            {
                itemReward.m_Particle.displayObject.visible = false;
            }

            // awardList[1] is written to the panel's day label on every item render, so the label
            // always ends up with the same value.
            m_LogReward.m_Day.text = Core.MonSingleton<Menu>.Inst.awardList[1].ToString();
            itemReward.m_DayNum.text = "第" + (index+1) + "天";
            itemReward.m_RewardGoldNum1.text = loginAwardData.award.ToString();

            // Worked example: with awardList = [2, 4], indexes 0 and 1 get state 0, indexes 2 and
            // 3 get state 1 with the particle shown, and index 4 onward gets state 2.
            if (index <= Core.MonSingleton<Menu>.Inst.awardList[0]-1)
			{
				itemReward.m_ctrlGet.selectedIndex = 0;
				// Each rendered item overwrites the shared reward button's enabled state.
				m_LogReward.m_btnReward1.enabled = false;
			}
			else if(index <= Core.MonSingleton<Menu>.Inst.awardList[1]-1)
			{
				itemReward.m_ctrlGet.selectedIndex = 1;
				m_LogReward.m_btnReward1.enabled = true;
				if (itemReward.m_Particle.displayObject != null)
				{
					itemReward.m_Particle.displayObject.visible =true;
				}
				// Raises the login red dot; UpdataRoomListRedPoint clears it only once both
				// awardList entries are equal.
				GameMgr.attentionPoint[(int)Enums.AttentionPoint.StandingactivitieAward] = true; 
			}
			else
			{
                itemReward.m_ctrlGet.selectedIndex = 2;//未达成
             }
        }
		void UpdataRoomListRedPoint()
		{
			// The flag is cleared only when both awardList entries are equal; otherwise it is left
			// unchanged.
			if(Core.MonSingleton<Menu>.Inst.awardList[0] == Core.MonSingleton<Menu>.Inst.awardList[1])
			{
				GameMgr.attentionPoint[(int)Enums.AttentionPoint.StandingactivitieAward] = false; 
			}
		}
        void GetLogReward()
        {
            AudioMgr.GetInstance().PlaySound("button", false, true);
            mOwner.DispatchEvent(LoginEvent.GetLoginReward);
        }
        void RefreshGetRewardHandler(Core.Module.CallbackVo callbackVo)
        {
            // Copying awardList[1] into awardList[0] moves every entry up to awardList[1] into the
            // first render range. Reassigning Data re-renders the items, and the equality then
            // lets UpdataRoomListRedPoint clear the flag.
            Core.MonSingleton<Menu>.Inst.awardList[0] = Core.MonSingleton<Menu>.Inst.awardList[1];
            mGlistExtLogin.Data = mLoginAwardDatas;
            m_LogReward.m_btnReward1.enabled = false;
			UpdataRoomListRedPoint();
        }


        #endregion 首次登陆

        #region 礼包

        void EnterGiftPanel()
        {
            Core.MonSingleton<AudioMgr>.Inst.PlaySound("button", false, true);
            mOwner.DispatchEvent(LoginEvent.EnterGiftPanel);
        }

       void RefreshGiftListHandler(Core.Module.CallbackVo callbackVo)
        {
            if (Core.Singleton<GiftCache>.Inst.GiftsCacheList != null)
            {
                mGiftRewardDatas.Clear();
                System.Collections.Generic.List<int> back = Core.Singleton<GiftCache>.Inst.GiftsCacheList;
                // The loop count comes from giftList, but the ids come from the cache list, so
                // back must hold at least giftList.Count entries or indexing throws.
                for (int i = 0; i < GiftMgr.GetInstance().giftList.Count; i++)
                {
                    mGiftRewardDatas.Add(Core.Singleton<DataMgr>.Inst.GetGiftData(back[i]));
                }

                mGListExtGift.Data = mGiftRewardDatas;
            }
        }

        void GetGiftReward(FairyGUI.EventContext context)
        {
           // The button's data carries the gift id that GiftItemRenderer stored on it; a null id
           // returns before any sound plays.
           object data = (context.sender as FairyGUI.GButton).data;
            if(data == null)
                return;
            Core.MonSingleton<AudioMgr>.Inst.PlaySound("button", false, true);
            // The GetGiftReward event is dispatched only when GiftMgr accepts the id in
            // PrepareGetGift.
            if(GiftMgr.GetInstance().PrepareGetGift((int)data))
            {
                mOwner.DispatchEvent(LoginEvent.GetGiftReward, data);
            }
        }

        private void GiftItemRenderer(int index, GiftData giftData, FairyGUI.GObject item, bool isSelect)
        {
            UIBaseReward02 itemReward = item as UIBaseReward02;
            if (itemReward == null) return;
            if (giftData == null) return;
            // Item content is read from giftList at the same index rather than from giftData, so
            // indexes past giftList are skipped.
            if(index >= GiftMgr.GetInstance().giftList.Count)
                return;
            
            g = GiftMgr.GetInstance().giftList[index];
            // Worked example: an awardcoin of "1,500;2,10" splits into "1,500" and then "1" and
            // "500", which shows as "金币 x 500"; only the first ';' entry is used.
            string[] split = g.data.awardcoin.Split(';');
            {
                string[] split1 = split[0].Split(',');
                itemReward.m_iconGift.url = Helpers.ItemHelper.GetUiIconUrl(g.data.icon);
                itemReward.m_lblBagName.text = g.data.name;
                itemReward.m_lblRewardGoldNum2.text = "金币 x " + split1[1];
            }

            // A gift whose get flag is false shows controller state 1 with a disabled button;
            // otherwise the button is enabled and the welfare red dot is raised.
            if(!g.get)
            {
                itemReward.m_btnReward2.enabled = false;
                itemReward.m_ctrlGetGift.selectedIndex = 1;
            }
            else
            {
                GameMgr.attentionPoint[(int)Enums.AttentionPoint.DailleayWelfare] = true;
                itemReward.m_btnReward2.enabled = true;
                itemReward.m_ctrlGetGift.selectedIndex = 0;
            }

            // Stores the id for GetGiftReward to read back and cast to int.
            itemReward.m_btnReward2.data = g.data.id;
            itemReward.m_btnReward2.onClick.Add(GetGiftReward);
        }

        void RefreshGetGiftRewardHandler(Core.Module.CallbackVo callbackVo)
        {
            // Clears the welfare red dot directly, then runs the login-reward check as well.
            GameMgr.attentionPoint[(int)Enums.AttentionPoint.DailleayWelfare] = false; 
            UpdataRoomListRedPoint();
        }

        #endregion 礼包

        void ClosePanel()
        {
            // Resets the gift list sync countdown to zero before closing.
            GiftMgr.GetInstance().syncGiftListCD =0;
            Core.MonSingleton<AudioMgr>.Inst.PlaySound("cancel", false, true);
            if (Core.MonSingleton<Menu>.Inst.autoCloseActivity)
            {
                UpdataRoomListRedPoint();
            }
            Close();
        }
    }
}
