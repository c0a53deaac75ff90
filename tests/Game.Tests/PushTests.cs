using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// A push notification the user opens, from the push service that the boot started, to
/// the view it names.
/// </summary>
public class PushTests : RoundTest
{
    [Fact]
    public void AnOpenedDailyBonusNotificationTagsThePlayerAndReloadsTheMainMenuWhoseViewHandlerRunsTheViewsEvents()
    {
        OneSignal.OpenNotification(new Dictionary<string, object> { { "view", "daily_bonus" } });
        Assert.NotNull(OneSignalHandler.onViewLoad);
        RunUntil(() => OneSignalHandler.onViewLoad == null, 5f);
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
        Dictionary<string, object> tags = null;
        OneSignal.GetTags(t => tags = t);
        Assert.Equal("true", tags["notification_opener"]);
    }
}
