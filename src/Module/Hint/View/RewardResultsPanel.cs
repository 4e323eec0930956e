/*
 * A reward result panel shows a count text, picks a display variant through a controller index and
 * hosts a particle effect. The effect is built once in OnInit, while button binding follows each
 * open and close, and closing notifies the owner.
 */
using UIBase.Hint;
using FairyGUI;
using UnityEngine;

namespace Module.Hint.View
{
    public class RewardResultsPanel : UIBaseRewardresultsPanel
    {
        #region 控件宏定义

        #endregion

        #region 方法

        protected override void OnInit()
        {
            GameObject go = GameObject.Instantiate(ResMgr.GetInstance().Load("Prefabs/Particle/jingsexingxing", false)) as GameObject;
            // The particle is scaled 80 times on x and y, then wrapped in a GoWrapper so the
            // FairyGUI graph can display the Unity GameObject.
            go.transform.localScale = new Vector3(80, 80, 0);
            m_effect.SetNativeObject(new GoWrapper(go));
        }

        public override bool OnOpen(object[] paramList)
        {
            string text;
            int type;
            // Parameters arrive as a string then an int; the int becomes the controller's selected
            // page.
            Core.Utils.ParamsHelper.GetParams<string, int>(paramList, out text, out type);
            m_txtCount.text = text;
            m_cType.selectedIndex = type;
            m_btnOk.onClick.Add(OnClickOk);

            return true;
        }

        protected override void OnClose()
        {
            m_btnOk.onClick.Remove(OnClickOk);

            mOwner.DispatchEvent("HintEvent_CloseHintPanel");
        }

        void OnClickOk()
        {
            AudioMgr.GetInstance().PlaySound("ok", false, true, 1);
            Close();
        }

        #endregion
    }
}
