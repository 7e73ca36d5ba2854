// The start: a console program that does the engine's part. It builds the scenes and prefabs in code,
// runs frames at 1/60 s, feeds the input typed on stdin and prints what the screen shows.
using System;
using System.IO;
using UnityEngine;

namespace Host
{
    public static class GameHost
    {
        public const float Frame = 1f / 60f;
        public static readonly string[] SceneNames = { "Boot", "GARNOREN_Splash", "Titlescene", "MapScreen", "MetagameScreen", "GameScene", "Editor" };
        public static TextWriter Out = Console.Out;
        public static bool DefaultUser;

        // A fresh engine with the prefabs registered and the Boot scene loaded.
        public static void Start(string dataDir, int seed, bool defaultUser)
        {
            Engine.Reset();
            Directory.CreateDirectory(dataDir);
            Engine.DataPath = Path.GetFullPath(dataDir);
            UnityEngine.Random.InitState(seed);
            DefaultUser = defaultUser;
            Engine.SceneNames = SceneNames;
            Engine.SceneBuilder = name => { Out.WriteLine("scene " + name); Scenes.Build(name); };
            Engine.AssetMode = true;
            Prefabs.Build();
            Engine.AssetMode = false;
            Engine.LoadScene("Boot");
        }

        static int Main(string[] args)
        {
            string data = "data";
            int seed = 1;
            bool defaultUser = false;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data") data = args[++i];
                else if (args[i] == "--seed") seed = int.Parse(args[++i]);
                else if (args[i] == "--default-user") defaultUser = true;
                else if (args[i] == "--debug-build") Debug.debugBuild = true;
                else if (args[i] == "--desktop")
                {
                    string[] size = args[++i].Split('x');
                    Screen.desktop = new Resolution { width = int.Parse(size[0]), height = int.Parse(size[1]) };
                }
            }
            Start(data, seed, defaultUser);
            string line;
            while ((line = Console.ReadLine()) != null && Commands.Run(line)) { }
            return 0;
        }
    }
}
