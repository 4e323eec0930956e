// The touch: a click, typing into a text input, picking a list item or a combo box entry, on FairyGUI or NGUI objects.
using System;
using FairyGUI;
using UnityEngine;

namespace Host
{
    public static class Actions
    {
        public static void Click(Node n)
        {
            if (n.Target is GObject o)
            {
                if (!Touchable(o))
                {
                    throw new CommandError("not touchable");
                }
                // the touch goes where the object is; then press, release, click, each bubbling up as FairyGUI's do
                Vector2 g = o.LocalToGlobal(new Vector2(o.width / 2, o.height / 2));
                EngineHost.SetMousePosition(g.x * GRoot.contentScaleFactor, Screen.height - g.y * GRoot.contentScaleFactor);
                o.onTouchBegin.BubbleCall(null);
                o.onTouchEnd.BubbleCall(null);
                o.onClick.BubbleCall(null);
            }
            else if (n.Target is GameObject go)
            {
                UICamera.Notify(go, "OnPress", true);
                UICamera.Notify(go, "OnPress", false);
                UICamera.Notify(go, "OnClick", null);
            }
        }

        public static void Type(Node n, string text)
        {
            if (n.Target is GObject o)
            {
                GTextInput input = o as GTextInput ?? FindInput(o as GComponent);
                if (input == null)
                {
                    throw new CommandError("not a text input");
                }
                input.text = text;
                input.onChanged.Call();
                input.onFocusOut.Call(); // the typing ends: the input loses the focus
            }
            else if (n.Target is GameObject go)
            {
                UIInput input = go.GetComponentInChildren<UIInput>();
                if (input == null)
                {
                    throw new CommandError("not a text input");
                }
                input.value = text;
            }
        }

        public static void Select(Node n, int index)
        {
            if (n.Target is GList list)
            {
                if (index < 0 || index >= list.numChildren)
                {
                    throw new CommandError("no item " + index);
                }
                // a click on the item: the list selects it and fires onClickItem
                GObject item = list.GetChildAt(index);
                item.onTouchBegin.BubbleCall(null);
                item.onTouchEnd.BubbleCall(null);
                item.onClick.BubbleCall(null);
            }
            else if (n.Target is GComboBox combo)
            {
                combo.selectedIndex = index;
                combo.onChanged.Call();
            }
            else
            {
                throw new CommandError("not a list or combo box");
            }
        }

        private static bool Touchable(GObject o)
        {
            for (; o != null; o = o.parent)
            {
                if (!o.touchable)
                {
                    return false;
                }
            }
            return true;
        }

        private static GTextInput FindInput(GComponent c)
        {
            if (c == null)
            {
                return null;
            }
            for (int i = 0; i < c.numChildren; i++)
            {
                GObject o = c.GetChildAt(i);
                GTextInput found = o as GTextInput ?? FindInput(o as GComponent);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}

namespace Host
{
    /// <summary>A command that can't be done (not touchable, not an input...): reported, no frame runs.</summary>
    public sealed class CommandError : Exception
    {
        public CommandError(string message) : base(message) { }
    }
}
