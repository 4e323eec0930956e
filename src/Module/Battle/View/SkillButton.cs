/*
 * Drives a skill button whose skill is an inventory item: it shows the item's remaining count or,
 * when none are left, its price, plus a cooldown fill and a ready effect. The owner must call the
 * public Update repeatedly, since nothing here schedules it. Setting Skill resets the cached count
 * and redraws at once, while setting it to null hides every element. A click tries to use the item
 * through ItemModule, and only on success plays a sound chosen by id, fills the cooldown and calls
 * the callback.
 */
using System;
using Core.Mgr;
using DG.Tweening;
using Module.Item;
using UnityEngine;

namespace Module.Battle.View
{
    public class SkillButton : Core.Disposer
    {
        private UILabel mItemNumTxt;
        private UILabel mGoldTxt;
        private UISprite mCdUi;
        /// <summary>
        /// Effect object found under "cd" by the name given to the constructor; its active state
        /// also marks "ready", so the particle burst fires once per transition.
        /// </summary>
        private GameObject mEff;

        private Data.Model.Item.ItemVo mSkillVo;

        private float mLastCd;
        /// <summary>
        /// Count drawn last; Int32.MinValue matches no real count, so the next Update always
        /// redraws the labels.
        /// </summary>
        private int mLastCount;

        private Action<Data.Model.Item.ItemVo> mOnClickCallback;


        public SkillButton(GameObject root, string effName, Action<Data.Model.Item.ItemVo> onClickCallback = null)
        {
            mItemNumTxt = Helpers.UiHelper.GetCompByPath<UILabel>(root, "num");
            mGoldTxt = Helpers.UiHelper.GetCompByPath<UILabel>(root, "gold");
            mCdUi = Helpers.UiHelper.GetCompByPath<UISprite>(root, "cd");
            // The effect must exist under "cd", otherwise FindChild returns null and reading
            // gameObject throws in the constructor.
            mEff = root.transform.FindChild("cd/" + effName).gameObject;

            mOnClickCallback = onClickCallback;

            // Assignment, not +=, so this replaces any onClick handler already on root.
            UIEventListener.Get(root).onClick = OnClick;
        }


        public Data.Model.Item.ItemVo Skill
        {
            get
            {
                return  mSkillVo;
            }

            set
            {
                mSkillVo = value;

                if (mSkillVo == null)
                {
                    InitUi();
                    return;
                }

                mLastCd = Single.MinValue;

                if (value != null)
                {
                    mGoldTxt.text = value.Cfg.price.ToString();
                }

                // Forces the count comparison in Update to differ, so both labels are refreshed
                // for the new item.
                mLastCount = Int32.MinValue;

                // Redraws right away so the button matches the new item without waiting for the
                // owner's next Update call.
                Update();
            }
        }


        private void InitUi()
        {
            mGoldTxt.gameObject.SetActive(false);
            mLastCd = Int32.MinValue;
            mLastCount = Int32.MinValue;
            mItemNumTxt.gameObject.SetActive(false);
            mCdUi.fillAmount = 0f;

            mEff.SetActive(false);
        }


        public void Update()
        {
            if (mSkillVo == null)
            {
                return;
            }

            // CdPer is used as the filled fraction, for example 0.25 gives a quarter fill; any
            // value above zero counts as cooling down.
            var cdPer = mSkillVo.CdPer;
            if (cdPer > 0)
            {
                mCdUi.fillAmount = cdPer;
                if (mEff.activeSelf)
                {
                    // Hiding the effect during cooldown re-arms the burst for the next time the
                    // skill becomes ready.
                    mEff.SetActive(false);
                }
            }
            else
            {
                mCdUi.fillAmount = 0f;
                ShowBaoZhaEff();
            }

            // Labels, including the CanBuy colour, are re-evaluated only when the count changes.
            if (mSkillVo.Count != mLastCount)
            {
                mLastCount = mSkillVo.Count;

                // Count 3 shows "3" and hides the price; count 0 shows the price, white if CanBuy
                // and red otherwise.
                if (mSkillVo.Count >= 1)
                {
                    mItemNumTxt.gameObject.SetActive(true);
                    mItemNumTxt.text = mSkillVo.Count.ToString();
                    mGoldTxt.gameObject.SetActive(false);
                }
                else
                {
                    mItemNumTxt.gameObject.SetActive(false);
                    mGoldTxt.gameObject.SetActive(true);
                    mGoldTxt.color = mSkillVo.CanBuy ? Color.white : Color.red;
                }
            }
        }


        private void ShowBaoZhaEff()
        {
            // Called every frame while ready, but the particle spawns only on the
            // inactive-to-active change because mEff then stays active.
            if (!mEff.activeSelf)
            {
                ParticleSystemMgr.GetInstance().GenParticleSystem("yubao", mEff.transform.position, Quaternion.identity);
            }

            mEff.SetActive(true);
        }


        private void OnClick(GameObject go)
        {
            if (mSkillVo == null)
            {
                return;
            }

            // A negative result from UseItem means the use failed, so no sound, cooldown fill or
            // callback follows.
            if (Core.MonSingleton<ItemModule>.Inst.UseItem(mSkillVo.Id) < 0)
            {
                return;
            }

            switch (mSkillVo.Id)
            {
                case 1001:
                    AudioMgr.GetInstance().PlaySound("baozou");
                    break;

                case 1002:
                    AudioMgr.GetInstance().PlaySound("suoding");
                    break;
            }

            // Shows a full overlay at once, before the next Update reads CdPer.
            mCdUi.fillAmount = 1f;

            if (mOnClickCallback != null)
            {
                mOnClickCallback(mSkillVo);
            }
        }


        protected override void OnDispose()
        {
            // Drops the callback reference; the onClick handler set on root in the constructor is
            // left as is.
            mOnClickCallback = null;
        }
    }
}
