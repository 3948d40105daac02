// Stand-in for Unity's Time, Input, Debug and Application (UnityEngine): scaled and unscaled
// frame time, the keys that the host fed for this frame, a silent log, and the save folder.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            unscaledTime += dt;
            time += deltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = unscaledDeltaTime = time = unscaledTime = 0f;
            frameCount = 0;
        }
    }

    public enum KeyCode { Alpha0, Alpha2, Alpha5, Alpha9 }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.Value(key.ToString()) != 0f;
        public static bool GetKeyDown(KeyCode key) => Engine.Down(key.ToString());
    }

    public static class Debug
    {
        /// <summary>A development build.</summary>
        public static bool isDebugBuild => true;
        public static void Log(object message) { }
        public static void LogWarning(object message) { }
    }

    public static class Application
    {
        /// <summary>The folder for saved data; the host may point it elsewhere.</summary>
        public static string persistentDataPath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TheBreakfastClub");
    }
}
