/*
 * Lets the player choose how many medals (GameMgr.gem) to exchange for gold, at 100 gold per
 * medal, and sends that count on as an event. The count is held in the slider value and copied
 * into the m_ExchangeNum text, which both the tips line and SendExchange read. OnOpen hooks up the
 * slider, the add and subtract buttons, and the close and exchange buttons, then StartSetBtn sets
 * up the range. OnClose unhooks those same handlers. Holding add or subtract sets a flag, and
 * OnUpdate uses it to repeat the step every 0.2 seconds until the touch ends.
 */
namespace Module.GemMall.View
{
    using DG.Tweening;
    using FairyGUI;
    using Game;
    using Game.Data;
    using System.Collections.Generic;
    using UIBase.Common;
    using UIBase.GemMall;
    using UnityEngine;

    public class ExchangeGoldPanel : UIBaseExchangeGoldPanel
    {
        /// <summary>
        /// Typed view of the slider component, set once in OnInit, through which every handler
        /// reaches the slider and its add and subtract buttons.
        /// </summary>
        private UIBaseSliderNumCommon mSliders;
        /// <summary>
        /// True while the add button is held: SliderAdd sets it, SliderAddEnd clears it, and
        /// OnUpdate repeats the step while it is set.
        /// </summary>
        private bool mIsAddNum;
        /// <summary>
        /// True while the subtract button is held, set by SliderSub and cleared by SliderSubEnd.
        /// </summary>
        private bool mIsSubNum;

        /// <summary>
        /// 时间
        /// </summary>
        private float mTime;

        protected override void OnInit()
        {
            this.mSliders = this.m_SliderNumAndBtn as UIBaseSliderNumCommon;
        }

        public override bool OnOpen(params object[] paramList)
        {
            // Touch begin both takes one step and starts the hold-repeat, while touch end only
            // stops the repeat.
            this.mSliders.m_btnSub.onTouchBegin.Add(this.SliderSub);
            this.mSliders.m_btnSub.onTouchEnd.Add(this.SliderSubEnd);
            this.mSliders.m_btnAdd.onTouchBegin.Add(this.SliderAdd);
            this.mSliders.m_btnAdd.onTouchEnd.Add(this.SliderAddEnd);
            this.mSliders.m_SliderNum.onChanged.Add(this.SliderNum);
            // StartSetBtn has to run first because it writes "1" into m_ExchangeNum, which the
            // next line parses to build the opening tips of 1 medal for 100 gold.
            this.StartSetBtn();
            this.m_ExchangeTips.text = string.Format("您将消耗[color=#31ff44]{0}[/color]奖章，兑换[color=#ffec4e]{1}[/color]金币",
                this.m_ExchangeNum.text, int.Parse(this.m_ExchangeNum.text) * 100);
            (this.m_frameInfo as UIBaseInfoFrame).m_btnClose.onClick.Add(this.Close);
            this.m_btnExchange.onClick.Add(this.SendExchange);
            return true;
        }

        protected override void OnUpdate()
        {
            if (this.mIsAddNum)
            {
                // mTime is a single countdown shared by the add and subtract repeats. After each
                // repeated step it restarts at 0.2 seconds, so a held button changes the count
                // about five times a second.
                this.mTime -= Time.deltaTime;

                if (this.mTime <= 0)
                {
                    this.SliderAdd();
                    this.mTime = 0.2f;
                }
            }

            if (this.mIsSubNum)
            {
                this.mTime -= Time.deltaTime;

                if (this.mTime <= 0)
                {
                    this.SliderSub();
                    this.mTime = 0.2f;
                }
            }
        }

