// Stand-in for UnityEngine.Resources, TextAsset, ScriptableObject and AssetBundle (Unity engine): reads EngineHost.ResourcesPath — .prefab XML -> GameObject template, .json -> ScriptableObject, text -> TextAsset, empty file -> blank asset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Xml.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;

        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes ?? new byte[0]; }

        public byte[] bytes { get { return m_Bytes; } }
        public string text
        {
            get
            {
                string s = Encoding.UTF8.GetString(m_Bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }
        public override string ToString() { return text; }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            Engine.CallOptional(so, "Awake");
            Engine.CallOptional(so, "OnEnable");
            return so;
        }
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public static ScriptableObject CreateInstance(string className)
        {
            var t = Resources.FindType(className);
            return t != null ? CreateInstance(t) : null;
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;
        public Object asset { get { return m_Asset; } }
    }

    public sealed class Resources
    {
        private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) { return (T)(object)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            Type type = systemTypeInstance ?? typeof(Object);
            string key = type.FullName + "|" + path;
            if (s_Cache.TryGetValue(key, out var cached) && cached) return cached;
            Object asset = null;
            try { asset = LoadFile(path, type); }
            catch (Exception e) { Debug.LogError("Resources.Load(" + path + "): " + e.Message); }
            if (asset != null) s_Cache[key] = asset;
            return asset;
        }

        public static T[] LoadAll<T>(string path)
        {
            var list = new List<T>();
            foreach (var o in LoadAll(path, typeof(T))) list.Add((T)(object)o);
            return list.ToArray();
        }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            var list = new List<Object>();
            string dir = Path.Combine(EngineHost.ResourcesPath, path ?? "");
            if (Directory.Exists(dir))
            {
                var names = new SortedSet<string>(StringComparer.Ordinal);
                foreach (var f in Directory.GetFiles(dir)) names.Add(Path.GetFileNameWithoutExtension(f));
                foreach (var n in names)
                {
                    var o = Load(string.IsNullOrEmpty(path) ? n : path.TrimEnd('/') + "/" + n, systemTypeInstance);
                    if (o != null) list.Add(o);
                }
            }
            else
            {
                var o = Load(path, systemTypeInstance);
                if (o != null) list.Add(o);
            }
            return list.ToArray();
        }

        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
        public static ResourceRequest LoadAsync<T>(string path) { return LoadAsync(path, typeof(T)); }
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var r = new ResourceRequest { m_Asset = Load(path, type) };
            r.SetDone();
            return r;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            op.SetDone();
            return op;
        }

        public static void UnloadAsset(Object assetToUnload) { }

        // ---------------- file kinds ----------------
        private static readonly string[] s_TextExt = { ".txt", ".json", ".xml", ".csv", ".bytes", ".html", ".htm", ".yaml", ".lua" };

        private static Object LoadFile(string path, Type type)
        {
            string full = Path.Combine(EngineHost.ResourcesPath, path.Replace('\\', '/'));
            string dir = Path.GetDirectoryName(full);
            string baseName = Path.GetFileName(full);
            if (dir == null || !Directory.Exists(dir)) return null;
            var files = new List<string>();
            foreach (var f in Directory.GetFiles(dir, baseName + ".*"))
                if (Path.GetFileNameWithoutExtension(f) == baseName) files.Add(f);
            if (File.Exists(full)) files.Add(full);
            if (files.Count == 0) return null;
            files.Sort(StringComparer.Ordinal);

            string Pick(params string[] exts)
            {
                foreach (var f in files) if (Array.IndexOf(exts, Path.GetExtension(f).ToLowerInvariant()) >= 0) return f;
                return null;
            }

            if (typeof(Component).IsAssignableFrom(type))
            {
                // the component on the (shared) GameObject template; a blank template gets one added
                var go = Load(path, typeof(GameObject)) as GameObject;
                if (go == null) return null;
                var c = go.GetComponent(type);
                if (c == null && go.m_Components.Count == 1 && go.m_Transform.childCount == 0 && !type.IsAbstract && !type.IsInterface) c = go.AddComponent(type);
                return c;
            }
            if (type == typeof(GameObject) || type == typeof(Object))
            {
                string prefab = Pick(".prefab");
                if (prefab != null) return new FileInfo(prefab).Length == 0 ? new GameObject(baseName, false) : ReadPrefab(prefab);
                if (type == typeof(GameObject)) return new FileInfo(files[0]).Length == 0 ? new GameObject(baseName, false) : null;
            }

            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                string json = Pick(".json", ".asset");
                var so = ScriptableObject.CreateInstance(type);
                so.name = baseName;
                if (json != null && new FileInfo(json).Length > 0) FillFromJson(so, File.ReadAllText(json));
                return so;
            }

            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string f = Pick(s_TextExt) ?? files[0];
                byte[] bytes = File.ReadAllBytes(f);
                if (type == typeof(TextAsset) || (bytes.Length > 0 && LooksLikeText(bytes)))
                    return new TextAsset(bytes) { name = baseName };
                if (bytes.Length > 0) return null;
                return BlankByExtension(Path.GetExtension(f).ToLowerInvariant(), baseName);
            }

            if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type))
            {
                return typeof(Texture).IsAssignableFrom(type) ? new Texture2D(2, 2) { name = baseName } : null;
            }
            var blank = (Object)Activator.CreateInstance(type, true);
            blank.name = baseName;
            if (blank is Texture tex && tex.width == 0) { tex.width = 2; tex.height = 2; }
            return blank;
        }

        private static Object BlankByExtension(string ext, string name)
        {
            Object o;
            switch (ext)
            {
                case ".png": case ".jpg": case ".jpeg": case ".tga": case ".psd": o = new Texture2D(2, 2); break;
                case ".mat": o = new Material(); break;
                case ".shader": o = Shader.Find(name); break;
                case ".mp3": case ".wav": case ".ogg": o = new AudioClip(); break;
                case ".ttf": case ".otf": case ".fontsettings": o = new Font(); break;
                case ".txt": case ".bytes": case ".json": case ".xml": case ".csv": o = new TextAsset(new byte[0]); break;
                default: return new GameObject(name, false);
            }
            o.name = name;
            return o;
        }

        private static bool LooksLikeText(byte[] bytes)
        {
            int n = Math.Min(bytes.Length, 4096);
            for (int i = 0; i < n; i++) if (bytes[i] == 0) return false;
            try { new UTF8Encoding(false, true).GetString(bytes, 0, n); return true; }
            catch (DecoderFallbackException) { return n == 4096; }
        }

        // ---------------- prefab XML ----------------
        /// <summary>
        /// &lt;go name=".." [tag=".."] [layer="n|LayerName"] [active="false"]&gt; &lt;c type="TypeName" field="value" .../&gt; ... child &lt;go&gt;s &lt;/go&gt;.
        /// type "Transform" sets the object's transform (localPosition="x,y,z", localEulerAngles, localScale).
        /// </summary>
        internal static GameObject ReadPrefab(string file)
        {
            var doc = XDocument.Load(file);
            return BuildGo(doc.Root, null);
        }

        private static GameObject BuildGo(XElement e, Transform parent)
        {
            var go = new GameObject((string)e.Attribute("name") ?? "GameObject", false);
            if (parent != null)
            {
                go.m_Transform.m_Parent = parent;
                parent.m_Children.Add(go.m_Transform);
            }
            var tag = (string)e.Attribute("tag");
            if (tag != null) go.tag = tag;
            var layer = (string)e.Attribute("layer");
            if (layer != null) go.layer = int.TryParse(layer, out int l) ? l : Math.Max(0, LayerMask.NameToLayer(layer));
            var active = (string)e.Attribute("active");
            if (active != null) go.m_ActiveSelf = !string.Equals(active, "false", StringComparison.OrdinalIgnoreCase) && active != "0";
            foreach (var child in e.Elements())
            {
                if (child.Name.LocalName == "c")
                {
                    string typeName = (string)child.Attribute("type");
                    Type t = FindType(typeName);
                    if (t == null || !typeof(Component).IsAssignableFrom(t))
                    {
                        Debug.LogWarning("Prefab " + go.name + ": unknown component type " + typeName);
                        continue;
                    }
                    Component c = t == typeof(Transform) ? go.m_Transform : go.AddComponent(t);
                    foreach (var a in child.Attributes())
                    {
                        if (a.Name.LocalName == "type") continue;
                        try { SetMember(c, a.Name.LocalName, a.Value); }
                        catch (Exception ex) { Debug.LogWarning("Prefab " + go.name + ": " + typeName + "." + a.Name.LocalName + "=\"" + a.Value + "\": " + ex.Message); }
                    }
                }
                else if (child.Name.LocalName == "go")
                {
                    BuildGo(child, go.m_Transform);
                }
            }
            return go;
        }

        internal static Type FindType(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (s_Types.TryGetValue(name, out var t)) return t;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException ex) { types = ex.Types; }
                foreach (var k in types)
                {
                    if (k == null) continue;
                    if (k.FullName == name) { t = k; break; }
                    if (t == null && k.Name == name) t = k;
                }
                if (t != null && t.FullName == name) break;
            }
            s_Types[name] = t;
            return t;
        }

        private static void SetMember(object target, string name, string value)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
            Type t = target.GetType();
            var f = t.GetField(name, flags) ?? t.GetField(name, flags | BindingFlags.IgnoreCase);
            var p = f == null ? (t.GetProperty(name, flags) ?? t.GetProperty(name, flags | BindingFlags.IgnoreCase)) : null;
            Type mt = f?.FieldType ?? p?.PropertyType;
            if (mt == null || (p != null && !p.CanWrite))
            {
                Debug.LogWarning("Prefab: " + t.Name + " has no settable member " + name);
                return;
            }
            object v = Convert(value, mt);
            if (f != null) f.SetValue(target, v);
            else p.SetValue(target, v);
        }

        private static float F(string s) { return float.Parse(s.Trim(), CultureInfo.InvariantCulture); }

        private static object Convert(string s, Type t)
        {
            if (t == typeof(string)) return s;
            if (t.IsEnum) return int.TryParse(s, out int n) ? Enum.ToObject(t, n) : Enum.Parse(t, s, true);
            if (t == typeof(bool)) return s == "1" || string.Equals(s, "true", StringComparison.OrdinalIgnoreCase);
            if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Vector4) || t == typeof(Color) || t == typeof(Quaternion))
            {
                var p = s.Split(',');
                float Get(int i, float d) { return i < p.Length ? F(p[i]) : d; }
                if (t == typeof(Vector2)) return new Vector2(Get(0, 0), Get(1, 0));
                if (t == typeof(Vector3)) return new Vector3(Get(0, 0), Get(1, 0), Get(2, 0));
                if (t == typeof(Vector4)) return new Vector4(Get(0, 0), Get(1, 0), Get(2, 0), Get(3, 0));
                if (t == typeof(Quaternion)) return Quaternion.Euler(Get(0, 0), Get(1, 0), Get(2, 0));
                return new Color(Get(0, 1), Get(1, 1), Get(2, 1), Get(3, 1));
            }
            if (typeof(Object).IsAssignableFrom(t)) return string.IsNullOrEmpty(s) ? null : Load(s, t);
            return System.Convert.ChangeType(s, Nullable.GetUnderlyingType(t) ?? t, CultureInfo.InvariantCulture);
        }

        // ---------------- ScriptableObject JSON ----------------
        private static readonly JsonSerializerOptions s_Json = new JsonSerializerOptions
        {
            IncludeFields = true,
            PropertyNameCaseInsensitive = true,
            AllowTrailingCommas = true,
            ReadCommentHandling = JsonCommentHandling.Skip,
            NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowReadingFromString
        };

        internal static void FillFromJson(object target, string json)
        {
            using var doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
            if (doc.RootElement.ValueKind != JsonValueKind.Object) return;
            Type t = target.GetType();
            foreach (var prop in doc.RootElement.EnumerateObject())
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase;
                var f = t.GetField(prop.Name, flags);
                var p = f == null ? t.GetProperty(prop.Name, flags) : null;
                Type mt = f?.FieldType ?? (p != null && p.CanWrite ? p.PropertyType : null);
                if (mt == null) continue;
                object v = prop.Value.Deserialize(mt, s_Json);
                if (f != null) f.SetValue(target, v);
                else p.SetValue(target, v);
            }
        }
    }

    public class AssetBundle : Object
    {
        private string m_Path;

        public Object mainAsset { get { return LoadAsset(Path.GetFileNameWithoutExtension(m_Path)); } }

        /// <summary>Null when the file doesn't exist; otherwise a bundle whose assets are looked up with Resources.Load by name.</summary>
        public static AssetBundle CreateFromFile(string path) { return LoadFromFile(path); }
        public static AssetBundle LoadFromFile(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return null;
            return new AssetBundle { m_Path = path, name = Path.GetFileName(path) };
        }

        public Object Load(string name) { return LoadAsset(name, typeof(Object)); }
        public Object Load(string name, Type type) { return LoadAsset(name, type); }
        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
        public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
        public Object LoadAsset(string name, Type type) { return Resources.Load(name, type); }
        public bool Contains(string name) { return LoadAsset(name) != null; }
        public void Unload(bool unloadAllLoadedObjects) { m_Destroyed = true; }
    }
}
