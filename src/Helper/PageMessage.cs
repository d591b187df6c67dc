/*
 * Builds the data for a pager control. The fluent setters each store one setting, clamp bad input
 * and return the same instance. GetPageShowItems later reads that stored state and returns the
 * ordered list of PageShowItem entries to render, filling each item's URL from the Url template's
 * {PageIndex} placeholder. SetCount is the only setter that computes anything eagerly (PageCount),
 * so it, or Creat, must run before GetPageShowItems. A SetUrl overload should also run first, or
 * every item gets an empty URL.
 */
using Clarity.Framework.Extensions;

namespace Clarity.Framework.Helper;

public class PageMessage
{
    /// <summary>
    /// URL template holding the {PageIndex} placeholder; GetPageShowItems copies it with the
    /// placeholder replaced by each item's page number. It stays empty until a SetUrl overload
    /// runs.
    /// </summary>
    public string Url { get; private set; } = string.Empty;
    public long TotalCount { get; private set; } = 0;
    public long PageSize { get; private set; } = 1;
    /// <summary>
    /// Derived by SetCount and never set directly; it is 0 when TotalCount is 0.
    /// </summary>
    public long PageCount { get; private set; } = 1;
    public long PageCurrent { get; private set; } = 1;
    public PageItemStyle CurrentStyle { get; private set; } = PageItemStyle.Button;
    public bool IsShowFirstLast { get; private set; } = true;
    public string PrevText { get; private set; } = "<";
    public string NextText { get; private set; } = ">";
    public bool IsShowPrevNext { get; private set; } = true;
    public string TextTemplate { get; private set; } = string.Empty;
    public PageItemPosition TextPosition { get; private set; } = PageItemPosition.None;
    public PageItemPosition SelectPosition { get; private set; } = PageItemPosition.None;
    /// <summary>
    /// Number of numbered page buttons in the window; 0 makes GetPageShowItems skip the whole
    /// numbered section, first and last buttons included.
    /// </summary>
    public int ButtonSize { get; private set; } = 7;

    public PageMessage() { }

    #region 静态函数创建对象

    /// <summary>
    /// Returns a new instance whose counts are already clamped and whose PageCount is computed by
    /// SetCount.
    /// </summary>
    public static PageMessage Creat(long totalCount, long pageSize)
    {
        return new PageMessage().SetCount(totalCount, pageSize);
    }

    #endregion

    #region 快捷设置翻页数据

    public PageMessage SetUrl(string url)
    {
        // Both alternative placeholder spellings are rewritten to {PageIndex}, ignoring case, so
        // later code searches for one form only; a null url is treated as empty.
        Url = (url ?? "").Replace("{Page}", "{PageIndex}", StringComparison.OrdinalIgnoreCase)
            .Replace("{PageCurrent}", "{PageIndex}", StringComparison.OrdinalIgnoreCase);

        // When no placeholder is present, one is appended as a page query parameter: "list?x=1"
        // gives "list?x=1&page={PageIndex}", "list?" gives "list?page={PageIndex}" and "list"
        // gives "list?page={PageIndex}".
        if (!Url.Contains("{PageIndex}", StringComparison.OrdinalIgnoreCase))
        {
            if (Url.IndexOf("?") > -1)
            {
                if (Url.IndexOf("?") < Url.Length - 1)
                {
                    Url += "&page={PageIndex}";
                }
                else
                {
                    Url += "page={PageIndex}";
                }
            }
            else
            {
                Url += "?page={PageIndex}";
            }
        }

        return this;
    }

    /// <summary>
    /// Lets the caller fill the parameter dictionary and the exclusion list through callbacks. Both
    /// start empty, either callback may be null, and the dictionary overload does the work.
    /// </summary>
    public PageMessage SetUrl(string url, Action<Dictionary<string, object?>>? reuestArray = null, Action<List<string>>? notRequestArray = null)
    {
        Dictionary<string, object?> _Url = new Dictionary<string, object?>();
        reuestArray?.Invoke(_Url);

        List<string> _notRequestArray = new List<string>();
        notRequestArray?.Invoke(_notRequestArray);

        return SetUrl(url, _Url, _notRequestArray);
    }

