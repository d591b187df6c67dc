/*
 * Extension methods that turn strings and struct values into numbers, booleans, dates, bytes and
 * enum values, and back into normalised strings. Most target types have two forms. One is nullable
 * and yields null on failure; the other takes a caller-supplied default and yields that instead.
 * The XString variants call the nullable form and format its result. String overloads return early
 * on null and then hand the text to the framework Parse methods inside try/catch, so parse errors
 * become null or the default rather than exceptions. Struct overloads first print the value with
 * ToString and then parse that text, so their result depends on how the value prints in the
 * current culture. Comma-split list readers, a GMT date reader and a null-aware string comparison
 * sit alongside them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
namespace Clarity.Framework.Helper
{
    /// <summary>
    /// 提供类型转换辅助方法的静态类，支持字符串、数值类型和自定义枚举类型的安全转换操作
    /// 所有转换方法均包含异常处理，转换失败时可以返回默认值或可空类型的 null 值
    /// 日期时间转换支持多种格式，包括常见的数字格式(yyyyMMdd 等)和标准日期字符串
    /// </summary>
    /// <remarks>
    /// 使用示例：
    /// <code>
    /// // 字符串转数值类型
    /// string str = "123";
    /// int? num1 = str.ConvertToInt();          // 转换为可空 int，结果：123
    /// int num2 = str.ConvertToInt(0);          // 转换为 int，失败返回 0，结果：123
    /// 
    /// // 数值类型转字符串
    /// int number = 123;
    /// string str1 = number.ConvertToString();  // 转换为字符串，结果："123"
    /// 
    /// // 枚举类型转换
    /// enum Status { Active = 1, Inactive = 0 }
    /// string statusStr = "1";
    /// Status? status1 = statusStr.ConvertToEnum&lt;Status&gt;();     // 转换为可空枚举，结果：Status.Active
    /// Status status2 = statusStr.ConvertToEnum(Status.Inactive); // 转换为枚举，失败返回默认值，结果：Status.Active
    /// 
    /// // 日期时间转换
    /// string dateStr = "20230101120000";
    /// DateTime? dateTime = dateStr.ConvertToDateTime();  // 转换为可空 DateTime，结果：2023年1月1日12:00:00
    /// 
    /// // 字符串列表转换
    /// string idList = "1,2,3";
    /// IList&lt;int&gt; ids = idList.GetIntList();  // 转换为整型列表，结果：[1,2,3]
    /// </code>
    /// </remarks>
    /// <example>
    /// <code>
    /// // 基础类型转换示例
    /// string str = "123.45";
    /// decimal? dec = str.ConvertToDecimal();           // 转换为可空 decimal
    /// decimal dec2 = str.ConvertToDecimal(0.0m);      // 转换为 decimal，失败返回 0
    /// 
    /// // 日期时间转换示例
    /// string date = "202301011200";
    /// DateTime? dt = date.ConvertToDateTime();        // 转换为可空 DateTime
    /// 
    /// // GMT 时间转换示例
    /// string gmt = "Wed, 31 Jan 2024 02:50:58 GMT";
    /// DateTime dateTime = ConvertHelper.GMTConvertToDateTime(gmt);
    /// 
    /// // 枚举转换示例
    /// string status = "1";
    /// Status? state = status.ConvertToEnum&lt;Status&gt;();      // 转换为可空枚举
    /// Status state2 = status.ConvertToEnum(Status.Inactive); // 转换为枚举，失败返回默认值
    /// </code>
    /// </example>
    public static class ConvertHelper
    {
        #region 数值扩展
        /// <summary>
        /// 将数据转换为 String 类型
        /// </summary>
        /// <returns>转换后的的数据</returns>
        public static string ConvertToString(this string this_)
        {
            // A null input gives null. Any other string is passed to the two-argument overload
            // with an empty default, which hands the same string back.
            if (this_ == null) return null;
            // This binds to the string overload below and not to the generic one, because string
            // does not meet the struct constraint.
            return this_.ConvertToString("");
        }
        /// <summary>
        /// 将数据转换为 String 类型
        /// </summary>
        /// <param name="this_">转换的对象</param>
        /// <param name="_default">转换失败时的默认值</param>
        /// <returns>转换后的的数据</returns>
        public static string? ConvertToString(this string? this_, string? _default)
        {
            // Null in gives null out. Any other string comes back as it was, so "" returns "" and
            // "abc" returns "abc".
            if (this_ == null) return null;
            return this_ ?? "";
        }
        /// <summary>
        /// 将数据转换为 decimal 的字符串
        /// </summary>
        /// <returns>转换后的的数据</returns>
        public static string? ConvertToDecimalString(this string? this_)
        {
            // This round-trips through ConvertToDecimal, so the output is the parsed value
            // reformatted in the current culture. " 12.50 " becomes "12.50" because decimal keeps
            // the scale, and text that fails to parse gives null.
            if (this_ == null) return null;
            var dis = this_.ConvertToDecimal();
            return dis is null ? null : dis.ToString();
        }

        /// <summary>
        /// 将数据转换为 decimal 类型
        /// </summary>
        /// <returns>转换后的的数据</returns>
        public static decimal? ConvertToDecimal(this string? this_)
        {
            // Null returns null without attempting a parse. Empty or whitespace text reaches
            // decimal.Parse, which throws, and the catch turns that into null as well.
            if (this_ is null)
            {
                return null;
            }
            try
            {
                var data = this_ ?? "";
                // decimal.Parse uses NumberStyles.Number and the current culture, so surrounding
                // spaces, a sign and group separators are accepted but exponents are not: "1e3"
                // gives null. Under an en-US culture "1,5" reads as 15, because the comma is taken
                // as a group separator.
                return decimal.Parse(data);
            }
            catch
            {
                // Every exception type lands here as null, including FormatException for bad text
                // and OverflowException for values beyond decimal's range.
                return null;
            }
        }
        /// <summary>
        /// 将数据转换为 decimal 类型
        /// </summary>
        /// <param name="this_">转换的对象</param>
        /// <param name="_default">转换失败时的默认值</param>
        /// <returns>转换后的的数据</returns>
        public static decimal ConvertToDecimal(this string? this_, decimal _default)
        {
            // This is the same parse as the nullable overload. Null and every failure return
            // _default instead of null, so "abc".ConvertToDecimal(0m) is 0.
            if (this_ is null)
            {
                return _default;
            }
            try
            {
                var data = this_ ?? "";
                return decimal.Parse(data);
            }
            catch
            {
                return _default;
            }
        }
        /// <summary>
        /// 将数据转换为 short 的字符串
        /// </summary>
        /// <returns>转换后的的数据</returns>
        public static string? ConvertToShortString(this string? this_)
        {
            // The text is normalised through ConvertToShort: "  -7 " becomes "-7". "40000"
            // overflows short's range of -32768 to 32767 and yields null.
            if (this_ == null) return null;
            var dis = this_.ConvertToShort();
            return dis is null ? null : dis.ToString();
        }
        /// <summary>
        /// 将数据转换为 short 类型
        /// </summary>
        /// <returns>转换后的的数据</returns>
        public static short? ConvertToShort(this string? this_)
        {
            if (this_ is null)
            {
                return null;
            }
            try
            {
                var data = this_ ?? "";
                // short.Parse uses NumberStyles.Integer. It allows surrounding whitespace and a
                // leading sign, but no decimal point or group separator, so "12.0" and "1,000"
                // both fail.
                return short.Parse(data);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 将数据转换为 short 类型
        /// </summary>
        /// <param name="this_">转换的对象</param>
        /// <param name="_default">转换失败时的默认值</param>
        /// <returns>转换后的的数据</returns>
        public static short ConvertToShort(this string? this_, short _default)
        {
            // Null and any parse failure return _default, so "x".ConvertToShort(-1) gives -1 while
            // " 5 " gives 5.
            if (this_ is null)
            {
                return _default;
            }
            try
            {
                var data = this_ ?? "";
                return short.Parse(data);
            }
            catch
            {
                return _default;
            }
        }
        /// <summary>
        /// 将数据转换为 Int 的字符串
        /// </summary>
        /// <returns>转换后的的数据</returns>
        public static string? ConvertToIntString(this string? this_)
        {
            // "007" parses to 7 and comes back as "7". "2147483648", one past int.MaxValue,
            // overflows and gives null.
            if (this_ == null) return null;
            var dis = this_.ConvertToInt();
            return dis is null ? null : dis.ToString();
        }
        /// <summary>
        /// 将数据转换为 Int 类型
        /// </summary>
        /// <returns>转换后的的数据</returns>
        public static int? ConvertToInt(this string? this_)
        {
            if (this_ is null)
            {
                return null;
            }
            try
            {
                // ToString on a string returns the same text, so this is int.Parse on the input
                // under NumberStyles.Integer. "3.0" therefore fails even though its value is
                // integral.
                var data = this_.ToString() ?? "";
                return int.Parse(data);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 将数据转换为 Int 类型
        /// </summary>
        /// <param name="this_">转换的对象</param>
        /// <param name="_default">转换失败时的默认值</param>
        /// <returns>转换后的的数据</returns>
        public static int ConvertToInt(this string? this_, int _default)
        {
            // Null, blank, non-numeric and out-of-range text all return _default, e.g.
            // "abc".ConvertToInt(-1) is -1.
            if (this_ is null)
            {
                return _default;
            }
            try
            {
                var data = this_.ToString() ?? "";
                return int.Parse(data);
            }
            catch
            {
                return _default;
            }
        }
        /// <summary>
        /// 将数据转换为 long 的字符串
        /// </summary>
        /// <returns>转换后的的数据</returns>
        public static string? ConvertToLongString(this string? this_)
        {
            // "9223372036854775808", one past long.MaxValue, overflows and gives null. Leading
            // zeros and spaces are dropped in the output.
            if (this_ == null) return null;
            var dis = this_.ConvertToLong();
            return dis is null ? null : dis.ToString();
        }
        /// <summary>
        /// 将数据转换为 long 类型
        /// </summary>
        /// <returns>转换后的的数据</returns>
        public static long? ConvertToLong(this string? this_)
        {
            if (this_ is null)
            {
                return null;
            }
            try
            {
                // long.Parse follows the same integer rules as the int overload: an optional sign
                // and whitespace, and no decimal point or group separator.
                var data = this_.ToString() ?? "";
                return long.Parse(data);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 将数据转换为 long 类型
        /// </summary>
        /// <param name="this_">转换的对象</param>
        /// <param name="_default">转换失败时的默认值</param>
        /// <returns>转换后的的数据</returns>
        public static long ConvertToLong(this string? this_, long _default)
        {
            // Null and every parse failure return _default.
            if (this_ is null)
            {
                return _default;
            }
            try
            {
                var data = this_.ToString() ?? "";
                return long.Parse(data);
            }
            catch
            {
                return _default;
            }
        }
        /// <summary>
        /// 将数据转换为 ushort 的字符串
        /// </summary>
        /// <returns>转换后的的数据</returns>
        public static string? ConvertToUShortString(this string? this_)
        {
            // The output is the ushort value reformatted. Text outside 0 to 65535, such as "-1" or
            // "70000", gives null.
            if (this_ == null) return null;
            var dus = this_.ConvertToUShort();
            return dus is null ? null : dus.ToString();
        }
        /// <summary>
        /// ushort
        /// </summary>
        /// <returns>转换后的的数据</returns>
        public static ushort? ConvertToUShort(this string? this_)
        {
            if (this_ is null)
            {
                return null;
            }
            try
            {
                var data = this_.ToString() ?? "";
                // ushort.Parse accepts only values from 0 to 65535. A negative number overflows,
                // and the catch turns it into null.
                return ushort.Parse(data);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// ushort
        /// </summary>
        /// <param name="this_">转换的对象</param>
        /// <param name="_default">转换失败时的默认值</param>
        /// <returns>转换后的的数据</returns>
        public static ushort ConvertToUShort(this string? this_, ushort _default)
        {

            // Null and any failure, including out-of-range text, return _default.
            if (this_ is null)
            {
                return _default;
            }
            try
            {
                var data = this_.ToString() ?? "";
                return ushort.Parse(data);
            }
            catch
            {
                return _default;
            }
        }

        /// <summary>
        /// 将数据转换为 uint 的字符串
        /// </summary>
        /// <returns>转换后的的数据</returns>
        public static string? ConvertToUIntString(this string? this_)
        {
            // The output is the uint value reformatted. Anything outside 0 to 4294967295 gives
            // null.
            if (this_ == null) return null;
            var duis = this_.ConvertToUInt();
            return duis is null ? null : duis.ToString();
        }
        /// <summary>
        /// uint
        /// </summary>
        /// <returns>转换后的的数据</returns>
        public static uint? ConvertToUInt(this string? this_)
        {
            if (this_ is null)
            {
                return null;
            }
            try
            {
                var data = this_.ToString() ?? "";
                // uint.Parse uses integer rules, so a sign is read but a negative value overflows
                // and is caught.
                return uint.Parse(data);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// uint
        /// </summary>
        /// <param name="this_">转换的对象</param>
        /// <param name="_default">转换失败时的默认值</param>
        /// <returns>转换后的的数据</returns>
        public static uint ConvertToUInt(this string? this_, uint _default)
        {
            // Null and every failure return _default.
            if (this_ is null)
            {
                return _default;
            }
            try
            {
                var data = this_.ToString() ?? "";
                return uint.Parse(data);
            }
            catch
            {
                return _default;
            }
        }

        /// <summary>
        /// 将数据转换为 ulong 的字符串
        /// </summary>
        /// <returns>转换后的的数据</returns>
        public static string? ConvertToULongString(this string? this_)
        {
            // The output is the ulong value reformatted. Negative text and text with a decimal
            // point give null.
            if (this_ == null) return null;
            var dus = this_.ConvertToULong();
            return dus is null ? null : dus.ToString();
        }

        /// <summary>
        /// ulong
        /// </summary>
        /// <returns>转换后的的数据</returns>
        public static ulong? ConvertToULong(this string? this_)
        {
            if (this_ is null)
            {
                return null;
            }
            try
            {
                var data = this_.ToString() ?? "";
                // ulong.Parse covers 0 to 18446744073709551615; anything larger overflows into the
                // catch.
                return ulong.Parse(data);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// ulong
        /// </summary>
        /// <param name="this_">转换的对象</param>
        /// <param name="_default">转换失败时的默认值</param>
        /// <returns>转换后的的数据</returns>
        public static ulong ConvertToULong(this string? this_, ulong _default)
        {
            // Null and every failure return _default.
            if (this_ is null)
            {
                return _default;
            }
            try
            {
                var data = this_.ToString() ?? "";
                return ulong.Parse(data);
            }
            catch
            {
                return _default;
            }
        }
        /// <summary>
        /// 将数据转换为 float 的字符串
        /// </summary>
        /// <returns>转换后的的数据</returns>
        public static string? ConvertToFloatString(this string? this_)
        {
            // float keeps only about seven significant digits, so long numeric text comes back
            // rounded rather than as written.
            if (this_ == null) return null;
            var dus = this_.ConvertToFloat();
            return dus is null ? null : dus.ToString();
        }
        /// <summary>
        /// float
        /// </summary>
        /// <returns>转换后的的数据</returns>
        public static float? ConvertToFloat(this string? this_)
        {
            if (this_ is null)
            {
                return null;
            }
            try
            {
                var data = this_.ToString() ?? "";
                // float.Parse uses NumberStyles.Float with AllowThousands and the current culture.
                // Unlike the decimal overload, it accepts an exponent, so "1e3" gives 1000.
                return float.Parse(data);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// float
        /// </summary>
        /// <param name="this_">转换的对象</param>
        /// <param name="_default">转换失败时的默认值</param>
        /// <returns>转换后的的数据</returns>
        public static float ConvertToFloat(this string? this_, float _default)
        {

            // Null and every failure return _default.
            if (this_ is null)
            {
                return _default;
            }
            try
            {
                var data = this_.ToString() ?? "";
                return float.Parse(data);
            }
            catch
            {
                return _default;
            }
        }
        /// <summary>
        /// 将数据转换为 double 的字符串
        /// </summary>
        /// <returns>转换后的的数据</returns>
        public static string? ConvertToDoubleString(this string? this_)
        {

            // The text is reformatted through double. "1e3" comes back as "1000", and the decimal
            // separator follows the current culture.
            if (this_ == null) return null;
            var dus = this_.ConvertToDouble();
            return dus is null ? null : dus.ToString();
        }
        /// <summary>
        /// double
        /// </summary>
        /// <returns>转换后的的数据</returns>
        public static double? ConvertToDouble(this string? this_)
        {
            if (this_ is null)
            {
                return null;
            }
            try
            {
                var data = this_.ToString() ?? "";
                // double.Parse reads exponents and group separators under the current culture, so
                // the same text can give different numbers on machines with different culture
                // settings.
                return double.Parse(data);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// double
        /// </summary>
        /// <param name="this_">转换的对象</param>
        /// <param name="_default">转换失败时的默认值</param>
        /// <returns>转换后的的数据</returns>
        public static double ConvertToDouble(this string? this_, double _default)
        {
            // Null and every failure return _default.
            if (this_ is null)
            {
                return _default;
            }
            try
            {
                var data = this_.ToString() ?? "";
                return double.Parse(data);
            }
            catch
            {
                return _default;
            }
        }
        /// <summary>
        /// 将数据转换为 bool 的字符串
        /// </summary>
        /// <returns>转换后的的数据</returns>
        public static string? ConvertToBoolString(this string? this_)
        {
            // The result is "True" or "False" for text that bool.Parse accepts, and null
            // otherwise.
            if (this_ == null) return null;
            var dus = this_.ConvertToBool();
            return dus is null ? null : dus.ToString();
        }
        /// <summary>
        /// bool
        /// </summary>
        /// <returns>转换后的的数据</returns>
        public static bool? ConvertToBool(this string? this_)
        {
            if (this_ is null)
            {
                return null;
            }
            try
            {
                var data = this_.ToString() ?? "";
                // bool.Parse accepts only "true" or "false" in any letter case, with surrounding
                // whitespace allowed. "1", "yes" and "" fail and give null.
                return bool.Parse(data);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// bool
        /// </summary>
        /// <param name="this_">转换的对象</param>
        /// <param name="_default">转换失败时的默认值</param>
        /// <returns>转换后的的数据</returns>
        public static bool ConvertToBool(this string? this_, bool _default)
        {
            // Null and unrecognised text such as "0" return _default.
            if (this_ is null)
            {
                return _default;
            }
            try
            {
                var data = this_.ToString() ?? "";
                return bool.Parse(data);
            }
            catch
            {
                return _default;
            }
        }

        /// <summary>
        /// 将字符串转换为 DateTime 的字符串
        /// </summary>
        /// <returns>转换后的的数据</returns>
        public static string? ConvertToDateTimeString(this string? this_)
        {
            // The parsed DateTime is formatted with ToString(), which uses the current culture's
            // general date and time pattern.
            if (this_ == null) return null;
            var dus = this_.ConvertToDateTime();
            return dus is null ? null : dus.ToString();
        }
        /// <summary>
        /// 将字符串转换为 DateTime?
        /// </summary>
        /// <returns>转换后的的数据</returns>
        public static DateTime? ConvertToDateTime(this string? this_)
        {
            if (this_ == null) return null;
            try
            {
                var data = this_ ?? "";
                // Empty or whitespace text skips all parsing. It returns null from the line after
                // this block rather than through the catch.
                if (!string.IsNullOrWhiteSpace(data))
                {
                    // Any hyphen or slash sends the text to DateTime.Parse with the current
                    // culture, so separated forms such as yyyy-MM-dd are read there. For slash
                    // forms, the order of day and month depends on that culture.
                    if (data.Contains('-') || data.Contains('/'))
                    {
                        return DateTime.Parse(data);    //返回的都是本地时间格式
                    }
                    // Digit-only text is matched by its length to a compact pattern, and fields it
                    // lacks take their lowest value. An 8-character string is read as yyyyMMdd at
                    // midnight, and a 6-character string as yyyyMM on the first day of that month.
                    switch (data.Length)
                    {
                        case 4:
                            // The 4-character form gives the first day of January of that year at
                            // midnight.
                            return DateTime.ParseExact(data, "yyyy", CultureInfo.CurrentCulture);
                        case 6:
                            return DateTime.ParseExact(data, "yyyyMM", CultureInfo.CurrentCulture);
                        case 8:
                            return DateTime.ParseExact(data, "yyyyMMdd", CultureInfo.CurrentCulture);
                        case 10:
                            return DateTime.ParseExact(data, "yyyyMMddHH", CultureInfo.CurrentCulture);
                        case 12:
                            return DateTime.ParseExact(data, "yyyyMMddHHmm", CultureInfo.CurrentCulture);
                        case 14:
                            return DateTime.ParseExact(data, "yyyyMMddHHmmss", CultureInfo.CurrentCulture);
                        // Any length other than 4, 6, 8, 10, 12 or 14 is still tried against the
                        // 14-character pattern, which cannot match it, so the parse throws and the
                        // catch returns null.
                        default:
                            return DateTime.ParseExact(data, "yyyyMMddHHmmss", CultureInfo.CurrentCulture);
                    }
                }
                // Only blank text reaches this line; every other path returns from inside the
                // branch or the catch.
                return null;
            }
            catch
            {
                // Invalid fields also end here, such as month 13 in a 6-character string, or text
                // padded with spaces, since the spaces change its length and break the exact
                // pattern.
                return null;
            }
        }
        /// <summary>
        /// 将字符串转换为 DateTime
        /// </summary>
        /// <param name="this_">转换的对象</param>
        /// <param name="_default">转换失败时的默认值</param>
        /// <returns>转换后的的数据</returns>
        public static DateTime ConvertToDateTime(this string? this_, DateTime _default)
        {
            // Null, blank text and every parse failure return _default. The chain of parses is the
            // same as in the nullable overload.
            if (this_ is null)
            {
                return _default;
            }
            try
            {
                var data = this_ ?? "";
                if (!string.IsNullOrWhiteSpace(data))
                {
                    // Separated text goes to DateTime.Parse with the current culture.
                    if (data.Contains('-') || data.Contains('/'))
                    {
                        return DateTime.Parse(data);    //返回的都是本地时间格式
                    }
                    // Digit-only text is matched by length to a fixed pattern. A 12-character
                    // string, for example, is read as yyyyMMddHHmm.
                    switch (data.Length)
                    {
                        case 4:
                            return DateTime.ParseExact(data, "yyyy", CultureInfo.CurrentCulture);
                        case 6:
                            return DateTime.ParseExact(data, "yyyyMM", CultureInfo.CurrentCulture);
                        case 8:
                            return DateTime.ParseExact(data, "yyyyMMdd", CultureInfo.CurrentCulture);
                        case 10:
                            return DateTime.ParseExact(data, "yyyyMMddHH", CultureInfo.CurrentCulture);
                        case 12:
                            return DateTime.ParseExact(data, "yyyyMMddHHmm", CultureInfo.CurrentCulture);
                        case 14:
                            return DateTime.ParseExact(data, "yyyyMMddHHmmss", CultureInfo.CurrentCulture);
                        // Other lengths cannot match this 14-character pattern, so the parse
                        // throws and the catch returns _default.
                        default:
                            return DateTime.ParseExact(data, "yyyyMMddHHmmss", CultureInfo.CurrentCulture);
                    }
                }
                return _default;
            }
            catch
            {
                return _default;
            }
        }
        /// <summary>
        /// 将GMT类型的时间字符串解析为标准的Datetime类型 如：Wed, 31 Jan 2024 02:50:58 GMT
        /// </summary>
        /// <param name="gmt"></param>
        /// <returns>标准时间Datetime</returns>
        public static DateTime GMTConvertToDateTime(string gmt)
        {
            // MinValue is the result when every attempt fails, or when gmt is null. In that case
            // Contains throws NullReferenceException, which the empty catch swallows, so callers
            // must test for DateTime.MinValue instead of catching exceptions.
            var data = DateTime.MinValue;
            
                try
                {
                    string dateFormat = "";
                    // A trailing parenthesised zone name with exactly this text, including its
                    // leading space, is removed so that it cannot break the exact pattern used
                    // below.
                    if (gmt.Contains(" (中国标准时间)"))
                    {
                        gmt = gmt.Replace(" (中国标准时间)", "");
                    }
                    // Text containing "+0" anywhere is treated as an offset form. The literal GMT
                    // is deleted so that an offset such as +0800 follows the time directly and
                    // lines up with the zzz token. Offsets written as -0500, or starting +1, do
                    // not contain "+0" and go to the else branch with GMT left in.
                    if (gmt.IndexOf("+0") != -1)
                    {
                        gmt = gmt.Replace("GMT", "");
                        // The pattern is: abbreviated day name, abbreviated month name, day
                        // without a leading zero, four-digit year, 24-hour time with literal
                        // colons, then the offset. Parsing with the invariant culture makes
                        // English day and month names match whatever the machine's language.
                        dateFormat = @"ddd MMM d yyyy HH':'mm':'ss zzz";
                    }
                    if (dateFormat != "")
                    {
                        // AdjustToUniversal shifts the parsed time by its offset into UTC, and
                        // ToLocalTime then moves it to the machine's zone. For example, 10:00 at
                        // +08:00 becomes 02:00 UTC and then the local equivalent.
                        data = DateTime.ParseExact(gmt, dateFormat, System.Globalization.CultureInfo.InvariantCulture,System.Globalization.DateTimeStyles.AdjustToUniversal);
                        data = data.ToLocalTime();
                    }
                    else
                    {
                        // Everything else, including the RFC 1123 form shown in the summary, goes
                        // to Convert.ToDateTime, which parses with the current culture. A trailing
                        // GMT marks the value as UTC, so the result comes back converted to local
                        // time.
                        data = Convert.ToDateTime(gmt);
                    }
                }
                catch
                {
                }
            
            // The result is either a parsed time in local time or MinValue; no exception escapes
            // this method.
            return data;
        }
        /// <summary>
        /// 转化：string to byte
        /// </summary>
        /// <param name="this_">要处理的字符串</param>
        /// <returns></returns>
        public static byte? ConvertToByte(this string? this_)
        {
            // Null returns null before any conversion is attempted.
            if (this_ is null)
            {
                return null;
            }
            try
            {
                var data = this_ ?? "";
                // Convert.ToByte(string) parses with the current culture and integer rules. "255"
                // gives 255, while "256", "-1" and "1.0" throw.
                return Convert.ToByte(data);
            }
            catch
            {
                // The fallback parses the same text with byte.TryParse. When that also fails, the
                // result is null rather than an exception.
                if (byte.TryParse(this_.ToString() ?? "", out var result))
                {
                    return result;
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// 转化：string to byte
        /// </summary>
        /// <param name="this_">要处理的字符串</param>
        /// <param name="_default">转换失败时的默认值</param>
        /// <returns></returns>
        public static byte ConvertToByte(this string? this_, byte _default = 0)
        {
            // A call such as "5".ConvertToByte() with no argument binds to the nullable overload
            // above, because that candidate needs no optional parameter filled in. This form is
            // chosen only when a default is passed explicitly.
            if (this_ is null)
            {
                return _default;
            }
            try
            {
                var data = this_ ?? "";
                return Convert.ToByte(data);
            }
            catch
            {
                // If Convert.ToByte threw, the same text is tried once more with TryParse. Text
                // that is still out of range or malformed gives _default.
                if (byte.TryParse(this_.ToString() ?? "", out var result))
                {
                    return result;
                }
                else
                {
                    return _default;
                }
            }
        }

        #endregion

        #region 枚举转化
        /// <summary>
        /// 将数据转换为 string 类型(枚举的名称字符串)
        /// </summary>
        /// <typeparam name="EnumType">枚举类型</typeparam>
        /// <returns>转换后的数据</returns>
        public static string? ConvertToEnumString<EnumType>(this string? this_) where EnumType : Enum
        {
            // For a concrete enum, ConvertToEnum returns the zero value rather than null when a
            // parse fails. This method then returns that value's name, or "0" when no member is
            // zero. With the summary's Status, "1" gives "Active" and "7" gives "7", since an
            // unnamed value prints as its number.
            if (this_ == null) return null;
            var _ret = this_.ConvertToEnum<EnumType>();
            return _ret is null ? null : _ret.ToString();
        }
        /// <summary>
        /// 将数据转换为 EnumType? 类型
        /// </summary>
        /// <typeparam name="EnumType">枚举类型</typeparam>
        /// <returns>转换后的数据</returns>
        public static EnumType? ConvertToEnum<EnumType>(this string? this_) where EnumType : Enum
        {
            // Null input returns default(EnumType). Because EnumType is constrained only to Enum,
            // EnumType? adds no Nullable wrapper for a concrete enum, so this is the zero value
            // and not null.
            if (this_ is null)
            {
                return default;
            }
            // Every concrete enum type reports IsEnum as true. Only System.Enum itself, used as
            // EnumType, reaches the else branch.
            if (typeof(EnumType).IsEnum) //转换枚举
            {
                // The trimmed text is used for both the numeric attempt and the name lookup, so "
                // 1 " and " active " are handled alike.
                var data = (this_ ?? "").Trim();
                try
                {
                    // A number gives that value even when no member has it, e.g. "7" yields
                    // (Status)7; no check against the defined members is made.
                    object? _ret = null;
                    try
                    {
                        // Numeric text is tried first and boxed as EnumType, whatever the enum's
                        // underlying type.
                        _ret = Enum.ToObject(typeof(EnumType), int.Parse(data));
                    }
                    catch
                    {
                        // Names match case-insensitively, so "active" and "ACTIVE" both give
                        // Active, and a comma list such as "A, B" combines flag members. Numeric
                        // text beyond int range also arrives here, and Enum.Parse reads it as a
                        // number.
                        _ret = Enum.Parse(typeof(EnumType), data, true);
                    }
                    // Both successful paths produce a boxed value of EnumType, so this cast
                    // unboxes it directly.
                    return (EnumType?)_ret;
                }
                catch
                {
                    // Both attempts failed, e.g. "abc" when no member has that name, so the zero
                    // value is returned.
                    return default(EnumType);
                }
            }
            else //强制转换
            {
                try
                {
                    return (EnumType)(object)this_;
                }
                catch
                {
                    return default(EnumType);
                }
            }
        }
        /// <summary>
        /// 将数据转换为 EnumType? 类型
        /// </summary>
        /// <typeparam name="EnumType">枚举类型</typeparam>
        /// <param name="this_">转换的对象</param>
        /// <param name="_default">转换失败时的默认值</param>
        /// <returns>转换后的数据</returns>
        public static EnumType ConvertToEnum<EnumType>(this string? this_, EnumType _default) where EnumType : Enum
        {
            // Null input returns _default without touching the text.
            if (this_ is null)
            {
                return _default;
            }
            // data starts as _default and is overwritten only by a successful conversion. Every
            // failure path leaves _default as the result.
            var data = _default;
            if (typeof(EnumType).IsEnum) //转换枚举
            {
                var str = (this_ ?? "").Trim();
                try
                {
                    // The numeric attempt runs first. If it throws, a case-insensitive name lookup
                    // follows, and if that throws too, control jumps to the outer catch.
                    object _ret = _default;
                    try
                    {
                        _ret = Enum.ToObject(typeof(EnumType), int.Parse(str));
                    }
                    catch
                    {
                        _ret = Enum.Parse(typeof(EnumType), str, true);
                    }
                    // A number that no member defines still succeeds here: "3" with Status gives
                    // (Status)3 and not _default.
                    data = (EnumType)_ret;
                }
                catch
                {
                    data = _default;
                }
            }
            else //强制转换
            {
                try
                {
                    data = (EnumType)(object)this_;
                }
                catch
                {
                    data = _default;
                }
            }
            return data;
        }

        /// <summary>
        /// 将数据转换为 EnumType? 类型
        /// </summary>
        /// <param name="this_">要转换成枚举值的值</param>
        /// <param name="t">枚举类型</param>
        /// <returns>转换后的数据</returns>
        public static object? ConvertToEnum(this string? this_, Type t)
        {
            // Null text, a null Type and a Type that is not an enum all return null. On success
            // the result is a boxed value of type t.
            if (this_ is null)
            {
                return default;
            }
            object? data = default;
            if (t != null)
            {
                if (t.IsEnum) //转换枚举
                {
                    try
                    {
                        // An integer becomes the enum value. Any exception moves on to a
                        // case-insensitive name lookup with the untrimmed text, and text that is
                        // neither gives null.
                        data = Enum.ToObject(t, int.Parse(this_.ToString() ?? ""));
                    }
                    catch
                    {
                        Enum.TryParse(t, this_.ToString() ?? "", true, out data);
                    }
                }
            }
            return data;
        }
        #endregion

        #region 数值扩展2222222(空类型转化 不支持com组件返回的可空类型参看：https://learn.microsoft.com/zh-cn/dotnet/standard/native-interop/type-marshalling?redirectedfrom=MSDN#bcl-nullable-value-types)
        /// <summary>
        /// 将数据转换为 String 类型
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <returns>转换后的的数据</returns>
        public static string ConvertToString<T>(this T this_) where T : struct
        {
            // T : struct excludes Nullable<T>, so values such as int? do not bind to these
            // overloads and need .Value first. This form forwards to the overload below with an
            // empty default.
            return this_.ConvertToString("");
        }
        /// <summary>
        /// 将数据转换为 String 类型
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <param name="this_">转换的对象</param>
        /// <param name="_default">转换失败时的默认值</param>
        /// <returns>转换后的的数据</returns>
        public static string ConvertToString<T>(this T this_, string _default) where T : struct
        {
            // The result is the value's own ToString text in the current culture. An enum prints
            // its member name, and 1.5 prints "1,5" under a comma-decimal culture.
            return this_.ToString() ?? "";
        }

        /// <summary>
        /// 将数据转换为 decimal 的字符串
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <returns>转换后的的数据</returns>
        public static string? ConvertToDecimalString<T>(this T this_) where T : struct
        {
            // A value that prints in scientific notation is normalised: a double printing "1E-05"
            // comes back as "0.00001".
            var _ret = this_.ConvertToDecimal();
            return _ret is null ? null : _ret.ToString();
        }

        /// <summary>
        /// 将数据转换为 decimal 类型
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <returns>转换后的的数据</returns>
        public static decimal? ConvertToDecimal<T>(this T this_) where T : struct
        {
            try
            {
                var data = this_.ToString() ?? "";
                // AllowExponent lets numbers that print in scientific notation parse. Text such as
                // "NaN", "Infinity" or a bool's "True" fails and gives null.
                return decimal.Parse(data, System.Globalization.NumberStyles.Number | System.Globalization.NumberStyles.AllowExponent);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 将数据转换为 decimal 类型
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <param name="this_">转换的对象</param>
        /// <param name="_default">转换失败时的默认值</param>
        /// <returns>转换后的的数据</returns>
        public static decimal ConvertToDecimal<T>(this T this_, decimal _default) where T : struct
        {
            // This uses the same parse as the nullable form. Values that cannot be read as a
            // decimal, such as double.NaN, return _default.
            try
            {
                var data = this_.ToString() ?? "";
                return decimal.Parse(data, System.Globalization.NumberStyles.Number | System.Globalization.NumberStyles.AllowExponent);
            }
            catch
            {
                return _default;
            }
        }
        /// <summary>
        /// 将数据转换为 short 的字符串
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <returns>转换后的的数据</returns>
        public static string? ConvertToShortString<T>(this T this_) where T : struct
        {
            // The value is printed, parsed as short and printed again. An int of 40000 gives null
            // because it is outside short's range.
            var _ret = this_.ConvertToShort();
            return _ret is null ? null : _ret.ToString();
        }
        /// <summary>
        /// 将数据转换为 short 类型
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <returns>转换后的的数据</returns>
        public static short? ConvertToShort<T>(this T this_) where T : struct
        {
            try
            {
                var data = this_.ToString() ?? "";
                // Only text in integer form parses. A double of 2.0 prints "2" and succeeds, but
                // 2.5 prints "2.5" and fails.
                return short.Parse(data);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 将数据转换为 short 类型
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <param name="this_">转换的对象</param>
        /// <param name="_default">转换失败时的默认值</param>
        /// <returns>转换后的的数据</returns>
        public static short ConvertToShort<T>(this T this_, short _default) where T : struct
        {
            try
            {
                var data = this_.ToString() ?? "";
                // Out-of-range, fractional and non-numeric values all return _default.
                return short.Parse(data);
            }
            catch
            {
                return _default;
            }
        }
        /// <summary>
        /// 逗号拆分字符串 并 转换为 short集合
        /// </summary>
        /// <param name="this_"></param>
        /// <param name="sp">分割方式 默认使用 英文 逗号分割</param>
        /// <returns>转换后的的数值集合</returns>
        public static IList<short> GetShortList(this string? this_, char sp = ',')
        {
            // A null input is treated as an empty string. Splitting "" yields one empty item,
            // which is skipped, so the result is an empty list.
            List<short> _ret = new List<short>();
            var arr = (this_ ?? "").Split(sp);
            // Blank items are skipped and the rest are trimmed and parsed. Each item's failure is
            // swallowed on its own, so "1, x,,40000, 3" gives [1, 3]. Order and duplicates are
            // kept.
            foreach (var item in arr)
            {
                try
                {
                    if (!string.IsNullOrWhiteSpace(item))
                        _ret.Add(short.Parse((item).Trim()));
                }
                catch { }
            }
            return _ret;
        }
        /// <summary>
        /// 将数据转换为 Int 的字符串
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <returns>转换后的的数据</returns>
        public static string? ConvertToIntString<T>(this T this_) where T : struct
        {
            // The value is printed, parsed as int and printed again. A long beyond int range gives
            // null.
            var _ret = this_.ConvertToInt();
            return _ret is null ? null : _ret.ToString();
        }
        /// <summary>
        /// 将数据转换为 Int 类型
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <returns>转换后的的数据</returns>
        public static int? ConvertToInt<T>(this T this_) where T : struct
        {
            try
            {
                var data = this_.ToString() ?? "";
                // A double of 3.0 prints "3" and converts to 3, but 3.5 prints "3.5" and gives
                // null. An enum value prints its name and also gives null.
                return int.Parse(data);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 将数据转换为 Int 类型
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <param name="this_">转换的对象</param>
        /// <param name="_default">转换失败时的默认值</param>
        /// <returns>转换后的的数据</returns>
        public static int ConvertToInt<T>(this T this_, int _default) where T : struct
        {
            try
            {
                var data = this_.ToString() ?? "";
                // Any value whose printed form is not plain integer text returns _default.
                return int.Parse(data);
            }
            catch
            {
                return _default;
            }
        }

        /// <summary>
        /// 逗号拆分字符串 并 转换为 Int集合
        /// </summary>
        /// <param name="this_"></param>
        /// <param name="sp">分割方式 默认使用 英文 逗号分割</param>
        /// <returns>转换后的的数值集合</returns>
        public static IList<int> GetIntList(this string? this_, char sp = ',')
        {
            // Splitting uses only sp. With the default comma, "1;2" is a single item that fails to
            // parse, so the list is empty.
            List<int> _ret = new List<int>();
            var arr = (this_ ?? "").Split(sp);
            foreach (var item in arr)
            {
                try
                {
                    if (!string.IsNullOrWhiteSpace(item))
                        _ret.Add(int.Parse((item).Trim()));
                }
                catch { }
            }
            return _ret;
        }
        /// <summary>
        /// 将数据转换为 long 的字符串
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <returns>转换后的的数据</returns>
        public static string? ConvertToLongString<T>(this T this_) where T : struct
        {
            // The value is printed, parsed as long and printed again. A ulong above long.MaxValue
            // gives null.
            var _ret = this_.ConvertToLong();
            return _ret is null ? null : _ret.ToString();
        }
        /// <summary>
        /// 将数据转换为 long 类型
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <returns>转换后的的数据</returns>
        public static long? ConvertToLong<T>(this T this_) where T : struct
        {
            try
            {
                var data = this_.ToString() ?? "";
                // Integer structs within long's range convert. Fractional doubles and enum names
                // fail and give null.
                return long.Parse(data);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 将数据转换为 long 类型
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <param name="this_">转换的对象</param>
        /// <param name="_default">转换失败时的默认值</param>
        /// <returns>转换后的的数据</returns>
        public static long ConvertToLong<T>(this T this_, long _default) where T : struct
        {
            try
            {
                var data = this_.ToString() ?? "";
                // Out-of-range, fractional and non-numeric values return _default.
                return long.Parse(data);
            }
            catch
            {
                return _default;
            }
        }

        /// <summary>
        /// 逗号拆分字符串 并 转换为 long集合
        /// </summary>
        /// <param name="this_"></param>
        /// <param name="sp">分割方式 默认使用 英文 逗号分割</param>
        /// <returns>转换后的的数值集合</returns>
        public static IList<long> GetLongList(this string? this_, char sp = ',')
        {
            // Each call returns a new list. Unparseable or out-of-range items are dropped without
            // any signal to the caller.
            List<long> _ret = new List<long>();
            var arr = (this_ ?? "").Split(sp);
            foreach (var item in arr)
            {
                try
                {
                    if (!string.IsNullOrWhiteSpace(item))
                        _ret.Add(long.Parse((item).Trim()));
                }
                catch { }
            }
            return _ret;
        }
        /// <summary>
        /// 将数据转换为 ushort 的字符串
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <returns>转换后的的数据</returns>
        public static string? ConvertToUShortString<T>(this T this_) where T : struct
        {
            // The value is printed, parsed as ushort and printed again. Negative values give null.
            var _ret = this_.ConvertToUShort();
            return _ret is null ? null : _ret.ToString();
        }
        /// <summary>
        /// 将数据转换为 ushort 类型
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <returns>转换后的的数据</returns>
        public static ushort? ConvertToUShort<T>(this T this_) where T : struct
        {
            try
            {
                var data = this_.ToString() ?? "";
                // An int of -1 prints "-1", which overflows ushort and gives null; 65535 is the
                // largest value accepted.
                return ushort.Parse(data);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 将数据转换为 ushort 类型
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <param name="this_">转换的对象</param>
        /// <param name="_default">转换失败时的默认值</param>
        /// <returns>转换后的的数据</returns>
        public static ushort ConvertToUShort<T>(this T this_, ushort _default) where T : struct
        {
            try
            {
                var data = this_.ToString() ?? "";
                // Negative, too large and non-integer values return _default.
                return ushort.Parse(data);
            }
            catch
            {
                return _default;
            }
        }
        /// <summary>
        /// 逗号拆分字符串 并 转换为 ushort集合
        /// </summary>
        /// <param name="this_"></param>
        /// <param name="sp">分割方式 默认使用 英文 逗号分割</param>
        /// <returns>转换后的的数值集合</returns>
        public static IList<ushort> GetUShortList(this string? this_, char sp = ',')
        {
            // Items outside 0 to 65535, such as "-1", are dropped along with malformed ones.
            List<ushort> _ret = new List<ushort>();
            var arr = (this_ ?? "").Split(sp);
            foreach (var item in arr)
            {
                try
                {
                    if (!string.IsNullOrWhiteSpace(item))
                        _ret.Add(ushort.Parse((item).Trim()));
                }
                catch { }
            }
            return _ret;
        }
        /// <summary>
        /// 将数据转换为 uint 的字符串
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <returns>转换后的的数据</returns>
        public static string? ConvertToUIntString<T>(this T this_) where T : struct
        {
            // The value is printed, parsed as uint and printed again. Negative values give null.
            var _ret = this_.ConvertToUInt();
            return _ret is null ? null : _ret.ToString();
        }
        /// <summary>
        /// 将数据转换为 uint 类型
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <returns>转换后的的数据</returns>
        public static uint? ConvertToUInt<T>(this T this_) where T : struct
        {
            try
            {
                var data = this_.ToString() ?? "";
                // Only printed text from 0 to 4294967295 in integer form succeeds.
                return uint.Parse(data);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 将数据转换为 uint 类型
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <param name="this_">转换的对象</param>
        /// <param name="_default">转换失败时的默认值</param>
        /// <returns>转换后的的数据</returns>
        public static uint ConvertToUInt<T>(this T this_, uint _default) where T : struct
        {
            try
            {
                var data = this_.ToString() ?? "";
                // Negative, too large and non-integer values return _default.
                return uint.Parse(data);
            }
            catch
            {
                return _default;
            }
        }
        /// <summary>
        /// 逗号拆分字符串 并 转换为 uint集合
        /// </summary>
        /// <param name="this_"></param>
        /// <param name="sp">分割方式 默认使用 英文 逗号分割</param>
        /// <returns>转换后的的数值集合</returns>
        public static IList<uint> GetUIntList(this string? this_, char sp = ',')
        {
            // Negative and over-range items are dropped; the remaining items keep their order.
            List<uint> _ret = new List<uint>();
            var arr = (this_ ?? "").Split(sp);
            foreach (var item in arr)
            {
                try
                {
                    if (!string.IsNullOrWhiteSpace(item))
                        _ret.Add(uint.Parse((item).Trim()));
                }
                catch { }
            }
            return _ret;
        }
        /// <summary>
        /// 将数据转换为 ulong 的字符串
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <returns>转换后的的数据</returns>
        public static string? ConvertToULongString<T>(this T this_) where T : struct
        {
            // The value is printed, parsed as ulong and printed again. Negative values give null.
            var _ret = this_.ConvertToULong();
            return _ret is null ? null : _ret.ToString();
        }
        /// <summary>
        /// 将数据转换为 ulong 类型
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <returns>转换后的的数据</returns>
        public static ulong? ConvertToULong<T>(this T this_) where T : struct
        {
            try
            {
                var data = this_.ToString() ?? "";
                // Negative numbers and fractional text fail and give null.
                return ulong.Parse(data);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 将数据转换为 ulong 类型
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <param name="this_">转换的对象</param>
        /// <param name="_default">转换失败时的默认值</param>
        /// <returns>转换后的的数据</returns>
        public static ulong ConvertToULong<T>(this T this_, ulong _default) where T : struct
        {
            try
            {
                var data = this_.ToString() ?? "";
                // Negative and non-integer values return _default.
                return ulong.Parse(data);
            }
            catch
            {
                return _default;
            }
        }
        /// <summary>
        /// 逗号拆分字符串 并 转换为 ulong集合
        /// </summary>
        /// <param name="this_"></param>
        /// <param name="sp">分割方式 默认使用 英文 逗号分割</param>
        /// <returns>转换后的的数值集合</returns>
        public static IList<ulong> GetULongList(this string? this_, char sp = ',')
        {
            // Negative and malformed items are dropped from the result.
            List<ulong> _ret = new List<ulong>();
            var arr = (this_ ?? "").Split(sp);
            foreach (var item in arr)
            {
                try
                {
                    if (!string.IsNullOrWhiteSpace(item))
                        _ret.Add(ulong.Parse((item).Trim()));
                }
                catch { }
            }
            return _ret;
        }
        /// <summary>
        /// 将数据转换为 float 的字符串
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <returns>转换后的的数据</returns>
        public static string? ConvertToFloatString<T>(this T this_) where T : struct
        {
            // The value is printed and re-read as float, so a double with more than about seven
            // significant digits comes back rounded.
            var _ret = this_.ConvertToFloat();
            return _ret is null ? null : _ret.ToString();
        }
        /// <summary>
        /// 将数据转换为 float 类型
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <returns>转换后的的数据</returns>
        public static float? ConvertToFloat<T>(this T this_) where T : struct
        {
            try
            {
                var data = this_.ToString() ?? "";
                // float.Parse accepts exponents, so a double printed as "1E+20" converts to float.
                return float.Parse(data);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 将数据转换为 float 类型
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <param name="this_">转换的对象</param>
        /// <param name="_default">转换失败时的默认值</param>
        /// <returns>转换后的的数据</returns>
        public static float ConvertToFloat<T>(this T this_, float _default) where T : struct
        {
            try
            {
                var data = this_.ToString() ?? "";
                // Text that float.Parse rejects, such as a bool's "True", returns _default.
                return float.Parse(data);
            }
            catch
            {
                return _default;
            }
        }
        /// <summary>
        /// 将数据转换为 double 的字符串
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <returns>转换后的的数据</returns>
        public static string? ConvertToDoubleString<T>(this T this_) where T : struct
        {
            // The value is printed, parsed as double and printed again in the current culture.
            var _ret = this_.ConvertToDouble();
            return _ret is null ? null : _ret.ToString();
        }
        /// <summary>
        /// 将数据转换为 double 类型
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <returns>转换后的的数据</returns>
        public static double? ConvertToDouble<T>(this T this_) where T : struct
        {
            try
            {
                var data = this_.ToString() ?? "";
                // Integer, decimal and float values all print in a form double.Parse accepts under
                // the same culture.
                return double.Parse(data);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 将数据转换为 double 类型
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <param name="this_">转换的对象</param>
        /// <param name="_default">转换失败时的默认值</param>
        /// <returns>转换后的的数据</returns>
        public static double ConvertToDouble<T>(this T this_, double _default) where T : struct
        {
            try
            {
                var data = this_.ToString() ?? "";
                // Values whose printed form is not numeric, such as enum names, return _default.
                return double.Parse(data);
            }
            catch
            {
                return _default;
            }
        }
        /// <summary>
        /// 将数据转换为 bool 的字符串
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <returns>转换后的的数据</returns>
        public static string? ConvertToBoolString<T>(this T this_) where T : struct
        {
            // The result is "True" or "False" only when the value itself prints as one of those
            // words.
            var _ret = this_.ConvertToBool();
            return _ret is null ? null : _ret.ToString();
        }
        /// <summary>
        /// 将数据转换为 bool 类型
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <returns>转换后的的数据</returns>
        public static bool? ConvertToBool<T>(this T this_) where T : struct
        {
            try
            {
                var data = this_.ToString() ?? "";
                // In practice only a bool value succeeds. The ints 0 and 1 print as digits, which
                // bool.Parse rejects, so they give null.
                return bool.Parse(data);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 将数据转换为 bool 类型
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <param name="this_">转换的对象</param>
        /// <param name="_default">转换失败时的默认值</param>
        /// <returns>转换后的的数据</returns>
        public static bool ConvertToBool<T>(this T this_, bool _default) where T : struct
        {
            try
            {
                var data = this_.ToString() ?? "";
                // Any non-bool value returns _default.
                return bool.Parse(data);
            }
            catch
            {
                return _default;
            }
        }

        /// <summary>
        /// 判断是否相等
        /// </summary>
        /// <param name="this_">待判断的值</param>
        /// <param name="compare">比较的值</param>
        /// <returns>相等结果</returns>
        public static bool ConvertToBool(string? this_, string? compare, bool IgnoreCase)
        {
            // This is not an extension method and does no conversion. Two nulls count as equal,
            // and exactly one null counts as unequal.
            if ((this_ is null) && (compare is null))
            {
                return true;
            }
            if ((this_ is null) || (compare is null))
            {
                return false;
            }
            if (IgnoreCase)
            {
                // ToLower uses the current culture. Under a Turkish culture "I" lowers to a
                // dotless i, so "TITLE" and "title" compare as unequal.
                return (this_.ToLower() == compare.ToLower());
            }
            else
            {
                // Without IgnoreCase, the == operator compares the characters exactly and is
                // case-sensitive.
                return (this_ == compare);
            }
        }

        /// <summary>
        /// 将数据转换为 DateTime 的字符串
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <returns>转换后的的数据</returns>
        public static string? ConvertToDateTimeString<T>(this T this_) where T : struct
        {
            // The parsed DateTime is formatted in the current culture's general pattern.
            var _ret = this_.ConvertToDateTime();
            return _ret is null ? null : _ret.ToString();
        }
        /// <summary>
        /// 将字符串转换为 DateTime?
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <returns>转换后的的数据</returns>
        public static DateTime? ConvertToDateTime<T>(this T this_) where T : struct
        {
            try
            {
                // An integer with eight digits prints as text in yyyyMMdd form and is read as that
                // day. A DateTime value prints with the culture's separators and is re-read by
                // DateTime.Parse.
                var data = this_.ToString() ?? "";
                if (!string.IsNullOrWhiteSpace(data))
                {
                    // A negative number prints with a leading hyphen and is therefore sent to
                    // DateTime.Parse, where it fails and yields null.
                    if (data.Contains('-') || data.Contains('/'))
                    {
                        return DateTime.Parse(data);    //返回的都是本地时间格式
                    }
                    switch (data.Length)
                    {
                        case 4:
                            return DateTime.ParseExact(data, "yyyy", CultureInfo.CurrentCulture);
                        case 6:
                            return DateTime.ParseExact(data, "yyyyMM", CultureInfo.CurrentCulture);
                        case 8:
                            return DateTime.ParseExact(data, "yyyyMMdd", CultureInfo.CurrentCulture);
                        case 10:
                            return DateTime.ParseExact(data, "yyyyMMddHH", CultureInfo.CurrentCulture);
                        case 12:
                            return DateTime.ParseExact(data, "yyyyMMddHHmm", CultureInfo.CurrentCulture);
                        case 14:
                            return DateTime.ParseExact(data, "yyyyMMddHHmmss", CultureInfo.CurrentCulture);
                        default:
                            // Printed lengths other than the listed ones cannot match this
                            // 14-character pattern and end in the catch.
                            return DateTime.ParseExact(data, "yyyyMMddHHmmss", CultureInfo.CurrentCulture);
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 将字符串转换为 DateTime?
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <param name="this_">转换的对象</param>
        /// <param name="_default">转换失败时的默认值</param>
        /// <returns>转换后的的数据</returns>
        public static DateTime ConvertToDateTime<T>(this T this_, DateTime _default) where T : struct
        {
            try
            {
                // This applies the same length-based rules to the value's printed text, returning
                // _default for blank or unparseable text.
                var data = this_.ToString() ?? "";
                if (!string.IsNullOrWhiteSpace(data))
                {
                    if (data.Contains('-') || data.Contains('/'))
                    {
                        return DateTime.Parse(data);    //返回的都是本地时间格式
                    }
                    switch (data.Length)
                    {
                        case 4:
                            return DateTime.ParseExact(data, "yyyy", CultureInfo.CurrentCulture);
                        case 6:
                            return DateTime.ParseExact(data, "yyyyMM", CultureInfo.CurrentCulture);
                        case 8:
                            return DateTime.ParseExact(data, "yyyyMMdd", CultureInfo.CurrentCulture);
                        case 10:
                            return DateTime.ParseExact(data, "yyyyMMddHH", CultureInfo.CurrentCulture);
                        case 12:
                            return DateTime.ParseExact(data, "yyyyMMddHHmm", CultureInfo.CurrentCulture);
                        case 14:
                            return DateTime.ParseExact(data, "yyyyMMddHHmmss", CultureInfo.CurrentCulture);
                        default:
                            return DateTime.ParseExact(data, "yyyyMMddHHmmss", CultureInfo.CurrentCulture);
                    }
                }
                return _default;
            }
            catch
            {
                return _default;
            }
        }
        /// <summary>
        /// 转化：string to byte
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <param name="this_">要处理的字符串</param>
        /// <returns></returns>
        public static byte? ConvertToByte<T>(this T this_) where T : struct
        {
            try
            {
                // Convert.ToByte(object) goes through IConvertible. Numeric values from 0 to 255
                // convert, doubles round to the nearest value with ties to even (2.5 gives 2, 3.5
                // gives 4), and true gives 1. Out-of-range values throw OverflowException.
                return Convert.ToByte(this_);
            }
            catch
            {
                // Structs without IConvertible throw InvalidCastException and arrive here, where
                // their ToString text is parsed as a byte. Out-of-range numbers fail this parse
                // too and give null.
                if (byte.TryParse(this_.ToString() ?? "", out var result))
                {
                    return result;
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// 转化：string to byte
        /// </summary>
        /// <typeparam name="T">struct类型</typeparam>
        /// <param name="this_">要处理的字符串</param>
        /// <param name="_default">转换失败时的默认值</param>
        /// <returns></returns>
        public static byte ConvertToByte<T>(this T this_, byte _default = 0) where T : struct
        {
            // As with the string overloads, a call with no argument binds to the nullable form
            // above, so this one needs an explicit default.
            try
            {
                return Convert.ToByte(this_);
            }
            catch
            {
                // TryParse leaves result at 0 when it fails, so the value must be replaced with
                // _default explicitly before returning.
                if (!byte.TryParse(this_.ToString() ?? "", out var result))
                {
                    result = _default;
                }
                return result;
            }
        }
        #endregion

        #region 枚举转化
        /// <summary>
        /// 将数据转换为 string 类型(枚举的名称字符串)
        /// </summary>
        /// <typeparam name="EnumType">枚举类型</typeparam>
        /// <typeparam name="ThisType">struct类型</typeparam>
        /// <returns>转换后的数据</returns>
        public static string? ConvertToEnumString<EnumType, ThisType>(this ThisType this_) where EnumType : Enum where ThisType : struct
        {
            // EnumType cannot be inferred from the argument, so both type arguments are written
            // out, e.g. 1.ConvertToEnumString<Status, int>() gives "Active". Failures give the
            // zero member's name, as with the string overload.
            var _ret = this_.ConvertToEnum<EnumType, ThisType>();
            return _ret is null ? null : _ret.ToString();
        }
        /// <summary>
        /// 将数据转换为 EnumType? 类型
        /// </summary>
        /// <typeparam name="EnumType">枚举类型</typeparam>
        /// <typeparam name="ThisType">struct类型</typeparam>
        /// <returns>转换后的数据</returns>
        public static EnumType? ConvertToEnum<EnumType, ThisType>(this ThisType this_) where EnumType : Enum where ThisType : struct
        {
            if (typeof(EnumType).IsEnum) //转换枚举
            {
                // The value is matched through its printed text. An int 1 prints "1" and maps by
                // number, while a value of another enum prints its name and maps to the member
                // with that name, ignoring case.
                var data = (this_.ToString() ?? "").Trim();
                try
                {
                    object? _ret = null;
                    try
                    {
                        // The numeric attempt gives the value even when no member defines it, so 9
                        // with Status yields (Status)9.
                        _ret = Enum.ToObject(typeof(EnumType), int.Parse(data));
                    }
                    catch
                    {
                        _ret = Enum.Parse(typeof(EnumType), data, true);
                    }
                    // Either attempt yields a boxed EnumType, which this cast unboxes.
                    return (EnumType?)_ret;
                }
                catch
                {
                    // Text that is neither an integer nor a member name, such as the "1.5" printed
                    // by a double, returns the zero value.
                    return default(EnumType);
                }
            }
            else //强制转换
            {
                try
                {
                    // This is reached only when EnumType is System.Enum itself. The boxed value
                    // casts to it when ThisType is an enum type; otherwise the catch returns
                    // default.
                    return (EnumType)(object)this_;
                }
                catch
                {
                    return default(EnumType);
                }
            }
        }
        /// <summary>
        /// 将数据转换为 EnumType? 类型
        /// </summary>
        /// <typeparam name="EnumType">枚举类型</typeparam>
        /// <typeparam name="ThisType">struct类型</typeparam>
        /// <param name="this_">转换的对象</param>
        /// <param name="_default">转换失败时的默认值</param>
        /// <returns>转换后的数据</returns>
        public static EnumType ConvertToEnum<EnumType, ThisType>(this ThisType this_, EnumType _default) where EnumType : Enum where ThisType : struct
        {
            // data holds _default until a conversion succeeds, so any failure returns the caller's
            // value.
            var data = _default;
            if (typeof(EnumType).IsEnum) //转换枚举
            {
                var str = (this_.ToString() ?? "").Trim();
                try
                {
                    object _ret = _default;
                    try
                    {
                        // The numeric attempt runs first, and the case-insensitive name lookup
                        // runs only if it throws.
                        _ret = Enum.ToObject(typeof(EnumType), int.Parse(str));
                    }
                    catch
                    {
                        _ret = Enum.Parse(typeof(EnumType), str, true);
                    }
                    // A number with no matching member still succeeds and replaces _default.
                    data = (EnumType)_ret;
                }
                catch
                {
                    data = _default;
                }
            }
            else //强制转换
            {
                try
                {
                    // As in the nullable form, the boxed value is cast to System.Enum, which
                    // succeeds only when ThisType is an enum type.
                    data = (EnumType)(object)this_;
                }
                catch
                {
                    data = _default;
                }
            }
            return data;
        }

        /// <summary>
        /// 将数据转换为 EnumType? 类型
        /// </summary>
        /// <typeparam name="ThisType">struct类型</typeparam>
        /// <param name="this_">要转换成枚举值的值</param>
        /// <param name="t">枚举类型</param>
        /// <returns>转换后的数据</returns>
        public static object? ConvertToEnum<ThisType>(this ThisType this_, Type t) where ThisType : struct
        {
            // A null Type, or a Type that is not an enum, leaves data null. A success stores a
            // boxed value of type t.
            object? data = null;
            if (t != null)
            {
                if (t.IsEnum) //转换枚举
                {
                    try
                    {
                        // Same order as the string overload: integer parse first, then a
                        // case-insensitive name lookup on the formatted value, else null.
                        data = Enum.ToObject(t, int.Parse(this_.ToString() ?? ""));
                    }
                    catch
                    {
                        Enum.TryParse(t, this_.ToString() ?? "", true, out data);
                    }
                }
            }
            return data;
        }
        #endregion
    }
}
