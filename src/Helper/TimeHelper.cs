/*
 * Extension and static helpers for DateTime values and Unix timestamps: day, month and week
 * boundaries, signed differences, culture-bound formatting, epoch conversion, and relative "time
 * ago" text. Formatting funnels through FormatDateString and FormatTimeString, which read the
 * input as local time and convert it to an optional target zone. Their nullable and object
 * overloads return an empty string for missing or unparseable input. SqlDateTimeMin is itself
 * built through FormatTimeString when the type initializes.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Clarity.Framework.Helper; 

public static class TimeHelper {
    /// <summary>
    /// Computed once at type initialization: DateTime.MinValue is formatted as yyyy-MM-dd HH:mm:ss
    /// and parsed back by Convert.ToDateTime under the current culture.
    /// </summary>
    private static DateTime _SqlDateTimeMin = Convert.ToDateTime(FormatTimeString(DateTime.MinValue));
    public static DateTime SqlDateTimeMin => _SqlDateTimeMin;

    /// <summary>  
    /// 时间类型指定某个时区  
    /// </summary>  
    /// <param name="time"></param>  
    /// <param name="assign"></param>  
    /// <param name="source"></param>  
    /// <returns></returns>  
    public static DateTime AssignTimeZoneDateTime(this DateTime time, TimeZoneInfo assign, TimeZoneInfo? source = null) {
        // Source defaults to the local zone. ConvertTime throws ArgumentException when time.Kind
        // is Utc and source isn't UTC, or when Kind is Local and source isn't the local zone, so
        // only Unspecified values work with any source.
        return TimeZoneInfo.ConvertTime(time, sourceTimeZone: source ?? TimeZoneInfo.Local, destinationTimeZone: assign);
    }

    /// <summary>  
    /// 获取某日开始时间  
    /// </summary>  
    /// <param name="time"></param>  
    /// <returns></returns>  
    public static DateTime StartOfDay(this DateTime time) {
        // The constructor without a Kind argument yields Kind Unspecified, whatever Kind the input
        // had.
        return new DateTime(time.Year, time.Month, time.Day, 0, 0, 0);
    }

    /// <summary>  
    /// 获取某日结束时间  
    /// </summary>  
    /// <param name="time"></param>  
    /// <returns></returns>  
    public static DateTime EndOfDay(this DateTime time) {
        // Milliseconds are zero, so an input at 23:59:59.500 compares greater than its own
        // EndOfDay.
        return new DateTime(time.Year, time.Month, time.Day, 23, 59, 59);
    }

    /// <summary>  
    /// 获取当月第1天  
    /// </summary>  
    /// <param name="date"></param>  
    /// <returns></returns>  
    public static DateTime StartOfMonth(this DateTime date) {
        // Hour, minute and second are kept while milliseconds and Kind are dropped, e.g. the 15th
        // at 10:20:30.250 becomes the 1st at 10:20:30.
        return new DateTime(date.Year, date.Month, 1, date.Hour, date.Minute, date.Second);
    }

    /// <summary>  
    ///获取当月最后一天  
    /// </summary>  
    /// <param name="date"></param>  
    /// <returns></returns>  
    public static DateTime EndOfMonth(this DateTime date) {
        // AddMonths clamps the day, so January 31 becomes the last day of February, StartOfMonth
        // gives February 1, and minus one day returns January 31; December rolls into the next
        // year the same way.
        return StartOfMonth(date.AddMonths(1)).AddDays(-1);
    }

    public static bool IsLeapYear(this DateTime date) {
        // Century years must divide by 400: year 100 is not leap, 400 is.
        return date.Year % 4 == 0 && (date.Year % 100 != 0 || (date.Year % 400 == 0));
    }

    /// <summary>  
    /// 计算两个日期之间相差的天数  
    /// </summary>  
    /// <param name="dateTime1"></param>  
    /// <param name="dateTime2"></param>  
    /// <returns></returns>  
    public static int DateDiffDays(this DateTime dateTime1, DateTime dateTime2) {
        var dateDiff = 0;
        try {
            // Raw ticks are subtracted, so Kind is ignored: a Utc and a Local value with the same
            // clock reading differ by zero.
            var date1 = new TimeSpan(dateTime1.Ticks);
            var date2 = new TimeSpan(dateTime2.Ticks);
            var span = date1.Subtract(date2);
            // Positive when dateTime1 is later. Ceiling rounds toward positive infinity: 1.5 days
            // later gives 2, 1.5 days earlier gives -1.
            dateDiff = (int)Math.Ceiling(span.TotalDays);
        } catch {
            dateDiff = 0;
        }

        return dateDiff;
    }

    /// <summary>  
    /// 计算两个日期之间相差的秒数  
    /// </summary>  
    /// <param name="dateTime1"></param>  
    /// <param name="dateTime2"></param>  
    /// <returns></returns>  
    public static double DateDiffSeconds(this DateTime dateTime1, DateTime dateTime2) {
        double dateDiff = 0;
        try {
            var date1 = new TimeSpan(dateTime1.Ticks);
            var date2 = new TimeSpan(dateTime2.Ticks);
            var span = date1.Subtract(date2);
            // Signed and unrounded: dateTime1 2.5 s before dateTime2 gives -2.5.
            dateDiff = span.TotalSeconds;
        } catch {
            dateDiff = 0;
        }

        return dateDiff;
    }

    /// <summary>  
    /// 计算两个日期之间相差的毫秒数  
    /// </summary>  
    /// <param name="dateTime1"></param>  
    /// <param name="dateTime2"></param>  
    /// <returns></returns>  
    public static double DateDiffMilliseconds(this DateTime dateTime1, DateTime dateTime2) {
        double dateDiff = 0;
        try {
            var date1 = new TimeSpan(dateTime1.Ticks);
            var date2 = new TimeSpan(dateTime2.Ticks);
            var span = date1.Subtract(date2);
            dateDiff = span.TotalMilliseconds;
        } catch {
            dateDiff = 0;
        }

        return dateDiff;
    }

    /// <summary>
    /// C# prefers DateTime's instance ToString(string, IFormatProvider) over this extension, so
    /// this line does not recurse, and the extension is reached only as TimeHelper.ToString(time,
    /// format, lang).
    /// </summary>
    public static string ToString(this DateTime time, string format, CultureInfo lang) {
        return time.ToString(format, lang);
    }

    /// <summary>
    /// Likewise time.ToString(format) normally binds to the instance method with CurrentCulture;
    /// only the static call form gets CurrentUICulture.
    /// </summary>
    public static string ToString(this DateTime time, string format) {
        return time.ToString(format, CultureInfo.CurrentUICulture);
    }

    /// <summary>  
    /// 获取星期几（中文式星期格式）  
    /// </summary>  
    /// <param name="dateTime"></param>  
    /// <returns>星期几</returns>  
    public static string GetDayOfWeekCn(this DateTime dateTime) {
        // dddd is the full weekday name; culture names match case-insensitively, so zh-Cn resolves
        // to zh-CN.
        return dateTime.ToString("dddd", CultureInfo.CreateSpecificCulture("zh-Cn"));
    }

    /// <summary>  
    /// 获取星期几（英文格式）  
    /// </summary>  
    /// <param name="dateTime"></param>  
    /// <returns>星期几</returns>  
    public static string GetDayOfWeekEn(this DateTime dateTime) {
        return dateTime.ToString("dddd", CultureInfo.CreateSpecificCulture("en-Us"));
    }

    /// <summary>  
    /// 获取某一年有几周  
    /// </summary>  
    /// <returns></returns>  
    public static int GetWeekAmount(
        this DateTime dateTime,
        DayOfWeek firstDayOfWeek = DayOfWeek.Monday) {
        // Takes the week number of December 31 under CalendarWeekRule.FirstDay, where week 1
        // starts January 1 and each firstDayOfWeek opens a new week. Partial weeks at both ends
        // count, so the result is 53 or 54: a leap year whose January 1 falls the day before
        // firstDayOfWeek gives 54.
        var dt = new DateTime(dateTime.Year, 12, 31);
        GregorianCalendar gc = new GregorianCalendar();
        var num = gc.GetWeekOfYear(dt, CalendarWeekRule.FirstDay, firstDayOfWeek);
        return num;
    }

    /// <summary>  
    /// 获取某一年有几周  
    /// </summary>  
    /// <returns></returns>  
    public static int GetWeekAmount(
        this DateTime dateTime,
        int year,
        DayOfWeek firstDayOfWeek = DayOfWeek.Monday) {
        // The instance is not read; a year outside 1 to 9999 makes the constructor throw
        // ArgumentOutOfRangeException.
        var dt = new DateTime(year, 12, 31);
        GregorianCalendar gc = new GregorianCalendar();
        var num = gc.GetWeekOfYear(dt, CalendarWeekRule.FirstDay, firstDayOfWeek);
        return num;
    }

    /// <summary>  
    /// 指定时间处于那一年的第几周  
    /// </summary>  
    /// <param name="date"></param>  
    /// <param name="firstDayOfWeek"></param>  
    /// <returns></returns>  
    public static int WeekOfYear(
        this in DateTime date,
        DayOfWeek firstDayOfWeek = DayOfWeek.Monday) {
        // Under the FirstDay rule week 1 may be one day: with a Monday start and January 1 on a
        // Sunday, January 2 is week 2.
        GregorianCalendar gc = new GregorianCalendar();
        var weekOfYear = gc.GetWeekOfYear(date, CalendarWeekRule.FirstDay, firstDayOfWeek);
        return weekOfYear;
    }

    /// <summary>  
    /// 获取指定日期是一周中的哪一天(这里将 Monday 作为一个星期的开始,Sunday 作为一个星期的结束)  
    /// </summary>  
    /// <param name="dateTime"></param>  
    /// <returns></returns>  
    public static int GetDayOfWeekNum(this DateTime dateTime) {
        // DayOfWeek numbers Sunday 0 and Monday to Saturday 1 to 6; mapping 0 to 7 gives Monday 1
        // through Sunday 7.
        return Convert.ToInt16(dateTime.DayOfWeek) != 0 ? Convert.ToInt16(dateTime.DayOfWeek) : 7;
    }

    /// <summary>  
    /// 格式化日期  
    /// </summary>  
    /// <param name="datetime"></param>  
    /// <returns>返回日期格式(yyyy-MM-dd)</returns>  
    public static string FormatDate(DateTime? datetime, TimeZoneInfo? tz = null) {
        if (datetime == null) {
            return "";
        }

        return FormatDateString(datetime.Value, tz);
    }

    /// <summary>  
    /// 格式化时间  
    /// </summary>  
    /// <param name="datetime"></param>  
    /// <returns>返回时间格式(yyyy-MM-dd HH:mm:ss)</returns>  
    public static string FormatTime(DateTime? datetime, TimeZoneInfo? tz = null) {
        if (datetime == null) {
            return "";
        }

        return FormatTimeString(datetime.Value, tz);
    }

    public static string FormatDateString(this DateTime datetime, TimeZoneInfo? tz = null) {
        // ConvertTime throws ArgumentException for a Utc-kind value, since the source is the local
        // zone; with no tz both zones match and only formatting happens.
        return TimeZoneInfo.ConvertTime(datetime, sourceTimeZone: TimeZoneInfo.Local, destinationTimeZone: tz ?? TimeZoneInfo.Local).ToString("yyyy-MM-dd");
    }

    public static string FormatTimeString(this DateTime datetime, TimeZoneInfo? tz = null) {
        // In a custom format the colon is the current culture's time separator; HH is the 24-hour
        // clock.
        return TimeZoneInfo.ConvertTime(datetime, sourceTimeZone: TimeZoneInfo.Local, destinationTimeZone: tz ?? TimeZoneInfo.Local).ToString("yyyy-MM-dd HH:mm:ss");
    }

    /// <summary>
    /// Null or whitespace text returns an empty string. Convert.ToDateTime parses strings with the
    /// current culture; any failure, including a Utc-kind value rejected by FormatDateString, is
    /// caught and also yields an empty string.
    /// </summary>
    public static string FormatDate(object? datetime, TimeZoneInfo? tz = null) {
        try {
            if (string.IsNullOrWhiteSpace(datetime?.ToString())) {
                return "";
            }

            var date = Convert.ToDateTime(datetime);
            return FormatDateString(date, tz);
        } catch {
            return "";
        }
    }

    public static string FormatTime(object? datetime, TimeZoneInfo? tz = null) {
        try {
            if (string.IsNullOrWhiteSpace(datetime?.ToString())) {
                return "";
            }

            var date = Convert.ToDateTime(datetime);
            return FormatTimeString(date, tz);
        } catch {
            return "";
        }
    }

    public static DateTime MillisecondsUtcToDateTime(
        this long timeStamp,
        TimeZoneInfo? tz = null) {
        // Each millisecond is 10,000 ticks, so 1,500 lands one and a half seconds past the epoch,
        // read as UTC and shifted into tz or the local zone.
        var startTime = new DateTime(1970, 1, 1);
        var t = new TimeSpan(timeStamp * 10000);
        return TimeZoneInfo.ConvertTime(startTime.Add(t), sourceTimeZone: TimeZoneInfo.Utc, destinationTimeZone: tz ?? TimeZoneInfo.Local);
    }

    public static DateTime UtcToDateTime(
        this long timeStamp,
        TimeZoneInfo? tz = null) {
        var startTime = new DateTime(1970, 1, 1);
        // Same as MillisecondsUtcToDateTime with 10,000,000 ticks per second.
        var t = new TimeSpan(timeStamp * 10000000);
        return TimeZoneInfo.ConvertTime(startTime.Add(t),
            sourceTimeZone: TimeZoneInfo.Utc,
            destinationTimeZone: tz ?? TimeZoneInfo.Local);
    }

    /// <summary>  
    /// 将DateTime类型时间转换为Unix时间戳(毫秒)  
    /// </summary>  
    /// <param name="time"></param>  
    /// <returns></returns>  
    public static long DateTimeToMilliUnixTimestamp(this DateTime time) {
        // 621355968000000000 is the Unix epoch in ticks. ToUniversalTime treats Unspecified as
        // local. Integer division truncates toward zero, so pre-epoch times round toward the
        // epoch.
        return (time.ToUniversalTime().Ticks - 621355968000000000) / 10000;
    }

    /// <summary>
    /// Same as DateTimeToMilliUnixTimestamp per second: 1.9 s past the epoch gives 1.
    /// </summary>
    public static long DateTimeToUnixTimestamp(this DateTime time) {
        // unix时间戳应该是01/01/1970 - 01/19/2038的秒数  
        return (time.ToUniversalTime().Ticks - 621355968000000000) / 10000000;
    }

    /// <summary>  
    /// UTC时间戳(10位数)  
    /// </summary>  
    /// <returns></returns>  
    public static long GetTimeStamp() {
        // Convert.ToInt64 rounds to nearest rather than truncating, so 100.6 elapsed seconds give
        // 101 where DateTimeToUnixTimestamp gives 100.
        return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
    }

    /// <summary>  
    /// UTC时间戳(13位数)  
    /// </summary>  
    /// <returns></returns>  
    public static long GetMilliTimeStamp() {
        return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds);
    }

    /// <summary>  
    ///  秒转 天 小时 分 秒  
    /// </summary>  
    /// <param name="ms"></param>  
    /// <returns></returns>  
    public static string SecondToTimeString(this long ms) {
        // Scales seconds to milliseconds and reuses MilliSecondToTimeString.
        return MilliSecondToTimeString(ms * 1000);
    }

    /// <summary>  
    ///  毫秒转 天 小时 分 秒  
    /// </summary>  
    /// <param name="ms"></param>  
    /// <returns></returns>  
    public static string MilliSecondToTimeString(this long ms) {
        const int second = 1000;
        const int minute = second * 60;
        const int hour = minute * 60;
        const int day = hour * 24;
        // Whole days come off first, then hours, minutes and seconds from each remainder; leftover
        // milliseconds are dropped. 90,061,000 ms is 1 day, 1 hour, 1 minute and 1 second.
        var days = ms / day;
        var hours = (ms - (days * day)) / hour;
        var minutes = (ms - (days * day) - (hours * hour)) / minute;
        var seconds = (ms - (days * day) - (hours * hour) - (minutes * minute)) / second;

        // Values under 10 get one leading zero and larger ones print in full, so the example above
        // becomes 01 天 01 小时 01 分 01 秒 and 123 days stays 123.
        var day_str = days >= 10 ? days.ToString() : ("0" + days);
        var hour_str = hours >= 10 ? hours.ToString() : ("0" + hours);
        var minute_str = minutes >= 10 ? minutes.ToString() : ("0" + minutes);
        var second_str = seconds >= 10 ? seconds.ToString() : ("0" + seconds);
        return string.Format("{0} 天 {1} 小时 {2} 分 {3} 秒", day_str, hour_str, minute_str, second_str);
    }

    /// <summary>  
    /// 计算秒数转成 分鐘:秒   
    /// </summary>  
    /// <param name="sec">时长大小</param>  
    /// <returns></returns>  
    public static string SecondToTimeString2(this long sec) {
        // Convert.ToInt32 throws OverflowException outside int range. Parts are unpadded: 3725
        // gives 1:2'5", 125 gives 2'5", 45 gives 45"; days fold into hours, so 90000 gives
        // 25:0'0".
        TimeSpan sp = new TimeSpan(0, 0, Convert.ToInt32(sec));
        string showTime = "";
        if (sp.TotalHours >= 1) {
            showTime += (sp.Days * 24 + sp.Hours).ToString() + ":" + sp.Minutes.ToString() + "'" + sp.Seconds.ToString() + "\"";
        } else if (sp.Hours == 0 && sp.Minutes > 0) {
            showTime = sp.Minutes.ToString() + "'" + sp.Seconds.ToString() + "\"";
        } else {
            showTime = sp.Seconds.ToString() + "\"";
        }

        return showTime;
    }

    public static string ConvertToSnsDateString(this DateTime value) {
        DateTime now = DateTime.Now;
        // Compared with local DateTime.Now regardless of Kind; a future value gets the full date.
        if (now < value) {
            return value.ToString("yyyy-MM-dd");
        }

        TimeSpan ts = now - value;
        // Checks run in order with truncated counts: under 10 minutes the fixed just-now text,
        // then minutes, hours under 24, days under 5 (30 hours ago gives 1 天前), then MM-dd within
        // this year.
        if (ts.TotalMinutes < 10) {
            return "刚刚";
        }

        if (ts.TotalMinutes >= 10 && ts.TotalMinutes < 60) {
            return ((int)ts.TotalMinutes).ToString() + " 分钟前";
        }

        if (ts.TotalHours < 24) {
            return ((int)ts.TotalHours).ToString() + " 小时前";
        }

        if (ts.TotalDays < 5) {
            return ((int)ts.TotalDays).ToString() + " 天前";
        }

        if (value.Year == now.Year) {
            return value.ToString("MM-dd");
        }

        return value.ToString("yyyy-MM-dd");
    }

    public static string ConvertToSnsDateString(this DateTime? value) {
        if (value != null) {
            return ConvertToSnsDateString(value.Value);
        }

        return string.Empty;
    }

    public static string ConvertToSnsTimeString(this DateTime value) {
        DateTime now = DateTime.Now;
        if (now < value) {
            return value.ToString("yyyy-MM-dd HH:mm:ss");
        }

        TimeSpan ts = now - value;
        if (ts.TotalMinutes < 10) {
            return "刚刚";
        }

        if (ts.TotalMinutes >= 10 && ts.TotalMinutes < 60) {
            return ((int)ts.TotalMinutes).ToString() + " 分钟前";
        }

        if (ts.TotalHours < 24) {
            return ((int)ts.TotalHours).ToString() + " 小时前";
        }

        // Reached only after the under-24-hours case: at 10:00, 08:00 yesterday gives 昨天08:00:00
        // while 11:00 yesterday gave 23 小时前. Chinese characters in the format are copied
        // literally.
        if (value.Date == now.AddDays(-1).Date) {
            return value.ToString("昨天HH:mm:ss");
        }

        if (ts.TotalDays < 5) {
            return ((int)ts.TotalDays).ToString() + " 天前";
        }

        if (value.Year == now.Year) {
            return value.ToString("MM-dd HH:mm:ss");
        }

        return value.ToString("yyyy-MM-dd HH:mm:ss");
    }

    public static string ConvertToSnsTimeString(this DateTime? value) {
        if (value != null) {
            return ConvertToSnsTimeString(value.Value);
        }

        return string.Empty;
    }
}
