// Stand-in for FairyGUI.UIPackage, UIObjectFactory and FairyGUI.Utils.XML (FairyGUI UI library): package views read from Resources/<path>.xml and objects built from them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using FairyGUI.Utils;

namespace FairyGUI
{
    /// <summary>One item of a package view (a component, an image ...); its URL is "ui://" + package id + item id.</summary>
    public class PackageItem
    {
        public UIPackage owner;
        public string id;
        public string name;
        /// <summary>The element name: component, image, movieclip ...</summary>
        public string type;
        public XmlElement xml;

        public string url { get { return "ui://" + owner.id + id; } }
    }

    /// <summary>
    /// A package view, one XML file: &lt;package id="i7ktbw7z" name="Mail"&gt; holding items such as
    /// &lt;component id="heok0" name="MailPanel" extention="Button|Label|ProgressBar|Slider|ComboBox"&gt; with
    /// &lt;controller name="c1" pages="2" [pageNames="a,b"] [selected="0"]/&gt;, &lt;transition name="t0" [duration="0.5"]/&gt;
    /// and a &lt;displayList&gt; of text, richtext, image, graph, loader, list, component (src="itemId" [pkg="packageId"]), group, movieclip.
    /// </summary>
    public class UIPackage
    {
        private static readonly List<UIPackage> sPackages = new List<UIPackage>();
        private static string sResourcesRoot;

        private readonly List<PackageItem> mItems = new List<PackageItem>();

        public string id { get; private set; }
        public string name { get; private set; }
        public string assetPath { get; private set; }

        /// <summary>The folder that AddPackage paths are relative to: the engine's Resources folder unless set.</summary>
        public static string resourcesRoot
        {
            get { return sResourcesRoot ?? UnityEngine.EngineHost.ResourcesPath; }
            set { sResourcesRoot = value; }
        }

