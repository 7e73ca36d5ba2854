/*
 * Drives the metagame shop through Play scripts and checks the ShopItem entries under "Scroller",
 * the upgrade dialog and the saved purchases. The later tests check NewBuildings prerequisite,
 * level and price rules directly, along with GameCurrency totals and LBStringDatabase texts.
 * Profiles are set up and read back through helpers on MapTests.
 */
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// The list is queried fresh on every call because buying replaces entries, so the count drops
    /// from 34 to 33.
    /// </summary>
    static ShopItem[] Items() { return Commands.Find("Scroller").GetComponentsInChildren<ShopItem>(); }
    /// <summary>
    /// First throws if no listed item has that building name.
    /// </summary>
    static ShopItem Item(string building) { return Items().First(i => i.m_Building.name == building); }

    [Fact]
    public void BuyingABuildingTakesTheCoinsAndShowsIt()
    {
        // The default profile starts with 500000 gold, and the parrot intro has to be dismissed
        // before the shop can be used.
        Play.Start(defaultUser: true);
        Play.Do("frames 2", "scene MetagameScreen", "frames 100");
        Assert.StartsWith("Ahoy shipmate!", Play.Text("Parrot/CenteredText"));
        Play.Do("click Parrot/OK", "frames 30");
        Assert.False(Commands.Find("Parrot").activeSelf);
        Assert.Equal("500000", Play.Text("Gold"));
        Assert.Equal(34, Items().Length);
        Assert.Equal("Smithy 1", Items()[0].myLabel.text);

        // Hovering shows both the tooltip and the item's glow at full alpha.
        Play.Do("hover ShopItem(Clone)/Sprite on", "frames 30");
        Assert.Equal(1f, Play.Find<UILabel>("ShopItemBar/ToolTip").alpha);
        Assert.Equal("Buildings/building_smithy1", Play.Text("ShopItemBar/ToolTip"));
        Assert.Equal(1f, Items()[0].myGlow.alpha);
        Play.Do("hover ShopItem(Clone)/Sprite off", "click ShopItem(Clone)/Sprite", "frames 30");
        Assert.Equal("Smithy (level 1)", Play.Text("UpgradeDialog/Title"));
        Assert.Equal("The smith forges a new bonus gem for your levels.", Play.Text("UpgradeDialog/Description"));
        Assert.True(Commands.Find("CanPurchase").activeSelf);

        // Smithy level 1 costs 1000, so gold goes from 500000 to 499000. The purchase is saved,
        // and the first entry moves on to Smithy 2.
        Play.Do("click Buy", "frames 150");
        Assert.Equal("499000", Play.Text("Gold"));
        Assert.Equal(buildingData.Status.kePurchased, MapTests.Saved("Default").Purchases.First(b => b.name == "smithy1").status);
        Assert.Equal(1f, Play.Find<UISprite>("smithy1").alpha);
        Assert.Equal(new[] { Color.white, Color.black }, new[] { Play.Find<UISprite>("smithy/Pearl1").color, Play.Find<UISprite>("smithy/Pearl2").color });
        Assert.Equal(33, Items().Length);
        Assert.Equal("Smithy 2", Items()[0].myLabel.text);

        // The intro parrot does not come back when the screen is entered again.
        Play.Do("scene MapScreen", "frames 60", "scene MetagameScreen", "frames 100");
        Assert.False(Commands.Find("Parrot").activeSelf);
    }

    [Fact]
    public void DialogShowsMissingPrerequisitesAndAnUnaffordablePrice()
    {
        MapTests.Profile(30).CurrentUser.AddCoins(400);
        Play.Do("scene MetagameScreen", "frames 100", "click Parrot/OK", "frames 30");
        // Buildings whose unlock level is above the player's 30 are not listed at all.
        Assert.DoesNotContain(Items(), i => i.m_Building.unlockLevel > 30);
        Assert.Equal("ship2grey", Item("ship2").mySprite.spriteName);

        Commands.Click(Item("ship2").mySprite.gameObject);
        Play.Do("frames 30");
        // The price is shown in red because 400 coins cannot cover it. Each missing prerequisite
        // takes one line of the dependency text, and the description is hidden.
        Assert.Equal(Color.red, Play.Find<UILabel>("UpgradeDialog/Price").color);
        Assert.Equal("Ship 1\nCannons 1\nMast 1\n", Play.Text("UpgradeDialog/Dependency"));
        Assert.False(Commands.Find("UpgradeDialog/Description").activeSelf);
        Assert.True(Commands.Find("CannotPurchase").activeSelf);
        Play.Do("click Close", "frames 30");
        // Closing the dialog spends nothing, and ship2 stays in the list.
        Assert.Equal("400", Databases.instance.playerManager.CurrentUser.GetCoins().ToString());
        Assert.Contains(Items(), i => i.m_Building.name == "ship2");

        Commands.Click(Item("ship1").mySprite.gameObject);
        Play.Do("click Buy", "frames 1");
        // Buying ship1 alone leaves ship2 grey, because cannons1 and mast1 are still missing.
        Assert.Equal("ship2grey", Item("ship2").mySprite.spriteName);
        Assert.Equal("cannons1", Item("cannons1").mySprite.spriteName);
    }

    [Fact]
    public void BuildingsNeedTheirPrerequisitesLevelAndPriceUnlessCheating()
    {
        // Runs the rules without a scene. loadDefaults fills the player's Purchases list.
        var player = new PlayerData("Ann");
        var db = new NewBuildings(player);
        db.loadDefaults();
        player.UnlockLevel(30);
        player.AddCoins(500);
        buildingData ship2 = db.GetBuilding("ship2");
        foreach (string required in new[] { "ship1", "cannons1" }) db.GetBuilding(required).status = buildingData.Status.kePurchased;
        // HasDependencies is true while any prerequisite is missing. ship2 still lacks mast1 here.
        Assert.False(db.HasDependencies(ship2));
        db.GetBuilding("mast1").status = buildingData.Status.kePurchased;
        Assert.True(db.CanPurchase(ship2));
        // A prerequisite name that matches no building is never satisfied.
        Assert.True(db.HasDependencies(db.AddBuilding("raft", "cutlass", 0, 0, new[] { "nosuch" })));

        Assert.True(db.IsUnlocked(db.GetBuilding("shipyard2")));
        Assert.False(db.IsUnlocked(db.GetBuilding("hardwarestore2")));
        // ship1 drops out of GetUnlocked because it was marked purchased above.
        Assert.DoesNotContain(db.GetUnlocked(), b => b.unlockLevel > 30 || b.name == "ship1");
        player.UseCoins(1);
        // With 500 coins ship2 was affordable, and with 499 it is not.
        Assert.False(db.CanAfford(ship2));
        Assert.False(db.CanPurchase(ship2));
        Assert.False(db.CanPurchase(db.GetBuilding("goldmine1")));

        // The cheat lets goldmine1 through but not goldmine2, so it does not bypass every rule.
        DataCapture.enable_cheat = true;
        try
        {
            Assert.True(db.CanPurchase(db.GetBuilding("goldmine1")));
            Assert.False(db.CanPurchase(db.GetBuilding("goldmine2")));
        }
        finally { DataCapture.enable_cheat = false; }
    }

    [Fact]
    public void GoldCoinsByEndOfLevelSumTheLevelsBelow()
    {
        Assert.Equal(0, GameCurrency.coinsByEndOfLevel(0));
        // Worked example: the five listed entries sum to 140, and 140 × 75 = 10500.
        Assert.Equal((25 + 25 + 25 + 30 + 35) * 75, GameCurrency.coinsByEndOfLevel(8));
        // An index at the end of levelCoins gives 0 instead of throwing.
        Assert.Equal(0, GameCurrency.coinsByEndOfLevel(GameCurrency.levelCoins.Length));
    }

    [Fact]
    public void EveryDefaultBuildingHasItsTextsAndAnUnknownOneShowsMissing()
    {
        var player = new PlayerData("Ann");
        new NewBuildings(player).loadDefaults();
        Assert.DoesNotContain(player.Purchases, b => LBStringDatabase.GetBuildingName(b.name).StartsWith("Missing")
            || LBStringDatabase.GetBuildingTitle(b.name).StartsWith("Missing") || LBStringDatabase.GetBuildingDesc(b.name).StartsWith("Missing"));
        Assert.Equal("Smithy (level 1)", LBStringDatabase.GetBuildingTitle("smithy1"));
        // An unknown key gives "Missing: " followed by that key.
        Assert.Equal("Missing: nosuch", LBStringDatabase.GetBuildingName("nosuch"));
        Assert.Equal("Missing: nosuch", LBStringDatabase.GetBuildingDesc("nosuch"));
    }
}
