// Stand-in for the Unity engine: GameObject (scene objects, activation, components, SendMessage, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        // Set on the root of a tree that is not in the scene (a prefab, or a copy being built).
        internal bool isAsset;
        internal bool destroying;
        Transform m_Transform;

        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            Init(name, false);
        }

        GameObject(string name, bool asset)
        {
            Init(name, asset);
        }

        // A GameObject outside the scene: no messages, not found by Find, not updated.
        internal static GameObject CreateDetached(string name)
        {
            return new GameObject(name, true);
        }

        void Init(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            m_Transform = new Transform();
            m_Transform.gameObjectField = this;
            components.Add(m_Transform);
            EngineLoop.Register(this);
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        // the object itself (Unity has it on GameObject too)
        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return activeSelfField; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelfField)
                    return false;
                Transform p = m_Transform.parentField;
                return p == null ? !isAsset : p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfField == value || destroyed)
                return;
            EngineLoop.ChangeHierarchy(this, () => activeSelfField = value);
        }

        public string tag
        {
            get { return m_Tag; }
            // Any string is stored here, whereas Unity throws a UnityException when the tag is not
            // defined in the project's Tag Manager.
            set { m_Tag = value; }
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            return AddComponentInternal(componentType, true);
        }

        internal Component AddComponentInternal(Type type, bool sendMessages)
        {
            if (type == typeof(Transform))
                throw new ArgumentException("A GameObject already has a Transform");
            // The component is created alone: this stub does not add the components that a
            // RequireComponent attribute names and does not check DisallowMultipleComponent,
            // whereas Unity's AddComponent does both.
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObjectField = this;
            components.Add(c);
            if (sendMessages)
                EngineLoop.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c))
                    return c;
            }
            return null;
        }

        public T[] GetComponents<T>() where T : Component
        {
            var list = new List<T>();
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T)
                    list.Add((T)c);
            }
            return list.ToArray();
        }

        // Depth first over this object and its children; only objects active in the hierarchy count.
        public T GetComponentInChildren<T>() where T : Component
        {
            if (!activeInHierarchy)
                return null;
            T found = GetComponent<T>();
            if (found != null)
                return found;
            for (int i = 0; i < m_Transform.childCount; i++)
            {
                found = m_Transform.GetChild(i).gameObject.GetComponentInChildren<T>();
                if (found != null)
                    return found;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            var list = new List<T>();
            CollectInChildren(list, includeInactive);
            return list.ToArray();
        }

        void CollectInChildren<T>(List<T> list, bool includeInactive) where T : Component
        {
            if (!includeInactive && !activeInHierarchy)
                return;
            list.AddRange(GetComponents<T>());
            for (int i = 0; i < m_Transform.childCount; i++)
                m_Transform.GetChild(i).gameObject.CollectInChildren(list, includeInactive);
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public Collider2D collider2D
        {
            get { return GetComponent<Collider2D>(); }
        }

        // ---- messages ----

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, false, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, true, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            SendMessage(methodName, value, true, options);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, false, options);
        }

        void SendMessage(string methodName, object value, bool hasValue, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (Component c in components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null && !b.destroyed && Messages.Send(b, methodName, value, hasValue))
                        received = true;
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // ---- Find ----

        // Finds an active object of the scene by name, or by path "a/b/c" (a leading "/" means a root object).
        public static GameObject Find(string name)
        {
            bool fromRoot = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                if (go.activeInHierarchy && PathMatches(go.transform, parts, fromRoot))
                    return go;
            }
            return null;
        }

        static bool PathMatches(Transform t, string[] parts, bool fromRoot)
        {
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if (t == null || t.name != parts[i])
                    return false;
                t = t.parentField;
            }
            return !fromRoot || t == null;
        }
    }
}
