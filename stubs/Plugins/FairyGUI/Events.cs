// Stand-in for FairyGUI events (FairyGUI UI library): EventListener, EventContext, EventDispatcher, InputEvent, callbacks.
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    public delegate void EventCallback0();
    public delegate void EventCallback1(EventContext context);

    /// <summary>Named only by an unused alias in the game; FairyGUI itself has no such type.</summary>
    public class Event
    {
    }

    public class InputEvent
    {
        public float x { get; internal set; }
        public float y { get; internal set; }
        public Vector2 position { get { return new Vector2(x, y); } }
        public int touchId { get; internal set; }
        public bool isDoubleClick { get; internal set; }
        public KeyCode keyCode { get; internal set; }
        public int button { get; internal set; }
    }

    public class EventContext
    {
        internal bool mStopped;
        internal bool mDefaultPrevented;

        public EventDispatcher sender { get; internal set; }
        public object initiator { get; internal set; }
        public string type { get; internal set; }
        public object data { get; set; }
        public InputEvent inputEvent { get; internal set; }
        public bool isDefaultPrevented { get { return mDefaultPrevented; } }

        public void StopPropagation()
        {
            mStopped = true;
        }

        public void PreventDefault()
        {
            mDefaultPrevented = true;
        }

        public void CaptureTouch()
        {
        }
    }

    public class EventListener
    {
        private EventCallback0 mCallback0;
        private EventCallback1 mCallback1;
        private EventCallback1 mInternal;

        public EventListener(EventDispatcher owner, string type)
        {
            this.owner = owner;
            this.type = type;
        }

        public EventDispatcher owner { get; private set; }
        public string type { get; private set; }
        public bool isEmpty { get { return mCallback0 == null && mCallback1 == null; } }

        public void Add(EventCallback0 callback)
        {
            mCallback0 -= callback;
            mCallback0 += callback;
        }

        public void Add(EventCallback1 callback)
        {
            mCallback1 -= callback;
            mCallback1 += callback;
        }

        public void Remove(EventCallback0 callback)
        {
            mCallback0 -= callback;
        }

        public void Remove(EventCallback1 callback)
        {
            mCallback1 -= callback;
        }

        public void Set(EventCallback0 callback)
        {
            Clear();
            Add(callback);
        }

        public void Set(EventCallback1 callback)
        {
            Clear();
            Add(callback);
        }

        public void Clear()
        {
            mCallback0 = null;
            mCallback1 = null;
        }

        public bool Call()
        {
            return Call(null);
        }

        /// <summary>Runs the one-argument callbacks first, then the plain ones; true when a handler called PreventDefault.</summary>
        public bool Call(object data)
        {
            EventContext context = new EventContext();
            context.sender = owner;
            context.initiator = owner;
            context.type = type;
            context.data = data;
            context.inputEvent = Stage.inst.MakeInputEvent();
            Invoke(context);
            return context.mDefaultPrevented;
        }

        /// <summary>Calls this listener, then the same event on each parent until a handler stops it.</summary>
        public bool BubbleCall(object data)
        {
            EventContext context = new EventContext();
            context.initiator = owner;
            context.type = type;
            context.data = data;
            context.inputEvent = Stage.inst.MakeInputEvent();
            GObject obj = owner as GObject;
            EventListener listener = this;
            while (listener != null)
            {
                context.sender = listener.owner;
                listener.Invoke(context);
                if (context.mStopped || obj == null)
                {
                    break;
                }
                obj = obj.parent;
                listener = obj == null ? null : obj.GetListener(type, false);
                while (listener == null && obj != null)
                {
                    obj = obj.parent;
                    listener = obj == null ? null : obj.GetListener(type, false);
                }
            }
            return context.mDefaultPrevented;
        }

        /// <summary>The component's own handler (a button's toggle, a list's selection): runs first, kept by Clear.</summary>
        internal void AddInternal(EventCallback1 callback)
        {
            mInternal -= callback;
            mInternal += callback;
        }

        internal void RemoveInternal(EventCallback1 callback)
        {
            mInternal -= callback;
        }

        internal void ClearInternal()
        {
            mInternal = null;
        }

        internal void Invoke(EventContext context)
        {
            EventCallback1 ci = mInternal;
            if (ci != null)
            {
                ci(context);
            }
            EventCallback1 c1 = mCallback1;
            EventCallback0 c0 = mCallback0;
            if (c1 != null)
            {
                c1(context);
            }
            if (c0 != null)
            {
                c0();
            }
        }
    }

    public class EventDispatcher
    {
        private Dictionary<string, EventListener> mListeners;

        internal EventListener GetListener(string type, bool create = true)
        {
            EventListener listener;
            if (mListeners == null)
            {
                if (!create)
                {
                    return null;
                }
                mListeners = new Dictionary<string, EventListener>();
            }
            if (!mListeners.TryGetValue(type, out listener) && create)
            {
                listener = new EventListener(this, type);
                mListeners[type] = listener;
            }
            return listener;
        }

        public void AddEventListener(string type, EventCallback0 callback)
        {
            GetListener(type).Add(callback);
        }

        public void AddEventListener(string type, EventCallback1 callback)
        {
            GetListener(type).Add(callback);
        }

        public void RemoveEventListener(string type, EventCallback0 callback)
        {
            EventListener l = GetListener(type, false);
            if (l != null)
            {
                l.Remove(callback);
            }
        }

        public void RemoveEventListener(string type, EventCallback1 callback)
        {
            EventListener l = GetListener(type, false);
            if (l != null)
            {
                l.Remove(callback);
            }
        }

        public bool DispatchEvent(string type, object data = null)
        {
            EventListener l = GetListener(type, false);
            return l != null && l.Call(data);
        }

        public void RemoveEventListeners()
        {
            if (mListeners != null)
            {
                foreach (EventListener l in mListeners.Values)
                {
                    l.Clear();
                    l.ClearInternal();
                }
            }
        }
    }
}
