// Stand-in for FairyGUI.GRoot (FairyGUI UI library): the root of the UI tree (1280x720) and the per-frame tick of mouse input, timers, transitions and OnUpdate.
using UnityEngine;

namespace FairyGUI
{
    public class GRoot : GComponent
    {
        private static GRoot sInst;
        private static bool sHooked;

        public static float contentScaleFactor { get; private set; } = 1;

        public GRoot()
        {
            name = "GRoot";
            SetSize(1280, 720);
        }

        /// <summary>The root; the first use also hooks the UI's tick on the engine's per-frame event.</summary>
        public static GRoot inst
        {
            get
            {
                if (sInst == null)
                {
                    sInst = new GRoot();
                }
                if (!sHooked)
                {
                    sHooked = true;
                    EngineHost.OnFrame += Tick;
                }
                return sInst;
            }
        }

        public void SetContentScaleFactor(int designResolutionX, int designResolutionY)
        {
            SetContentScaleFactor(designResolutionX, designResolutionY, UIContentScaler.ScreenMatchMode.MatchWidthOrHeight);
        }

        /// <summary>Scales the root so the design resolution fits the screen; the root's size is the screen in design units.</summary>
        public void SetContentScaleFactor(int designResolutionX, int designResolutionY, UIContentScaler.ScreenMatchMode screenMatchMode)
        {
            float sx = (float)Screen.width / designResolutionX;
            float sy = (float)Screen.height / designResolutionY;
            float f;
            if (screenMatchMode == UIContentScaler.ScreenMatchMode.MatchWidth)
            {
                f = sx;
            }
            else if (screenMatchMode == UIContentScaler.ScreenMatchMode.MatchHeight)
            {
                f = sy;
            }
            else
            {
                f = Mathf.Min(sx, sy);
            }
            if (f <= 0)
            {
                f = 1;
            }
            contentScaleFactor = f;
            SetSize(Mathf.Round(Screen.width / f), Mathf.Round(Screen.height / f));
        }

        public override void Dispose()
        {
        }

        /// <summary>One UI frame (EngineHost.OnFrame, after the behaviours' Update): timers, transitions, tweens, then OnUpdate down the tree.</summary>
        internal static void Tick()
        {
            float dt = Time.deltaTime;
            Run(() => Stage.inst.HandleMouse());
            Run(() => Timers.inst.Update(dt));
            Run(() => Transition.Tick(dt));
            Run(() => GTweener.Tick(dt));
            if (sInst != null)
            {
                sInst.TickUpdate();
            }
        }

        private static void Run(System.Action step)
        {
            try
            {
                step();
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal override GObject HitTest(Vector2 pt)
        {
            GObject hit = base.HitTest(pt);
            return hit == this ? null : hit;
        }
    }

    public class UIContentScaler : MonoBehaviour
    {
        public enum ScreenMatchMode
        {
            MatchWidthOrHeight,
            MatchWidth,
            MatchHeight
        }

        public static float scaleFactor { get { return GRoot.contentScaleFactor; } }
    }

    public class UIConfig : MonoBehaviour
    {
        public static string defaultFont = string.Empty;
        public static string buttonSound;
        public static float buttonSoundVolumeScale = 1;
        public static bool allowSoftnessOnTopOrLeftSide;
        public static string globalModalWaiting;
        public static string tooltipsWin;
        public static string popupMenu;
    }
}