        /// <summary>Reads "&lt;resources&gt;/&lt;descFilePath&gt;.xml"; a package already added is returned as it is.</summary>
        public static UIPackage AddPackage(string descFilePath)
        {
            foreach (UIPackage p in sPackages)
            {
                if (p.assetPath == descFilePath)
                {
                    return p;
                }
            }
            string file = Path.Combine(resourcesRoot, descFilePath.EndsWith(".xml") ? descFilePath : descFilePath + ".xml");
            if (!File.Exists(file))
            {
                throw new Exception("FairyGUI: Cannot load ui package in '" + descFilePath + "' (" + file + ")");
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            UIPackage pkg = new UIPackage();
            pkg.Load(doc.DocumentElement, descFilePath);
            UIPackage old = GetById(pkg.id);
            if (old != null)
            {
                return old;
            }
            sPackages.Add(pkg);
            return pkg;
        }

        private void Load(XmlElement root, string path)
        {
            assetPath = path;
            id = root.GetAttribute("id");
            name = root.GetAttribute("name");
            foreach (XmlNode n in root.ChildNodes)
            {
                XmlElement e = n as XmlElement;
                if (e == null || !e.HasAttribute("id"))
                {
                    continue;
                }
                PackageItem item = new PackageItem();
                item.owner = this;
                item.id = e.GetAttribute("id");
                item.name = e.GetAttribute("name");
                item.type = e.Name;
                item.xml = e;
                mItems.Add(item);
            }
        }

        public static void RemovePackage(string packageIdOrName)
        {
            UIPackage pkg = GetById(packageIdOrName) ?? GetByName(packageIdOrName);
            if (pkg != null)
            {
                sPackages.Remove(pkg);
            }
        }

        public static void RemoveAllPackages()
        {
            sPackages.Clear();
        }

        public static UIPackage GetById(string id)
        {
            foreach (UIPackage p in sPackages)
            {
                if (p.id == id)
                {
                    return p;
                }
            }
            return null;
        }

        public static UIPackage GetByName(string name)
        {
            foreach (UIPackage p in sPackages)
            {
                if (p.name == name)
                {
                    return p;
                }
            }
            return null;
        }

        public static List<UIPackage> GetPackages()
        {
            return new List<UIPackage>(sPackages);
        }

        public PackageItem GetItem(string itemId)
        {
            foreach (PackageItem item in mItems)
            {
                if (item.id == itemId)
                {
                    return item;
                }
            }
            return null;
        }

        public PackageItem GetItemByName(string resName)
        {
            foreach (PackageItem item in mItems)
            {
                if (item.name == resName)
                {
                    return item;
                }
            }
            return null;
        }

        public List<PackageItem> GetItems()
        {
            return new List<PackageItem>(mItems);
        }

        public static string GetItemURL(string pkgName, string resName)
        {
            UIPackage pkg = GetByName(pkgName) ?? GetById(pkgName);
            PackageItem item = pkg == null ? null : pkg.GetItemByName(resName);
            return item == null ? null : item.url;
        }

        /// <summary>Finds the item of a "ui://packageIdItemId" or "ui://packageName/itemName" URL.</summary>
        public static PackageItem GetItemByURL(string url)
        {
            if (string.IsNullOrEmpty(url) || !url.StartsWith("ui://"))
            {
                return null;
            }
            int slash = url.IndexOf('/', 5);
            if (slash != -1)
            {
                UIPackage p = GetByName(url.Substring(5, slash - 5));
                return p == null ? null : p.GetItemByName(url.Substring(slash + 1));
            }
            foreach (UIPackage p in sPackages)
            {
                if (url.Length > 5 + p.id.Length && string.CompareOrdinal(url, 5, p.id, 0, p.id.Length) == 0)
                {
                    PackageItem item = p.GetItem(url.Substring(5 + p.id.Length));
                    if (item != null)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        public static string NormalizeURL(string url)
        {
            if (url != null && url.StartsWith("ui://") && url.IndexOf('/', 5) != -1)
            {
                PackageItem item = GetItemByURL(url);
                return item == null ? url : item.url;
            }
            return url;
        }

        /// <summary>Builds an object of the item; null when the package or the item is unknown.</summary>
        public static GObject CreateObject(string pkgName, string resName)
        {
            UIPackage pkg = GetByName(pkgName);
            return pkg == null ? null : pkg.CreateObject(resName);
        }

        public GObject CreateObject(string resName)
        {
            PackageItem item = GetItemByName(resName);
            return item == null ? null : UIObjectFactory.Build(item);
        }

        public static GObject CreateObjectFromURL(string url)
        {
            PackageItem item = GetItemByURL(url);
            return item == null ? null : UIObjectFactory.Build(item);
        }
    }

    public static class UIObjectFactory
    {
        private static readonly Dictionary<string, Type> sExtensions = new Dictionary<string, Type>();
        private static Type sLoaderType;

        /// <summary>The class to make for the item at this URL (the generated UIBase classes).</summary>
        public static void SetPackageItemExtension(string url, Type type)
        {
            sExtensions[url] = type;
        }

        public static void SetLoaderExtension(Type type)
        {
            sLoaderType = type;
        }

        public static void Clear()
        {
            sExtensions.Clear();
            sLoaderType = null;
        }

        private static GObject NewForItem(PackageItem item)
        {
            Type type;
            if (sExtensions.TryGetValue(item.url, out type) || sExtensions.TryGetValue("ui://" + item.owner.name + "/" + item.name, out type))
            {
                return (GObject)Activator.CreateInstance(type);
            }
            switch (item.type)
            {
                case "component":
                    return NewComponent(item.xml.GetAttribute("extention"));
                case "movieclip":
                    return new GMovieClip();
                default:
                    return new GImage();
            }
        }

        private static GComponent NewComponent(string extention)
        {
            switch (extention)
            {
                case "Button":
                    return new GButton();
                case "Label":
                    return new GLabel();
                case "ProgressBar":
                    return new GProgressBar();
                case "Slider":
                    return new GSlider();
                case "ComboBox":
                    return new GComboBox();
                default:
                    return new GComponent();
            }
        }

        public static GLoader NewLoader()
        {
            return sLoaderType != null ? (GLoader)Activator.CreateInstance(sLoaderType) : new GLoader();
        }

        /// <summary>Makes the item's object, builds its controllers, transitions and children, applies the item's attributes, then ConstructFromXML.</summary>
        internal static GObject Build(PackageItem item)
        {
            GObject obj = NewForItem(item);
            obj.packageItem = item;
            GComponent com = obj as GComponent;
            if (com != null && item.type == "component")
            {
                BuildContent(com, item);
            }
            obj.SetupBeforeAdd(item.xml);
            if (com != null)
            {
                com.ConstructFromXML(new XML(item.xml));
                foreach (Transition t in com.mTransitions)
                {
                    if (t.autoPlay)
                    {
                        t.Play(-1, 0, null);
                    }
                }
            }
            return obj;
        }

        private static void BuildContent(GComponent com, PackageItem item)
        {
            if (item.xml.GetAttribute("overflow") == "scroll")
            {
                com.EnsureScrollPane();
            }
            com.opaque = item.xml.GetAttribute("opaque") != "false";
            List<KeyValuePair<GButton, XmlElement>> tabs = new List<KeyValuePair<GButton, XmlElement>>();
            foreach (XmlNode n in item.xml.ChildNodes)
            {
                XmlElement e = n as XmlElement;
                if (e == null)
                {
                    continue;
                }
                if (e.Name == "controller")
                {
                    com.AddController(NewController(e));
                }
                else if (e.Name == "transition")
                {
                    Transition t = new Transition(com);
                    t.name = e.GetAttribute("name");
                    t.duration = e.HasAttribute("duration") ? XmlUtil.Float(e.GetAttribute("duration")) : 0.5f;
                    t.autoPlay = e.GetAttribute("autoPlay") == "true";
                    com.AddTransition(t);
                }
                else if (e.Name == "displayList")
                {
                    foreach (XmlNode cn in e.ChildNodes)
                    {
                        XmlElement ce = cn as XmlElement;
                        if (ce == null)
                        {
                            continue;
                        }
                        GObject child = NewChild(ce, item.owner);
                        child.SetupBeforeAdd(ce);
                        com.AddChildAt(child, com.numChildren);
                        if (child is GButton && ce.HasAttribute("controller"))
                        {
                            tabs.Add(new KeyValuePair<GButton, XmlElement>((GButton)child, ce));
                        }
                    }
                }
            }
            foreach (KeyValuePair<GButton, XmlElement> tab in tabs)
            {
                tab.Key.relatedController = com.GetController(tab.Value.GetAttribute("controller"));
                tab.Key.relatedPageIndex = (int)XmlUtil.Float(tab.Value.GetAttribute("page"));
                if (tab.Key.relatedController != null)
                {
                    tab.Key.SetSelectedQuietly(tab.Key.relatedController.selectedIndex == tab.Key.relatedPageIndex);
                }
            }
        }

        private static Controller NewController(XmlElement e)
        {
            Controller c = new Controller();
            c.name = e.GetAttribute("name");
            string pages = e.GetAttribute("pages");
            string names = e.GetAttribute("pageNames");
            int count;
            if (int.TryParse(pages, NumberStyles.Integer, CultureInfo.InvariantCulture, out count))
            {
                string[] list = names.Length > 0 ? names.Split(',') : new string[0];
                for (int i = 0; i < count; i++)
                {
                    c.AddPage(i < list.Length ? list[i] : i.ToString(CultureInfo.InvariantCulture));
                }
            }
            else
            {
                foreach (string s in (pages.Length > 0 ? pages : names).Split(','))
                {
                    c.AddPage(s);
                }
            }
            if (e.HasAttribute("selected"))
            {
                c.SetSelectedIndex((int)XmlUtil.Float(e.GetAttribute("selected")));
            }
            return c;
        }

        private static GObject NewChild(XmlElement e, UIPackage pkg)
        {
            switch (e.Name)
            {
                case "text":
                    return e.GetAttribute("input") == "true" ? new GTextInput() : new GTextField();
                case "input":
                    return new GTextInput();
                case "richtext":
                    return new GRichTextField();
                case "image":
                    return new GImage();
                case "graph":
                    return new GGraph();
                case "loader":
                    return NewLoader();
                case "list":
                    return new GList();
                case "group":
                    return new GGroup();
                case "movieclip":
                    return new GMovieClip();
                case "component":
                    if (!e.HasAttribute("src"))
                    {
                        return NewComponent(e.GetAttribute("extention"));
                    }
                    UIPackage owner = e.HasAttribute("pkg") ? UIPackage.GetById(e.GetAttribute("pkg")) : pkg;
                    PackageItem item = owner == null ? null : owner.GetItem(e.GetAttribute("src"));
                    if (item == null)
                    {
                        throw new Exception("FairyGUI: item '" + e.GetAttribute("src") + "' of package '" + e.GetAttribute("pkg") + "' not found (child '" + e.GetAttribute("name") + "' in " + pkg.name + ")");
                    }
                    return Build(item);
                default:
                    return new GObject();
            }
        }
    }

    internal static class XmlUtil
    {
        public static float Float(string s)
        {
            float v;
            return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0;
        }

        /// <summary>"a,b" as two numbers; null when the attribute is missing.</summary>
        public static float[] Floats(XmlElement e, string attr)
        {
            if (!e.HasAttribute(attr))
            {
                return null;
            }
            string[] parts = e.GetAttribute(attr).Split(',');
            return new float[] { Float(parts[0]), Float(parts.Length > 1 ? parts[1] : parts[0]) };
        }
    }
}

namespace FairyGUI.Utils
{
    /// <summary>Stand-in for FairyGUI.Utils.XML: the view element an object was built from.</summary>
    public class XML
    {
        public XML(XmlElement element)
        {
            this.element = element;
        }

        public XmlElement element { get; private set; }
        public string name { get { return element.Name; } }
        public string text { get { return element.InnerText; } }

        public string GetAttribute(string attrName)
        {
            return element.HasAttribute(attrName) ? element.GetAttribute(attrName) : null;
        }

        public XML GetNode(string selector)
        {
            XmlElement e = element[selector];
            return e == null ? null : new XML(e);
        }
    }
}
