/*
 * Displays horn messages. The listener is registered when the component is built from XML, and
 * Dispose removes it and stops any pending hide. Each horn-text notification either logs a
 * returned string or shows the sender's name and text. The panel then hides after five seconds,
 * using a coroutine run on CommonModule. Only one such coroutine is kept, in mHornWindownClose.
 */
using FairyGUI;
using FairyGUI.Utils;
using System.Collections;
using Core;
using Core.Module;
using UIBase.Common;
using UnityEngine;

namespace Module.Common.View
{
    public class HornInfoPanel : UIBaseHornInfo
    {
        private Coroutine mHornWindownClose;
        private ModuleMgr mModuleMgr;

        public override void ConstructFromXML( XML xml )
        {
            base.ConstructFromXML( xml );
            mModuleMgr = Singleton<ModuleMgr>.Inst;
            mModuleMgr.AddNotifyListener( "CommonNotify_RevHornText", ReqHornSucceedHandler );
            m_HornPanel.visible = false;
        }

        public override void Dispose()
        {
            ClearWaitClose();
            mModuleMgr.RemoveNotifyListener( "CommonNotify_RevHornText", ReqHornSucceedHandler );
            mModuleMgr = null;
            base.Dispose();
        }

        private void ClearWaitClose()
        {
            if ( mHornWindownClose != null )
                MonSingleton<CommonModule>.Inst.StopCoroutine( mHornWindownClose );
            mHornWindownClose = null;
        }

        private void ReqHornSucceedHandler( CallbackVo callbackVo )
        {
            int giftid;
            string name;
            string msg;
            // A non-empty return value is only logged, and the panel stays as it is.
            string hornMsg = callbackVo.GetParams( out giftid, out name, out msg );
            if ( !string.IsNullOrEmpty( hornMsg ) )
            {
                Debug.Log( hornMsg );
                return;
            }

            m_HornPanel.visible = true;
            m_txtUserName.text = name + ":";
            m_txtLabaInfo.text = msg;
            // Stopping the previous timer first makes a new message restart the five-second
            // countdown, so an older timer cannot hide it early.
            ClearWaitClose();
            mHornWindownClose = MonSingleton<CommonModule>.Inst.StartCoroutine( HornWindownClose() );
        }
        
        private IEnumerator HornWindownClose()
        {
            yield return new WaitForSeconds( 5 );
            m_HornPanel.visible = false;
            mHornWindownClose = null;
            yield return null;
        }

    }
}
