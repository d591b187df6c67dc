/*
 * Extension methods that append formatted text, HTML line breaks and simple HTML tables to a
 * StringBuilder, each returning the same builder so calls can be chained. The table helpers write
 * an opening table tag, then rows built from strings, lists or per-item delegates, then the
 * closing tag, so both tags are emitted even when the data is null. Cell text goes through
 * AppendFormat with a {0} placeholder, so values are formatted with their ToString and null values
 * become empty cells.
 */
using System.Text;

namespace Clarity.Framework.Extensions
{
    public static class StringBuilderExtensions
    {
        /// <summary>
        /// 字符串格式化并换行
        /// </summary>
        public static StringBuilder AppendFormatLine(this StringBuilder @this, string str, params object[] args)
        {
            // AppendLine adds Environment.NewLine after the formatted text, e.g. format "{0}-{1}"
            // with 1 and 2 gives "1-2" followed by a newline.
            return @this.AppendFormat(str, args).AppendLine();
        }
        /// <summary>
        /// 字符串格式化并换行
        /// </summary>
        public static StringBuilder AppendFormatBr(this StringBuilder @this, string str, params object[] args)
        {
            // Ends the text with an HTML break tag but no newline character, so the generated
            // source stays on one line.
            return @this.AppendFormat(str, args).Append("<br />");
        }
        /// <summary>
        /// 字符串格式化并换行
        /// </summary>
        public static StringBuilder AppendFormatBrLine(this StringBuilder @this, string str, params object[] args)
        {
            // Writes the break tag and then a newline, so the HTML source also breaks line by
            // line.
            return @this.AppendFormat(str, args).AppendLine("<br />");
        }
        /// <summary>
        /// 追加换行
        /// </summary>
        public static StringBuilder AppendBr(this StringBuilder @this, string str = null)
        {
            // String concatenation treats a null str as empty, so calling with no argument appends
            // only the break tag.
            return @this.Append(str + "<br />");
        }

        /// <summary>
        /// 追加换行
        /// </summary>
        public static StringBuilder AppendBrLine(this StringBuilder @this, string str = null)
        {
            // As with AppendBr, a null str leaves just the break tag, here followed by a newline.
            return @this.AppendLine(str + "<br />");
        }

        /// <summary>
        /// 追加表格
        /// </summary>
        public static StringBuilder AppendTableColumn(this StringBuilder @this, params string[] strArray)
        {
            // Each value becomes one cell in a single row, so the strings sit side by side across
            // the full width.
            @this.Append($"<table style=\"width:100%;height:auto;\">");
            // An array passed explicitly as null yields a table with no row, while an empty array
            // yields one empty row.
            if (strArray != null)
            {
                @this.Append($"<tr>");
                foreach (var item in strArray)
                {
                    // The doubled braces in the interpolated string leave a literal {0}, which
                    // AppendFormat then replaces with the item; a null item gives an empty cell.
                    @this.AppendFormat($"<td style=\"vertical-align: text-top;\">{{0}}</td>", item);
                }
                @this.Append($"</tr>");
            }
            return @this.Append("</table>");
        }

        /// <summary>
        /// 追加表格
        /// </summary>
        public static StringBuilder AppendTableRow(this StringBuilder @this, params string[] strArray)
        {
            // Unlike the column variant, every value gets its own row with one cell, so the
            // strings stack vertically.
            @this.Append($"<table style=\"width:100%;height:auto;\">");
            if (strArray != null)
            {
                foreach (var item in strArray)
                {
                    @this.AppendFormat($"<tr><td style=\"vertical-align: text-top;\">{{0}}</td></tr>", item);
                }
            }
            return @this.Append("</table>");
        }
        /// <summary>
        /// 追加表格
        /// </summary>
        public static StringBuilder AppendTableColumn(this StringBuilder @this, params IList<string>[] strArray)
        {
            // Each list is one column, and row i takes the i-th element of every list.
            @this.Append($"<table>");
            if (strArray != null)
            {
                // At least one list must be passed, because Max over an empty array throws; numCol
                // is the length of the longest list and sets the number of rows, so for lists [a,
                // b, c] and [x] it is 3.
                int numCol = strArray.Max(x => x.Count);

                for (int i = 0; i < numCol; i++)
                {
                    @this.Append($"<tr>");
                    foreach (var item in strArray)
                    {
                        // Shorter lists are padded with empty cells so every row has one cell per
                        // list; in the example above, rows 2 and 3 get an empty second cell.
                        if (item.Count > i)
                        {
                            @this.AppendFormat($"<td>{{0}}</td>", item[i]);
                        }
                        else
                        {
                            @this.Append("<td></td>");
                        }
                    }
                    @this.Append($"</tr>");
                }
            }
            return @this.Append("</table>");
        }
        /// <summary>
        /// 追加表格
        /// </summary>
        public static StringBuilder AppendTable<T>(this StringBuilder @this, IList<T> strArray, params Func<T, object>[] func)
        {
            // One row per item and one cell per delegate, in delegate order; no header row is
            // written.
            @this.Append($"<table>");
            if (strArray != null)
            {
                foreach (var item in strArray)
                {
                    @this.Append($"<tr>");
                    // A func array passed as null still gives each item a row, holding a single
                    // empty cell.
                    if (func != null)
                    {
                        for (int i = 0; i < func.Length; i++)
                        {
                            @this.AppendFormat($"<td>{{0}}</td>", func[i](item));
                        }
                    }
                    else
                    {
                        @this.Append("<td></td>");
                    }
                    @this.Append($"</tr>");
                }
            }
            return @this.Append("</table>");
        }

