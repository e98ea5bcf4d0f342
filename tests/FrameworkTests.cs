/*
 * Checks the framework pieces in-process: the event center, delays, repeating timer tasks, the
 * date and unit helpers, the object pool and panel handling in UIManager. Each test gets the
 * manager it needs through Manager<T>. Time-based tests advance frames with Host.RunSeconds, so
 * game time decides when callbacks fire, not the wall clock.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's framework rules that the jobs rest on, in-process through the stand-in's frames.
/// </summary>
public class FrameworkTests
{
    /// <summary>
    /// CreateInstance(null) both makes sure the singleton exists and returns it.
    /// </summary>
    static T Manager<T>() where T : MonoSingleton<T> => MonoSingleton<T>.CreateInstance(null);

    [Fact]
    public void ListenersOfEachArgumentCountLiveSideBySide()
    {
        var events = Manager<EventCenterManager>();
        var heard = new List<string>();
        Action none = () => heard.Add("none");
        Action<int> one = a => heard.Add("one " + a);
        Action<int, string> two = (a, b) => heard.Add("two " + a + b);
        // Registers three listeners of different delegate types on one event. A broadcast reaches
        // only the listener whose argument count matches, so each broadcast adds exactly one
        // entry.
        events.AddListener(EventType.BtnEvent, none);
        events.AddListener(EventType.BtnEvent, one);
        events.AddListener(EventType.BtnEvent, two);

        events.BroadCastEvent(EventType.BtnEvent);
        events.BroadCastEvent(EventType.BtnEvent, 7);
        events.BroadCastEvent(EventType.BtnEvent, 8, "x");
        events.RemoveListerner(EventType.BtnEvent, one);
        // The one-argument listener was removed, so this broadcast reaches nobody and heard keeps
        // three entries.
        events.BroadCastEvent(EventType.BtnEvent, 9);
        events.RemoveListerner(EventType.BtnEvent, none);
        events.RemoveListerner(EventType.BtnEvent, two);

        Assert.Equal(new[] { "none", "one 7", "two 8x" }, heard);
    }

    [Fact]
    public void DelaysRunOnceInGameTimeAndCancelledOnesNever()
    {
        Manager<TimeCenterManager>();
        var owner = new object();
        int fired = 0, cancelled = 0;
        // Delay is called on any owner object and returns an id. CancelDelay with the same owner
        // and id stops the second callback before it runs.
        owner.Delay(0.5f, () => fired++);
        int id = owner.Delay(0.5f, () => cancelled++);
        Utils.CancelDelay(owner, id);

        // At 0.4 seconds of 0.5 nothing has fired. By 1.4 seconds the first callback has fired
        // once and only once.
        Host.RunSeconds(0.4f);
        Assert.Equal(0, fired);
        Host.RunSeconds(1f);
        Assert.Equal(1, fired);
        Assert.Equal(0, cancelled);
    }

    [Fact]
    public void TimerTasksRepeatAtTheirInterval()
    {
        int runs = 0;
        // A task with a 2-second interval: none by 1.9 seconds, then one each at 2, 4 and 6
        // seconds, which makes three by 6.1.
        Manager<VELBEVEX.TimeManager>().AddTask(() => runs++, 2f);
        Host.RunSeconds(1.9f);
        Assert.Equal(0, runs);
        Host.RunSeconds(4.2f);
        Assert.Equal(3, runs);
    }

    [Fact]
    public void TheClockCountsWholeDaysAndTextsUseUnits()
    {
        // These timestamps count whole days, since adding one day adds exactly 1. Adding a month
        // to 31 January 2000 lands on 29 February, the last day of that leap-year month.
        long day = Utils.DateTimeToUnixTimestamp(new DateTime(2000, 1, 31));
        Assert.Equal(new DateTime(2000, 2, 1), Utils.UnixTimestampToDateTime(Utils.AddDayTimeToUnixtTime(day, 1)));
        Assert.Equal(new DateTime(2000, 2, 29), Utils.UnixTimestampToDateTime(Utils.AddMonTimeToUnixtTime(day, 1)));
        Assert.Equal(day + 1, Utils.AddDayTimeToUnixtTime(day, 1));

        // Amounts below 10000 stay plain. 12345 becomes 1.23万 with two decimals, and 200000000
        // becomes 2亿 with no decimals. MonthToYear splits months into years and months and leaves
        // out zero years.
        Assert.Equal("9999", Utils.CoinToUnitCoin(9999));
        Assert.Equal("1.23万", Utils.CoinToUnitCoin(12345));
        Assert.Equal("2亿", Utils.CoinToUnitCoin(200000000));
        Assert.Equal("1年2个月", Utils.MonthToYear(14));
        Assert.Equal("5个月", Utils.MonthToYear(5));
    }

    [Fact]
    public void ThePoolHandsAReleasedInstanceOutAgain()
    {
        var pool = Manager<GameObjectPool>();
        var parent = new GameObject("PoolParent").transform;
        // The pool is keyed by resource path. Release deactivates an instance and keeps it. The
        // next Get hands back that same instance reactivated, and a Get while it is in use makes a
        // new one.
        GameObject first = pool.Get("Prefabs/UIPrefabs/UITipNode", parent);
        pool.Release(first);
        Assert.False(first.activeSelf);

        GameObject again = pool.Get("Prefabs/UIPrefabs/UITipNode", parent);
        GameObject other = pool.Get("Prefabs/UIPrefabs/UITipNode", parent);
        Assert.Same(first, again);
        Assert.True(again.activeSelf);
        Assert.NotSame(first, other);
    }

    [Fact]
    public void PanelsLoadOnceOpenOnTheirLayerAndCloseHidden()
    {
        UIManager ui = SingletonBase<UIManager>.Instance;
        ui.Init(new GameObject("GameRoot"));
        // PreLoad creates the panel hidden with alpha 0. OpenPanel returns that same instance,
        // calls the open callback once, shows it and puts it on the given layer.
        TipPanel loaded = ui.PreLoad<TipPanel>();
        Assert.Equal(0, loaded.CanvasGroup.alpha);

        int opened = 0, closed = 0;
        TipPanel tip = ui.OpenPanel<TipPanel>(UILayer.Middle, () => opened++);
        tip.onClose = () => closed++;
        Assert.Same(loaded, tip);
        Assert.Equal(1, opened);
        Assert.Equal(1, tip.CanvasGroup.alpha);
        Assert.Equal((int)UILayer.Middle, tip.Layer);

        // NoSureBT hides the tip. ClosePanel then calls onClose once, and GetScript still returns
        // the same instance, so closing keeps the panel.
        Host.Click(tip.transform.Find("Box/NoSureBT").gameObject);
        Assert.Equal(0, tip.CanvasGroup.alpha);
        ui.ClosePanel<TipPanel>(null);
        Assert.Equal(1, closed);
        Assert.Same(tip, ui.GetScript<TipPanel>());
    }
}
