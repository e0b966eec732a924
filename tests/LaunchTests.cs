using UnityEngine.Analytics;
using Xunit;

public class LaunchTests : GameTest
{
    [Fact]
    public void LaunchShowsTheMainMenuWithMarketing()
    {
        string screen = Start();

        Assert.StartsWith("UI: MainMenu", screen);
        Assert.Contains("GameLaunch", AnalyticsTracker.SentEvents);
        Assert.Contains("UIMarketingRemoveAdsSaw", AnalyticsTracker.SentEvents);
        Assert.Contains("UIMarketingCrossPromotionSaw", AnalyticsTracker.SentEvents);
    }
}
