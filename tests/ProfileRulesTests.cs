/*
 * Tests how profiles and settings persist, using files under a temporary directory that each test
 * instance creates. Loaded builds a PlayerManager and reads whatever is on disk. A second call to
 * Loaded gives an independent manager, so checks made on it show what the first manager wrote.
 * Most tests go through PlayerManager. The level, stats and trigger tests use a bare PlayerData,
 * and the last test uses SettingsDatabase.
 */
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// Rules of the saved profiles and settings, through PlayerManager, PlayerData and SettingsDatabase.
public class ProfileRulesTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets its own empty data directory.
    /// Engine.DataPath must be set before any load or save so that no files carry over between
    /// tests.
    /// </summary>
    public ProfileRulesTests() { Engine.DataPath = Directory.CreateTempSubdirectory("rules").FullName; }

    static PlayerManager Loaded()
    {
        // Load must run before the manager is used. Every call makes a fresh instance, which is
        // what lets tests check the saved state rather than the in-memory state.
        var pm = new PlayerManager("game");
        pm.Load();
        return pm;
    }

    [Fact]
    public void OnlyTheFirstNewUserBecomesCurrentAndNamesAreUnique()
    {
        var pm = Loaded();
        Assert.Null(pm.CurrentUser);
        Assert.True(pm.AddNewUser("Ann"));
        // Names are compared case-sensitively, so "ann" is accepted and only an exact repeat of
        // "Ann" is refused.
        Assert.True(pm.AddNewUser("ann"));
        Assert.False(pm.AddNewUser("Ann"));
        Assert.Equal(new[] { "Ann", "ann" }, pm.GetUserNames());
        // Only the first user added becomes current. The later one is listed but not selected.
        Assert.Equal("Ann", pm.CurrentUser.Name);
        // Adding a user is written out at once, with no explicit Save call.
        Assert.Equal(new[] { "Ann", "ann" }, Loaded().GetUserNames());
    }

    [Fact]
    public void SwitchingIsSavedAndAnUnknownNameChangesNothing()
    {
        var pm = Loaded();
        pm.AddNewUser("Ann");
        pm.AddNewUser("Bob");
        // An unknown name returns false and leaves the current user as it was.
        Assert.False(pm.SwitchToUser("Cat"));
        Assert.Equal("Ann", pm.CurrentUser.Name);
        Assert.True(pm.SwitchToUser("Bob"));
        Assert.Equal("Bob", pm.CurrentUser.Name);
        Assert.Equal("Bob", Loaded().CurrentUser.Name);
    }

    [Fact]
    public void DeletingTheCurrentUserMovesToTheFirstOrToNone()
    {
        var pm = Loaded();
        pm.AddNewUser("Ann");
        pm.AddNewUser("Bob");
        pm.AddNewUser("Cat");
        pm.SwitchToUser("Bob");
        // Deleting a missing name fails. Deleting a user who is not current keeps the current one.
        Assert.False(pm.DeleteUser("Dan"));
        Assert.True(pm.DeleteUser("Cat"));
        Assert.Equal("Bob", pm.CurrentUser.Name);
        // When the current user is deleted, the first remaining user (Ann) becomes current, and
        // that choice is saved.
        Assert.True(pm.DeleteUser("Bob"));
        Assert.Equal("Ann", pm.CurrentUser.Name);
        Assert.Equal("Ann", Loaded().CurrentUser.Name);
        pm.DeleteUser("Ann");
        Assert.Null(pm.CurrentUser);
        // With no users left, the file still loads, with a count of zero and no current user.
        var empty = Loaded();
        Assert.Equal(0, empty.GetUserCount());
        Assert.Null(empty.CurrentUser);
    }

    [Fact]
    public void EverySavedPartOfAProfileComesBackAndClearingKeepsMemory()
    {
        var pm = Loaded();
        pm.AddNewUser("Ann");
        PlayerData p = pm.CurrentUser;
        // Coins end at 500 - 120 = 380, while coins collected stays at 500 because spending does
        // not reduce it.
        p.AddCoins(500); p.UseCoins(120);
        p.UnlockLevel(12); p.SetCurrentLevel(7);
        p.IsTimed = true;
        // The current level is 7, so these stats are stored under index 6, the level before the
        // current one.
        p.SetLevelStats(3, 2, 1, 900, 40f);
        p.FireTriggerAction("MapIntro_1");
        p.SetEvent("story", "page2");
        p.Purchases.Add(new buildingData { name = "smithy", status = buildingData.Status.kePurchased });
        p.GetHUDPowers()[2].chargeLevel = 4;
        pm.Save();

        PlayerData q = Loaded().CurrentUser;
        Assert.Equal(("Ann", 380, 500, 12, 7, true), (q.Name, q.GetCoins(), q.GetCoinsCollected(), q.GetHighestLevel(), q.GetCurrentLevel(), q.IsTimed));
        Assert.Equal(900, q.GetLevelStats(6).score);
        // A trigger fired before the save returns false after the reload, so fired triggers are
        // persisted.
        Assert.False(q.FireTriggerAction("MapIntro_1"));
        Assert.Equal("page2", q.GetEvent("story"));
        Assert.Equal("smithy", Assert.Single(q.Purchases).name);
        Assert.Equal(4, q.GetHUDPowers()[2].chargeLevel);

        // Save(true) leaves nothing to load, but pm still holds Ann in memory, so the plain Save
        // that follows writes her back.
        pm.Save(true);
        Assert.Equal(0, Loaded().GetUserCount());
        pm.Save();
        Assert.Equal("Ann", Loaded().CurrentUser.Name);
    }

    [Fact]
    public void LevelsClampToTheHighestWhichOnlyRisesToTheMaximum()
    {
        var p = new PlayerData("Ann");
        p.SetCurrentLevel(5);
        // A new player's highest level is 0, so the request for level 5 is clamped down to 0.
        Assert.Equal(0, p.GetCurrentLevel());
        p.UnlockLevel(12);
        // Unlocking a lower level does not lower the highest level.
        p.UnlockLevel(3);
        Assert.Equal(12, p.GetHighestLevel());
        p.SetCurrentLevel(20);
        Assert.Equal(12, p.GetCurrentLevel());
        p.SetCurrentLevel(-3);
        Assert.Equal(0, p.GetCurrentLevel());
        // Levels count as unlocked from 0 through the highest level, inclusive.
        Assert.Equal((false, true, true, false), (p.IsUnlocked(-1), p.IsUnlocked(0), p.IsUnlocked(12), p.IsUnlocked(13)));
        try
        {
            // The cheat flag is static, so it is reset in finally to keep it from leaking into
            // other tests. While it is on, every level up to MAX_LEVEL counts as unlocked and the
            // current level is not clamped.
            DataCapture.enable_cheat = true;
            Assert.True(p.IsUnlocked(PlayerData.MAX_LEVEL));
            p.SetCurrentLevel(50);
            Assert.Equal(50, p.GetCurrentLevel());
            p.UnlockLevel(50);
        }
        finally { DataCapture.enable_cheat = false; }
        // The unlock made under the cheat did not raise the highest level.
        Assert.Equal(12, p.GetHighestLevel());
        // Unlocking past the maximum is capped at MAX_LEVEL.
        p.UnlockLevel(200);
        Assert.Equal(PlayerData.MAX_LEVEL, p.GetHighestLevel());
    }

    [Fact]
    public void LevelStatsKeepTheBestUnderTheLevelBeforeTheCurrentWhileLifetimeTotalsAddUp()
    {
        var p = new PlayerData("Ann");
        p.UnlockLevel(5);
        p.SetCurrentLevel(5);
        // With current level 5, both calls go to slot 4. Each field keeps its own maximum: match3
        // max(3,2)=3, match4 2, match5 1, score 1200, time 45.
        p.SetLevelStats(3, 1, 0, 1200, 30f);
        p.SetLevelStats(2, 2, 1, 900, 45f);
        var s = p.levelScores[4];
        Assert.Equal((3, 2, 1, 1200, 45f), (s.match3, s.match4, s.match5, s.score, s.time));
        // Lifetime totals are read through JSON serialization under "lifeStats". They add up
        // instead: match3 3+2=5, score 1200+900=2100, time 30+45=75.
        var life = JObject.Parse(Newtonsoft.Json.JsonConvert.SerializeObject(p))["lifeStats"];
        Assert.Equal((5, 2100, 75f), ((int)life["match3"], (int)life["score"], (float)life["time"]));
    }

    [Fact]
    public void TriggersAndEventsFireOnce()
    {
        var p = new PlayerData("Ann");
        Assert.True(p.FireTriggerAction("tip"));
        Assert.False(p.FireTriggerAction("tip"));
        // Setting a trigger back to false re-arms it, so it fires once more.
        p.SetTriggerAction("tip", false);
        Assert.True(p.FireTriggerAction("tip"));

        // An event that was never set reads as an empty string.
        Assert.Equal(string.Empty, p.GetEvent("intro"));
        Assert.True(p.EventOnce("intro"));
        Assert.False(p.EventOnce("intro"));
        p.SetEvent("story", "page2");
        // EventOnce returns false for an event that already has a value, and afterwards the value
        // reads "set" in place of "page2".
        Assert.False(p.EventOnce("story"));
        Assert.Equal("set", p.GetEvent("story"));
    }

    [Fact]
    public void SettingsComeBackFromTheIniAndClearingRestoresTheDefaults()
    {
        var db = new SettingsDatabase();
        var s = db.Settings;
        s.CustomCursor = true; s.FullScreen = false; s.ShoTips = false; s.MusicVolume = 0.5f; s.SoundVolume = 0.1f;
        db.Save();
        Assert.True(File.Exists(Path.Combine(Engine.DataPath, "settings.ini")));
        var back = new SettingsDatabase();
        back.Load();
        var b = back.Settings;
        Assert.Equal((true, false, false, 0.5f, 0.1f), (b.CustomCursor, b.FullScreen, b.ShoTips, b.MusicVolume, b.SoundVolume));

        // After Save(true), a fresh load gives the defaults: no custom cursor, full screen, music
        // at 0.2.
        db.Save(true);
        back = new SettingsDatabase();
        back.Load();
        Assert.Equal((false, true, 0.2f), (back.Settings.CustomCursor, back.Settings.FullScreen, back.Settings.MusicVolume));
    }
}