        protected override void OnClose()
        {
            // Removes the same delegates that OnOpen added, so opening the panel again does not
            // stack duplicate handlers.
            this.mSliders.m_btnSub.onTouchBegin.Remove(this.SliderSub);
            this.mSliders.m_btnSub.onTouchEnd.Remove(this.SliderSubEnd);
            this.mSliders.m_btnAdd.onTouchBegin.Remove(this.SliderAdd);
            this.mSliders.m_btnAdd.onTouchEnd.Remove(this.SliderAddEnd);
            this.mSliders.m_SliderNum.onChanged.Remove(this.SliderNum);
            (this.m_frameInfo as UIBaseInfoFrame).m_btnClose.onClick.Remove(this.Close);
            this.m_btnExchange.onClick.Remove(this.SendExchange);
        }

        /// <summary>
        /// 初始化按键
        /// </summary>
        private void StartSetBtn()
        {
            // The slider max is the medal count and the value starts at 1, so the exchange amount
            // runs from 1 up to gem.
            this.mSliders.m_SliderNum.max = GameMgr.gem;
            this.mSliders.m_SliderNum.value = 1;
            this.m_allNum.text = GameMgr.gem.ToString();
            this.m_ExchangeNum.text = 1.ToString();

            // With more than one medal only the slider and add are usable, since the count already
            // sits at 1. With exactly one medal nothing can be adjusted but exchange still works.
            // With none, exchange is disabled too.
            if (GameMgr.gem > 1)
            {
                this.mSliders.m_SliderNum.enabled = true;
                this.mSliders.m_btnAdd.enabled = true;
                this.mSliders.m_btnSub.enabled = false;
                this.m_btnExchange.enabled = true;
            }
            else if (GameMgr.gem == 1)
            {
                this.mSliders.m_SliderNum.enabled = false;
                this.mSliders.m_btnAdd.enabled = false;
                this.mSliders.m_btnSub.enabled = false;
                this.m_btnExchange.enabled = true;
            }
            else
            {
                this.mSliders.m_SliderNum.enabled = false;
                this.mSliders.m_btnAdd.enabled = false;
                this.mSliders.m_btnSub.enabled = false;
                this.m_btnExchange.enabled = false;
            }
        }

        /// <summary>
        /// 设置金币
        /// </summary>
        private void SliderNum()
        {
            // Runs on every slider change and keeps the count between 1 and gem. For example, with
            // gem 5, a value of 3 enables both buttons, 5 disables add, and 0 snaps back to 1 and
            // disables subtract.
            long gold = 0;//金币
            
            if (GameMgr.gem > 1)
            {
                gold = (long)this.mSliders.m_SliderNum.value;
                this.mSliders.m_SliderNum.enabled = true;
                this.m_ExchangeNum.text = gold.ToString();

                if (gold < GameMgr.gem && gold > 1)
                {
                    this.mSliders.m_btnAdd.enabled = true;
                    this.mSliders.m_btnSub.enabled = true;
                    this.m_btnExchange.enabled = true;
                }
                else if (gold >= GameMgr.gem)
                {
                    gold = GameMgr.gem;
                    this.m_btnExchange.enabled = true;
                    this.mSliders.m_btnSub.enabled = true;
                    this.mSliders.m_btnAdd.enabled = false;
                }
                else
                {
                    this.mSliders.m_SliderNum.value = 1;
                    gold = 1;
                    this.mSliders.m_btnSub.enabled = false;
                    this.mSliders.m_btnAdd.enabled = true;
                    this.m_ExchangeNum.text = gold.ToString();
                }
                this.m_ExchangeTips.text = string.Format("您将消耗[color=#31ff44]{0}[/color]奖章，兑换[color=#ffec4e]{1}[/color]金币",
                this.m_ExchangeNum.text, gold * 100);
                return;
            }

            // With exactly one medal the count stays 1, so the tips show 1 medal for 100 gold.
            if (GameMgr.gem == 1)
            {
                gold = 1L;
                this.mSliders.m_btnAdd.enabled = false;
                this.mSliders.m_btnSub.enabled = false;
                this.m_ExchangeTips.text = string.Format("您将消耗[color=#31ff44]{0}[/color]奖章，兑换[color=#ffec4e]{1}[/color]金币",
                this.m_ExchangeNum.text, gold * 100);
                return;
            }

            // With no medals every control is disabled and the slider collapses to max 1, value 1.
            this.mSliders.m_btnSub.enabled = false;
            this.mSliders.m_btnAdd.enabled = false;
            this.m_btnExchange.enabled = false;
            gold = 1L;
            this.mSliders.m_SliderNum.max = gold;
            this.mSliders.m_SliderNum.value = gold;
            this.m_ExchangeTips.text = string.Format("您将消耗[color=#31ff44]{0}[/color]奖章，兑换[color=#ffec4e]{1}[/color]金币",
                this.m_ExchangeNum.text, gold * 100);
        }

