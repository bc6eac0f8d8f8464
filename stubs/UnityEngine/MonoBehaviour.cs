// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour (Invoke, coroutines), yield instructions,
// and the reflection that delivers messages (Awake, Update, SendMessage...) to scripts of any access level.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectField;
        internal bool destroying;

        public GameObject gameObject
        {
            get { return gameObjectField; }
        }

        public Transform transform
        {
            get { return gameObjectField.transform; }
        }

        public override string name
        {
            get { return gameObjectField.name; }
            set { gameObjectField.name = value; }
        }

        public string tag
        {
            get { return gameObjectField.tag; }
            set { gameObjectField.tag = value; }
        }

        public Renderer renderer
        {
            get { return gameObjectField.renderer; }
        }

        public Collider2D collider2D
        {
            get { return gameObjectField.collider2D; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObjectField.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return gameObjectField.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return gameObjectField.GetComponentsInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            return gameObjectField.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                EngineLoop.EnabledChanged(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        // ---- Invoke ----

        public void Invoke(string methodName, float time)
        {
            EngineLoop.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineLoop.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            EngineLoop.CancelInvokes(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            EngineLoop.CancelInvokes(this, methodName);
        }

        public bool IsInvoking()
        {
            return EngineLoop.IsInvoking(this, null);
        }

        public bool IsInvoking(string methodName)
        {
            return EngineLoop.IsInvoking(this, methodName);
        }

        // ---- coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartCoroutine(routine, null);
        }

        public Coroutine StartCoroutine_Auto(IEnumerator routine)
        {
            return StartCoroutine(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null, false);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            return StartCoroutine(methodName, value, true);
        }

        Coroutine StartCoroutine(string methodName, object value, bool hasValue)
        {
            MethodInfo m = Messages.FindMethod(GetType(), methodName, hasValue ? 1 : 0);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine = (IEnumerator)m.Invoke(this, hasValue ? new[] { value } : null);
            return StartCoroutine(routine, methodName);
        }

        internal Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (routine == null)
                throw new NullReferenceException("routine is null");
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return EngineLoop.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName)
        {
            EngineLoop.StopCoroutines(this, methodName);
        }

        public void StopAllCoroutines()
        {
            EngineLoop.StopCoroutines(this, null);
        }
    }

    public class YieldInstruction
    {
    }

    // Suspends a coroutine until the game time has advanced by the given seconds.
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // A running coroutine; yielding it from another coroutine waits until it has finished.
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        // what it waits for
        internal int resumeFrame;
        internal double resumeTime;
        internal WWW waitWWW;
        internal AsyncOperation waitOperation;
        internal Coroutine waitCoroutine;

        internal Coroutine()
        {
        }

        internal bool Ready
        {
            get
            {
                if (EngineLoop.frameCount < resumeFrame)
                    return false;
                if (Time.timeD + EngineLoop.TimeEpsilon < resumeTime)
                    return false;
                if (waitWWW != null && !waitWWW.isDone)
                    return false;
                if (waitOperation != null && !waitOperation.isDone)
                    return false;
                if (waitCoroutine != null && !waitCoroutine.done)
                    return false;
                return true;
            }
        }

        // Runs the coroutine until its next yield (or its end).
        internal void Advance()
        {
            waitWWW = null;
            waitOperation = null;
            waitCoroutine = null;
            resumeTime = 0;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    EngineLoop.ReportException(e);
                    done = true;
                    return;
                }
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                        done = true;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator)
                {
                    stack.Push((IEnumerator)current); // a nested routine runs inside this one
                    continue;
                }
                resumeFrame = EngineLoop.frameCount + 1;
                if (current is WaitForSeconds)
                    resumeTime = Time.timeD + ((WaitForSeconds)current).seconds;
                else if (current is WWW)
                    waitWWW = (WWW)current;
                else if (current is AsyncOperation)
                    waitOperation = (AsyncOperation)current;
                else if (current is Coroutine)
                    waitCoroutine = (Coroutine)current;
                return; // null, 0 or anything else: the next frame
            }
        }
    }

    // Finds and calls script methods by name, whatever their access level, like Unity's messages.
    static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        // The most derived instance method with this name and number of parameters, declared below MonoBehaviour.
        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            lock (cache)
            {
                MethodInfo found;
                if (cache.TryGetValue(key, out found))
                    return found;
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length == paramCount && !m.IsGenericMethodDefinition)
                        {
                            found = m;
                            break;
                        }
                    }
                }
                cache[key] = found;
                return found;
            }
        }

        // Calls methodName on the behaviour (with the value when the method takes one); false when it has no such method.
        internal static bool Send(MonoBehaviour b, string methodName, object value, bool hasValue)
        {
            MethodInfo m = null;
            object[] args = null;
            if (hasValue)
            {
                m = FindMethod(b.GetType(), methodName, 1);
                if (m != null)
                {
                    Type p = m.GetParameters()[0].ParameterType;
                    if (value == null ? p.IsValueType : !p.IsInstanceOfType(value))
                    {
                        Debug.LogError("Failed to call function " + methodName + " of class " + b.GetType().Name
                            + ": the parameter type does not match " + (value == null ? "null" : value.GetType().Name));
                        return true;
                    }
                    args = new[] { value };
                }
            }
            if (m == null)
                m = FindMethod(b.GetType(), methodName, 0);
            if (m == null)
            {
                if (!hasValue && FindMethod(b.GetType(), methodName, 1) != null)
                {
                    Debug.LogError("Failed to call function " + methodName + " of class " + b.GetType().Name
                        + ": calling it with no parameters but the function requires 1.");
                    return true;
                }
                return false;
            }
            Call(b, m, args);
            return true;
        }

        internal static void Call(MonoBehaviour b, MethodInfo m, object[] args)
        {
            object result;
            try
            {
                result = m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                EngineLoop.ReportException(e.InnerException ?? e);
                return;
            }
            // a message written as a coroutine (e.g. IEnumerator Start) runs as one
            IEnumerator routine = result as IEnumerator;
            if (routine != null && !b.destroyed && b.gameObject.activeInHierarchy)
                b.StartCoroutine(routine, null);
        }
    }
}
