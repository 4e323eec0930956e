// The screen: what is visible (FairyGUI under GRoot, NGUI windows under UIRoot) as a tree of names, and PATH lookup in it.
using System.Collections.Generic;
using System.Text;
using FairyGUI;
using UnityEngine;

namespace Host
{
    /// <summary>One visible object: its name (or [index] when unnamed), what it shows, the object itself.</summary>
    public sealed class Node
    {
        public string Name;
        public int Index;
        public string Info;
        public object Target;
        public Node Parent;
        public readonly List<Node> Children = new List<Node>();

        public bool Printed
        {
            get
            {
                if (Info != null)
                {
                    return true;
                }
                foreach (Node c in Children)
                {
                    if (c.Printed)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public string Segment { get { return string.IsNullOrEmpty(Name) ? "[" + Index + "]" : Name; } }
    }

    public static class ScreenTree
    {
        public static List<Node> Build()
        {
            var roots = new List<Node>();
            var groot = new Node { Name = "GRoot", Target = GRoot.inst };
            AddChildren(groot, GRoot.inst);
            roots.Add(groot);
            foreach (UIRoot ui in Object.FindObjectsOfType<UIRoot>())
            {
                roots.Add(FromGo(ui.gameObject, null, 0));
            }
            return roots;
        }

        public static string Print()
        {
            var sb = new StringBuilder();
            sb.Append("--- screen\n");
            foreach (Node n in Build())
            {
                Print(n, 0, sb);
            }
            sb.Append("--- end\n");
            return sb.ToString();
        }

        private static void Print(Node n, int depth, StringBuilder sb)
        {
            if (!n.Printed)
            {
                return;
            }
            sb.Append(' ', depth * 2).Append(n.Segment);
            if (!string.IsNullOrEmpty(n.Info))
            {
                sb.Append(": ").Append(n.Info);
            }
            sb.Append('\n');
            foreach (Node c in n.Children)
            {
                Print(c, depth + 1, sb);
            }
        }

        /// <summary>The first visible object (FairyGUI first, then NGUI) whose name chain ends with the path's segments.</summary>
        public static Node Find(string path)
        {
            string[] segs = path.Trim('/').Split('/');
            foreach (Node root in Build())
            {
                Node hit = Find(root, segs);
                if (hit != null)
                {
                    return hit;
                }
            }
            return null;
        }

        private static Node Find(Node n, string[] segs)
        {
            if (EndsWith(n, segs))
            {
                return n;
            }
            foreach (Node c in n.Children)
            {
                Node hit = Find(c, segs);
                if (hit != null)
                {
                    return hit;
                }
            }
            return null;
        }

        private static bool EndsWith(Node n, string[] segs)
        {
            for (int i = segs.Length - 1; i >= 0; i--, n = n.Parent)
            {
                if (n == null || (segs[i] != n.Name && segs[i] != "[" + n.Index + "]"))
                {
                    return false;
                }
            }
            return true;
        }

        // ---------------- FairyGUI ----------------
        private static void AddChildren(Node parent, GComponent comp)
        {
            bool titled = comp is GButton || comp is GLabel || comp is GComboBox;
            for (int i = 0; i < comp.numChildren; i++)
            {
                GObject o = comp.GetChildAt(i);
                if (!o.visible || (titled && (o.name == "title" || o.name == "icon")))
                {
                    continue;
                }
                // an unnamed plain container (a layer, a holder) is see-through
                if (string.IsNullOrEmpty(o.name) && o.GetType() == typeof(GComponent) && !(comp is GList) && ((GComponent)o).Controllers.Count == 0)
                {
                    AddChildren(parent, (GComponent)o);
                    continue;
                }
                var n = new Node { Name = o.name, Index = i, Target = o, Parent = parent, Info = Describe(o) };
                parent.Children.Add(n);
                if (o is GComponent c && !(o is GComboBox))
                {
                    AddChildren(n, c);
                }
            }
        }

        private static string Describe(GObject o)
        {
            string info;
            if (o is GButton b)
            {
                info = "button " + Quote(b.title) + (b.selected || b.mode != ButtonMode.Common ? " selected=" + (b.selected ? "true" : "false") : "");
            }
            else if (o is GLabel l)
            {
                info = "label " + Quote(l.title);
            }
            else if (o is GComboBox cb)
            {
                info = "combo " + Quote(cb.text) + " index=" + cb.selectedIndex + " items=" + string.Join(",", cb.items);
            }
            else if (o is GList list)
            {
                info = "list items=" + list.numChildren + " selected=" + list.selectedIndex;
            }
            else if (o is GProgressBar pb)
            {
                info = "progress " + pb.value + "/" + pb.max;
            }
            else if (o is GSlider sl)
            {
                info = "slider " + sl.value;
            }
            else if (o is GTextInput ti)
            {
                info = "input " + Quote(ti.text);
            }
            else if (o is GTextField tf)
            {
                info = string.IsNullOrEmpty(tf.text) && string.IsNullOrEmpty(o.name) ? null : "text " + Quote(tf.text);
            }
            else
            {
                // plain components, images, graphs, loaders, movie clips: "clickable" when they take clicks
                info = o.onClick.isEmpty ? null : "clickable";
            }
            if (o is GComponent comp && comp.Controllers.Count > 0)
            {
                var sb = new StringBuilder(info ?? "");
                foreach (Controller c in comp.Controllers)
                {
                    sb.Append(sb.Length > 0 ? " " : "").Append(c.name).Append('=').Append(c.selectedIndex).Append(':').Append(c.selectedPage);
                }
                info = sb.ToString();
            }
            // panels (named components straight under GRoot or a layer) show even with nothing in them yet
            if (info == null && o is GComponent && !string.IsNullOrEmpty(o.name) && o.parent != null
                && (o.parent == GRoot.inst || o.parent.parent == GRoot.inst))
            {
                info = "";
            }
            return info;
        }

        // ---------------- NGUI ----------------
        private static Node FromGo(GameObject go, Node parent, int index)
        {
            var n = new Node { Name = go.name, Index = index, Target = go, Parent = parent };
            var parts = new List<string>();
            UILabel label = go.GetComponent<UILabel>();
            if (label != null && label.enabled)
            {
                parts.Add("label " + Quote(label.text));
            }
            UIInput input = go.GetComponent<UIInput>();
            if (input != null)
            {
                parts.Add("input " + Quote(input.value));
            }
            UIToggle toggle = go.GetComponent<UIToggle>();
            if (toggle != null)
            {
                parts.Add("toggle=" + (toggle.value ? "on" : "off"));
            }
            UIEventListener listener = go.GetComponent<UIEventListener>();
            UIButton button = go.GetComponent<UIButton>();
            if ((button != null && button.isEnabled) || (listener != null && (listener.onClick != null || listener.onPress != null)))
            {
                parts.Add("button");
            }
            n.Info = parts.Count > 0 ? string.Join(" ", parts) : null;
            Transform t = go.transform;
            for (int i = 0; i < t.childCount; i++)
            {
                GameObject child = t.GetChild(i).gameObject;
                if (child.activeSelf)
                {
                    n.Children.Add(FromGo(child, n, i));
                }
            }
            return n;
        }

        private static string Quote(string s)
        {
            return "\"" + (s ?? "").Replace("\r", "").Replace("\n", "\\n") + "\"";
        }
    }
}
