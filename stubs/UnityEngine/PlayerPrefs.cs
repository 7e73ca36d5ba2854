// Stand-in for the Unity engine: PlayerPrefs, an in-memory store.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> store = new Dictionary<string, object>();
        public static void DeleteAll() { store.Clear(); }
    }
}
