// Stand-in for the Unity engine's scene and prefab assets (.unity / .prefab files and their deserialization):
// turns a layout file (JSON, the format of stubs/LAYOUT.md) into GameObjects outside the scene, with their
// components and Inspector-bound fields. Not Unity API: Resources.Load builds prefabs with it and
// EngineLoop.LoadScene builds a scene with it; a host or a test may call it on a file of its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Layout
    {
        static readonly JsonDocumentOptions jsonOptions = new JsonDocumentOptions
        {
            CommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true
        };

        // A scene file (a JSON array of root objects): the roots, built outside the scene as EngineLoop.NewPrefab
        // does (nothing runs on them); EngineLoop.AddToScene puts them in. Throws InvalidDataException (naming the
        // file and the object, component and field) for anything the file gets wrong.
        public static GameObject[] BuildScene(string file)
        {
            using (JsonDocument doc = Parse(file))
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Array)
                    throw new InvalidDataException(file + ": a scene file is a JSON array of root objects");
                var builder = new Builder(file);
                var roots = new List<GameObject>();
                foreach (JsonElement e in doc.RootElement.EnumerateArray())
                    roots.Add(builder.BuildObject(e, null, ""));
                builder.BindFields();
                return roots.ToArray();
            }
        }

        // A prefab file (one root object): its root, built outside the scene as EngineLoop.NewPrefab does.
        public static GameObject BuildPrefab(string file)
        {
            using (JsonDocument doc = Parse(file))
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object)
                    throw new InvalidDataException(file + ": a prefab file is one JSON object (its root)");
                var builder = new Builder(file);
                GameObject root = builder.BuildObject(doc.RootElement, null, "");
                builder.BindFields();
                return root;
            }
        }

        static JsonDocument Parse(string file)
        {
            string text;
            try
            {
                text = File.ReadAllText(file);
            }
            catch (IOException e)
            {
                throw new FileNotFoundException(file + ": cannot read the layout file: " + e.Message, file, e);
            }
            try
            {
                return JsonDocument.Parse(text, jsonOptions);
            }
            catch (JsonException e)
            {
                throw new InvalidDataException(file + ":" + (e.LineNumber + 1) + ":" + (e.BytePositionInLine + 1)
                    + ": not valid JSON: " + e.Message, e);
            }
        }

        // ---- component types by simple name ----

        static readonly object typeLock = new object();
        static Dictionary<string, List<Type>> componentTypes;
        static int indexedAssemblyCount = -1;

        // The Component class of that simple name (or full name), searched in the game (Assembly-CSharp), NGUI,
        // UnityEngine, then any other loaded assembly that uses UnityEngine (e.g. a test's own scripts).
        internal static Type FindComponentType(string name, out string error)
        {
            error = null;
            lock (typeLock)
            {
                List<Type> found = Lookup(name);
                if (found == null)
                {
                    IndexTypes();
                    found = Lookup(name);
                }
                if (found == null)
                {
                    error = "unknown component type \"" + name + "\"";
                    return null;
                }
                // the first assembly in search order that has the name decides; two there are ambiguous
                var first = found.FindAll(t => t.Assembly == found[0].Assembly);
                if (first.Count > 1)
                {
                    error = "component type \"" + name + "\" is ambiguous: " + string.Join(", ", first.ConvertAll(t => t.FullName));
                    return null;
                }
                return found[0];
            }
        }

        static List<Type> Lookup(string name)
        {
            if (componentTypes == null)
                return null;
            List<Type> list;
            return componentTypes.TryGetValue(name, out list) ? list : null;
        }

        static void IndexTypes()
        {
            foreach (string name in new[] { "Assembly-CSharp", "NGUI" })
            {
                try
                {
                    Assembly.Load(new AssemblyName(name));
                }
                catch (Exception)
                {
                    // not beside this program: only what is loaded counts
                }
            }
            Assembly[] loaded = AppDomain.CurrentDomain.GetAssemblies();
            if (loaded.Length == indexedAssemblyCount && componentTypes != null)
                return;
            indexedAssemblyCount = loaded.Length;
            Assembly engine = typeof(Component).Assembly;
            var ordered = new List<Assembly>();
            foreach (string name in new[] { "Assembly-CSharp", "NGUI" })
                ordered.AddRange(Array.FindAll(loaded, a => a.GetName().Name == name));
            ordered.Add(engine);
            foreach (Assembly a in loaded)
            {
                if (ordered.Contains(a) || a.IsDynamic)
                    continue;
                foreach (AssemblyName r in a.GetReferencedAssemblies())
                {
                    if (r.Name == engine.GetName().Name)
                    {
                        ordered.Add(a);
                        break;
                    }
                }
            }
            var index = new Dictionary<string, List<Type>>();
            foreach (Assembly a in ordered)
            {
                Type[] types;
                try
                {
                    types = a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = Array.FindAll(e.Types, t => t != null);
                }
                foreach (Type t in types)
                {
                    if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract || t.IsGenericTypeDefinition)
                        continue;
                    foreach (string key in new[] { t.Name, t.FullName })
                    {
                        List<Type> list;
                        if (!index.TryGetValue(key, out list))
                            index[key] = list = new List<Type>();
                        if (!list.Contains(t))
                            list.Add(t);
                    }
                }
            }
            componentTypes = index;
        }

        // ---- audio clips: one per name ----

        static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

        static AudioClip Clip(string name)
        {
            lock (clips)
            {
                AudioClip clip;
                if (!clips.TryGetValue(name, out clip) || clip == null)
                {
                    // The clip is made from its name alone, and every field that names the same
                    // clip gets this one shared object, whereas Unity makes an AudioClip from an
                    // imported audio file or with AudioClip.Create.
                    clip = new AudioClip();
                    clip.name = name;
                    clips[name] = clip;
                }
                return clip;
            }
        }

        // ---- building one file ----

        sealed class Builder
        {
            readonly string file;
            // full path ("root/child/...") -> the first object with that path
            readonly Dictionary<string, GameObject> byPath = new Dictionary<string, GameObject>();
            readonly List<PendingFields> pending = new List<PendingFields>();

            sealed class PendingFields
            {
                public Component component;
                public JsonElement fields;
                public string where;
            }

            public Builder(string file)
            {
                this.file = file;
            }

            Exception Error(string where, string message)
            {
                return new InvalidDataException(file + ": " + where + ": " + message);
            }

            static readonly string[] objectKeys = { "name", "tag", "active", "position", "scale", "components", "children" };
            static readonly string[] componentKeys = { "type", "enabled", "fields" };

            public GameObject BuildObject(JsonElement e, GameObject parent, string parentPath)
            {
                string at = parent == null ? "root object" : "object \"" + parentPath + "\", a child";
                if (e.ValueKind != JsonValueKind.Object)
                    throw Error(at, "an object must be a JSON object, not " + e.ValueKind);
                JsonElement nameElement;
                if (!e.TryGetProperty("name", out nameElement) || nameElement.ValueKind != JsonValueKind.String)
                    throw Error(at, "an object needs a \"name\" string");
                string name = nameElement.GetString();
                string path = parent == null ? name : parentPath + "/" + name;
                string where = "object \"" + path + "\"";
                CheckKeys(e, objectKeys, where);

                GameObject go = EngineLoop.NewPrefab(name);
                if (parent != null)
                    go.transform.AttachTo(parent.transform);
                if (!byPath.ContainsKey(path))
                    byPath[path] = go;

                JsonElement v;
                if (e.TryGetProperty("tag", out v))
                {
                    if (v.ValueKind != JsonValueKind.String)
                        throw Error(where, "\"tag\" must be a string");
                    go.tag = v.GetString();
                }
                if (e.TryGetProperty("active", out v))
                {
                    if (v.ValueKind != JsonValueKind.True && v.ValueKind != JsonValueKind.False)
                        throw Error(where, "\"active\" must be true or false");
                    go.activeSelfField = v.GetBoolean();
                }
                if (e.TryGetProperty("position", out v))
                    go.transform.localPositionField = (Vector3)ConvertValue(v, typeof(Vector3), where + ": position");
                if (e.TryGetProperty("scale", out v))
                    go.transform.localScale = (Vector3)ConvertValue(v, typeof(Vector3), where + ": scale");

                if (e.TryGetProperty("components", out v))
                {
                    if (v.ValueKind != JsonValueKind.Array)
                        throw Error(where, "\"components\" must be an array");
                    foreach (JsonElement c in v.EnumerateArray())
                        AddComponent(go, c, where);
                }
                if (e.TryGetProperty("children", out v))
                {
                    if (v.ValueKind != JsonValueKind.Array)
                        throw Error(where, "\"children\" must be an array");
                    foreach (JsonElement c in v.EnumerateArray())
                        BuildObject(c, go, path);
                }
                return go;
            }

            void AddComponent(GameObject go, JsonElement c, string where)
            {
                if (c.ValueKind != JsonValueKind.Object)
                    throw Error(where, "a component must be a JSON object");
                CheckKeys(c, componentKeys, where + ": a component");
                JsonElement v;
                if (!c.TryGetProperty("type", out v) || v.ValueKind != JsonValueKind.String)
                    throw Error(where, "a component needs a \"type\" string");
                string typeName = v.GetString();
                string at = where + ": component " + typeName;
                string typeError;
                Type type = FindComponentType(typeName, out typeError);
                if (type == null)
                    throw Error(at, typeError);
                if (type == typeof(Transform))
                    throw Error(at, "Transform is implicit; do not list it");
                Component component = go.AddComponentInternal(type, false);
                // as Unity reads a script from its file: a serialized string left out is "", an array or List<T> empty
                foreach (FieldInfo f in Cloner.SerializedFields(type))
                {
                    if (f.GetValue(component) != null)
                        continue;
                    // A field whose type is a [Serializable] class that the file leaves out stays
                    // null here, whereas Unity's serializer gives such a field a new instance.
                    if (f.FieldType == typeof(string))
                        f.SetValue(component, "");
                    else if (f.FieldType.IsArray)
                        f.SetValue(component, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (Cloner.IsList(f.FieldType))
                        f.SetValue(component, Activator.CreateInstance(f.FieldType));
                }

                if (c.TryGetProperty("enabled", out v))
                {
                    if (v.ValueKind != JsonValueKind.True && v.ValueKind != JsonValueKind.False)
                        throw Error(at, "\"enabled\" must be true or false");
                    PropertyInfo enabled = type.GetProperty("enabled", BindingFlags.Instance | BindingFlags.Public);
                    if (enabled == null || !enabled.CanWrite || enabled.PropertyType != typeof(bool))
                        throw Error(at, type.Name + " has no \"enabled\"");
                    enabled.SetValue(component, v.GetBoolean());
                }
                if (c.TryGetProperty("fields", out v))
                {
                    if (v.ValueKind != JsonValueKind.Object)
                        throw Error(at, "\"fields\" must be a JSON object");
                    pending.Add(new PendingFields { component = component, fields = v, where = at });
                }
            }

            void CheckKeys(JsonElement e, string[] allowed, string where)
            {
                var seen = new HashSet<string>();
                foreach (JsonProperty p in e.EnumerateObject())
                {
                    if (Array.IndexOf(allowed, p.Name) < 0)
                        throw Error(where, "unknown key \"" + p.Name + "\" (allowed: " + string.Join(", ", allowed) + ")");
                    if (!seen.Add(p.Name))
                        throw Error(where, "key \"" + p.Name + "\" given twice");
                }
            }

            // After the whole tree is built, so that "@path" can name any object of the file.
            public void BindFields()
            {
                foreach (PendingFields p in pending)
                    SetFields(p.component, p.component.GetType(), p.fields, p.where);
            }

            void SetFields(object target, Type type, JsonElement fields, string where)
            {
                var seen = new HashSet<string>();
                foreach (JsonProperty p in fields.EnumerateObject())
                {
                    string at = where + ": field " + p.Name;
                    if (!seen.Add(p.Name))
                        throw Error(at, "given twice");
                    FieldInfo f = FindField(type, p.Name);
                    if (f == null)
                        throw Error(at, type.Name + " has no public or [SerializeField] field \"" + p.Name + "\" that the Inspector binds");
                    f.SetValue(target, ConvertValue(p.Value, f.FieldType, at));
                }
            }

            // The serialized field of that name, or the serialized backing field of the auto-property of that name.
            static FieldInfo FindField(Type type, string name)
            {
                string backing = "<" + name + ">k__BackingField";
                foreach (FieldInfo f in Cloner.SerializedFields(type))
                {
                    if (f.Name == name || f.Name == backing)
                        return f;
                }
                return null;
            }

            object ConvertValue(JsonElement v, Type type, string at)
            {
                if (v.ValueKind == JsonValueKind.Null)
                {
                    if (type.IsValueType)
                        throw Error(at, "null for a " + type.Name);
                    return null;
                }
                if (type == typeof(string))
                {
                    Expect(v, JsonValueKind.String, type, at);
                    return v.GetString();
                }
                if (type == typeof(bool))
                {
                    if (v.ValueKind != JsonValueKind.True && v.ValueKind != JsonValueKind.False)
                        throw Error(at, "expected true or false, got " + v.GetRawText());
                    return v.GetBoolean();
                }
                if (type.IsEnum)
                    return EnumValue(v, type, at);
                if (type.IsPrimitive || type == typeof(decimal))
                    return Number(v, type, at);
                if (type == typeof(Vector2))
                {
                    float[] n = Numbers(v, 2, 2, type, at);
                    return new Vector2(n[0], n[1]);
                }
                if (type == typeof(Vector3))
                {
                    float[] n = Numbers(v, 2, 3, type, at);
                    return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0f);
                }
                if (type == typeof(Color))
                {
                    float[] n = Numbers(v, 3, 4, type, at);
                    return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f);
                }
                if (type.IsArray && type.GetArrayRank() == 1)
                {
                    Type elem = type.GetElementType();
                    Expect(v, JsonValueKind.Array, type, at);
                    Array array = Array.CreateInstance(elem, v.GetArrayLength());
                    int i = 0;
                    foreach (JsonElement item in v.EnumerateArray())
                    {
                        array.SetValue(ConvertValue(item, elem, at + "[" + i + "]"), i);
                        i++;
                    }
                    return array;
                }
                if (Cloner.IsList(type))
                {
                    Type elem = type.GetGenericArguments()[0];
                    Expect(v, JsonValueKind.Array, type, at);
                    IList list = (IList)Activator.CreateInstance(type);
                    int i = 0;
                    foreach (JsonElement item in v.EnumerateArray())
                    {
                        list.Add(ConvertValue(item, elem, at + "[" + i + "]"));
                        i++;
                    }
                    return list;
                }
                if (type == typeof(AudioClip))
                {
                    Expect(v, JsonValueKind.String, type, at);
                    return Clip(v.GetString());
                }
                if (typeof(Object).IsAssignableFrom(type))
                    return Reference(v, type, at);
                if (v.ValueKind == JsonValueKind.Object && (type.IsValueType || type.IsClass) && type.IsDefined(typeof(SerializableAttribute), false))
                {
                    // a [Serializable] class or struct of the game: its fields, as the Inspector shows them nested
                    object value = type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null
                        ? System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type)
                        : Activator.CreateInstance(type, true);
                    SetFields(value, type, v, at);
                    return value;
                }
                throw Error(at, "a field of type " + type.Name + " cannot be set from a layout file");
            }

            // "@path" (an object of this file, or its component of the field's type) or "res:path" (a prefab).
            object Reference(JsonElement v, Type type, string at)
            {
                Expect(v, JsonValueKind.String, type, at);
                string s = v.GetString();
                GameObject go;
                string what;
                if (s.StartsWith("@", StringComparison.Ordinal))
                {
                    string path = s.Substring(1).Trim('/');
                    if (!byPath.TryGetValue(path, out go))
                        throw Error(at, "no object \"" + path + "\" in this file (a path starts with its root object's name)");
                    what = "object \"" + path + "\"";
                }
                else if (s.StartsWith("res:", StringComparison.Ordinal))
                {
                    string path = s.Substring(4);
                    Object asset = Resources.Load(path);
                    if (asset == null)
                        throw Error(at, "no prefab \"" + path + "\" (Resources.Load returned null; is there Resources/" + path + ".json?)");
                    if (type.IsInstanceOfType(asset))
                        return asset;
                    go = asset as GameObject;
                    if (go == null)
                        throw Error(at, "\"" + s + "\" is a " + asset.GetType().Name + ", not a " + type.Name);
                    what = "prefab \"" + path + "\"";
                }
                else
                {
                    throw Error(at, "expected \"@path\" or \"res:path\" for a " + type.Name + ", got " + v.GetRawText());
                }
                if (type.IsAssignableFrom(typeof(GameObject)))
                    return go;
                if (typeof(Component).IsAssignableFrom(type))
                {
                    Component c = go.GetComponent(type);
                    if (c == null)
                        throw Error(at, what + " has no " + type.Name + " component");
                    return c;
                }
                throw Error(at, "a reference to " + what + " cannot go into a " + type.Name);
            }

            object EnumValue(JsonElement v, Type type, string at)
            {
                if (v.ValueKind == JsonValueKind.String)
                {
                    string s = v.GetString();
                    if (Array.IndexOf(Enum.GetNames(type), s) < 0)
                        throw Error(at, "\"" + s + "\" is not a member of " + type.Name + " (" + string.Join(", ", Enum.GetNames(type)) + ")");
                    return Enum.Parse(type, s);
                }
                if (v.ValueKind == JsonValueKind.Number)
                    return Enum.ToObject(type, Number(v, Enum.GetUnderlyingType(type), at));
                throw Error(at, "expected a member name of " + type.Name + ", got " + v.GetRawText());
            }

            object Number(JsonElement v, Type type, string at)
            {
                if (v.ValueKind != JsonValueKind.Number)
                    throw Error(at, "expected a number for a " + type.Name + ", got " + v.GetRawText());
                if (type == typeof(float))
                    return (float)v.GetDouble();
                if (type == typeof(double))
                    return v.GetDouble();
                if (type == typeof(decimal))
                    return v.GetDecimal();
                long l;
                ulong u;
                try
                {
                    if (v.TryGetInt64(out l))
                        return Convert.ChangeType(l, type, System.Globalization.CultureInfo.InvariantCulture);
                    if (v.TryGetUInt64(out u))
                        return Convert.ChangeType(u, type, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (Exception e) when (e is OverflowException || e is InvalidCastException)
                {
                    throw Error(at, v.GetRawText() + " does not fit a " + type.Name);
                }
                throw Error(at, "expected a whole number for a " + type.Name + ", got " + v.GetRawText());
            }

            float[] Numbers(JsonElement v, int min, int max, Type type, string at)
            {
                string shape = min == max ? min + " numbers" : min + " or " + max + " numbers";
                if (v.ValueKind != JsonValueKind.Array || v.GetArrayLength() < min || v.GetArrayLength() > max)
                    throw Error(at, "a " + type.Name + " is an array of " + shape + ", got " + v.GetRawText());
                var n = new float[v.GetArrayLength()];
                int i = 0;
                foreach (JsonElement item in v.EnumerateArray())
                    n[i++] = (float)Number(item, typeof(float), at);
                return n;
            }

            void Expect(JsonElement v, JsonValueKind kind, Type type, string at)
            {
                if (v.ValueKind != kind)
                    throw Error(at, "expected a JSON " + kind.ToString().ToLowerInvariant() + " for a " + type.Name + ", got " + v.GetRawText());
            }
        }
    }
}
