/*
 * Checks the screen shown at launch: the main menu, the GameLaunch analytics event, and both
 * marketing panels at their set positions after one second.
 */
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

public class LaunchTests : GameTest
{
    [Fact]
    public void LaunchShowsTheMainMenuWithMarketing()
    {
        string screen = Start();
        Run("wait 1");

        Assert.StartsWith("UI: MainMenu", screen);
        Assert.Contains("GameLaunch", AnalyticsTracker.SentEvents);
        Assert.True(GameScene.Named("RemoveAds").GetComponent<RectTransform>().anchoredPosition == Vector2.zero);
        Assert.Equal(24f, GameScene.Named("CrossPromotion").GetComponent<RectTransform>().anchoredPosition.y, 3);
    }
}