    public PageMessage SetUrl(string url, Dictionary<string, object?>? reuestArray = null, List<string>? notRequestArray = null)
    {
        url = (url ?? "").Replace("{Page}", "{PageIndex}", StringComparison.OrdinalIgnoreCase)
            .Replace("{PageCurrent}", "{PageIndex}", StringComparison.OrdinalIgnoreCase);

        reuestArray = reuestArray ?? new Dictionary<string, object?>();

        // Checks values, not keys, so a placeholder under any key name counts. The placeholder is
        // kept unencoded below, so GetPageShowItems can replace it.
        if (!reuestArray.ContainsValue("{PageIndex}"))
        {
            // A "page" key already there, such as the current page of a copied query, is
            // replaced; a caller dictionary passed in is modified in place.
            reuestArray["page"] = "{PageIndex}";
        }

        if (notRequestArray == null)
        {
            notRequestArray = new List<string>();
        }

        //移除原有的参数
        if (url.IndexOf('?') > -1)
        {
            // Rebuilds the query, keeping only parameters whose key is neither excluded nor about
            // to be re-added from the dictionary. For example, "list?a=1&page=3&b=2" becomes
            // "list?a=1&b=2" before the new page parameter is appended.
            String tmpUrl = url.Substring(0, url.IndexOf('?') + 1);
            // Counts the kept pairs so that an "&" is written only between them, never before the
            // first.
            int tmpIntI = 0;
            foreach (String tmpStr in url.Substring(tmpUrl.Length).Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                //判断值是否为空
                if (tmpStr.Trim() != "")
                {
                    // Only the text before the first '=' is compared as the key; a kept piece is
                    // copied unchanged.
                    string[] keyValues = tmpStr.Split('=');
                    if (!notRequestArray.Contains(keyValues[0]) && !reuestArray.ContainsKey(keyValues[0]))
                    {
                        if (tmpIntI > 0)
                        {
                            tmpUrl += "&";
                        }
                        tmpUrl += tmpStr;
                        tmpIntI++;
                    }
                }
            }
            url = tmpUrl;
        }

        if (reuestArray.Any())
        {
            // Adds "?" when the url has no query and "&" when the kept query is not empty. If
            // every old parameter was removed, the url already ends in "?" and needs no separator.
            if (url.IndexOf("?") == -1)
            {
                url += "?";
            }
            else if (url.IndexOf("?") < url.Length - 1)
            {
                url += "&";
            }
            int tmpIntI = 0;
            foreach (KeyValuePair<string, object?> item in reuestArray)
            {
                if (!notRequestArray.Contains(item.Key))
                {
                    if (tmpIntI > 0)
                    {
                        url += "&";
                    }
                    // Values are URL-encoded, and an encoded placeholder in the form
                    // %7bPageIndex%7d is turned back into {PageIndex} so GetPageShowItems can
                    // still replace it. Keys are written as given.
                    url += item.Key + "=" + EncodingHelper.UrlEncode(item.Value?.ToString() ?? "").Replace("%7bPageIndex%7d", "{PageIndex}");
                    tmpIntI++;
                }
            }
        }

        Url = url;

        return this;
    }

    public PageMessage SetCount(long totalCount, long pageSize)
    {
        // Negative totals become 0 and page sizes below 1 become 1, so the division below never
        // divides by zero.
        if (totalCount < 0)
        {
            totalCount = 0;
        }
        TotalCount = totalCount;

        if (pageSize < 1)
        {
            pageSize = 1;
        }
        PageSize = pageSize;

        // Ceiling division: 95 items at 10 per page gives 9 remainder 5, so 10 pages; 90 items
        // gives exactly 9; 0 items gives 0 pages.
        PageCount = totalCount % pageSize == 0 ? totalCount / pageSize : totalCount / pageSize + 1;

        return this;
    }

    public PageMessage SetCurrent(long pageCurrent = 1, PageItemStyle pageCurrentStyle = PageItemStyle.Button)
    {
        // Only the lower bound is enforced here. A page beyond PageCount is kept and clamped later
        // in GetPageShowItems, so SetCount and SetCurrent may be called in either order.
        if (pageCurrent < 1)
        {
            pageCurrent = 1;
        }
        PageCurrent = pageCurrent;

        // Style used for the current page's item; choosing Text also marks that item disabled.
        CurrentStyle = pageCurrentStyle;

        return this;
    }

    public PageMessage SetIsShowFirstLast(bool isShowFirstLast = true)
    {
        IsShowFirstLast = isShowFirstLast;

        return this;
    }

    /// <summary>
    /// 设置上一个下一个的显示文本
    /// </summary>
    /// <param name="prevText">上一个的显示文本</param>
    /// <param name="nextText">下一个的显示文本</param>
    /// <returns></returns>
    public PageMessage SetPrevNextText(string prevText = "<", string nextText = ">")
    {
        // Null becomes an empty string, so the previous and next items never carry null text.
        PrevText = prevText ?? "";
        NextText = nextText ?? "";

        return this;
    }

    /// <summary>
    /// 是否显示上一个下一个
    /// </summary>
    /// <param name="isShowPrevNext">是否显示上一个下一个</param>
    /// <returns></returns>
    public PageMessage SetIsShowPrevNext(bool isShowPrevNext = true)
    {
        IsShowPrevNext = isShowPrevNext;

        return this;
    }

