// The publisher splash: full-screen images under a fading cover; a click on the screen or a key skips.
using UnityEngine;
using static Host.Build;

namespace Host
{
    static partial class Scenes
    {
        static partial void Splash()
        {
            // The splash builds its own UI root and camera instead of using Common.UI.
            Transform ui = Go<UIRoot>("UI Root").transform;
            Go<Camera>("Camera", ui).gameObject.AddComponent<UICamera>();
            Go<UIPanel>("SnapOverlayPanel", ui).alpha = 0;
            var splash = Go<RunSplashScreen>("Splash", ui);
            splash.gameObject.AddComponent<BoxCollider>();
            // The target scene is given by its name as a string.
            splash.TargetScene = "Titlescene";
            // Both images start at alpha 0 and the cover at alpha 1, so the screen opens fully
            // covered.
            splash.splashImages = new[] { SplashTexture("Publisher", splash.transform, 0), SplashTexture("Developer", splash.transform, 0) };
            splash.splashCover = SplashTexture("Cover", splash.transform, 1);
        }

        static UITexture SplashTexture(string name, Transform parent, float alpha)
        {
            var tex = Go<UITexture>(name, parent);
            // The texture is 1024 by 768 and named after its object.
            tex.mainTexture = new Texture2D(1024, 768) { name = name };
            tex.alpha = alpha;
            tex.gameObject.AddComponent<fullScreenTextureSetter>();
            return tex;
        }
    }
}
