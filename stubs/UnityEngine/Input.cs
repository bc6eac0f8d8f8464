// Stand-in for the Unity engine: keyboard / remote-control input (Input, KeyCode, Event) fed by the host
// through EngineLoop.Press, Release and Type.
using System.Collections.Generic;

namespace UnityEngine
{
    // Unity's names and values for the keys this game and its host use.
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52,
        Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        KeypadEnter = 271,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Menu = 319,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325,
        JoystickButton0 = 330
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> downThisFrame = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> upThisFrame = new HashSet<KeyCode>();
        // the changes of this frame in the order they happened (for the OnGUI key events)
        internal static readonly List<KeyValuePair<KeyCode, bool>> changesThisFrame = new List<KeyValuePair<KeyCode, bool>>();
        internal static string typedThisFrame = "";

        // queued by the host, applied at the start of the next frame
        internal static readonly List<KeyValuePair<KeyCode, bool>> queuedKeys = new List<KeyValuePair<KeyCode, bool>>();
        internal static string queuedText = "";

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return downThisFrame.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return upThisFrame.Contains(key);
        }

        public static bool anyKey
        {
            get { return held.Count > 0; }
        }

        public static bool anyKeyDown
        {
            get { return downThisFrame.Count > 0; }
        }

        // There is no mouse or touch screen on the TV: never pressed.
        public static bool GetMouseButtonDown(int button)
        {
            return false;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return false;
        }

        // The text typed during this frame.
        public static string inputString
        {
            get { return typedThisFrame; }
        }

        // Start of a frame: the queued changes become visible. A key changes at most once a frame,
        // so a press and a release queued together are seen in two frames.
        internal static void BeginFrame()
        {
            var changed = new HashSet<KeyCode>();
            int used = 0;
            foreach (var change in queuedKeys)
            {
                if (changed.Contains(change.Key))
                    break;
                used++;
                changed.Add(change.Key);
                if (change.Value && held.Add(change.Key))
                {
                    downThisFrame.Add(change.Key);
                    changesThisFrame.Add(change);
                }
                else if (!change.Value && held.Remove(change.Key))
                {
                    upThisFrame.Add(change.Key);
                    changesThisFrame.Add(change);
                }
            }
            queuedKeys.RemoveRange(0, used);
            typedThisFrame = queuedText;
            queuedText = "";
        }

        internal static void EndFrame()
        {
            downThisFrame.Clear();
            upThisFrame.Clear();
            changesThisFrame.Clear();
            typedThisFrame = "";
        }

        internal static void Clear()
        {
            EndFrame();
            held.Clear();
            queuedKeys.Clear();
            queuedText = "";
        }
    }

    public enum EventType
    {
        KeyDown = 4,
        KeyUp = 5,
        Repaint = 7
    }

    // The GUI event being handled by OnGUI (null outside OnGUI).
    public sealed class Event
    {
        public EventType type;
        public KeyCode keyCode;

        public static Event current { get; internal set; }
    }
}
