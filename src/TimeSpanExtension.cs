/*
 * Formats the hours, minutes and seconds fields of a TimeSpan, ignoring days: 1:05:03 gives
 * "01h:05m:03s", or "01:05:03" when unit is false.
 */
using System;

public static class TimeSpanExtension
{
    /// <summary>
    /// 格式化时间
    /// </summary>
    /// <returns></returns>
    public static string TimeFormat(this TimeSpan ts, bool unit = true)
    {
        return unit ? $"{(ts.Hours > 0 ? ts.Hours.ToString("00") : "00") }h:{(ts.Minutes > 0 ? ts.Minutes.ToString("00") : "00") }m:{(ts.Seconds > 0 ? ts.Seconds.ToString("00") : "00")}s" :
                        $"{(ts.Hours > 0 ? ts.Hours.ToString("00") : "00") }:{(ts.Minutes > 0 ? ts.Minutes.ToString("00") : "00")}:{(ts.Seconds > 0 ? ts.Seconds.ToString("00") : "00")}";
    }

    /// <summary>
    /// 格式化挂机时间
    /// </summary>
    /// <returns></returns>
    public static string TimeFormatGuaJi(this TimeSpan ts)
    {
        // Zero parts are left out: 1 hour 0 minutes 5 seconds gives "1h5s", and a zero span gives
        // an empty string.
        return $"{(ts.Hours > 0 ? ts.Hours.ToString("0") + "h" : "")}{(ts.Minutes > 0 ? ts.Minutes.ToString("0") + "m" : "")}{(ts.Seconds > 0 ? ts.Seconds.ToString("0") + "s" : "")}";
    }
}
