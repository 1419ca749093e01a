// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI (keeps the labels drawn), the Android Java bridge
// (throws, as it does off a device) and the attributes the game uses. Written from the game's callers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        internal static readonly List<string> drawn = new List<string>();   // the labels of the last OnGUI pass
        public static void Label(Rect position, string text) { if (!string.IsNullOrEmpty(text)) drawn.Add(text); }
    }

    public static class GUILayout
    {
        public static bool Button(string text) => false;
    }

    public class AndroidJavaException : Exception
    {
    }

    // There is no Java VM here: every constructor and call throws, so the game's catch paths run.
    public class AndroidJavaObject : IDisposable
    {
        internal static Exception OffDevice() => new Exception("No Java VM: AndroidJava* works only on an Android device.");
        internal AndroidJavaObject() { }
        public void Call(string methodName, params object[] args) => throw OffDevice();
        public T Call<T>(string methodName, params object[] args) => throw OffDevice();
        public T Get<T>(string fieldName) => throw OffDevice();
        public T GetStatic<T>(string fieldName) => throw OffDevice();
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) => throw OffDevice();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}

namespace UnityEngine.Serialization
{
    // Namespace marker: the game's files import this namespace but take nothing from it.
    internal static class NamespaceMarker { }
}
