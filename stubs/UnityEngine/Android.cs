// Stand-in for the Unity engine: the Android Java bridge with a stand-in phone activity that answers billing as unpaid, no rendering.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>UnityPlayer.currentActivity is a stand-in activity: it records every call and answers doBilling as a phone does,
    /// by sending "Handle_PayResult" with the result code to the GameObject named "RunSdk" on the next frame.</summary>
    public class AndroidJavaObject
    {
        const string Player = "com.unity3d.player.UnityPlayer", Activity = "currentActivity";

        /// <summary>The code the activity answers doBilling with: "4" (unpaid) unless a test sets "1" (paid) or "3" (cancelled).
        /// Nothing but a test sets it; EngineHost.Reset puts it back to "4".</summary>
        public static string PayResultForTests = "4";
        /// <summary>Calls made on the activity, as "name(arg, arg)".</summary>
        public static readonly List<string> ActivityCalls = new List<string>();

        readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public T GetStatic<T>(string fieldName)
        {
            if (className == Player && fieldName == Activity && typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(Activity);
            return default;
        }

        public void Call(string methodName, params object[] args)
        {
            if (className != Activity) return;
            ActivityCalls.Add(methodName + "(" + string.Join(", ", args) + ")");
            if (methodName == "doBilling")
            {
                string result = PayResultForTests;
                EngineHost.NextFrame(() => GameObject.Find("RunSdk")?.SendMessage("Handle_PayResult", result));
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
