// Stands in for the Unity engine (the host, not rebuilt here): time, input, the application, the log,
// coroutine waits, the script attributes and scene loading.
using System;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Each frame is one fixed step of 0.02 s, scaled by timeScale.</summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode { Space, Escape, R, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9 }

    /// <summary>A key that the host presses is down in one frame and up in the next.</summary>
    public static class Input
    {
        internal static KeyCode? down, up;

        internal static void Clear() { down = up = null; }

        public static bool GetKey(KeyCode key) { return down == key; }
        public static bool GetKeyUp(KeyCode key) { return up == key; }
        public static bool anyKeyDown { get { return down.HasValue; } }

        public static string inputString
        {
            get
            {
                if (down >= KeyCode.Alpha1) return ((int)(down.Value - KeyCode.Alpha1) + 1).ToString();
                if (down == KeyCode.Space) return " ";
                return down == KeyCode.R ? "r" : string.Empty;
            }
        }
    }

    public static class Application
    {
        public static void Quit() { EngineHost.QuitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene at the end of the frame, keeping the objects marked DontDestroyOnLoad.</summary>
        public static void LoadScene(int sceneBuildIndex) { EngineHost.LoadScene(sceneBuildIndex); }
    }
}
