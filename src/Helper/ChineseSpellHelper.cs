/*
 * Turns Chinese text into pinyin or pinyin initials, and maps a pinyin syllable back to its
 * characters, using two lookup tables. ChineseCodes.Table holds one entry per syllable: the padded
 * syllable in the first six characters and the characters themselves from position 7.
 * ChineseSpellHash.Table maps a character's hash bucket to the ChineseCodes entries worth
 * searching. Input is trimmed and converted to simplified Chinese before lookup.
 */
using System.Text;

namespace Clarity.Framework.Helper
{
    /// <summary>
    /// 中文拼音操作类
    /// </summary>
    public static class ChineseSpellHelper
    {
        #region 拼音实现

        /// <summary>
        /// 获取汉字拼音的首字母
        /// </summary>
        /// <param name="this">the source</param>
        /// <param name="split">the split</param>
        /// <returns>the pinyin of First letter</returns>
        public static string GetPinyinFirstLetter(this string @this, string split = "")
        {
            StringBuilder sb = new StringBuilder();
            if (!@this.IsNullOrEmpty())
            {
                var source = @this.Trim().ConvertToSimplifiedChinese();
                // A character with no table match comes back as itself, so it is never empty. For
                // example, a digit contributes the digit followed by split.
                for (int i = 0; i < source.Length; i++)
                {
                    var letter = GetPinyin(source[i]);
                    if (!string.IsNullOrEmpty(letter))
                    {
                        sb.Append(letter[0]);
                        // split is appended after every character, trailing one included. For
                        // split "," two matched characters give "X,Y,", and the whole result is
                        // then uppercased.
                        sb.Append(split);
                    }
                }
            }
            return sb.ToString().ToUpper();
        }

        /// <summary>
        /// 获取汉字拼音
        /// </summary>
        /// <param name="this">the source</param>
        /// <param name="split">the split</param>
        /// <returns>the pinyin</returns>
        public static string GetPinyin(this string @this, string split = " ")
        {
            var s = new StringBuilder();
            if (!@this.IsNullOrEmpty())
            {
                var source = @this.Trim().ConvertToSimplifiedChinese();
                for (int i = 0; i < source.Length; i++)
                {
                    var letter = GetPinyin(source[i]);
                    if (!string.IsNullOrEmpty(letter))
                    {
                        s.Append(letter);
                    }
                    // split is appended even when no pinyin was found. The final Trim only strips
                    // a trailing split made of whitespace, such as the default space.
                    s.Append(split);
                }
            }
            return s.ToString().Trim();
        }

        /// <summary>
        /// 获取汉语拼音对应文字
        /// </summary>
        /// <param name="onePinYin">要获取文字的汉语拼音，不带音调数字，如 liu</param>
        /// <returns></returns>
        public static IList<string> GetChineseList(this string onePinYin)
        {
            var tempPinyin = string.IsNullOrWhiteSpace(onePinYin) ? string.Empty : onePinYin.Trim().ToLower();
            foreach (var item in ChineseCodes.Table)
            {
                // The space or colon after the syllable prevents a prefix match, so "li" does not
                // match a "liu" entry. The first matching entry in table order wins.
                if (item.StartsWith(tempPinyin + " ") || item.StartsWith(tempPinyin + ":"))
                {
                    // Each character from position 7 onward becomes its own one-character string.
                    return item[7..].ToArray().Select(x => x + string.Empty).ToList();
                }
            }

            return new List<string>();
        }

        #endregion 拼音实现

        #region 辅助方法

        /// <summary>
        /// 获取单个文字的拼音
        /// </summary>
        /// <param name="ch"></param>
        /// <returns></returns>
        private static string GetPinyin(char ch)
        {
            var hashIndex = GetHashIndex(ch);
            // Only the ChineseCodes entries listed for this character's bucket are searched, not
            // the whole table.
            for (int i = 0; i < ChineseSpellHash.Table[hashIndex].Length; i++)
            {
                var index = ChineseSpellHash.Table[hashIndex][i];
                //   拼音 词频    + 空格
                // 7 位置开始是文字集合
                var chIndex = ChineseCodes.Table[index].IndexOf(ch, 7);
                if (chIndex != -1)
                {
                    // The first six characters hold the syllable padded with spaces; Trim removes
                    // the padding.
                    return ChineseCodes.Table[index][..6].Trim();
                }
            }
            return ch.ToString();
        }

        /// <summary>
        /// 获取汉字的索引，使用一种取模散列方法
        /// </summary>
        /// <param name="ch"></param>
        /// <returns></returns>
        private static short GetHashIndex(char ch)
        {
            // Character code modulo the ChineseCodes table length. For a hypothetical length of
            // 400, the code 20013 gives bucket 13. This bucket index is then used as a row of
            // ChineseSpellHash.Table.
            return (short)((ulong)ch % (ulong)ChineseCodes.Table.Length);
        }

        #endregion 辅助方法
    }
}
