/*
 * Checks that a DeadTime object with a one-second lifetime is still alive after half a second and
 * destroyed after 1.5 seconds in total.
 */
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class DeadTimeTests
{
    [Fact]
    public void ObjectIsDestroyedOnceItsLifetimeHasPassed()
    {
        Engine.Reset();
        var go = new GameObject("effect");
        go.SetActive(false);
        go.AddComponent<DeadTime>().lifetime = 1f;
        go.SetActive(true);
        Engine.Run(0.5f);
        // Unity's overloaded == reports a destroyed object as null.
        Assert.False(go == null);
        Engine.Run(1f);
        Assert.True(go == null);
    }
}
