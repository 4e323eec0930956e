// Stand-in for FairyGUI display objects (FairyGUI UI library): DisplayObject, Container, Stage, GoWrapper, NTexture; nothing is drawn.
using UnityEngine;

namespace FairyGUI
{
    public class DisplayObject : EventDispatcher
    {
        public DisplayObject()
        {
            visible = true;
        }

        public string name { get; set; }
        public bool visible { get; set; }
        public GObject gOwner { get; internal set; }
        /// <summary>Where the object's GameObject goes while it is off stage.</summary>
        public Transform home { get; set; }
    }

    public class Container : DisplayObject
    {
    }

    /// <summary>Wraps a GameObject (a particle effect) shown inside a GGraph.</summary>
    public class GoWrapper : DisplayObject
    {
        public GoWrapper()
        {
        }

        public GoWrapper(GameObject go)
        {
            wrapTarget = go;
        }

        public GameObject wrapTarget { get; private set; }

        public void SetWrapTarget(GameObject target, bool cloneMaterial)
        {
            wrapTarget = target;
        }
    }

    public class NTexture
    {
        public NTexture(Texture texture)
        {
            nativeTexture = texture;
        }

        public Texture nativeTexture { get; private set; }
    }

    /// <summary>The screen: the touch position (from Input, in GRoot units) and what lies under it.</summary>
    public class Stage : Container
    {
        private static Stage sInst;
        private bool mTouchSet;
        private Vector2 mTouch;
        private GObject mPressed;

        public static Stage inst
        {
            get
            {
                if (sInst == null)
                {
                    sInst = new Stage();
                }
                return sInst;
            }
        }

        /// <summary>The touch point in GRoot coordinates (top-left origin); follows Input.mousePosition unless set.</summary>
        public Vector2 touchPosition
        {
            get
            {
                if (mTouchSet)
                {
                    return mTouch;
                }
                Vector3 m = Input.mousePosition;
                float f = GRoot.contentScaleFactor;
                return new Vector2(m.x / f, (Screen.height - m.y) / f);
            }
            set
            {
                mTouchSet = true;
                mTouch = value;
            }
        }

        public GObject touchTarget
        {
            get { return GRoot.inst.HitTest(touchPosition); }
        }

        public static bool isTouchOnUI
        {
            get { return inst.touchTarget != null; }
        }

        public GObject focus { get; set; }

        /// <summary>Unity's mouse reaching the UI (each frame): a press touches the top-most touchable object under the
        /// mouse (onTouchBegin), the release ends it (onTouchEnd) and is a click when it lands on the pressed object.</summary>
        internal void HandleMouse()
        {
            if (Input.GetMouseButtonDown(0))
            {
                mPressed = touchTarget;
                if (mPressed != null)
                {
                    mPressed.onTouchBegin.BubbleCall(null);
                }
            }
            if (Input.GetMouseButtonUp(0))
            {
                GObject pressed = mPressed;
                mPressed = null;
                if (pressed != null)
                {
                    pressed.onTouchEnd.BubbleCall(null);
                    if (touchTarget == pressed)
                    {
                        pressed.onClick.BubbleCall(null);
                    }
                }
            }
        }

        internal InputEvent MakeInputEvent()
        {
            Vector2 p = touchPosition;
            InputEvent e = new InputEvent();
            e.x = p.x;
            e.y = p.y;
            return e;
        }
    }
}
