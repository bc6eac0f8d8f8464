// Stand-in for the Unity engine: the Java bridge (AndroidJavaClass, AndroidJavaObject) and, behind it, the game's
// Android activity: SdkDebug shows a toast, SdkMac answers this machine's MAC, SdkPay is billing (its dialog
// prints "[pay] " and the ids paid for) and answers unpaid unless a test says otherwise.
// Answers come back like UnitySendMessage: in a later frame.
using System;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        // What the billing (SdkPay) answers through AndroidHelper.SetSdkReturnState; EngineLoop.Reset sets it back.
        public const string DefaultPayAnswer = "faile";
        public static string PayAnswer = DefaultPayAnswer;

        const string PlayerClass = "com.unity3d.player.UnityPlayer";
        static readonly AndroidJavaObject activity = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");

        readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            if (className == PlayerClass && fieldName == "currentActivity" && activity is T)
                return (T)(object)activity;
            return default(T);
        }

        public void Call(string methodName, params object[] args)
        {
            if (this == activity)
                ActivityCall(methodName, args);
        }

        // The game's activity: what the Java side of the game does for each call.
        static void ActivityCall(string methodName, object[] args)
        {
            switch (methodName)
            {
                case "SdkDebug":
                    Console.WriteLine("[toast] " + (args.Length > 0 ? Convert.ToString(args[0]) : ""));
                    break;
                case "SdkMac":
                    EngineLoop.UnitySendMessage("AndroidHelper", "SetSdkReturnMac", MacAddress());
                    break;
                case "SdkPay":
                    // the billing dialog shows what is paid for
                    Console.WriteLine("[pay] " + string.Join(" ", args.Select(a => Convert.ToString(a))));
                    EngineLoop.UnitySendMessage("AndroidHelper", "SetSdkReturnState", PayAnswer);
                    break;
                default:
                    // SdkClose, InvokeUnity...: nothing visible
                    break;
            }
        }

        // The first non-loopback network interface's hardware address, as "aa:bb:cc:dd:ee:ff" ("" when none).
        internal static string MacAddress()
        {
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (ni.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                    continue;
                byte[] bytes = ni.GetPhysicalAddress().GetAddressBytes();
                if (bytes.Length == 0 || bytes.All(b => b == 0))
                    continue;
                return string.Join(":", bytes.Select(b => b.ToString("x2")));
            }
            return "";
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
