// Stand-in for the Unity engine: Application, Time, Resources and TextAsset.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate = -1;
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string persistentDataPath { get { return Engine.DataPath; } }

        // Unity loads the level at the end of the current frame.
        public static void LoadLevel(string name) { Engine.pendingLevel = name; }
        public static void LoadLevel(int index) { LoadLevel(Engine.SceneNames[index]); }
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }
        internal static void Reset() { timeScale = 1f; deltaTime = unscaledDeltaTime = time = 0f; frameCount = 0; }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        // A text file under Resources/ beside the program, else a prefab that the host registered under that path.
        public static Object Load(string path)
        {
            foreach (string ext in new[] { ".json", ".txt", ".bytes" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            }
            return Engine.Prefab(path);
        }
    }
}
