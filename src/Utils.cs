/*
 * Static helpers grouped by region: writing and reading files, dates stored as whole days since
 * the Unix start, money and month texts, weighted random picks, shortcuts to AudioManager and
 * TimeCenterManager, and Transform resets that return the transform so calls can be chained.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.Events;

public static class Utils
{
    #region 文件
    public static void CreateFile(string path, byte[] bytes)
    {
        string dir = Path.GetDirectoryName(path);
        // Missing folders are created first. A bare file name has no folder part and skips this
        // step.
        if (!string.IsNullOrEmpty(dir))
            Directory.CreateDirectory(dir);
        // An existing file is overwritten.
        File.WriteAllBytes(path, bytes);
    }

    public static string ReadFile(string path)
    {
        return File.ReadAllText(path, Encoding.UTF8);
    }
    #endregion

    #region 时间：以 1970-01-01 起的整天数存储
    static readonly DateTime s_UnixStart = new DateTime(1970, 1, 1);

    public static long DateTimeToUnixTimestamp(DateTime time)
    {
        // Whole days, rounded down: noon of the second day gives 1, and one hour before the start
        // gives -1.
        return (long)Math.Floor((time - s_UnixStart).TotalDays);
    }

    public static DateTime UnixTimestampToDateTime(long days)
    {
        return s_UnixStart.AddDays(days);
    }

    public static long AddDayTimeToUnixtTime(long days, int addDays)
    {
        // The round trip through DateTime gives exactly days + addDays.
        return DateTimeToUnixTimestamp(UnixTimestampToDateTime(days).AddDays(addDays));
    }

    public static long AddMonTimeToUnixtTime(long days, int addMons)
    {
        // AddMonths clamps to the end of the month, so moving from day 31 to a 30-day month lands
        // on day 30.
        return DateTimeToUnixTimestamp(UnixTimestampToDateTime(days).AddMonths(addMons));
    }
    #endregion

    #region 文本
    /// <summary>
    /// 金币文本：满一万用“万”，满一亿用“亿”，保留两位小数。
    /// </summary>
    public static string CoinToUnitCoin(long coin)
    {
        // The thresholds use the absolute value, so negative amounts are shortened too and keep
        // their sign.
        long abs = Math.Abs(coin);
        if (abs >= 100000000)
            return (coin / 100000000d).ToString("0.##") + "亿";
        if (abs >= 10000)
            return (coin / 10000d).ToString("0.##") + "万";
        return coin.ToString();
    }

    /// <summary>
    /// 月数文本：如 14 为“1年2个月”。
    /// </summary>
    public static string MonthToYear(int mons)
    {
        int year = mons / 12;
        int mon = mons % 12;
        // For example, 24 gives 2年, 5 gives 5个月 and 0 gives 0个月.
        if (year == 0)
            return mon + "个月";
        if (mon == 0)
            return year + "年";
        return year + "年" + mon + "个月";
    }

    /// <summary>
    /// 按权重抽一句话（键为话，值为权重），规则同 RandomDrawing。
    /// </summary>
    public static string GetRankStr(Dictionary<string, int> messages)
    {
        int weight = 0;
        foreach (KeyValuePair<string, int> item in messages)
            weight += item.Value;
        // The draw replaces the total. The loop below picks the first entry whose running sum
        // passes the draw: with a weighing 1 and b weighing 3, a draw of 0 picks a, and a draw of
        // 1 to 3 picks b.
        weight = VELBEVEX.Common.Random(weight);
        int acc = 0;
        foreach (KeyValuePair<string, int> item in messages)
        {
            acc += item.Value;
            if (acc > weight)
                return item.Key;
        }
        // Reached for an empty dictionary, or when the running sum never passes the draw.
        return "";
    }
    #endregion

    #region 音频
    public static void PlayAudio(object owner, AudioName audioName)
    {
        MonoSingleton<AudioManager>.GetSingleton().PlayMusic(audioName);
    }

    public static void PlayMainAudio(object owner, AudioName audioName)
    {
        MonoSingleton<AudioManager>.GetSingleton().PlayMainAudio(audioName);
    }
    #endregion

    #region 延时
    /// <summary>
    /// time 秒后执行一次 action，返回可用于 CancelDelay 的 id。
    /// </summary>
    public static int Delay(this object owner, float time, UnityAction action)
    {
        // The owner is stored with the delay. A destroyed Unity owner cancels it, and CancelDelay
        // only works with the same owner reference.
        return MonoSingleton<TimeCenterManager>.GetSingleton().AddDelay(owner, time, action);
    }

    public static void CancelDelay(object owner, int id)
    {
        MonoSingleton<TimeCenterManager>.GetSingleton().RemoveDelay(owner, id);
    }
    #endregion

    #region Transform
    public static Transform Reset(this Transform transform)
    {
        // Only local values are reset, so the world position still depends on the parent.
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        return transform;
    }

    public static Transform ResetLocalPosition(this Transform transform)
    {
        transform.localPosition = Vector3.zero;
        return transform;
    }

    public static Transform ResetLocalScale(this Transform transform)
    {
        transform.localScale = Vector3.one;
        return transform;
    }
    #endregion

    /// <summary>
    /// 打开打印工具：日志本就写到标准错误，这里只记一笔。
    /// </summary>
    public static void OpenHiDebug()
    {
        Debug.Log("打开打印工具");
    }
}