        /// <summary>
        /// 追加表格
        /// </summary>
        public static StringBuilder AppendTable<T>(this StringBuilder @this, IList<T> strArray, params Func<T, (string title, object value)>[] func )
        {
            // This overload writes a header row of titles before the data rows.
            @this.Append($"<table>");
            if (func != null && func.Length>0)
            {
                @this.Append($"<tr>");
                // Titles come from calling each delegate on the first item, or on default(T) when
                // the list is null or empty, so the delegates must accept a default argument when
                // that can happen; the header is written even when the list is null.
                var item = strArray?.Count > 0 ? strArray[0]:default;
                for (int i = 0; i < func.Length; i++)
                {
                    @this.AppendFormat($"<td>{{0}}</td>", func[i](item).title);
                }
                @this.Append($"</tr>");
            }
            if (strArray != null)
            {
                foreach (var item in strArray)
                {
                    @this.Append($"<tr>");
                    if (func != null)
                    {
                        for (int i = 0; i < func.Length; i++)
                        {
                            // Data rows use only the value part of each tuple; the title is
                            // computed again for each item but not written.
                            @this.AppendFormat($"<td>{{0}}</td>", func[i](item).value);
                        }
                    }
                    else
                    {
                        @this.Append("<td></td>");
                    }
                    @this.Append($"</tr>");
                }
            }
            return @this.Append("</table>");
        }

        /// <summary>
        /// 追加表格
        /// </summary>
        public static StringBuilder AppendTable<T>(this StringBuilder @this, IList<T> strArray, params Func<T, (string title, string width, object value)>[] func)
        {
            @this.Append($"<table>");
            if (func != null && func.Length > 0)
            {
                @this.Append($"<tr>");
                var item = strArray?.Count > 0 ? strArray[0] : default;
                for (int i = 0; i < func.Length; i++)
                {
                    var tuple = func[i](item);
                    // The title fills placeholder 0 and the width fills placeholder 1, so a tuple
                    // ("Name", "120px", x) gives a header cell styled width:120px that contains
                    // Name.
                    @this.AppendFormat($"<td style=\"width:{{1}};\">{{0}}</td>", tuple.title, tuple.width);
                }
                @this.Append($"</tr>");
            }
            if (strArray != null)
            {
                foreach (var item in strArray)
                {
                    @this.Append($"<tr>");
                    if (func != null)
                    {
                        for (int i = 0; i < func.Length; i++)
                        {
                            // Body cells carry no width style; only the header cells above set
                            // widths.
                            @this.AppendFormat($"<td>{{0}}</td>", func[i](item).value);
                        }
                    }
                    else
                    {
                        @this.Append("<td></td>");
                    }
                    @this.Append($"</tr>");
                }
            }
            return @this.Append("</table>");
        }

        /// <summary>
        /// 追加表格
        /// </summary>
        public static StringBuilder AppendTable<T>(this StringBuilder @this, IList<T> strArray, params Func<T, (object, string)>[] func)
        {
            // Unlike the named-tuple overloads there is no header row; every body cell gets its
            // own width from Item2, with Item1 as its content.
            @this.Append($"<table>");
            if (strArray != null)
            {
                foreach (var item in strArray)
                {
                    @this.Append($"<tr>");
                    if (func != null)
                    {
                        for (int i = 0; i < func.Length; i++)
                        {
                            var tuple = func[i](item);
                            @this.AppendFormat($"<td style=\"width:{{1}};\">{{0}}</td>", tuple.Item1, tuple.Item2);
                        }
                    }
                    else
                    {
                        @this.Append("<td></td>");
                    }
                    @this.Append($"</tr>");
                }
            }
            return @this.Append("</table>");
        }
    }
}
