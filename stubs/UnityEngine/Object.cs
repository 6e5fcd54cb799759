// Stand-in for the Unity engine: base Object (destroyed objects equal null), Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int instanceId = ++nextId;
        internal string m_Name = "";
        internal bool destroyed;

        public string name
        {
            get => this is Component c && c.m_GameObject is not null ? c.m_GameObject.m_Name : m_Name;
            set
            {
                if (this is Component c && c.m_GameObject is not null) c.m_GameObject.m_Name = value;
                else m_Name = value;
            }
        }

        /// <summary>
        /// Gives the bare name in this stub, whereas Unity's Object.ToString appends the type in
        /// parentheses, as in "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name;
        public override int GetHashCode() => instanceId;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

        static bool IsNull(Object o) => o is null || o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static void Destroy(Object obj)
        {
            if (!IsNull(obj)) Host.ScheduleDestroy(obj);
        }

        public static void DestroyImmediate(Object obj) => Host.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.m_GameObject;
            if (go is not null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)Host.FindObjects(typeof(T)).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Host.FindObjects(typeof(T)).Cast<T>().ToArray();

        public static Object Instantiate(Object original) => Cloner.Clone(original, null, null, null);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Cloner.Clone(original, null, position, rotation);
    }

    // Copies objects the way Unity serializes them: user types copy public and [SerializeField] fields,
    // the stand-in's own types copy all fields but [NonSerialized] ones; references into the copy are remapped.
    internal static class Cloner
    {
        internal static readonly object Skip = new object();
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Transform parent, Vector3? pos, Quaternion? rot)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject src = original as GameObject ?? (original as Component)?.m_GameObject;
            if (src is null)
            {
                var plain = (Object)New(original.GetType());
                CopyFields(original, plain, map, 0);
                plain.name = original.name + "(Clone)";
                if (plain is ScriptableObject so) ScriptableObject.Init(so);
                return plain;
            }
            var pairs = new List<(Component, Component)>();
            GameObject copy = CopyTree(src, map, pairs);
            foreach ((Component from, Component to) in pairs) CopyFields(from, to, map, 0);
            copy.name = src.name + "(Clone)";
            Transform st = src.transform, t = copy.transform;
            t.m_LocalPosition = st.position;
            t.m_LocalRotation = st.rotation;
            if (parent is not null) t.SetParentRaw(parent, false);
            if (pos.HasValue)
            {
                t.position = pos.Value;
                t.rotation = rot.Value;
            }
            Host.ComeAlive(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name) { m_ActiveSelf = src.m_ActiveSelf, tag = src.tag, layer = src.layer };
            map[src] = go;
            foreach (Component sc in src.components)
            {
                Component dc;
                if (sc is Transform st)
                {
                    if (st is RectTransform) go.UseRectTransform();
                    go.transform.CopyLocal(st);
                    dc = go.transform;
                }
                else
                {
                    dc = (Component)New(sc.GetType());
                    go.Attach(dc);
                    if (sc is Behaviour sb) ((Behaviour)dc).m_Enabled = sb.m_Enabled;
                    pairs.Add((sc, dc));
                }
                map[sc] = dc;
            }
            foreach (Transform child in src.transform.children)
                CopyTree(child.m_GameObject, map, pairs).transform.SetParentRaw(go.transform, false);
            return go;
        }

        internal static object New(Type t) =>
            t.IsValueType || t.GetConstructor(Fields & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true)
                : RuntimeHelpers.GetUninitializedObject(t);

        static bool IsEngineBase(Type t) =>
            t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
            || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || typeof(Transform).IsAssignableFrom(t);

        // Unity's rule for user types: public or [SerializeField], not static, readonly or [NonSerialized].
        internal static bool IsSerialized(FieldInfo f, bool engine) =>
            !f.IsNotSerialized && (engine || (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))));

        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = src.GetType(); !IsEngineBase(t); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (!IsSerialized(f, engine)) continue;
                    object v = CopyValue(f.GetValue(src), map, engine, depth);
                    if (v != Skip) f.SetValue(dst, v);
                }
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, bool engine, int depth)
        {
            if (v == null) return null;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return v;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (v is Delegate || v is IDictionary) return Skip;
            if (v is UnityEventBase e) return e.CloneFor(map);
            if (t.IsValueType) return v;
            if (depth > 10) return Skip;
            if (v is Array a)
            {
                Array r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object x = CopyValue(a.GetValue(i), map, engine, depth + 1);
                    if (x == Skip) return Skip;
                    r.SetValue(x, i);
                }
                return r;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var r = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v)
                {
                    object x = CopyValue(item, map, engine, depth + 1);
                    if (x == Skip) return Skip;
                    r.Add(x);
                }
                return r;
            }
            if (t.IsSerializable && !t.IsAbstract)
            {
                object r = New(t);
                CopyFields(v, r, map, depth + 1);
                return r;
            }
            return engine ? v : Skip;
        }
    }
}
