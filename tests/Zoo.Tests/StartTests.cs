/*
 * Checks the splash timing: it is still loaded at 0.4 seconds of game time and has moved on to the
 * login scene by 0.6.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void SplashLoadsBuildIndexOneAfterHalfASecond()
    {
        EngineStandIn.Reset();
        var host = TestWorld.Host;
        host.Start();
        Assert.Equal("Splash", EngineStandIn.LoadedLevelName);
        host.Wait(0.4f);
        Assert.Equal("Splash", EngineStandIn.LoadedLevelName);
        host.Wait(0.2f);
        Assert.Equal("LoginUIScene", EngineStandIn.LoadedLevelName);
    }
}
