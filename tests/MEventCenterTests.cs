/*
 * Exercises the static MEventCenter through xunit. Listeners taking zero, one and two arguments
 * are added to separate event types, broadcast to, then removed, and a mismatched listener or
 * broadcast must throw. Each test removes what it added, because the table outlives a single test.
 */
using Assets.Scripts.EventCenterController;
using Xunit;

// The event center's rules; each test uses event types of its own, as the table is static.
public class MEventCenterTests
{
    [Fact]
    public void ListenersGetEachBroadcastWithItsArgumentsUntilRemoved()
    {
        var heard = new List<string>();
        CallBack none = () => heard.Add("none");
        CallBack<int> one = a => heard.Add("one " + a);
        CallBack<string, int> two = (a, b) => heard.Add("two " + a + b);
        MEventCenter.AddListener(MEventType.OnNextGuide, none);
        MEventCenter.AddListener(MEventType.OnBackApp, one);
        MEventCenter.AddListener(MEventType.OnGermDie, two);

        MEventCenter.Broadcast(MEventType.OnNextGuide);
        MEventCenter.Broadcast(MEventType.OnBackApp, 3);
        MEventCenter.Broadcast(MEventType.OnGermDie, "x", 4);
        // The order shows each broadcast reached only its own listener, in call order; "two x4" is
        // the string and the int joined.
        Assert.Equal(new[] { "none", "one 3", "two x4" }, heard);

        MEventCenter.RemoveListener(MEventType.OnNextGuide, none);
        MEventCenter.RemoveListener(MEventType.OnBackApp, one);
        MEventCenter.RemoveListener(MEventType.OnGermDie, two);
        MEventCenter.Broadcast(MEventType.OnNextGuide);
        MEventCenter.Broadcast(MEventType.OnBackApp, 5);
        MEventCenter.Broadcast(MEventType.OnGermDie, "y", 6);
        // The count stays at 3: after removal the three broadcasts reach no listener and throw
        // nothing.
        Assert.Equal(3, heard.Count);
    }

    [Fact]
    public void ListenersOfOneEventShareOneSignature()
    {
        CallBack<float> listener = a => { };
        MEventCenter.AddListener(MEventType.OnPlayerBeingHit, listener);
        // Once a float listener holds this event, a parameterless listener and a string broadcast
        // are both rejected with an exception.
        Assert.Throws<Exception>(() => MEventCenter.AddListener(MEventType.OnPlayerBeingHit, () => { }));
        Assert.Throws<Exception>(() => MEventCenter.Broadcast(MEventType.OnPlayerBeingHit, "wrong"));
        MEventCenter.RemoveListener(MEventType.OnPlayerBeingHit, listener);
    }
}
