/*
 * Extension methods for strings: null checks, regex validation, line-break handling, truncation
 * and padding by display width, repeated prefix and suffix trimming, parsing delimited numbers,
 * stripping HTML and script tags, entity escaping pairs, simplified and traditional Chinese
 * conversion, full-width and half-width conversion, masking and text extraction between keywords.
 * Display width is measured by GetDoubleLength, where any char above 0xFF counts as two.
 * GetLength, SubDoubleLength and the two Pad methods all rely on it. The only shared state is the
 * pair of static character tables, which are read by both Chinese conversion methods. Many methods
 * treat null as empty, but Validate, SplitEnter, ConvertEnterToBR and RemoveEnter pass null
 * straight to Regex, which throws.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Clarity.Framework.Helper;

/// <summary>
/// Every member is a static extension method, so a call such as s.IsNull() still runs when s is a
/// null reference. Apart from the two character tables, the class keeps no state between calls.
/// </summary>
public static class StringHelper
{
    #region 是否为空
    /// <summary>
    /// 确定此String实例是否为null值。
    /// </summary>
    /// <param name="this">String实例</param>
    /// <returns>一个bool，指示此String值是否为null。</returns>
    public static bool IsNull(this String @this) => @this == null;

    /// <summary>
    /// 指示指定的字符串是 null 还是 String.Empty 字符串。
    /// </summary>
    /// <param name="this">要测试的 String。</param>
    /// <returns>如果 value 参数为 null 或空字符串 ("")，则为 true；否则为 false。</returns>
    public static bool IsNullOrEmpty(this String @this) => string.IsNullOrEmpty(@this);

    /// <summary>
    /// 指示指定的字符串是 null 还是 Empty 字符串，或者该字符串只由空白字符组成。
    /// </summary>
    /// <param name="this">要测试的 String。</param>
    /// <returns>如果 value 参数为 null 或 String.Empty，或者如果 value 仅由空白字符组成，则为 true。</returns>
    public static bool IsNullOrWhiteSpace(this String @this) => string.IsNullOrWhiteSpace(@this);

    #endregion

    #region 验证
    /// <summary>
    /// 使用正则表达式验证字符串。
    /// </summary>
    /// <param name="this">String实例</param>
    /// <param name="regRule">正则表达式。</param>
    /// <param name="options">正则匹配选项。</param>
    /// <returns>如果匹配则为 true；否则为 false。</returns>
    public static bool Validate(this String @this, String regRule, RegexOptions options = RegexOptions.None)
    {
        // IsMatch succeeds when the pattern matches anywhere in the string unless regRule is
        // anchored with ^ and $. For example, "a1b" with @"\d" gives true. A null string or
        // pattern throws.
        return Regex.IsMatch(@this, regRule, options);
    }
    #endregion

    #region 获取拆分成数组
    /// <summary>
    /// 在当前实例中，使用指定的统一字符代码单元将字符串连接起来。
    /// </summary>
    /// <param name="strs"></param>
    /// <param name="separate">字符代码单元。</param>
    /// <returns>字符串。</returns>
    public static string JoinToString(this IEnumerable<string> strs, string separate = "") => string.Join(separate, strs);

    /// <summary>
    /// 拆分文本的换行符。
    /// </summary>
    /// <param name="this">String实例</param>
    /// <returns>返回按换行符拆分文本后的数组</returns>
    public static String[] SplitEnter(this String @this)
    {
        // CRLF is first folded to LF so that one split char covers both styles. A lone CR stays in
        // the text. A trailing newline yields an empty last element: "a\r\nb\n" gives ["a", "b",
        // ""].
        return Regex.Replace(@this, "\r\n", "\n", RegexOptions.IgnoreCase).Split('\n');
    }

    #endregion

    #region 替换
    /// <summary>
    /// 将换行符替换为<br/>字符串。
    /// </summary>
    /// <param name="this">String实例</param>
    /// <returns>返回替换后的字符串</returns>
    public static String ConvertEnterToBR(this String @this)
    {
        // CRLF is replaced before LF. Otherwise the LF pass would run first and leave a stray CR
        // before each <br/>. Each CRLF or LF becomes exactly one <br/>, and a lone CR is kept.
        return Regex.Replace(Regex.Replace(@this, "\r\n", "<br/>", RegexOptions.IgnoreCase), "\n", "<br/>", RegexOptions.IgnoreCase);
    }

    /// <summary>
    /// 删除换行符。
    /// </summary>
    /// <param name="this">String实例</param>
    /// <returns>返回替换后的字符串</returns>
    public static String RemoveEnter(this String @this)
    {
        // The same CRLF-then-LF order as ConvertEnterToBR applies, so a lone CR survives. Lines
        // are joined with nothing between them, not with a space.
        return Regex.Replace(Regex.Replace(@this, "\r\n", "", RegexOptions.IgnoreCase), "\n", "", RegexOptions.IgnoreCase);
    }
    #endregion

    #region 截取
    /// <summary>
    /// 截取指定长度的字符串，全角算2个字符。
    /// </summary>
    /// <param name="this">要截取的字符串。</param>
    /// <param name="maxLength">要截取的最大长度。</param>
    /// <param name="isShowLue">是否显示省略符。</param>
    /// <returns>截取后的字符串。</returns>
    public static String SubDoubleLength(this String @this, Int32 maxLength, Boolean isShowLue = false)
    {
        // Null comes back as null, whereas GetDoubleLength and GetLength return 0 for null.
        if (@this == null)
            return null;

        // The text is trimmed before it is measured, so leading and trailing spaces are dropped
        // from the result even when no cut is needed.
        String res = (@this ?? "").Trim();
        // A maxLength of zero or less turns the cut off, and the trimmed text is returned whole.
        if (maxLength > 0)
        {
            // GetDoubleLength and the loop below count width the same way: a char outside
            // 0x00–0xFF in the regex, or above 255 here, counts as two. So once len exceeds
            // maxLength, the loop is sure to reach its break. Worked example: "中文ab" with
            // maxLength 3 has running widths 2 and 4. At i = 1 the width 4 passes 3, so
            // resMaxLength is 1 and the result is "中". With maxLength 4, the width lands exactly
            // on 4, so resMaxLength is 2 and the result is "中文".
            Int32 len = GetDoubleLength(res);
            if (len > maxLength)
            {
                Int32 resLength = res.Length;
                Int32 calLength = 0;
                Int32 resMaxLength = resLength;
                Char[] chars = res.ToCharArray();
                // Walks chars and adds 2 for each one above 255 and 1 for the rest.
                for (Int32 i = 0; i < chars.Length; i++)
                {
                    if (Convert.ToInt32(chars[i]) > 255)
                    {
                        calLength += 2;
                    }
                    else
                    {
                        calLength++;
                    }
                    // The cut is taken at the first char that brings the running width to
                    // maxLength or past it. That char is kept (i + 1) when the width lands on
                    // maxLength and dropped (i) when it goes past it.
                    if (calLength >= maxLength)
                    {
                        if (calLength == maxLength)
                        {
                            resMaxLength = i + 1;
                        }
                        else
                        {
                            resMaxLength = i;
                        }
                        break;
                    }
                }
                // The "..." is added after the cut and only when a cut was made. The returned
                // width can therefore exceed maxLength by three.
                if (isShowLue)
                    res = res.Substring(0, resMaxLength) + "...";
                else
                    res = res.Substring(0, resMaxLength);
            }
        }
        return res;
    }

    /// <summary>
    /// 截取指定长度的字符串。
    /// </summary>
    /// <param name="this">String实例</param>
    /// <param name="maxLength">要截取的最大长度。</param>
    /// <param name="isShowLue">是否显示省略符。</param>
    /// <returns>截取后的字符串等于length</returns>
    public static String SubLength(this String @this, Int32 maxLength, Boolean isShowLue = false)
    {
        if (@this == null)
            return null;

        // The text is trimmed before the length test, so "  abcdef " with maxLength 3 gives "abc",
        // or "abc..." when isShowLue is set. A maxLength of zero or less returns the trimmed text.
        String res = (@this ?? "").Trim();

        // This counts plain UTF-16 chars, unlike SubDoubleLength. Here a CJK char counts as one.
        if (res.Length > maxLength && maxLength > 0)
        {
            if (isShowLue)
                res = res.Substring(0, maxLength) + "...";
            else
                res = res.Substring(0, maxLength);
        }
        return res;
    }
    #endregion

    #region 获取长度
    /// <summary>
    /// 获取字符串长度。
    /// </summary>
    /// <param name="this">要计算长度的字符串。</param>
    /// <param name="isChineseDouble">全角算2个字符？</param>
    /// <returns></returns>
    public static Int32 GetLength(this String @this, Boolean isChineseDouble = false)
    {
        if (@this == null)
            return 0;

        // The two branches treat spaces differently. The double-width path measures the trimmed
        // text, while Length counts every char. For " 中 ", the result is 2 with the flag set and 3
        // without it.
        if (isChineseDouble)
            return GetDoubleLength(@this);
        else
            return @this.Length;
    }

    /// <summary>
    /// 获取字符串长度（全角长度为2）
    /// </summary>
    /// <param name="this">String实例</param>
    /// <returns>字符串长度（全角长度为2）</returns>
    public static Int32 GetDoubleLength(this String @this)
    {
        if (@this == null)
            return 0;

        String res = (@this ?? "").Trim();
        // Each char outside 0x00–0xFF is replaced by a two-char string, so the new length counts
        // it twice. For example, "中a" becomes "OKa", giving 3. Each half of a surrogate pair is
        // above 0xFF, so one such character counts as 4.
        return Regex.Replace(res, @"[^\x00-\xff]", "OK").Length;
    }
    #endregion

    #region 补全
    /// <summary>
    /// 补全字符串（全角为2）
    /// </summary>
    /// <param name="this">要补全的字符串。</param>
    /// <param name="length">补全的总长度。</param>
    /// <param name="paddingChar">补全字符串代码值。</param>
    /// <returns>补全后的字符串。</returns>
    public static String PadLeftWhileDouble(this String @this, Int32 length, Char paddingChar = '\0')
    {
        // The total passed to PadLeft is length minus the trimmed width plus the trimmed char
        // count. When length is below the width, that total is under the current length and src
        // comes back unchanged. When the total goes negative, PadLeft throws. For example, "中中"
        // with length 1 gives 1 − 4 + 2 = −1.
        String src = @this ?? "";
        Int32 res = GetDoubleLength(src);
        // Pads to a display width in which wide chars count as two. For "中a" and length 5, the
        // width is 3, so PadLeft(4) adds two pad chars. Surrounding spaces, which the width leaves
        // out, count as one each. The default pad char is '\0', not a space.
        return src.PadLeft(length - res + src.Trim().Length, paddingChar);
    }

    /// <summary>
    /// 补全字符串（全角为2）
    /// </summary>
    /// <param name="this">要补全的字符串。</param>
    /// <param name="length">补全的总长度。</param>
    /// <param name="paddingChar">补全字符串代码值。</param>
    /// <returns>补全后的字符串。</returns>
    public static String PadRightWhileDouble(this String @this, Int32 length, Char paddingChar = '\0')
    {
        String src = @this ?? "";
        Int32 res = GetDoubleLength(src);
        // This mirrors PadLeftWhileDouble. "中a" with length 5 gives PadRight(4), so two pad chars
        // are added after the text. The default pad char is '\0'.
        return src.PadRight(length - res + src.Trim().Length, paddingChar);
    }
    #endregion

    #region 修剪
    /// <summary>
    /// 修剪开始字符串
    /// </summary>
    /// <param name="this">String实例</param>
    /// <param name="prefixes">需要修剪掉的字符</param>
    /// <param name="ignoreCase">是否忽略大小写，大小写是否敏感</param>
    /// <returns>返回被修剪后的字符串</returns>
    public static String TrimStartPrefixes(this String @this, String prefixes, Boolean ignoreCase = false)
    {
        // Null and empty both come back as "", never as null.
        if (String.IsNullOrEmpty(@this))
            return "";

        // An empty prefix returns early. Without this check, StartsWith("") would always be true,
        // Substring would cut nothing, and the recursion would never end.
        if (String.IsNullOrEmpty(prefixes))
            return @this;

        if (ignoreCase)
        {
            // The prefix is lower-cased once and then passed on to the recursive calls. Both sides
            // are therefore compared in lower case, and the cut uses the lowered prefix's length.
            prefixes = (prefixes ?? "").ToLower();
            // Each recursive call removes one leading copy of the prefix. So "ababx" with "ab"
            // becomes "abx" and then "x". The recursion depth grows with the number of repeats.
            if (@this.ToLower().StartsWith(prefixes))
                return TrimStartPrefixes(@this.Substring(prefixes.Length), prefixes, ignoreCase);
        }
        else
        {
            // This is a case-sensitive ordinal-style check on the raw strings. The recursion
            // repeats until the prefix no longer starts the text.
            if (@this.StartsWith(prefixes))
                return TrimStartPrefixes(@this.Substring((prefixes ?? "").Length), prefixes, ignoreCase);
        }
        return @this;
    }

    /// <summary>
    /// 修剪结束字符串
    /// </summary>
    /// <param name="this">String实例</param>
    /// <param name="prefixes">需要修剪掉的字符</param>
    /// <param name="ignoreCase">是否忽略大小写，大小写是否敏感</param>
    /// <returns>返回被修剪后的字符串</returns>
    public static String TrimEndPrefixes(this String @this, String prefixes, Boolean ignoreCase = false)
    {
        // This is the suffix counterpart of TrimStartPrefixes. "xabab" with "ab" becomes "xab" and
        // then "x". Null or empty input returns "".
        if (String.IsNullOrEmpty(@this))
            return "";

        // This guard has the same purpose as in TrimStartPrefixes: an empty suffix would otherwise
        // match forever.
        if (String.IsNullOrEmpty(prefixes))
            return @this;

        if (ignoreCase)
        {
            prefixes = (prefixes ?? "").ToLower();
            if (@this.ToLower().EndsWith(prefixes))
                return TrimEndPrefixes(@this.Substring(0, @this.Length - prefixes.Length), prefixes, ignoreCase);
        }
        else
        {
            if (@this.EndsWith(prefixes))
                return TrimEndPrefixes(@this.Substring(0, @this.Length - (prefixes ?? "").Length), prefixes, ignoreCase);
        }
        return @this;
    }

    /// <summary>
    /// 修剪开始字符串
    /// </summary>
    /// <param name="this">String实例</param>
    /// <param name="ignoreCase">是否忽略大小写，大小写是否敏感</param>
    /// <param name="prefixesList">需要修剪掉的字符</param>
    /// <returns>返回被修剪后的字符串</returns>
    public static String TrimStartPrefixes(this String @this, Boolean ignoreCase = false, params String[] prefixesList)
    {
        // Null or empty input gives "", while a null or empty list returns the text unchanged.
        // Empty entries in the list are skipped.
        if (String.IsNullOrEmpty(@this))
            return "";

        if (prefixesList == null || prefixesList.Length < 1)
            return @this;

        for (Int32 i = 0; i < prefixesList.Length; i++)
        {
            if (!String.IsNullOrEmpty(prefixesList[i]))
            {
                if (ignoreCase)
                {
                    if (@this.ToLower().StartsWith(prefixesList[i].ToLower()))
                    {
                        @this = @this.Substring(prefixesList[i].Length);
                        if (String.IsNullOrEmpty(@this))
                            break;

                        // Setting i to −1 makes the loop's i++ restart the scan at the first entry
                        // after every removal. Prefixes are therefore stripped repeatedly and in
                        // any order. Worked example: "abcab" with ["ab", "c"] becomes "cab", then
                        // "ab" after "c" is removed, then "" after "ab" is removed, where the
                        // break ends the loop.
                        i = -1;
                    }
                }
                else
                {
                    if (@this.StartsWith(prefixesList[i]))
                    {
                        @this = @this.Substring(prefixesList[i].Length);
                        if (String.IsNullOrEmpty(@this))
                            break;
                        i = -1;
                    }
                }
            }
        }
        return @this;
    }

    /// <summary>
    /// 修剪结束字符串
    /// </summary>
    /// <param name="this">String实例</param>
    /// <param name="ignoreCase">是否忽略大小写，大小写是否敏感</param>
    /// <param name="prefixesList">需要修剪掉的字符</param>
    /// <returns>返回被修剪后的字符串</returns>
    public static String TrimEndPrefixes(this String @this, Boolean ignoreCase = false, params String[] prefixesList)
    {
        if (String.IsNullOrEmpty(@this))
            return "";

        // Unlike the start version, this method returns early when the first entry alone is null
        // or empty, even if later entries hold real suffixes.
        if (prefixesList == null || prefixesList.Length < 1 || String.IsNullOrEmpty(prefixesList[0]))
            return @this;

        for (Int32 i = 0; i < prefixesList.Length; i++)
        {
            if (!String.IsNullOrEmpty(prefixesList[i]))
            {
                if (ignoreCase)
                {
                    if (@this.ToLower().EndsWith(prefixesList[i].ToLower()))
                    {
                        @this = @this.Substring(0, @this.Length - prefixesList[i].Length);
                        if (String.IsNullOrEmpty(@this))
                            break;
                        // This restarts the scan from the first entry, as in TrimStartPrefixes.
                        // "abcab" with ["ab", "c"] becomes "abc", then "ab", then "", trimming
                        // from the end.
                        i = -1;
                    }
                }
                else
                {
                    if (@this.EndsWith(prefixesList[i]))
                    {
                        @this = @this.Substring(0, @this.Length - prefixesList[i].Length);
                        if (String.IsNullOrEmpty(@this))
                            break;
                        i = -1;
                    }
                }
            }
        }
        return @this;
    }
    #endregion

    #region 返回
    /// <summary>
    /// 返回指定 String 实例的 Unicode 编码码。
    /// </summary>
    /// <param name="this">String实例</param>
    /// <returns>返回指定 String 实例的 Unicode 编码码</returns>
    public static String ToUnicode(this String @this)
    {
        // Null and empty input are returned as given, so null stays null.
        if (String.IsNullOrEmpty(@this))
            return @this;

        System.Text.StringBuilder strResult = new System.Text.StringBuilder();
        for (Int32 i = 0; i < @this.Length; i++)
            strResult.Append(@"\u" + ((Int32)@this[i]).ToString("x4"));
        return strResult.ToString();
    }
    #endregion

    #region 获取长字符串
    /// <summary>
    /// 获取长字符串（长字符串：一般10位以上的纯数字字符串，比如订单号）
    /// </summary>
    /// <param name="this">String实例</param>
    /// <param name="sp">用来分隔拆分字符串的字符。</param>
    /// <param name="yuan">在没有对应分隔符时返回的字符串</param>
    /// <returns>返回获取到的长字符串</returns>
    public static String GetLongListString(this String @this, Char sp, String yuan = "")
    {
        // The method keeps only the pieces that parse as long and rejoins them with sp. When none
        // parse, it returns yuan. Null input is treated as "".
        String ret = "";

        foreach (String s in (@this ?? "").Split(sp))
        {
            if (s.Trim() != "")
            {
                try
                {
                    // Unparsable or overflowing pieces throw inside this try and are silently
                    // dropped. Parsing also normalizes the digits, so " 12, x ,007" with ',' gives
                    // "12,7".
                    ret += sp + long.Parse(s.Trim()).ToString();
                }
                catch { }
            }
        }
        if (ret != "")
        {
            // Every kept value was prefixed with sp, so the first char is always a surplus
            // separator and is cut here.
            ret = ret.Substring(1);
        }
        else
        {
            ret = yuan;
        }
        return ret;
    }

    /// <summary>
    /// 将 char 类型的分隔字符串，转换为对应类型集合
    /// </summary>
    /// <param name="this">String实例</param>
    /// <param name="sp">用来分隔拆分字符串的字符。</param>
    /// <returns>返回转换成的集合类型</returns>
    public static IList<long> ConvertToLongList(this String @this, char sp)
    {
        // The method splits on sp, trims each piece and keeps those that long.Parse accepts. Blank
        // pieces, non-numbers and overflowing values are skipped. Null input gives an empty list.
        List<long> data = new List<long>();

        foreach (String s in (@this ?? "").Split(sp))
        {
            if (s.Trim() != "")
            {
                try
                {
                    data.Add(long.Parse(s.Trim()));
                }
                catch { }
            }
        }
        return data;
    }

    /// <summary>
    /// 将 char 类型的分隔字符串，转换为对应类型集合
    /// </summary>
    /// <param name="this">String实例</param>
    /// <param name="sp">用来分隔拆分字符串的字符。</param>
    /// <returns>返回转换成的集合类型</returns>
    public static IList<int> ConvertToIntList(this String @this, char sp)
    {
        // This works the same way as ConvertToLongList, but with int.Parse. A piece such as
        // "3000000000" overflows int and is dropped.
        List<int> data = new List<int>();

        foreach (String s in (@this ?? "").Split(sp))
        {
            if (s.Trim() != "")
            {
                try
                {
                    data.Add(int.Parse(s.Trim()));
                }
                catch { }
            }
        }
        return data;
    }

    /// <summary>
    /// 将 char 类型的分隔字符串，转换为对应类型集合
    /// </summary>
    /// <param name="this">String实例</param>
    /// <param name="sp">用来分隔拆分字符串的字符。</param>
    /// <returns>返回转换成的集合类型</returns>
    public static IList<short> ConvertToShortList(this String @this, char sp)
    {
        // This works the same way with short.Parse, so values outside −32768..32767, such as
        // "40000", are skipped.
        List<short> data = new List<short>();

        foreach (String s in (@this ?? "").Split(sp))
        {
            if (s.Trim() != "")
            {
                try
                {
                    data.Add(short.Parse(s.Trim()));
                }
                catch { }
            }
        }
        return data;
    }
    #endregion

    #region 删除Html
    /// <summary>
    /// 删除Html标记。
    /// </summary>
    /// <param name="this">String实例</param>
    /// <returns>返回去除Html的的文本</returns>
    public static String RemoveHTML(this String @this)
    {
        // Null is treated as "".
        var data = @this ?? "";
        // The lazy <.+?> match stops at the first '>', and '.' does not cross a newline, so a tag
        // that spans lines is left in place. Each matched text is then removed everywhere it
        // occurs in data, not only at the match position.
        foreach (Match m in Regex.Matches(data, @"<.+?>"))
        {
            data = data.Replace(m.Value, "");
        }
        return data;
    }

    /// <summary>
    /// 从文本中去除所有Html之后只保留文字。
    /// </summary>
    /// <param name="this">String实例</param>
    /// <returns>返回从文本中去除所有Html之后只保留的文字</returns>
    public static String NoHTML(this String @this)
    {

        // The script block pattern has no Singleline option, so it only removes a block whose body
        // sits on one line. Tags of longer blocks are removed by the next step, but their body
        // text stays.
        @this = Regex.Replace(
                    @this ?? "", @"<script[^>]*?>.*?</script>", "", RegexOptions.IgnoreCase);

        // Any '<' followed by at least one char up to the next '>' is removed as a tag. This step
        // runs before entity decoding, so escaped markup is not removed here.
        @this = Regex.Replace(@this, @"<(.[^>]*)>", "", RegexOptions.IgnoreCase);

        // A CR or LF followed by at least one whitespace char is removed together with that
        // whitespace. For example, "a\n   b" becomes "ab".
        @this = Regex.Replace(@this, @"([\r\n])[\s]+", "", RegexOptions.IgnoreCase);

        @this = Regex.Replace(@this, @"-->", "", RegexOptions.IgnoreCase);

        // An unclosed comment opener removes everything after it to the end of its line, because
        // '.' stops at a newline.
        @this = Regex.Replace(@this, @"<!--.*", "", RegexOptions.IgnoreCase);

        @this = Regex.Replace(@this, @"&(quot|#34);", "\"", RegexOptions.IgnoreCase);

        // &amp; is decoded before &lt; and &gt;, so "&amp;lt;" ends as "<", and the later pass
        // then removes that "<".
        @this = Regex.Replace(@this, @"&(amp|#38);", "&", RegexOptions.IgnoreCase);

        @this = Regex.Replace(@this, @"&(lt|#60);", "<", RegexOptions.IgnoreCase);

        @this = Regex.Replace(@this, @"&(gt|#62);", ">", RegexOptions.IgnoreCase);

        @this = Regex.Replace(@this, @"&(nbsp|#160);", " ", RegexOptions.IgnoreCase);

        @this = Regex.Replace(@this, @"&(iexcl|#161);", "\xa1", RegexOptions.IgnoreCase);

        @this = Regex.Replace(@this, @"&(cent|#162);", "\xa2", RegexOptions.IgnoreCase);

        @this = Regex.Replace(@this, @"&(pound|#163);", "\xa3", RegexOptions.IgnoreCase);

        @this = Regex.Replace(@this, @"&(copy|#169);", "\xa9", RegexOptions.IgnoreCase);

        // The named numeric entities above (#34, #38, #60 and so on) must be decoded before this
        // step. Every remaining &#digits; entity is deleted rather than decoded, while unlisted
        // named entities such as &euro; are kept.
        @this = Regex.Replace(
            @this, @"&#(\d+);", "", RegexOptions.IgnoreCase);

        @this = Regex.Replace(@this, @"<img[^>]*>;", "", RegexOptions.IgnoreCase);

        // Any < or > left over is removed here, including ones produced by decoding &lt; and &gt;
        // above.
        @this = Regex.Replace(@this, "<", "", RegexOptions.IgnoreCase);

        @this = Regex.Replace(@this, ">", "", RegexOptions.IgnoreCase);

        @this = Regex.Replace(@this, @"\r\n", "", RegexOptions.IgnoreCase);

        @this = Regex.Replace(@this, @"\n", "", RegexOptions.IgnoreCase);

        return @this;
    }
    #endregion

    #region 简繁体转换
    /// <summary>
    /// The two tables are paired by position. The conversion methods treat the char at an index in
    /// one table as the counterpart of the char at the same index in the other, so both tables must
    /// stay aligned if either is edited.
    /// </summary>
    private static String zh_tw = "皚藹礙愛翺襖奧壩罷擺敗頒辦絆幫綁鎊謗剝飽寶報鮑輩貝鋇狽備憊繃筆畢斃幣閉邊編貶變辯辮標鼈別癟瀕濱賓擯餅並撥缽鉑駁蔔補財參蠶殘慚慘燦蒼艙倉滄廁側冊測層詫攙摻蟬饞讒纏鏟産闡顫場嘗長償腸廠暢鈔車徹塵沈陳襯撐稱懲誠騁癡遲馳恥齒熾沖蟲寵疇躊籌綢醜櫥廚鋤雛礎儲觸處傳瘡闖創錘純綽辭詞賜聰蔥囪從叢湊躥竄錯達帶貸擔單鄲撣膽憚誕彈當擋黨蕩檔搗島禱導盜燈鄧敵滌遞締顛點墊電澱釣調諜疊釘頂錠訂丟東動棟凍鬥犢獨讀賭鍍鍛斷緞兌隊對噸頓鈍奪墮鵝額訛惡餓兒爾餌貳發罰閥琺礬釩煩範販飯訪紡飛誹廢費紛墳奮憤糞豐楓鋒風瘋馮縫諷鳳膚輻撫輔賦複負訃婦縛該鈣蓋幹趕稈贛岡剛鋼綱崗臯鎬擱鴿閣鉻個給龔宮鞏貢鈎溝構購夠蠱顧剮關觀館慣貫廣規矽歸龜閨軌詭櫃貴劊輥滾鍋國過駭韓漢號閡鶴賀橫轟鴻紅後壺護滬戶嘩華畫劃話懷壞歡環還緩換喚瘓煥渙黃謊揮輝毀賄穢會燴彙諱誨繪葷渾夥獲貨禍擊機積饑譏雞績緝極輯級擠幾薊劑濟計記際繼紀夾莢頰賈鉀價駕殲監堅箋間艱緘繭檢堿鹼揀撿簡儉減薦檻鑒踐賤見鍵艦劍餞漸濺澗將漿蔣槳獎講醬膠澆驕嬌攪鉸矯僥腳餃繳絞轎較稭階節莖鯨驚經頸靜鏡徑痙競淨糾廄舊駒舉據鋸懼劇鵑絹傑潔結誡屆緊錦僅謹進晉燼盡勁荊覺決訣絕鈞軍駿開凱顆殼課墾懇摳庫褲誇塊儈寬礦曠況虧巋窺饋潰擴闊蠟臘萊來賴藍欄攔籃闌蘭瀾讕攬覽懶纜爛濫撈勞澇樂鐳壘類淚籬離裏鯉禮麗厲勵礫曆瀝隸倆聯蓮連鐮憐漣簾斂臉鏈戀煉練糧涼兩輛諒療遼鐐獵臨鄰鱗凜賃齡鈴淩靈嶺領餾劉龍聾嚨籠壟攏隴樓婁摟簍蘆盧顱廬爐擄鹵虜魯賂祿錄陸驢呂鋁侶屢縷慮濾綠巒攣孿灤亂掄輪倫侖淪綸論蘿羅邏鑼籮騾駱絡媽瑪碼螞馬罵嗎買麥賣邁脈瞞饅蠻滿謾貓錨鉚貿麽黴沒鎂門悶們錳夢謎彌覓冪綿緬廟滅憫閩鳴銘謬謀畝鈉納難撓腦惱鬧餒內擬妳膩攆撚釀鳥聶齧鑷鎳檸獰甯擰濘鈕紐膿濃農瘧諾歐鷗毆嘔漚盤龐賠噴鵬騙飄頻貧蘋憑評潑頗撲鋪樸譜棲淒臍齊騎豈啓氣棄訖牽扡釺鉛遷簽謙錢鉗潛淺譴塹槍嗆牆薔強搶鍬橋喬僑翹竅竊欽親寢輕氫傾頃請慶瓊窮趨區軀驅齲顴權勸卻鵲確讓饒擾繞熱韌認紉榮絨軟銳閏潤灑薩鰓賽傘喪騷掃澀殺紗篩曬刪閃陝贍繕傷賞燒紹賒攝懾設紳審嬸腎滲聲繩勝聖師獅濕詩屍時蝕實識駛勢適釋飾視試壽獸樞輸書贖屬術樹豎數帥雙誰稅順說碩爍絲飼聳慫頌訟誦擻蘇訴肅雖隨綏歲孫損筍縮瑣鎖獺撻擡態攤貪癱灘壇譚談歎湯燙濤縧討騰謄銻題體屜條貼鐵廳聽烴銅統頭禿圖塗團頹蛻脫鴕馱駝橢窪襪彎灣頑萬網韋違圍爲濰維葦偉僞緯謂衛溫聞紋穩問甕撾蝸渦窩臥嗚鎢烏汙誣無蕪吳塢霧務誤錫犧襲習銑戲細蝦轄峽俠狹廈嚇鍁鮮纖鹹賢銜閑顯險現獻縣餡羨憲線廂鑲鄉詳響項蕭囂銷曉嘯蠍協挾攜脅諧寫瀉謝鋅釁興洶鏽繡虛噓須許敘緒續軒懸選癬絢學勳詢尋馴訓訊遜壓鴉鴨啞亞訝閹煙鹽嚴顔閻豔厭硯彥諺驗鴦楊揚瘍陽癢養樣瑤搖堯遙窯謠藥爺頁業葉醫銥頤遺儀彜蟻藝億憶義詣議誼譯異繹蔭陰銀飲隱櫻嬰鷹應纓瑩螢營熒蠅贏穎喲擁傭癰踴詠湧優憂郵鈾猶遊誘輿魚漁娛與嶼語籲禦獄譽預馭鴛淵轅園員圓緣遠願約躍鑰嶽粵悅閱雲鄖勻隕運蘊醞暈韻雜災載攢暫贊贓髒鑿棗竈責擇則澤賊贈紮劄軋鍘閘柵詐齋債氈盞斬輾嶄棧戰綻張漲帳賬脹趙蟄轍鍺這貞針偵診鎮陣掙睜猙爭幀鄭證織職執紙摯擲幟質滯鍾終種腫衆謅軸皺晝驟豬諸誅燭矚囑貯鑄築駐專磚轉賺樁莊裝妝壯狀錐贅墜綴諄著濁茲資漬蹤綜總縱鄒詛組鑽";
    private static String zh_cn = "皑蔼碍爱翱袄奥坝罢摆败颁办绊帮绑镑谤剥饱宝报鲍辈贝钡狈备惫绷笔毕毙币闭边编贬变辩辫标鳖别瘪濒滨宾摈饼并拨钵铂驳卜补财参蚕残惭惨灿苍舱仓沧厕侧册测层诧搀掺蝉馋谗缠铲产阐颤场尝长偿肠厂畅钞车彻尘沉陈衬撑称惩诚骋痴迟驰耻齿炽冲虫宠畴踌筹绸丑橱厨锄雏础储触处传疮闯创锤纯绰辞词赐聪葱囱从丛凑蹿窜错达带贷担单郸掸胆惮诞弹当挡党荡档捣岛祷导盗灯邓敌涤递缔颠点垫电淀钓调谍叠钉顶锭订丢东动栋冻斗犊独读赌镀锻断缎兑队对吨顿钝夺堕鹅额讹恶饿儿尔饵贰发罚阀珐矾钒烦范贩饭访纺飞诽废费纷坟奋愤粪丰枫锋风疯冯缝讽凤肤辐抚辅赋复负讣妇缚该钙盖干赶秆赣冈刚钢纲岗皋镐搁鸽阁铬个给龚宫巩贡钩沟构购够蛊顾剐关观馆惯贯广规硅归龟闺轨诡柜贵刽辊滚锅国过骇韩汉号阂鹤贺横轰鸿红后壶护沪户哗华画划话怀坏欢环还缓换唤痪焕涣黄谎挥辉毁贿秽会烩汇讳诲绘荤浑伙获货祸击机积饥讥鸡绩缉极辑级挤几蓟剂济计记际继纪夹荚颊贾钾价驾歼监坚笺间艰缄茧检碱硷拣捡简俭减荐槛鉴践贱见键舰剑饯渐溅涧将浆蒋桨奖讲酱胶浇骄娇搅铰矫侥脚饺缴绞轿较秸阶节茎鲸惊经颈静镜径痉竞净纠厩旧驹举据锯惧剧鹃绢杰洁结诫届紧锦仅谨进晋烬尽劲荆觉决诀绝钧军骏开凯颗壳课垦恳抠库裤夸块侩宽矿旷况亏岿窥馈溃扩阔蜡腊莱来赖蓝栏拦篮阑兰澜谰揽览懒缆烂滥捞劳涝乐镭垒类泪篱离里鲤礼丽厉励砾历沥隶俩联莲连镰怜涟帘敛脸链恋炼练粮凉两辆谅疗辽镣猎临邻鳞凛赁龄铃凌灵岭领馏刘龙聋咙笼垄拢陇楼娄搂篓芦卢颅庐炉掳卤虏鲁赂禄录陆驴吕铝侣屡缕虑滤绿峦挛孪滦乱抡轮伦仑沦纶论萝罗逻锣箩骡骆络妈玛码蚂马骂吗买麦卖迈脉瞒馒蛮满谩猫锚铆贸么霉没镁门闷们锰梦谜弥觅幂绵缅庙灭悯闽鸣铭谬谋亩钠纳难挠脑恼闹馁内拟你腻撵捻酿鸟聂啮镊镍柠狞宁拧泞钮纽脓浓农疟诺欧鸥殴呕沤盘庞赔喷鹏骗飘频贫苹凭评泼颇扑铺朴谱栖凄脐齐骑岂启气弃讫牵扦钎铅迁签谦钱钳潜浅谴堑枪呛墙蔷强抢锹桥乔侨翘窍窃钦亲寝轻氢倾顷请庆琼穷趋区躯驱龋颧权劝却鹊确让饶扰绕热韧认纫荣绒软锐闰润洒萨鳃赛伞丧骚扫涩杀纱筛晒删闪陕赡缮伤赏烧绍赊摄慑设绅审婶肾渗声绳胜圣师狮湿诗尸时蚀实识驶势适释饰视试寿兽枢输书赎属术树竖数帅双谁税顺说硕烁丝饲耸怂颂讼诵擞苏诉肃虽随绥岁孙损笋缩琐锁獭挞抬态摊贪瘫滩坛谭谈叹汤烫涛绦讨腾誊锑题体屉条贴铁厅听烃铜统头秃图涂团颓蜕脱鸵驮驼椭洼袜弯湾顽万网韦违围为潍维苇伟伪纬谓卫温闻纹稳问瓮挝蜗涡窝卧呜钨乌污诬无芜吴坞雾务误锡牺袭习铣戏细虾辖峡侠狭厦吓锨鲜纤咸贤衔闲显险现献县馅羡宪线厢镶乡详响项萧嚣销晓啸蝎协挟携胁谐写泻谢锌衅兴汹锈绣虚嘘须许叙绪续轩悬选癣绚学勋询寻驯训讯逊压鸦鸭哑亚讶阉烟盐严颜阎艳厌砚彦谚验鸯杨扬疡阳痒养样瑶摇尧遥窑谣药爷页业叶医铱颐遗仪彝蚁艺亿忆义诣议谊译异绎荫阴银饮隐樱婴鹰应缨莹萤营荧蝇赢颖哟拥佣痈踊咏涌优忧邮铀犹游诱舆鱼渔娱与屿语吁御狱誉预驭鸳渊辕园员圆缘远愿约跃钥岳粤悦阅云郧匀陨运蕴酝晕韵杂灾载攒暂赞赃脏凿枣灶责择则泽贼赠扎札轧铡闸栅诈斋债毡盏斩辗崭栈战绽张涨帐账胀赵蛰辙锗这贞针侦诊镇阵挣睁狰争帧郑证织职执纸挚掷帜质滞钟终种肿众诌轴皱昼骤猪诸诛烛瞩嘱贮铸筑驻专砖转赚桩庄装妆壮状锥赘坠缀谆着浊兹资渍踪综总纵邹诅组钻";

    /// <summary>
    /// 转换为繁体
    /// </summary>
    /// <param name="this">String实例</param>
    /// <returns>返回中文转繁体结果</returns>
    public static String ConvertToTraditional(this String @this)
    {
        String szSource = @this ?? "";
        if (szSource == "")
            return szSource;

        // For each position, the method looks up that char in zh_cn and replaces every occurrence
        // of it in the whole string. Because each replacement is one char for one char, indexes
        // stay valid for later positions. Characters not in the table are left unchanged.
        for (Int32 i = 0; i < szSource.Length; i++)
        {
            String s = szSource.Substring(i, 1);
            if (zh_cn.IndexOf(s) > -1)
                szSource = szSource.Replace(s, zh_tw.Substring(zh_cn.IndexOf(s), 1));
        }
        return szSource;
    }
    /// <summary>
    /// 转换为简体
    /// </summary>
    /// <param name="this">String实例</param>
    /// <returns>返回中文转简体结果</returns>
    public static String ConvertToSimplifiedChinese(this String @this)
    {
        String szSource = @this ?? "";
        // Whitespace-only input returns early here, while ConvertToTraditional only checks for "".
        // Otherwise the lookup mirrors that method, using zh_tw as the source and zh_cn as the
        // target.
        if (szSource.Trim() == "")
            return szSource;

        for (Int32 i = 0; i < szSource.Length; i++)
        {
            String s = szSource.Substring(i, 1);
            if (zh_tw.IndexOf(s) > -1)
                szSource = szSource.Replace(s, zh_cn.Substring(zh_tw.IndexOf(s), 1));
        }
        return szSource;
    }
    #endregion

    #region 全角半角转换
    /// <summary>
    /// 转全角
    /// </summary>
    /// <param name="this">要转换的字符串。</param>
    /// <returns>转换后的字符串。</returns>
    public static String ToSBC(this String @this)
    {
        if (String.IsNullOrEmpty(@this))
            return @this;
        Char[] array = @this.ToCharArray();
        for (Int32 i = 0; i < array.Length; i++)
        {
            // A space maps to U+3000, the ideographic space. Every other char below 127 is shifted
            // by 65248 into the full-width forms block, so 'A' (65) becomes 65313. Chars of 127
            // and above are left as they are.
            if (array[i] == ' ')
                array[i] = (Char)12288;
            else if (array[i] < 127)
                array[i] = (Char)(array[i] + 65248);
        }
        return new String(array);
    }

    /// <summary>
    /// 转半角
    /// </summary>
    /// <param name="this">要转换的字符串。</param>
    /// <returns>转换后的字符串。</returns>
    public static String ToDBC(this String @this)
    {
        if (String.IsNullOrEmpty(@this))
            return @this;
        Char[] array = @this.ToCharArray();
        for (Int32 i = 0; i < array.Length; i++)
        {
            // This reverses ToSBC for U+3000 and for the range 65281–65374, the full-width images
            // of '!' through '~'. Other chars, including any shifted control chars, are not
            // changed.
            if (array[i] == 12288)
                array[i] = (Char)32;
            else if (array[i] > 65280 && array[i] < 65375)
                array[i] = (Char)(array[i] - 65248);
        }
        return new String(array);
    }

    #endregion

    #region 去除Script
    /// <summary>
    /// 去掉字符串里的js正则
    /// </summary>
    /// <param name="this">要去除js的字符串。</param>
    /// <returns>去除后的字符串。</returns>
    public static String RemoveScript(this String @this)
    {
        // Null and empty input are returned unchanged. The three passes run in order: whole
        // blocks, then leftover openers, then leftover closers. For example,
        // "<script>a</script>b<script>c" becomes "b<script>c" and then "bc". Text after an
        // unmatched opener is kept.
        if (String.IsNullOrEmpty(@this))
            return @this;

        //去掉完整js
        String regexRemove = @"(?i)<script([^>])*>(\w|\W)*?</script([^>])*>";
        // (\w|\W)*? is lazy, so each match ends at the first closing tag and text between
        // separate script blocks stays.
        @this = Regex.Replace(@this, regexRemove, String.Empty, RegexOptions.IgnoreCase);

        //去掉不匹配的头标签
        regexRemove = @"<script([^>])*>";
        // This removes any opening script tag left without a closer, including its attributes.
        @this = Regex.Replace(@this, regexRemove, String.Empty, RegexOptions.IgnoreCase);

        //去掉不匹配的尾标签
        regexRemove = @"</script>";
        // Only the exact closer </script> is removed here, in any letter case. A closer with a
        // space or attributes before '>' remains.
        @this = Regex.Replace(@this, regexRemove, String.Empty, RegexOptions.IgnoreCase);

        return @this;
    }
    #endregion

    #region Email相关
    /// <summary>
    /// 获取邮件地址
    /// </summary>
    /// <param name="this">邮箱地址。</param>
    /// <returns>邮件地址。</returns>
    public static String GetEmailPost(this String @this)
    {
        // Trimmed input without '@' gives "", and null or blank input also gives "". Otherwise the
        // text after the first '@' is appended to a fixed mail-host prefix.
        @this = (@this ?? "").Trim();
        if (@this != "")
        {
            Int32 i = @this.IndexOf("@");
            if (i > -1)
            {
                String userName = @this.Substring(0, i);
                // Replace removes every occurrence of the text "user@", not only the first, so
                // that text repeated later in the address is also removed.
                @this = @this.Replace(userName + "@", "");
                @this = "http://mail." + @this;
            }
            else
                @this = "";
        }
        return @this;
    }

    /// <summary>
    /// 隐藏文本部分字符串
    /// </summary>
    /// <param name="this">文本</param>
    /// <param name="hideLength">要隐藏的长度</param>
    /// <returns></returns>
    public static String HidePartString(this String @this, Int32 hideLength)
    {
        // hideLength is expected to be zero or more. A negative value makes Substring or PadRight
        // throw. Empty or null input returns hideLength asterisks.
        @this = @this ?? "";
        if (@this != "")
        {
            String userName = @this, post = "";
            Int32 i = @this.IndexOf("@");
            if (i > -1)
            {
                userName = @this.Substring(0, i);
                post = @this.Substring(i);
                if (userName.Length > hideLength)
                    userName = userName.Substring(0, userName.Length - hideLength).PadRight(userName.Length, '*');
                else
                    userName = "".PadRight(hideLength, '*');
            }
            else
            {
                // Without '@', the whole text is masked from the end. For example, "123456" with 4
                // gives "12****". Text no longer than hideLength becomes hideLength stars.
                if (@this.Length > hideLength)
                {
                    userName = @this.Substring(0, @this.Length - hideLength).PadRight(@this.Length, '*');
                    post = "";
                }
                else
                {
                    userName = "".PadRight(hideLength, '*');
                    post = "";
                }
            }
            @this = userName + post;
        }
        else
            @this = "".PadRight(hideLength, '*');
        return @this;
    }
    #endregion

    #region 格式化
    /// <summary>
    /// 格式化结果（把一些HTML格式化，可以取得数据)
    /// </summary>
    /// <param name="this">要格式化的字符串。</param>
    /// <returns>格式化后的字符串。</returns>
    public static String FormatFromResult(this String @this)
    {
        @this = @this ?? "";
        // The entity names are matched case-insensitively, so &QUOT; is decoded too. No other
        // entity is touched.
        @this = Regex.Replace(@this, @"&quot;", '"'.ToString(), RegexOptions.IgnoreCase);
        @this = Regex.Replace(@this, "&apos;", "'", RegexOptions.IgnoreCase);

        return @this;
    }

    /// <summary>
    /// 格式化结果（把一些重要数据格式化，可以保存到数据库)
    /// </summary>
    /// <param name="this">要格式化的字符串。</param>
    /// <returns>格式化后的字符串。</returns>
    public static String FormatToResult(this String @this)
    {
        @this = @this ?? "";
        // Quotes become &quot; and &apos;. FormatFromResult reverses these two and nothing else.
        @this = Regex.Replace(@this, '"'.ToString(), @"&quot;", RegexOptions.IgnoreCase);
        @this = Regex.Replace(@this, "'", "&apos;", RegexOptions.IgnoreCase);
        return @this;
    }

    /// <summary>
    /// 格式化内容（Textarea里的数据格式化到数据库)
    /// </summary>
    /// <param name="this">要格式化的字符串。</param>
    /// <returns>格式化后的字符串。</returns>
    public static String FormatFromTextArea(this String @this)
    {
        @this = @this ?? "";
        // The '&' is escaped first, so the '&' inside the &lt;, &gt;, &quot; and &nbsp; entities
        // added by the later steps is not escaped a second time.
        @this = Regex.Replace(@this, "&", "&amp;", RegexOptions.IgnoreCase);
        @this = Regex.Replace(@this, "<", "&lt;", RegexOptions.IgnoreCase);
        @this = Regex.Replace(@this, ">", "&gt;", RegexOptions.IgnoreCase);
        @this = Regex.Replace(@this, '"'.ToString(), "&quot;", RegexOptions.IgnoreCase);
        // Every space, including single spaces between words, becomes &nbsp;.
        @this = Regex.Replace(@this, Char.ConvertFromUtf32(32), "&nbsp;", RegexOptions.IgnoreCase);
        // Environment.NewLine is CRLF on Windows and LF elsewhere. A newline of the other style is
        // left unconverted.
        @this = Regex.Replace(@this, Environment.NewLine, "<br/>", RegexOptions.IgnoreCase);
        return @this;
    }

    /// <summary>
    /// 格式化内容，把数据库格式化到Textarea)
    /// </summary>
    /// <param name="this">要格式化的字符串。</param>
    /// <returns>格式化后的字符串。</returns>
    public static String FormatToTextArea(this String @this)
    {
        @this = @this ?? "";
        // &nbsp; and <br/> are reverted before &amp;, so stored text such as "&amp;nbsp;" is not
        // turned into a space. The later &amp; step then turns it back into a literal "&nbsp;".
        @this = Regex.Replace(@this, "&nbsp;", Char.ConvertFromUtf32(32), RegexOptions.IgnoreCase);
        @this = Regex.Replace(@this, "<br/>", Environment.NewLine, RegexOptions.IgnoreCase);
        @this = Regex.Replace(@this, "&amp;", "&", RegexOptions.IgnoreCase);
        @this = Regex.Replace(@this, "&lt;", "<", RegexOptions.IgnoreCase);
        @this = Regex.Replace(@this, "&gt;", ">", RegexOptions.IgnoreCase);
        @this = Regex.Replace(@this, "&quot;", '"'.ToString(), RegexOptions.IgnoreCase);
        return @this;
    }
    #endregion

    #region 编码转换
    /// <summary>
    /// 转换编码格式。
    /// </summary>
    /// <param name="this">要转换的字符串。</param>
    /// <param name="yuan">原始编码。</param>
    /// <param name="now">要转换的编码。</param>
    public static String ConvertEncoding(this String @this, System.Text.Encoding yuan, System.Text.Encoding now)
    {
        if (String.IsNullOrEmpty(@this))
            return @this;

        // Text is encoded with yuan, converted to now, and decoded with now. Chars that now cannot
        // represent are replaced according to its fallback; for example, ASCII turns "é" into "?".
        // Any exception, including one caused by a null encoding, gives "".
        try
        {
            Byte[] input = yuan.GetBytes(@this);
            Byte[] output = System.Text.Encoding.Convert(yuan, now, input);
            String result = now.GetString(output);
            return result;
        }
        catch (Exception) { return ""; }
    }
    #endregion

    #region 获取中间值
    /// <summary>
    /// 获取两个关键词中间的字符串。
    /// </summary>
    /// <param name="this">String实例</param>
    /// <param name="begin">前面的关键词。</param>
    /// <param name="end">后面的关键词。</param>
    /// <returns>返回两个关键词中间的字符串</returns>
    public static IList<String> GetMiddleValues(this String @this, String begin, String end)
    {
        // begin and end are inserted as raw regex text, so chars such as '[', '.' or '(' act as
        // pattern syntax. The lookbehind and lookahead keep both keywords out of the match. The
        // lazy quantifier ends each match at the first following end, and [.\s\S] matches newlines
        // without needing Singleline.
        String regx = @"(?<=(" + begin + "))[.\\s\\S]*?(?=(" + end + "))";
        IList<String> list = new List<String>();
        // Null input is treated as "". For example, "<x>1</x><x>2</x>" with begin "<x>" and end
        // "</x>" gives ["1", "2"]. A begin keyword followed directly by end adds an empty string
        // to the list.
        foreach (Match v in Regex.Matches(@this ?? "", regx))
        {
            list.Add(v.Value);
        }
        return list;
    }
    /// <summary>
    /// 获取两个关键词中间的字符串。
    /// </summary>
    /// <param name="this">String实例</param>
    /// <param name="start">前面的关键词。</param>
    /// <param name="end">后面的关键词。</param>
    /// <returns>返回两个关键词中间的字符串</returns>
    public static String GetMiddleValue(this String @this, String start, String end)
    {
        if (String.IsNullOrEmpty(@this))
            return @this;

        // The keywords are inserted as regex text, as in GetMiddleValues. Null or empty input is
        // returned unchanged.
        Regex re = new Regex(@"(?<=(" + start + "))[.\\s\\S]*?(?=(" + end + "))", RegexOptions.Multiline | RegexOptions.Singleline);
        // Only the first match is returned. When nothing matches, Match.Value is "", so the result
        // is an empty string rather than null.
        return re.Match(@this).Value;
    }
    #endregion
}
