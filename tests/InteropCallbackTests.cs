/*
 * Checks InteropCallback's two RegisterCallback paths: function pointers handed in through the COM
 * interface, which become callable members, and delegates handed in directly. The tests cover
 * replacing a registered code, a delegate of the wrong type and a code outside the enum.
 */
using System;
using System.Runtime.InteropServices;
using Obrotro.RedirectionManager.COM;
using Obrotro.RedirectionManager.Manager.Common;
using Xunit;
using static Obrotro.RedirectionManager.Manager.Common.InteropCallback;

public class InteropCallbackTests
{
    // Pointers are made from the InteropCallback delegate types, which Mono hands back as they are.
    static IntPtr Pointer(Delegate method) => Marshal.GetFunctionPointerForDelegate(method);

    [Fact]
    public void HostRegistersEachCallbackThroughTheComInterface()
    {
        var callback = new InteropCallback();
        IInteropCallback host = callback;
        // The index is cast to the code, so the order must match the enum.
        var keep = new Delegate[]
        {
            new Delegate_for_GetGlobalChannelNumber((id, name) => id + name.Length),
            new Delegate_for_CreateChannelComms((id, name, pipe) => pipe == name + id),
            new Delegate_for_WaitForUIShowup(id => id == 7),
            new Delegate_for_StartOrEndSeamlessModalMode((id, start) => start),
            new Delegate_for_GetSessionMainWindow(id => id * 10L),
        };
        for (int code = 0; code < keep.Length; code++)
            host.RegisterCallback((InteropCallbackFunction)code, Pointer(keep[code]));

        // 7 plus the length of "cliprd" (6) gives 13.
        Assert.Equal(13, callback.GetGlobalChannelNumber(7, "cliprd"));
        // "rdpdr" + 7 is "rdpdr7", so only the matching pipe name yields true.
        Assert.True(callback.CreateChannelComms(7, "rdpdr", "rdpdr7"));
        Assert.False(callback.CreateChannelComms(7, "rdpdr", "other"));
        Assert.True(callback.WaitForUIShowup(7));
        // The lambda echoes start, so passing false returns false.
        Assert.False(callback.StartOrEndSeamlessModalMode(7, false));
        // 7 * 10 gives 70.
        Assert.Equal(70L, callback.GetSessionMainWindow(7));
        // Keeps the delegates reachable until every call through their pointers is done.
        GC.KeepAlive(keep);
    }

    [Fact]
    public void RegisteringACodeAgainReplacesTheEarlierDelegate()
    {
        var callback = new InteropCallback();
        callback.RegisterCallback(InteropCallbackFunction.WaitForUIShowup, new Delegate_for_WaitForUIShowup(id => true));
        callback.RegisterCallback(InteropCallbackFunction.WaitForUIShowup, new Delegate_for_WaitForUIShowup(id => false));
        // The second registration replaced the first, so the result is false.
        Assert.False(callback.WaitForUIShowup(1));
    }

    [Fact]
    public void DelegateOfTheWrongTypeThrows()
    {
        var callback = new InteropCallback();
        // A WaitForUIShowup delegate under the GetSessionMainWindow code cannot be cast to that
        // code's delegate type.
        Assert.Throws<InvalidCastException>(() => callback.RegisterCallback(
            InteropCallbackFunction.GetSessionMainWindow, new Delegate_for_WaitForUIShowup(id => true)));
    }

    [Fact]
    public void UnknownCodeIsIgnoredByTheDelegateOverloadAndThrowsInThePointerOverload()
    {
        var callback = new InteropCallback();
        var method = new Delegate_for_WaitForUIShowup(id => true);
        // Code 99 matches no enum member; the delegate overload leaves every member unset, while
        // the pointer overload throws an ArgumentException or a subclass of it.
        callback.RegisterCallback((InteropCallbackFunction)99, method);
        Assert.Null(callback.WaitForUIShowup);
        Assert.ThrowsAny<ArgumentException>(() => callback.RegisterCallback((InteropCallbackFunction)99, Pointer(method)));
    }
}
