// The scenes that the scripts load by name, built in code with the objects and fields they use.
namespace Host
{
    static partial class Scenes
    {
        public static void Build(string name)
        {
            switch (name)
            {
                case "Boot": Boot(); break;
                case "GARNOREN_Splash": Splash(); break;
                case "Titlescene": Title(); break;
                case "MapScreen": Map(); break;
                case "MetagameScreen": Metagame(); break;
                case "GameScene": Game(); break;
                case "Editor": Editor(); break;
                default: throw new System.ArgumentException("no scene " + name);
            }
        }

        static partial void Boot();
        static partial void Splash();
        static partial void Title();
        static partial void Map();
        static partial void Metagame();
        static partial void Game();
        static partial void Editor();
    }
}
