// Stand-in for the Unity engine: UnityEngine.Object (name, Instantiate, Destroy, "destroyed equals null")
// and the serialization attributes that decide what Instantiate copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        static int nextInstanceId;

        internal int instanceId = Interlocked.Increment(ref nextInstanceId);
        internal bool destroyed;
        string m_Name = "";

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // ---- "a destroyed object equals null" ----

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            if (xNull || yNull)
                return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            if (other == null)
                return destroyed;
            Object o = other as Object;
            return !ReferenceEquals(o, null) && this == o;
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        // ---- Instantiate ----

        public static Object Instantiate(Object original)
        {
            CheckOriginal(original);
            GameObject go = GameObjectOf(original);
            if (go == null)
                return CloneAsset(original);
            Transform t = go.transform;
            return Cloner.Clone(original, t.position, t.rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            CheckOriginal(original);
            if (GameObjectOf(original) == null)
                return CloneAsset(original);
            return Cloner.Clone(original, position, rotation);
        }

        static void CheckOriginal(Object original)
        {
            if (IsNull(original))
                throw new ArgumentException("The thing you want to instantiate is null.");
        }

        static GameObject GameObjectOf(Object o)
        {
            if (o is GameObject)
                return (GameObject)o;
            if (o is Component)
                return ((Component)o).gameObject;
            return null;
        }

        // An asset that is not a GameObject (a TextAsset, an AudioClip...): a copy of the object itself.
        static Object CloneAsset(Object original)
        {
            // Every field of the object is copied shallowly by MemberwiseClone here, serialized or
            // not, so lists, arrays and nested class instances stay shared with the original.
            // Unity's Instantiate of an object that is not a GameObject copies only its serialized
            // data, deep-copying serializable nested values and leaving other fields at their
            // defaults.
            Object copy = (Object)original.MemberwiseClone();
            copy.instanceId = Interlocked.Increment(ref nextInstanceId);
            copy.destroyed = false;
            copy.name = original.name + "(Clone)";
            return copy;
        }

        // ---- Destroy ----

        // Destroys the object at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (IsNull(obj))
                return;
            EngineLoop.ScheduleDestroy(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj))
                return;
            EngineLoop.DestroyNow(obj);
        }
    }

    // Hides a public field in the Inspector; it is still serialized (so Instantiate still copies it).
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    // Makes a non-public field serialized, so Instantiate copies it.
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    // Copies a GameObject tree the way Unity's Instantiate does: new components of the same types whose
    // serialized fields (public or [SerializeField], of a type Unity can serialize) are copied; references
    // to objects of the copied tree are pointed at the copy, other references stay.
    static class Cloner
    {
        const int MaxDepth = 7; // Unity's serialization depth limit for nested serializable classes

        public static Object Clone(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject sourceRoot = original is GameObject ? (GameObject)original : ((Component)original).gameObject;

            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();

            // The copy is built outside the scene (like an asset), so no message runs before its fields are set.
            GameObject copyRoot = CopyTree(sourceRoot, null, map, pairs);
            copyRoot.name = sourceRoot.name + "(Clone)";
            copyRoot.transform.localPosition = position;
            copyRoot.transform.localRotation = rotation;

            foreach (var pair in pairs)
                CopyFields(pair.Key, pair.Value, map);

            EngineLoop.MoveIntoScene(copyRoot);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform copyParent, Dictionary<Object, Object> map,
            List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject copy = GameObject.CreateDetached(source.name);
            copy.tag = source.tag;
            copy.activeSelfField = source.activeSelf;
            if (copyParent != null)
                copy.transform.AttachTo(copyParent);

            Transform st = source.transform;
            Transform ct = copy.transform;
            ct.localPositionField = st.localPosition;
            ct.localRotationField = st.localRotation;
            ct.localScale = st.localScale;

            map[source] = copy;
            map[st] = ct;

            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                    continue;
                Component cc = copy.AddComponentInternal(c.GetType(), false);
                map[c] = cc;
                pairs.Add(new KeyValuePair<Component, Component>(c, cc));
            }

            for (int i = 0; i < st.childCount; i++)
                CopyTree(st.GetChild(i).gameObject, ct, map, pairs);
            return copy;
        }

        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(source.GetType()))
                f.SetValue(target, CopyValue(f.GetValue(source), f.FieldType, map, 0));
        }

        static object CopyValue(object value, Type type, Dictionary<Object, Object> map, int depth)
        {
            if (value == null)
                return null;
            if (value is Object)
            {
                Object mapped;
                if (map.TryGetValue((Object)value, out mapped))
                    return mapped;
                return value;
            }
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || (type.Assembly == typeof(Object).Assembly && !type.IsArray))
                return value;
            if (type.IsArray)
            {
                Array src = (Array)value;
                Type elem = type.GetElementType();
                Array dst = Array.CreateInstance(elem, src.Length);
                for (int i = 0; i < src.Length; i++)
                    dst.SetValue(CopyValue(src.GetValue(i), elem, map, depth), i);
                return dst;
            }
            if (IsList(type))
            {
                Type elem = type.GetGenericArguments()[0];
                IList src = (IList)value;
                IList dst = (IList)Activator.CreateInstance(type);
                foreach (object item in src)
                    dst.Add(CopyValue(item, elem, map, depth));
                return dst;
            }
            // a [Serializable] class or struct of the game: copied by value, field by field
            if (depth >= MaxDepth)
                return null;
            object copy = type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null
                ? System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type)
                : Activator.CreateInstance(type, true);
            foreach (FieldInfo f in SerializedFields(type))
                f.SetValue(copy, CopyValue(f.GetValue(value), f.FieldType, map, depth + 1));
            return copy;
        }

        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        // Public or [SerializeField] instance fields, not readonly, not [NonSerialized], of a serializable type
        // (most derived first); also what a layout file may set (Layout).
        internal static List<FieldInfo> SerializedFields(Type type)
        {
            lock (fieldCache)
            {
                List<FieldInfo> list;
                if (fieldCache.TryGetValue(type, out list))
                    return list;
                list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
                            continue;
                        if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
                            continue;
                        if (!IsSerializableType(f.FieldType, true))
                            continue;
                        list.Add(f);
                    }
                }
                fieldCache[type] = list;
                return list;
            }
        }

        internal static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        static bool IsSerializableType(Type t, bool allowCollection)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string))
                return true;
            if (typeof(Object).IsAssignableFrom(t))
                return true;
            // (arrays first: an array of an engine type, e.g. GameObject[], belongs to the engine's assembly too)
            if (t.IsArray)
                return allowCollection && t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), false);
            if (t.Assembly == typeof(Object).Assembly)
                return t.IsValueType; // Vector3, Quaternion, Color...
            if (allowCollection && IsList(t))
                return IsSerializableType(t.GetGenericArguments()[0], false);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.IsGenericType)
                return false;
            if (t.Assembly == typeof(object).Assembly || (t.Namespace != null && t.Namespace.StartsWith("System")))
                return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }
    }
}
