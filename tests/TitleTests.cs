/*
 * Runs the title screen end to end through scripted Play commands. Play.Do returns a log, and
 * assertions search it for prints, "quit" or scene loads. ToTitle boots and skips the splash.
 * Passing Play.DataDir restarts on the same data, which checks what survives a restart. NewProfile
 * completes the name entry and mode choice. The other helpers read the current user, saved files
 * and the live profile labels.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests
{
    // Boot, the splash skipped with a key, the title with its curtains up.
    static void ToTitle(bool defaultUser = false, string dataDir = null)
    {
        Play.Start(defaultUser, dataDir);
        Play.Do("frames 2", "key Space", "wait 4.5");
    }

    static void NewProfile(string name, string mode = "Yes")
    {
        // The mode dialog sets the profile mode: "Yes" gives an untimed profile and "No" a timed
        // one.
        Play.Do("type NameInput " + name, "key Return", "wait 0.7", "click OKCancelDialog/" + mode, "wait 1.2");
    }

    static PlayerData User { get { return Databases.instance.playerManager.CurrentUser; } }
    static string Saved(string file) { return File.ReadAllText(Path.Combine(Play.DataDir, file)); }
    /// <summary>
    /// One live UserLabel clone appears per profile listed in the edit dialog.
    /// </summary>
    static GameObject[] Users() { return Engine.Live().Where(go => go.name == "UserLabel(Clone)").ToArray(); }

    [Fact]
    public void ToSceneAndExitButtonsLeaveThroughTheCurtains()
    {
        ToTitle(true);
        Assert.Contains("text=\"Are you sure you want to quit?\"", Play.Do("click Menu/Exit", "wait 0.7", "print OKCancelDialog/Message"));
        // Answering No does not quit.
        Assert.DoesNotContain("quit", Play.Do("click OKCancelDialog/No", "wait 1.5"));
        Play.Do("click Menu/Play", "frames 2");
        // The curtains set timeScale to 0, yet the scene still loads between 0.5 and 0.8 seconds,
        // so the transition runs on unscaled time.
        Assert.Equal(0f, Time.timeScale);
        Assert.DoesNotContain("scene MapScreen", Play.Do("wait 0.5"));
        Assert.Contains("scene MapScreen", Play.Do("wait 0.3"));

        ToTitle();
        Assert.Contains("quit", Play.Do("click Menu/Exit", "wait 0.7", "click OKCancelDialog/Yes", "wait 1"));
    }

    [Fact]
    public void FirstRunCreatesTheProfileAndWelcomesIt()
    {
        ToTitle();
        // On a first run the menu sits offscreen at x = -1200 until a profile exists.
        Assert.Contains("Menu active=True pos=(-1200.0", Play.Do("print Menu"));
        Play.Do("click firstUserDialog/OK", "frames 3");
        Assert.True(Play.Find<UISprite>("NameInput").color.g < 0.9f);
        Assert.Contains("relaxed mode or timed mode", Play.Do("type NameInput Bob", "key Return", "wait 0.7", "print OKCancelDialog/Message"));
        // The profile and its selection are saved before the mode is chosen.
        Assert.Contains("\"m_CurrentUser\":\"Bob\"", Saved("DB__PLAYER_DATA.json"));
        Play.Do("click OKCancelDialog/Yes", "wait 1.2");
        Assert.False(User.IsTimed);
        Assert.Equal("Welcome Bob", Play.Text("Welcome"));
        // Once the profile is done, the menu slides to the origin.
        Assert.Contains("Menu active=True pos=(0.0, 0.0", Play.Do("print Menu"));
    }

    [Fact]
    public void DefaultUserFlagRecreatesTheDefaultProfile()
    {
        ToTitle(true);
        // Spending coins and saving does not survive a restart with the default-user flag. The
        // profile comes back with 500000 coins, level 80, and no other users.
        User.UseCoins(1000);
        Databases.instance.playerManager.Save();
        ToTitle(true, Play.DataDir);
        Assert.Equal("Default", User.Name);
        Assert.Equal(500000, User.GetCoins());
        Assert.Equal(80, User.GetHighestLevel());
        Assert.Equal(1, Databases.instance.playerManager.GetUserCount());
        Assert.Equal("Welcome Default", Play.Text("Welcome"));
    }

    [Fact]
    public void ProfilesAddHighlightAndSwitch()
    {
        ToTitle();
        NewProfile("Ann");
        Play.Do("click ChangeUser", "wait 1");
        // The only profile label shows in the highlight colour (220, 225, 0).
        Assert.Equal((Color)new Color32(220, 225, 0, 255), Users().Single().GetComponent<UILabel>().color);
        Play.Do("click editUserDialog/Add", "type NewUser/Input Ann", "click NewUser/OK", "wait 1");
        Assert.Equal("Username already exists", Play.Text("NewUser/Notification"));
        // Answering "No" to the mode question makes Bob timed, and the edit dialog closes.
        Play.Do("type NewUser/Input Bob", "click NewUser/OK", "wait 0.7", "click OKCancelDialog/No", "wait 1.2");
        Assert.True(User.IsTimed);
        Assert.Equal("Welcome Bob", Play.Text("Welcome"));
        Assert.False(Play.Find<Transform>("editUserDialog").gameObject.activeSelf);

        Play.Do("click ChangeUser", "wait 1");
        Assert.Equal(2, Users().Length);
        // Clicking a label switches profile and saves the switch.
        Host.Commands.Click(Users().Single(go => go.GetComponent<UILabel>().text == "Ann"));
        Play.Do("wait 0.7");
        Assert.Equal("Welcome Ann", Play.Text("Welcome"));
        Assert.Contains("\"m_CurrentUser\":\"Ann\"", Saved("DB__PLAYER_DATA.json"));
    }

    [Fact]
    public void DeletingTheLastProfileAsksForANewOne()
    {
        ToTitle();
        NewProfile("Ann");
        Play.Do("click ChangeUser", "wait 1", "click editUserDialog/Delete", "wait 0.7");
        Assert.Equal("Are you sure you want to delete this profile?", Play.Text("OKCancelDialog/Message"));
        Play.Do("click OKCancelDialog/Yes", "frames 2");
        // Deleting the last profile leaves no labels and no users.
        Assert.Empty(Users());
        Assert.Equal(0, Databases.instance.playerManager.GetUserCount());
        Play.Do("click editUserDialog/Done", "wait 1");
        // Pressing Done with no users forces the new-user dialog, with a notice.
        Assert.True(Play.Find<Transform>("NewUser").gameObject.activeInHierarchy);
        Assert.Equal("You must have at least one user.", Play.Text("NewUser/Notification"));
        Assert.Equal("Please create a new user", Play.Text("Welcome"));
    }

    [Fact]
    public void SettingsAreSavedAndComeBackOnTheNextStart()
    {
        ToTitle();
        Play.Do("click Menu/Options", "wait 1", "set Settings/Music 0.5", "set Settings/Sound 0.25", "set Settings/Cursor true",
            "set Settings/FullScreen false", "frames 2", "click Settings/OK", "wait 1");
        // settings.ini holds JSON with exactly these five fields.
        Assert.Equal("{\"CustomCursor\":true,\"FullScreen\":false,\"ShoTips\":true,\"MusicVolume\":0.5,\"SoundVolume\":0.25}", Saved("settings.ini"));
        Assert.Equal(0.5f, SoundManager.GetVolumeMusic());
        Assert.Equal("cursor", Cursor.texture.name);
        // Turning FullScreen off gives a 1024×768 window.
        Assert.Equal(new[] { 1024, 768 }, new[] { Screen.width, Screen.height });

        ToTitle(false, Play.DataDir);
        string shown = Play.Do("click Menu/Options", "wait 1", "print Settings/Music", "print Settings/FullScreen");
        // The restarted title reads the values back from the same directory.
        Assert.Contains("UISlider value=0.50", shown);
        Assert.Contains("UIToggle value=False", shown);
    }

    [Fact]
    public void CreditsScrollFromTheTopOnUnscaledTime()
    {
        Play.Start();
        Play.Do("frames 2", "scene Titlescene", "click Menu/Credits", "frames 1"); // input on the frame the title loads
        // The list starts at y = -300.
        Assert.Equal(-300f, Play.Find<Transform>("CreditsPanel/List").localPosition.y, 0);
        Play.Do("wait 2"); // the curtains pause the game while they fade in
        Assert.Equal(Vector3.zero, Play.Find<Transform>("CreditsPanel").position);
        // With time frozen the list keeps rising, so the scroll uses unscaled time. The scale is
        // reset afterwards so later waits run normally.
        Time.timeScale = 0;
        float y = Play.Find<Transform>("CreditsPanel/List").localPosition.y;
        Play.Do("wait 1");
        Assert.True(Play.Find<Transform>("CreditsPanel/List").localPosition.y > y);
        Time.timeScale = 1;
        Play.Do("click CreditsPanel/Back", "wait 1");
        // Back moves the panel up to y = 1200.
        Assert.Equal(new Vector3(0, 1200, 0), Play.Find<Transform>("CreditsPanel").position);
    }

    [Fact]
    public void ToastsShrinkAwayAndTheParrotBlocksUntilOk()
    {
        ToTitle();
        LabelToastCreator.SpawnToast("Ahoy", 1f);
        Play.Do("frames 1");
        Assert.Equal("Ahoy", Play.Text("Toasts/Toast(Clone)"));
        Play.Do("wait 0.5");
        // Halfway through its one-second life the toast has shrunk. After 1.1 seconds it is gone,
        // and Find throws.
        Assert.True(Play.Find<Transform>("Toasts/Toast(Clone)").localScale.x < 1f);
        Play.Do("wait 0.6");
        Assert.Throws<ArgumentException>(() => Play.Find<LabelToast>("Toasts/Toast(Clone)"));

        bool done = false;
        // With an image, the text goes to Text and CenteredText is hidden. The blocker stays up,
        // and the callback has not run after the first OK.
        Play.Find<ParrotDialog>("Parrot").Show("Collect sand", "Sand1", () => done = true);
        string shown = Play.Do("click Parrot/OK", "wait 0.5", "print Parrot/Image", "print Parrot/Text", "print Parrot/CenteredText");
        Assert.Contains("sprite=Sand1", shown);
        Assert.Contains("text=\"Collect sand\" alpha=1.00", shown);
        Assert.Contains("text=\"Collect sand\" alpha=0.00", shown);
        Assert.True(Play.Find<Transform>("SceneBlocker/Blocker").gameObject.activeSelf);
        // The next OK runs the callback and hides both the parrot and the blocker.
        Play.Do("click Parrot/OK", "wait 0.5");
        Assert.True(done);
        Assert.False(Play.Find<Transform>("Parrot").gameObject.activeSelf);
        Assert.False(Play.Find<Transform>("SceneBlocker/Blocker").gameObject.activeSelf);

        // Without an image, the text is shown centered instead.
        Play.Find<ParrotDialog>("Parrot").Show("Hello");
        Assert.Equal(1f, Play.Find<UILabel>("Parrot/CenteredText").alpha);
        Assert.Equal(0f, Play.Find<UILabel>("Parrot/Text").alpha);
    }

    [Fact]
    public void TitleDecorationsFitTheScreenScrollAndSound()
    {
        // A 1280×1024 desktop scales the background to 1.07. The desktop size and stderr are
        // restored in finally so other tests are unaffected.
        Screen.desktop = new Resolution { width = 1280, height = 1024 };
        var sfx = new StringWriter();
        TextWriter err = Console.Error;
        try
        {
            ToTitle();
            Assert.Equal(1.07f, Play.Find<Transform>("Background").localScale.x, 3);
            float offset = Play.Find<UITexture>("Clouds").uvRect.x;
            // Sound effects are logged to stderr, so redirecting it captures them for the checks
            // below.
            Console.SetError(sfx);
            Play.Do("hover Menu/Options on", "click Menu/Options", "wait 1");
            // The cloud texture scrolls by moving its uvRect.
            Assert.True(Play.Find<UITexture>("Clouds").uvRect.x > offset);
        }
        finally
        {
            Console.SetError(err);
            Screen.desktop = new Resolution { width = 1920, height = 1080 };
        }
        // Hover and click sounds both play at volume 0.75.
        Assert.Contains("sfx: UI_Hover vol 0.75", sfx.ToString());
        Assert.Contains("sfx: UI_Click vol 0.75", sfx.ToString());
    }
}
