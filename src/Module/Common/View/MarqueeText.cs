/*
 * Scrolls one text field right-to-left across this component as a three-state loop stepped from
 * OnUpdate. A queued message starts a roll from the right edge and moves at mSpeed pixels per
 * second until it is fully past the left edge. RollEndCallback then fires and the loop returns to
 * idle. Because mNextText is never cleared, the last message rolls again until ShowMsg replaces
 * it. Subclasses can override the virtual steps.
 */
using System;
using FairyGUI.Utils;
using UIBase.Common;
using UnityEngine;

namespace Module.Common.View
{
    public class MarqueeText : UIBaseMarqueeText
    {
        private enum State
        {
            None,
            Rolling,
            RollEnd,
        }

        private float mSpeed;
        private State mState;
        protected string mNextText;

        public Action<MarqueeText> RollEndCallback;

        public override void ConstructFromXML( XML xml )
        {
            base.ConstructFromXML( xml );
            mSpeed = 0;
            // Starts the text just beyond the left edge, so nothing shows before the first roll.
            m_txtContent.x = -m_txtContent.width;
        }

        public override void Dispose()
        {
            base.Dispose();
            RollEndCallback = null;
        }

        /// <summary>
        /// 显示信息
        /// </summary>
        /// <param name="msg">   信息 </param>
        /// <param name="speed"> 速度 </param>
        public void ShowMsg( string msg , float speed = 50 )
        {
            // A null or empty msg keeps the queued text but still changes the speed.
            if ( !string.IsNullOrEmpty( msg ) )
                mNextText = msg;
            mSpeed = speed;
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            switch ( mState )
            {
                case State.None:
                    if ( mNextText == null )
                    {
                        OnClearText();
                        break;
                    }

                    OnRollStart();
                    mState = State.Rolling;
                    break;
                case State.Rolling:
                    if ( OnRoll() )
                        mState = State.RollEnd;
                    break;
                case State.RollEnd:
                    OnRollEnd();
                    mState = State.None;
                    break;
            }
        }

        protected virtual void OnClearText()
        {
            
        }

        protected virtual void OnRollStart()
        {
            m_txtContent.text = mNextText;
            // Setting x to the component's own width places the text just outside the right edge.
            m_txtContent.x = width;
        }

        protected virtual bool OnRoll()
        {
            m_txtContent.x -= Time.deltaTime * mSpeed;
            // The roll covers the component width plus the text width. For example, a 300-wide
            // component with 200-wide text at speed 50 ends after 500 / 50 = 10 seconds.
            return m_txtContent.x < -m_txtContent.width;
        }

        protected virtual void OnRollEnd()
        {
            m_txtContent.x = -m_txtContent.width;
            if ( RollEndCallback != null )
                RollEndCallback( this );
        }
    }
}