    public PageMessage SetTextTemplate(string textTemplate = "", PageItemPosition textPosition = PageItemPosition.Right)
    {
        // The template may use {TotalCount}, {PageCount}, {PageCurrent} and {PageSize},
        // substituted in getTextTemplate. A blank template produces no item even when a position
        // is set.
        TextTemplate = textTemplate ?? "";

        TextPosition = textPosition;

        return this;
    }

    public PageMessage SetSelectPosition(PageItemPosition selectPosition = PageItemPosition.Right)
    {
        SelectPosition = selectPosition;

        return this;
    }

    public PageMessage SetButtonSize(int buttonSize = 7)
    {
        // Negative sizes become 0, which turns off the numbered buttons.
        if (buttonSize < 0)
        {
            buttonSize = 0;
        }
        ButtonSize = buttonSize;

        return this;
    }


    #endregion

    #region 获取分页规则

    private PageShowItem? getTextTemplate()
    {
        // Builds a Text item with no page and an empty URL, substituting the four counters
        // ignoring case. Because it runs on each call, the text reflects the counters at the time
        // GetPageShowItems runs. A blank template returns null instead.
        if (!string.IsNullOrWhiteSpace(TextTemplate))
        {
            return new PageShowItem(PageItemStyle.Text,
                            TextTemplate
                            .Replace("{TotalCount}", TotalCount.ToString() ?? "", StringComparison.OrdinalIgnoreCase)
                            .Replace("{PageCount}", PageCount.ToString() ?? "", StringComparison.OrdinalIgnoreCase)
                            .Replace("{PageCurrent}", PageCurrent.ToString() ?? "", StringComparison.OrdinalIgnoreCase)
                            .Replace("{PageSize}", PageSize.ToString() ?? "", StringComparison.OrdinalIgnoreCase)
                            , null
                            , ""
                            , false
                            );
        }
        return null;
    }

