/*
 * Runs an ExchangeToolAnimation through one Switch and checks three things: the finished callback
 * fires while the transform is at zero scale, the transform then returns to unit scale, and no
 * TweenScale is left on it.
 */
using UnityEngine;
using Xunit;

public class NguiTweenTests
{
    [Fact]
    public void SwitchCallsBackWhileShrunkThenSettlesAtFullSize()
    {
        EngineStandIn.Reset();
        var anim = new GameObject("Tool").AddComponent<ExchangeToolAnimation>();
        Vector3? scaleAtCallback = null;
        anim.onAnimationFinished = () => scaleAtCallback = anim.transform.localScale;
        anim.Switch();
        TestWorld.Host.Wait(1);
        Assert.Equal(Vector3.zero, scaleAtCallback);
        Assert.Equal(Vector3.one, anim.transform.localScale);
        Assert.Empty(anim.gameObject.GetComponents<TweenScale>());
    }
}
