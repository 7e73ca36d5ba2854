/*
 * Checks the scene flow and two helpers against fixed expectations: each scene test goes through
 * Goto, which captures the scene name the engine builds, while the aspect ratio and time format
 * tests call the helpers directly.
 */
using UnityEngine;
using Xunit;
using S = ScreenFlow.Scenes;

// Rules of the scene flow and the small helpers: ScreenFlow, AspectRatio, GARNOREN.StringUtils.
public class FlowRulesTests
{
    // A fresh engine with no curtains, so TransitionTo loads at the end of the frame; returns the scene built.
    static string Goto(S to, S from)
    {
        string built = null;
        Engine.Reset();
        Engine.SceneBuilder = name => built = name;
        ScreenFlow.GotoScene(to, from);
        // A single frame step lets the load queued by GotoScene run, so SceneBuilder has been
        // called before built is returned.
        Engine.Step(1 / 60f);
        return built;
    }

    [Fact]
    public void EachTargetLoadsItsScene()
    {
        Assert.Equal("Titlescene", Goto(S.TitleScene, S.MapScene));
        Assert.Equal("MapScreen", Goto(S.MapScene, S.TitleScene));
        Assert.Equal("GameScene", Goto(S.GameScene, S.MapScene));
        Assert.Equal("MetagameScreen", Goto(S.MetaScene, S.GameScene));
        // None is expected to throw rather than load, so it is called directly and not through
        // Goto.
        Assert.Throws<UnityException>(() => ScreenFlow.GotoScene(S.None, S.TitleScene));
    }

    [Fact]
    public void TheMetaRedirectTakesOnlyTheGameToMapRouteAndIsClearedByAnyTransition()
    {
        ScreenFlow.ShowMetaScreen = true;
        Assert.Equal("MapScreen", Goto(S.MapScene, S.TitleScene));
        Assert.False(ScreenFlow.ShowMetaScreen);
        // The previous transition cleared the flag, so this game-to-map route loads the map
        // normally.
        Assert.Equal("MapScreen", Goto(S.MapScene, S.GameScene));
        ScreenFlow.ShowMetaScreen = true;
        Assert.Equal("MetagameScreen", Goto(S.MapScene, S.GameScene));
        Assert.False(ScreenFlow.ShowMetaScreen);
    }

    [Fact]
    public void AspectRatioIsTheSmallestMultiplierWholeToTwoDecimalsInEveryOverload()
    {
        var wide = new Vector2(16, 9);
        Assert.Equal(wide, AspectRatio.GetAspectRatio(1920, 1080));
        Assert.Equal(wide, AspectRatio.GetAspectRatio(new Vector2(1920, 1080)));
        Assert.Equal(wide, AspectRatio.GetAspectRatio(1920, 1080, true));
        Assert.Equal(wide, AspectRatio.GetAspectRatio(new Vector2(1920, 1080), true));
        // 1366/768 is 683:384 exactly, but 131 x 1.77865 = 233.003 is whole to two decimals first.
        Assert.Equal(new Vector2(233, 131), AspectRatio.GetAspectRatio(1366, 768));
    }

    [Fact]
    public void SecondsFormatAsPaddedSecondsAndMinutesThatDoNotWrapAtTheHour()
    {
        // 3725 seconds is 62 minutes and 5 seconds; minutes keep counting past 60 rather than
        // rolling into hours.
        Assert.Equal("62:05", GARNOREN.StringUtils.SecondsToMinutesString(3725));
    }
}
