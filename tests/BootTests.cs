/*
 * Boots the game host and checks what it does with saved settings, with the window size and with
 * the splash screen. Saved writes the given JSON into settings.ini in a fresh temporary folder,
 * and Play.Start uses that folder as the data directory. Each test therefore starts from the
 * settings it supplies, and Play.Start with no folder starts from none.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class BootTests
{
    /// <summary>
    /// Each call makes a separate temporary folder that holds only settings.ini, so no two tests
    /// share a saved file.
    /// </summary>
    static string Saved(string settingsJson)
    {
        string dir = Directory.CreateTempSubdirectory("game").FullName;
        File.WriteAllText(Path.Combine(dir, "settings.ini"), settingsJson);
        return dir;
    }

    [Fact]
    public void BootAppliesTheSavedSettingsThenLoadsTheSplash()
    {
        // Every setting differs from what the other tests see: a custom cursor, windowed mode, and
        // music and effect volumes that are not equal. A single frame is enough for all of them to
        // be applied.
        Play.Start(dataDir: Saved("{\"CustomCursor\":true,\"FullScreen\":false,\"MusicVolume\":0.4,\"SoundVolume\":0.6}"));
        Assert.Contains("scene GARNOREN_Splash", Play.Do("frames 1"));
        // A windowed boot gives 1024x768, while a default start in the next test reads 1920x1080.
        Assert.Equal(new[] { 1024, 768 }, new[] { Screen.width, Screen.height });
        Assert.False(Screen.fullScreen);
        Assert.Equal(0.4f, SoundManager.GetVolumeMusic());
        Assert.Equal(0.6f, SoundManager.GetVolumeSFX());
        Assert.Equal("cursor", Cursor.texture.name);
        // Assert.Same demands the very panel object found in the scene, not an equal copy.
        Assert.Same(Play.Find<UIPanel>("SnapOverlayPanel"), UnSnapManager.Overlay);
        Play.Do("pause on");
        Assert.True(SoundManager.IsPaused());
        Play.Do("pause off");
        Assert.False(SoundManager.IsPaused());
    }

    [Fact]
    public void ResolutionHandlerKeepsTheWindowAndSavesAFullScreenToggle()
    {
        Play.Start();
        Play.Do("frames 1");
        // With no saved settings, the first frame shows 1920x1080, the same size the finally block
        // sets as the desktop.
        Assert.Equal(new[] { 1920, 1080 }, new[] { Screen.width, Screen.height });
        Screen.fullScreen = false;
        Play.Do("frames 1");
        Assert.Equal(new[] { 1024, 768 }, new[] { Screen.width, Screen.height });
        Assert.Contains("\"FullScreen\":false", File.ReadAllText(Path.Combine(Play.DataDir, "settings.ini")));
        // A resize to 640x480 does not last: the next frame puts the window back to 1024x768.
        Screen.SetResolution(640, 480, false);
        Play.Do("frames 1");
        Assert.Equal(new[] { 1024, 768 }, new[] { Screen.width, Screen.height });

        // A desktop only 700 pixels high cannot hold a 768-high window, so a windowed boot falls
        // back to 800x600. The finally block restores a 1920x1080 desktop so that later tests are
        // not affected.
        Screen.desktop = new Resolution { width = 1024, height = 700 };
        try
        {
            Play.Start(dataDir: Saved("{\"FullScreen\":false}"));
            Play.Do("frames 1");
            Assert.Equal(new[] { 800, 600 }, new[] { Screen.width, Screen.height });
        }
        finally { Screen.desktop = new Resolution { width = 1920, height = 1080 }; }
    }

    [Fact]
    public void SplashHoldsEachImageUntilAKeySkips()
    {
        Play.Start();
        // After the two frames, 3 seconds in, the cover still has alpha 0.00. The title scene has
        // not loaded after 4 more seconds, and it loads within a further 1.5, which is 8.5 seconds
        // in all.
        string held = Play.Do("frames 2", "wait 3", "print Splash/Cover", "wait 4");
        Assert.Contains("UITexture texture=Cover alpha=0.00", held);
        Assert.DoesNotContain("scene Titlescene", held);
        Assert.Contains("scene Titlescene", Play.Do("wait 1.5"));

        Play.Start();
        // Pressing Space cuts the wait: the title scene arrives between 2.8 and 3.2 seconds after
        // the key.
        Assert.DoesNotContain("scene Titlescene", Play.Do("frames 2", "key Space", "wait 2.8"));
        Assert.Contains("scene Titlescene", Play.Do("wait 0.4"));
    }
}
