// Stand-in for the Android exit-dialog plug-in, reached through Unity's AndroidJavaClass: it records the calls made.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public static readonly List<string> calls = new List<string>();
        protected readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        /// <summary>
        /// Only records the call; Unity runs the Java method on the device.
        /// </summary>
        public void Call(string methodName) => calls.Add(className + "." + methodName);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T CallStatic<T>(string methodName) where T : AndroidJavaObject
        {
            calls.Add(className + "." + methodName);
            return (T)new AndroidJavaObject(className);
        }
    }
}