        /// <summary>
        /// 滑块加
        /// </summary>
        private void SliderAdd()
        {
            long gold = 0;//金币
            // Setting the flag here means the touch-begin call also starts the repeat that
            // OnUpdate drives.
            this.mIsAddNum = true;
            this.mSliders.m_btnSub.enabled = true;

            gold = (long)this.mSliders.m_SliderNum.value;
            gold++;
            this.mSliders.m_SliderNum.value = gold;

            // For example, with gem 5, a value of 4 becomes 5 and reaches the cap, so add is
            // disabled and the tips read 5 medals for 500 gold.
            if (this.mSliders.m_SliderNum.value >= GameMgr.gem)
            {
                gold = GameMgr.gem;
                this.mSliders.m_SliderNum.value = gold;
                this.mSliders.m_btnAdd.enabled = false;
            }

            this.m_ExchangeNum.text = gold.ToString();
            this.m_ExchangeTips.text = string.Format("您将消耗[color=#31ff44]{0}[/color]奖章，兑换[color=#ffec4e]{1}[/color]金币",
                this.m_ExchangeNum.text, gold * 100);
        }

        /// <summary>
        /// 滑块加取消
        /// </summary>
        private void SliderAddEnd()
        {
            this.mIsAddNum = false;
        }

        /// <summary>
        /// 滑块减
        /// </summary>
        private void SliderSub()
        {
            long gold = 0;//金币
            this.mIsSubNum = true;

            gold = (long)this.mSliders.m_SliderNum.value;
            gold--;
            this.mSliders.m_btnAdd.enabled = true;
            this.mSliders.m_SliderNum.value = gold;

            // For example, a value of 2 becomes 1 and subtract is disabled. Any result below 2 is
            // held at 1, the smallest amount that can be exchanged.
            if (gold > 1)
            {
                this.mSliders.m_btnSub.enabled = true;
            }
            else
            {
                gold = 1L;
                this.mSliders.m_SliderNum.value = 1;
                this.mSliders.m_btnSub.enabled = false;
            }

            this.m_ExchangeNum.text = gold.ToString();
            this.m_ExchangeTips.text = string.Format("您将消耗[color=#31ff44]{0}[/color]奖章，兑换[color=#ffec4e]{1}[/color]金币",
                this.m_ExchangeNum.text, gold * 100);
        }

        /// <summary>
        /// 滑块减取消
        /// </summary>
        private void SliderSubEnd()
        {
            this.mIsSubNum = false;
        }

        /// <summary>
        /// 兑换
        /// </summary>
        /// <param name="contextt"></param>
        public void SendExchange(EventContext contextt)
        {
            AudioMgr.GetInstance().PlaySound("button");

            // With no medals only a message is shown. Otherwise the count parsed from
            // m_ExchangeNum goes to the owner as GemMallEvent_SendExchangeGold. The panel closes
            // in both cases.
            if (GameMgr.gem == 0)
            {
                Helpers.TipsHelper.ShowMsgBox("奖章数不足!");
            }
            else
            {
                this.mOwner.DispatchEvent("GemMallEvent_SendExchangeGold",
                    int.Parse(this.m_ExchangeNum.text));
            }

            this.Close();
        }
    }
}
