// The Boot scene: the Databases object with the start-up scripts (it lives on through every scene).
using UnityEngine;
using static Host.Build;

namespace Host
{
    static partial class Scenes
    {
        static partial void Boot()
        {
            var db = Go<Databases>("Databases");
            // Passes on the --default-user flag given on the command line.
            db.m_ForceDefaultUser = GameHost.DefaultUser;
            // The boot script's CustomCursor gets a blank 32x32 texture named "cursor".
            db.gameObject.AddComponent<BootSceneScript>().Set("CustomCursor", new Texture2D(32, 32) { name = "cursor" });
            db.gameObject.AddComponent<GARNORENResolutionHandler>();
            db.gameObject.AddComponent<GARNORENResolutionUpdater>();
            db.gameObject.AddComponent<GARNORENAudioManager>();
            db.gameObject.AddComponent<GARNORENAudio>();
            db.gameObject.AddComponent<HOTweenInit>();
            db.gameObject.AddComponent<UnSnapManager>();
            // Boot has no UI root, so it gets its own transparent SnapOverlayPanel.
            Go<UIPanel>("SnapOverlayPanel").alpha = 0;
        }
    }
}
