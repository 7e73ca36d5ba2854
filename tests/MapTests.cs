/*
 * Checks the map and cove screens through Play commands and reads the saved profiles back. Saved
 * builds a new PlayerManager, passing "game", and loads it, so asserts see what was last saved
 * rather than the running game's copy. Profile starts the host, adds Ann with a given highest
 * level and saves her before a test loads MapScreen.
 */
using Host;
using UnityEngine;
using Xunit;

public class MapTests
{
    public static PlayerData Saved(string name)
    {
        // Each call loads from storage anew, so the result reflects the last save.
        var pm = new PlayerManager("game");
        pm.Load();
        return pm.GetUser(name);
    }

    // A new profile "Ann" at the given highest level, made current and saved.
    public static PlayerManager Profile(int highest)
    {
        Play.Start();
        Play.Do("frames 2");
        var pm = Databases.instance.playerManager;
        pm.AddNewUser("Ann");
        pm.CurrentUser.UnlockLevel(highest);
        // The profile is saved before any scene loads it.
        pm.Save(false);
        return pm;
    }

    static float Alpha(string path) { return Play.Find<UIWidget>(path).alpha; }

    [Fact]
    public void ActivePinBecomesCurrentAndCurrentPinStartsTheLevel()
    {
        Play.Start(defaultUser: true);
        Play.Do("frames 2", "scene MapScreen", "frames 240");
        // The current pin shows at alpha 1 and other pins at 0.8. Selecting Pin6 moves the cursor
        // onto it, dims Pin3 and saves current level 5, one less than the pin number.
        Assert.Equal(1f, Alpha("Pin3"));
        Assert.Equal(0.8f, Alpha("Pin80"));
        Play.Do("click Pin6", "frames 1");
        Assert.Equal("6", Play.Text("LevelLabel"));
        Assert.Equal(0.8f, Alpha("Pin3"));
        Assert.Equal(Commands.Find("Pin6").transform.position, Commands.Find("SelectedLevelCursor").transform.position);
        Assert.Equal(5, Saved("Default").GetCurrentLevel());

        // A score of 1234 stored for level index 5 appears in the score label after the relaxed
        // toggle, which also saves IsTimed as true. Clicking the now-current pin loads the game
        // scene.
        Databases.instance.playerManager.CurrentUser.GetLevelStats(5).score = 1234;
        Play.Do("click RelaxedToggle", "frames 1");
        Assert.Equal("1234", Play.Text("ScoreLabel"));
        Assert.True(Saved("Default").IsTimed);
        Assert.Contains("scene GameScene", Play.Do("click Pin6", "frames 60"));
    }

    [Fact]
    public void GroupsAreRevealedByHighestLevelWithTheAnimationOnce()
    {
        var pm = Profile(0);
        Play.Do("scene MapScreen", "frames 1");
        // The section is transparent on the first frame and fully shown after the 240-frame
        // reveal. The MapIntro_0 trigger is saved so that the reveal is marked as done.
        Assert.Equal(0f, Alpha("Section0"));
        Assert.False(Commands.Find("CoveButton").activeSelf);
        Play.Do("frames 240");
        Assert.Equal(1f, Alpha("Section0"));
        // At highest level 0, Pin1 shows at 1, Pin2 at 0.3 and Pin11 not at all.
        Assert.Equal(new[] { 1f, 0.3f, 0f }, new[] { Alpha("Pin1"), Alpha("Pin2"), Alpha("Pin11") });
        Assert.True(Saved("Ann").GetTriggerAction("MapIntro_0"));

        pm.CurrentUser.UnlockLevel(12);
        pm.Save(false);
        Play.Do("scene MapScreen", "frames 1");
        // With highest level 12, Section0 is already at 1 on the first frame, while the new
        // Section1 starts hidden. After the reveal, Pin13 reads 0.8, Pin14 0.3 and Pin21 0, and
        // the cove button is active.
        Assert.Equal(new[] { 1f, 0f }, new[] { Alpha("Section0"), Alpha("Section1") });
        Play.Do("frames 240");
        Assert.Equal(new[] { 1f, 0.8f, 0.3f, 0f }, new[] { Alpha("Section1"), Alpha("Pin13"), Alpha("Pin14"), Alpha("Pin21") });
        Assert.True(Commands.Find("CoveButton").activeSelf);
    }

    [Fact]
    public void DecorationsOfTheMapAndCoveRun()
    {
        Play.Start(defaultUser: true);
        Play.Do("frames 2", "scene MapScreen", "frames 240", "hover BackButton on", "hover CoveButton on", "frames 30");
        // After 30 frames, SpinCW has turned to between 1 and 60 degrees and SpinCCW to between
        // 300 and 359, that is, backwards past 0.
        Assert.InRange(Play.Find<Transform>("SpinCW").localRotation.eulerAngles.z, 1f, 60f);
        Assert.InRange(Play.Find<Transform>("SpinCCW").localRotation.eulerAngles.z, 300f, 359f);
        Assert.NotEqual(Quaternion.identity, Play.Find<Transform>("Ship0").localRotation);
        Assert.True(Play.Find<UITexture>("Sea").uvRect.x > 0f);
        Assert.Equal(3000, Play.Find<Renderer>("Sparkle(Clone)").material.renderQueue);
        Assert.Equal(new[] { 1f, 1f }, new[] { Alpha("BackButton/Glow"), Alpha("CoveButton/Glow") });

        Play.Do("scene MetagameScreen", "hover MapButton on", "frames 30");
        // The shadow copies the hovered button's scale, which is no longer one.
        Assert.Equal(Play.Find<Transform>("MapButton").localScale, Play.Find<Transform>("MapButtonShadow").localScale);
        Assert.NotEqual(Vector3.one, Play.Find<Transform>("MapButtonShadow").localScale);
    }
}
