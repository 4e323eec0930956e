/*
 * Keeps the player's list of activity gifts, works out which ones can be claimed now, and turns a
 * claimed gift's reward strings into popup entries. UpdateGiftList(int[]) builds the list from a
 * set of ids and takes the time stamp that UpdateGiftState compares against. The parameterless
 * overload and TriggerGift re-judge and reorder the existing list, with claimable gifts first.
 * Claiming takes two steps: PrepareGetGift records getGiftID for a claimable gift. GetGiftSuccess
 * then removes that gift, adds the gifts it unlocks and fills giftAwardList.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Module.Login;


	public class GiftMgr 
	{
        private static GiftMgr instance;

        /// <summary>
        /// Every rebuild puts claimable gifts ahead of the rest.
        /// </summary>
        public List<Gift> giftList = new List<Gift>();            //活动列表
        /// <summary>
        /// Scratch buffer shared by both UpdateGiftList overloads and TriggerGift. Each rebuild
        /// clears it before use.
        /// </summary>
        private List<Gift> giftListTmp = new List<Gift>();
		/// <summary>
		/// Refilled from scratch by each ParseGiftAward call.
		/// </summary>
		public List<GiftAward> giftAwardList = new List<GiftAward>();  //当前活动奖励列表，用于显示弹出框

        //同步时间相关
        private int curUnixTime;    //当前utc时间
        /// <summary>
        /// Counts down by frame time in Update and is reset to GlobalConstants.giftListCD after
        /// each id-based rebuild. Nothing in this class acts when it reaches zero.
        /// </summary>
        public float syncGiftListCD;    //同步列表CD

        /// <summary>
        /// Set by PrepareGetGift only when the gift is claimable. GetGiftSuccess reads it to pick
        /// the gift to remove.
        /// </summary>
        public int getGiftID;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static GiftMgr GetInstance()
        {
            if (instance == null)
                instance = new GiftMgr();
            return instance;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Update()
        {
            //更新礼包列表
            if (syncGiftListCD > 0)  syncGiftListCD -= Time.deltaTime;
        }

        /// <summary>
        /// Data of the gift whose rewards were parsed last, exposed through GetGift.
        /// </summary>
        private GiftData mGift = null;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateGiftList(int[] ids)  //UTC
        {
            // Sorts the caller's array in place, so gifts enter the list in ascending id order.
            Array.Sort(ids);

            // Every later state check compares against this stamp until the next call here,
            // including checks from the parameterless overload and TriggerGift.
            curUnixTime = GlobalFunctions.DateTimeToStamp(DateTime.Now);

            giftListTmp.Clear();

            //先计算所有礼包的状态
            for (int i = 0; i < ids.Length; ++i)
            {
                int id = ids[i];
                Gift gift = new Gift();
                gift.data = Core.Singleton<DataMgr>.Inst.GetGiftData(id);
                UpdateGiftState(gift);
                giftListTmp.Add(gift);
            }

            giftList.Clear();

            //先处理可以领取的礼包
            for (int i = 0; i < giftListTmp.Count; ++i)
            {
                Gift gift = giftListTmp[i];
                if (!gift.@get) continue;

                // Activetarget "0" means the gift depends on no other gift. Any other value is the
                // id of a gift that unlocks it.
                if (gift.data.activetarget.Equals("0"))  //默认激活
                {
                    giftList.Add(gift);
                    continue;
                }

                // A gift whose unlocking id is in this same batch stays hidden until TriggerGift
                // adds it. For ids [5, 7] where gift 7 has activetarget "5", only gift 5 is
                // listed.
                bool found = false;
                foreach (Gift t in giftListTmp)
                {
                    if (gift.data.activetarget.Equals(t.data.id.ToString()))
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                    giftList.Add(gift);
            }

            //再处理其他礼包
            for (int i = 0; i < giftListTmp.Count; ++i)
            {
                // Same filter as the first pass, applied to gifts that cannot be claimed yet, so
                // these follow all the claimable ones.
                Gift gift = giftListTmp[i];
                if (gift.@get) continue;

                if (gift.data.activetarget.Equals("0"))  //默认
                {
                    giftList.Add(gift);
                    continue;
                }

                bool found = false;
                foreach (Gift t in giftListTmp)
                {
                    if (gift.data.activetarget.Equals(t.data.id.ToString()))
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                    giftList.Add(gift);
            }

            //重置CD
            syncGiftListCD = GlobalConstants.giftListCD;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateGiftList()
        {
            //硬刷新列表
            Gift gift = null;
            // Re-judges the gifts already listed without reading any ids, then shows the activity
            // panel in the new order.
            giftListTmp.Clear();

            int i;
            for (i = 0; i < giftList.Count; ++i)
            {
                gift = giftList[i];
                UpdateGiftState(gift);
                giftListTmp.Add(gift);
            }

            giftList.Clear();

            //可以领取的排在前面
            for (i = 0; i < giftListTmp.Count; ++i)
            {
                gift = giftListTmp[i];
                // The two passes form a stable partition: claimable gifts come first, the others
                // after, and each group keeps its previous order.
                if (gift.@get)
                    giftList.Add(gift);
            }

            for (i = 0; i < giftListTmp.Count; ++i)
            {
                gift = giftListTmp[i];
                if (!gift.@get)
                    giftList.Add(gift);
            }

            Core.MonSingleton<LoginModule>.Inst.ShowActivityPanel();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateGiftState(Gift g)
        {
            // The checks run in order and the first match decides: rank, then total payment, then
            // the time window. With begintime 100 and endtime 200, stamps 100 through 200 are
            // claimable, while 99 and 201 are not.
            if (GameMgr.rank < g.data.needrank)  //等级限制
            {
                g.get = false;
            }
            else if (GameMgr.payCount < g.data.needpay)  //累积充值
            {
                g.get = false;
            }
            else if (g.data.begintime == 0 && g.data.endtime == 0)  //没有时间限制
            {
                // Both bounds set to zero mark a gift with no time window, so the time checks are
                // skipped.
                g.get = true;
            }
            else if (curUnixTime < g.data.begintime) //没到开始时间
            {
                g.get = false;
            }
            else if(curUnixTime>g.data.endtime)  //过期活动
            {
                g.get = false;
            }
            else
            {
                g.get = true;
            }
        }

		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ParseGiftAward(Gift g)
        {
            mGift = g.data;
			giftAwardList.Clear();

			// awardcoin holds entries such as "1,500;2,20", each a currency type and a count.
			// Entries without exactly two fields are skipped, and int.Parse throws on a part that
			// is not a number.
			string[] coinInfo=g.data.awardcoin.Split(';');
            string[] info;
            int type = 1;   //1.金币 2.点券 3.勋章
			
			for(int i=0;i<coinInfo.Length;++i){
				info=coinInfo[i].Split(',');
				if(info.Length!=2)
					continue;
				
				GiftAward ga=new GiftAward();
                type = int.Parse(info[0]);
				// A type other than 1, 2 or 3 leaves icon and name unset, but the entry is still
				// added with its count.
				switch(type){
					case 1:
						ga.icon="jinbi";
						ga.name="金币";
						break;
					case 2:
						ga.icon="dianquan";
						ga.name="点券";
						break;
					case 3:
						ga.icon="xunzhang";
						ga.name="勋章";
						break;
				}
				ga.count=int.Parse(info[1]);

				giftAwardList.Add(ga);
			}
			
			// awarditem uses the same "id,count" layout, with the first field looked up as an item
			// id. Ids that DataMgr does not return are skipped.
			info=g.data.awarditem.Split(';');
			
			for(int i=0;i<info.Length;++i){
				string[] param=info[i].Split(',');
				if(param.Length!=2)
					continue;
				
                type = int.Parse(param[0]);
                var item = Core.Singleton<DataMgr>.Inst.GetItemData(type);
                if (item == null)
                    continue;

				GiftAward ga=new GiftAward();
				ga.icon=item.icon;
				ga.name=item.name;
				ga.count=int.Parse(param[1]);

				giftAwardList.Add(ga);
			}
		}


        /// <summary>
        /// Returns null until ParseGiftAward has run.
        /// </summary>
        public GiftData GetGift { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return mGift; } }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool PrepareGetGift(int id) //判断指定id礼包是否可以领取
        {
		   bool b=false;

           // Only gifts already in giftList can be prepared. An unlisted id returns false and
           // leaves getGiftID unchanged.
           for (int i = 0; i < giftList.Count; ++i)
           {
                Gift g = giftList[i];
                if (g.data.id == id)
                {
                    // State is re-judged here, so a gift whose window closed since the last
                    // rebuild is refused.
                    UpdateGiftState(g);
                    b = g.@get;
                    break;
                }
           }

            if (b)
                getGiftID = id;

            return b;
        }

        /// <summary>
        /// Ids claimed through GetGiftSuccess, kept for the life of the instance. Whenever giftList
        /// is walked again, entries with these ids are purged.
        /// </summary>
        private List<int> mGetGiftList = new List<int>();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetGiftSuccess() //礼包领取成功
        {
            int i = 0;

            // i advances only when the current entry is kept, because after a removal the next
            // entry slides into index i.
            while (i < giftList.Count)
            {
                Gift g = giftList[i];

                //已经领取过的从列表中删除
                bool got = false;
                // Drops entries for gifts already claimed, such as copies put back by a later
                // rebuild.
                foreach (int n in mGetGiftList)
                {
                    if (g.data.id == n)
                    {
                        giftList.Remove(g);
                        got = true;
                        break;
                    }
                }
                if (got) continue;

                if (g.data.id != getGiftID)
                {
                    ++i;
                    continue;
                }

                //从列表中删除
                giftList.Remove(g);
                // Recording the id first lets the purge branch drop any further entry with it.
                // TriggerGift then rebuilds giftList, and the loop continues at index i over the
                // new order.
                mGetGiftList.Add(getGiftID);

                //处理后续礼包
                TriggerGift(g.data.id);
                ParseGiftAward(g);

                Core.MonSingleton<LoginModule>.Inst.ShowActivityPanel();
            }
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void TriggerGift(int id)
		{
            List<GiftData> gifts;
            Gift g;

            // Scans all gift data, not only listed gifts, for those whose activetarget equals the
            // claimed id. int.Parse throws if any activetarget is not an integer.
            gifts = Core.Singleton<DataMgr>.Inst.GetAllGiftDatas();

		    for (int i = 0; i < gifts.Count; ++i)
		    {
                GiftData gift = gifts[i];

                //检查有没有被当前礼包新触发的活动
                if (int.Parse(gift.activetarget) != id) continue;

                //构造gift
                g = new Gift();
                // New entries hold get false until the re-judge below sets it.
                g.data = gift;
                giftList.Add(g);
		    }

            giftListTmp.Clear();
            for (int i = 0; i < giftList.Count; ++i)
            {
                g = giftList[i];
                UpdateGiftState(g);
                giftListTmp.Add(g);
            }

            giftList.Clear();

            //可以领取的排在前面，去掉重复的
            for (int i = 0; i < giftListTmp.Count; ++i)
            {
                g = giftListTmp[i];
                if (!g.get) continue;

                // Duplicates are checked against everything already placed, so each id appears
                // once, and a claimable copy wins over one that is not claimable.
                bool found = false;
                foreach (Gift t in giftList)
                {
                    if (t.data.id == g.data.id)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                    giftList.Add(g);
            }

            for (int i = 0; i < giftListTmp.Count; ++i)
            {
                g = giftListTmp[i];
                if (g.get) continue;

                bool found = false;
                foreach (Gift t in giftList)
                {
                    if (t.data.id == g.data.id)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                    giftList.Add(g);
            }
		}

        public class Gift
        {
            /// <summary>
            /// Gift definition looked up from DataMgr.
            /// </summary>
            public GiftData data;
            /// <summary>
            /// Whether the gift can be claimed now, as last set by UpdateGiftState.
            /// </summary>
            public bool get;
        }

        //Gift奖励物品组，用于刷新弹出框
        public class GiftAward
        {
            public string icon;
            public string name;
            /// <summary>
            /// Amount parsed from the second field of a reward entry.
            /// </summary>
            public int count;
        }
    }