    /// <summary>
    /// 显示的内容
    /// </summary>
    /// <returns></returns>
    public IList<PageShowItem> GetPageShowItems()
    {
        // Items are appended in display order: left text, left select, previous, first page and
        // ellipsis, numbered window, ellipsis and last page, next, right select, right text.
        List<PageShowItem> resultList = new List<PageShowItem>();

        // Works on a local copy, so the clamping below never changes PageCurrent itself.
        long pageCurrent = PageCurrent;

        // With zero pages this clamps to 0, and the next check raises it back to 1.
        if (pageCurrent > PageCount)
        {
            pageCurrent = PageCount;
        }

        if (pageCurrent < 1)
        {
            pageCurrent = 1;
        }

        // * 格式：
        // * 	 首页  上页  1 2 3 4 5 6 7 8 9 10 下页  末页
        // * 	 首页  上页  1 2 3 . . . . . . 100 . 200 . 500 . 1000 下页  末页
        // * 	 首页  上页  . 195 196 197 198 199 200 201 . 250 . 400 . 800 下页  末页
        // * 	 首页  上页  . 89 90 91 92 93 94 95 96 97 98 99 100 下页  末页


        if (TextPosition == PageItemPosition.Left)
        {
            resultList.AddNotNull(getTextTemplate());
        }

        if (SelectPosition == PageItemPosition.Left)
        {
            // The select item carries the current page and the raw Url, with {PageIndex} still in
            // it, for the consumer to fill with the chosen page. The right-hand select added later
            // passes null as its page instead.
            resultList.Add(new PageShowItem(PageItemStyle.Select
                    , pageCurrent.ToString() ?? ""
                    , pageCurrent
                    , Url
                    , false
                    ));
        }


        //上一页
        if (IsShowPrevNext)
        {
            // Targets the previous page but never goes below 1; on page 1 it points at page 1 and
            // is disabled.
            resultList.Add(new PageShowItem(PageItemStyle.Button
                    , PrevText
                    , pageCurrent - 1 > 0 ? pageCurrent - 1 : 1
                    , Url.Replace("{PageIndex}", (pageCurrent - 1 > 0 ? pageCurrent - 1 : 1).ToString() ?? "")
                    , pageCurrent == 1
                    ));
        }

        if (ButtonSize > 0)
        {
            long start = 1;
            long end = 1;

            //当总页数小于格数，则直接显示
            if (PageCount <= ButtonSize)
            {
                start = 1;
                end = PageCount;
            }
            //当总页数大于显示格数则开始计算实际显示
            else
            {
                //当前显示删左右格数，忽略左右1格
                int _tmpOneSizeI = ButtonSize % 2 == 0 ? ButtonSize / 2 - 1 : (ButtonSize - 1) / 2;
                if (_tmpOneSizeI < 0)
                {
                    _tmpOneSizeI = 0;
                }

                if (pageCurrent - _tmpOneSizeI < 1)
                {
                    start = 1;
                    end = ButtonSize;
                }
                else if (pageCurrent + _tmpOneSizeI >= PageCount)
                {
                    start = PageCount - ButtonSize + 1;
                    end = PageCount;
                }
                else
                {
                    start = pageCurrent - _tmpOneSizeI;
                    end = pageCurrent + _tmpOneSizeI;
                }

                //防止越界
                if (start < 1)
                {
                    start = 1;
                }
                if (end > PageCount)
                {
                    end = PageCount;
                }
            }

            //隔多页的情况
            if (IsShowFirstLast)
            {
                // The first-page button is added only when page 1 is outside the window, so page 1
                // never appears twice, and the ellipsis only when pages are skipped after it.
                if (start > 1)
                {
                    //首页
                    resultList.Add(new PageShowItem(PageItemStyle.Button
                        , 1.ToString()
                        , 1
                        , Url.Replace("{PageIndex}", "1")
                        , false
                        ));

                    // With start 47, the list begins 1, ..., 47; with start 2, page 1 is adjacent
                    // and no ellipsis is added.
                    if (start > 2)
                    {
                        resultList.Add(new PageShowItem(PageItemStyle.Text
                            , "..."
                            , null
                            , ""
                            , false
                            ));
                    }
                }

            }

            for (long i = start; i < end + 1; i++)
            {
                // The current page uses CurrentStyle instead of Button and is disabled only when
                // that style is Text.
                if (i == pageCurrent)
                {
                    resultList.Add(new PageShowItem(CurrentStyle
                        , i.ToString() ?? ""
                        , i
                        , Url.Replace("{PageIndex}", i.ToString() ?? "")
                        , CurrentStyle == PageItemStyle.Text
                        ));
                }
                else
                {
                    resultList.Add(new PageShowItem(PageItemStyle.Button
                        , i.ToString() ?? ""
                        , i
                        , Url.Replace("{PageIndex}", i.ToString() ?? "")
                        , false
                        ));
                }
            }

            //隔多页的情况
            if (IsShowFirstLast)
            {
                // Mirrors the leading block. With end 53 of 100 pages it adds an ellipsis and a
                // last-page button 100; with end 99 it adds only the button; with end 100 it adds
                // neither.
                if (end < PageCount)
                {
                    if (end < PageCount - 1)
                    {
                        resultList.Add(new PageShowItem(PageItemStyle.Text, "...", null, "", false));
                    }

                    //末页
                    resultList.Add(new PageShowItem(PageItemStyle.Button
                        , PageCount.ToString()
                        , PageCount
                        , Url.Replace("{PageIndex}", PageCount.ToString() ?? "")
                        , false
                        ));
                }
            }

        }

        //下一页
        if (IsShowPrevNext)
        {
            // Targets the next page but never goes past PageCount; on the last page it points at
            // the current page and is disabled. With 0 pages the working page is 1, so this item
            // is disabled too.
            resultList.Add(new PageShowItem(PageItemStyle.Button
                    , NextText
                    , pageCurrent + 1 > PageCount ? pageCurrent : pageCurrent + 1
                    , Url.Replace("{PageIndex}", (pageCurrent + 1 > PageCount ? pageCurrent : pageCurrent + 1).ToString() ?? "")
                    , pageCurrent >= PageCount
                    ));
        }

        if (SelectPosition == PageItemPosition.Right)
        {
            resultList.Add(new PageShowItem(PageItemStyle.Select
                    , pageCurrent.ToString() ?? ""
                    , null
                    , Url
                    , false
                ));
        }

        if (TextPosition == PageItemPosition.Right)
        {
            resultList.AddNotNull(getTextTemplate());
        }

        return resultList;

        #endregion

    }
}

/// <summary>
/// 分页模板显示项
/// </summary>
public class PageShowItem
{
    public PageItemStyle ItemType { get; private set; } = PageItemStyle.Button;
    public string Text { get; private set; } = string.Empty;
    public string Url { get; private set; } = string.Empty;

    private long? xm = null;
    /// <summary>
    /// Page number the item stands for; null for template text, ellipses and the right-hand select.
    /// </summary>
    public long? Current { get => xm; private set => xm = value; }
    public bool Disabled { get; private set; } = false;

    /// <summary>
    /// 分页实体
    /// </summary>
    /// <param name="itemType">当前项的类型</param>
    /// <param name="text">当前项的显示内容</param>
    /// <param name="current">当前项的页码及点击跳转的页面</param>
    /// <param name="url">当前项的跳转URL</param>
    /// <param name="disabled">当前项是否不可点击</param>
    public PageShowItem(PageItemStyle itemType, string text, long? current, string url, bool disabled)
    {
        ItemType = itemType;
        Text = text;

        Current = current;
        Url = url;
        Disabled = disabled;
    }
}
