// Stand-in for the Unity engine: Resources (registered prefabs and files under Resources/: .json ScriptableObjects, .txt TextAssets, .png sprites), ScriptableObject, TextAsset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        internal static void Init(ScriptableObject so)
        {
            Host.Call(so, Reflect.Callback(so.GetType(), "Awake"), null);
            Host.Call(so, Reflect.Callback(so.GetType(), "OnEnable"), null);
        }
    }

    public class TextAsset : Object
    {
        readonly string m_Text;

        public TextAsset(string text)
        {
            m_Text = text ?? "";
        }

        public string text => m_Text;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type type)
        {
            if (Host.TryGetPrefab(path, out Object asset) && type.IsInstanceOfType(asset)) return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            // ScriptableObjects are built here from a .json file whose properties fill fields of
            // the same name, while Unity reads its own serialized asset.
            if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract && File.Exists(file + ".json"))
                return Cached("json:" + path, type, () =>
                {
                    var so = (ScriptableObject)Activator.CreateInstance(type, true);
                    so.name = Path.GetFileName(path);
                    using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file + ".json")))
                        Fill(so, doc.RootElement);
                    ScriptableObject.Init(so);
                    return so;
                });
            if (type.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file + ".txt"))
                return Cached("txt:" + path, type, () => new TextAsset(File.ReadAllText(file + ".txt")) { name = Path.GetFileName(path) });
            // A .png gives a Sprite carrying only the file name, and the image itself is never
            // read. A sprite loaded by Unity holds its texture.
            if (type.IsAssignableFrom(typeof(Sprite)) && File.Exists(file + ".png"))
                return Cached("png:" + path, type, () => new Sprite { name = Path.GetFileName(path) });
            return null;
        }

        static Object Cached(string key, Type type, Func<Object> make)
        {
            if (!cache.TryGetValue(key, out Object o)) cache[key] = o = make();
            return type.IsInstanceOfType(o) ? o : null;
        }

        internal static void ClearCache() => cache.Clear();

        // Fills serialized fields (public or [SerializeField]) by exact name from a JSON object.
        static void Fill(object target, JsonElement json)
        {
            if (json.ValueKind != JsonValueKind.Object) return;
            var values = new Dictionary<string, JsonElement>(StringComparer.Ordinal);
            foreach (JsonProperty p in json.EnumerateObject()) values[p.Name] = p.Value;
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = target.GetType(); t != null && t != typeof(ScriptableObject) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(all))
                    if (Cloner.IsSerialized(f, false) && values.TryGetValue(f.Name, out JsonElement v))
                        f.SetValue(target, Read(v, f.FieldType, f.GetValue(target)));
        }

        static object Read(JsonElement e, Type t, object existing)
        {
            if (e.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            if (t == typeof(bool)) return e.ValueKind == JsonValueKind.True || (e.ValueKind == JsonValueKind.Number && e.GetDouble() != 0);
            if (t.IsEnum)
                return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString()) : Enum.ToObject(t, e.GetInt64());
            if (t.IsPrimitive || t == typeof(decimal))
            {
                double d = e.ValueKind == JsonValueKind.String ? double.Parse(e.GetString(), CultureInfo.InvariantCulture) : e.GetDouble();
                return Convert.ChangeType(d, t, CultureInfo.InvariantCulture);
            }
            if (t.IsArray && e.ValueKind == JsonValueKind.Array)
            {
                Array a = Array.CreateInstance(t.GetElementType(), e.GetArrayLength());
                int i = 0;
                foreach (JsonElement x in e.EnumerateArray()) a.SetValue(Read(x, t.GetElementType(), null), i++);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && e.ValueKind == JsonValueKind.Array)
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (JsonElement x in e.EnumerateArray()) list.Add(Read(x, t.GetGenericArguments()[0], null));
                return list;
            }
            // Fields of a UnityEngine.Object type keep their current value whatever the JSON
            // holds. Unity restores such references when it loads an asset.
            if (typeof(Object).IsAssignableFrom(t) || e.ValueKind != JsonValueKind.Object || t.IsAbstract || t.IsInterface) return existing;
            object o = existing ?? Cloner.New(t);
            Fill(o, e);
            return o;
        }
    }
}
