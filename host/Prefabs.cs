// The prefabs that the scripts load or instantiate, built once at start as assets.
using UnityEngine;
using static Host.Build;

namespace Host
{
    static partial class Prefabs
    {
        public static LabelToast Toast;

        public static void Build()
        {
            Toast = Go<LabelToast>("Toast");
            Toast.gameObject.AddComponent<UILabel>();
            Title();
            Shop();
            Game();
            Editor();
        }

        static partial void Title();
        static partial void Shop();
        static partial void Game();
        static partial void Editor();
    }
}
