/*
 * Builds HTML fragments for links and images as strings. GetLinkUrl turns empty and placeholder
 * addresses into "javascript:void(0);". The GetLink overloads prefix a root path and wrap the
 * result in an anchor, and GetImage emits an img tag whose attributes depend on which optional
 * arguments are given. Text placed in attributes is HTML-encoded, and values placed inside inline
 * script handlers are JavaScript-encoded first and then HTML-encoded.
 */
using System.Net;
using System.Text.Encodings.Web;
using Clarity.Framework.Enums;
namespace Clarity.Framework.Helper;

/// <summary>
/// 链接封装
/// </summary>
public class LinkHelper {

    //获取链接URL
    public static string GetLinkUrl(string url) {
        string urlString = url ?? "";
        // The comparison lowercases first, so "#", whitespace, null and "JavaScript:;" all
        // collapse to the single placeholder.
        if(string.IsNullOrWhiteSpace(urlString) || urlString == "#" || urlString.ToLower() == "javascript:void(0);" || urlString.ToLower() == "javascript:;") {
            return "javascript:void(0);";
        }
        return urlString;
    }

    //获取链接URL
    public static string GetLinkUrl(string rootpath, string url) {
        string urlString = GetLinkUrl(url ?? "");
        if(urlString == "javascript:void(0);") {
            return urlString;
        }

        // The root path is prefixed only to real addresses, with no separator inserted: rootpath
        // "/site/" and url "a.html" give "/site/a.html", while the placeholder never gets a
        // prefix.
        return (rootpath + url);
    }


    //获取HTML字符串-连接地址
    public static string GetLink(string title, string url, string target = "", string className = "", string tips = "", string path = "") {
        string href = GetLinkUrl(path, url);
        // Placeholders are {0} title, {1} href, {2} target, {3} class and {4} tips; each value is
        // HTML-encoded, and the target and class attributes appear only when non-empty.
        return string.Format("<a href=\"{1}\"{2}{3} title=\"{4}\">{0}</a>", WebUtility.HtmlEncode(title), WebUtility.HtmlEncode(href),
            string.IsNullOrEmpty(target) ? "" : (" target=\"" + WebUtility.HtmlEncode(target) + "\" "),
            string.IsNullOrEmpty(className) ? "" : (" class=\"" + WebUtility.HtmlEncode(className) + "\" "), WebUtility.HtmlEncode(tips));
    }

    private static string EncodeScriptAttribute(string value) {
        // JavaScript encoding escapes quotes so the value stays inside the single-quoted script
        // string, and HTML encoding then keeps it inside the double-quoted attribute.
        return WebUtility.HtmlEncode(JavaScriptEncoder.Default.Encode(value ?? ""));
    }

    //获取HTML字符串-连接地址
    public static string GetLink(string title, string url, Target target = Target._self, string className = "", string tips = "", string path = "") {
        // The enum member's name, e.g. _self, becomes the target attribute value.
        return GetLink(title, url, target.ToString(), className, tips, path);
    }


    /// <summary>
    /// 组装图片
    /// </summary>
    /// <param name="defaultShowImg"></param>
    /// <param name="mouseOverImg"></param>
    /// <param name="className"></param>
    /// <param name="width"></param>
    /// <param name="height"></param>
    /// <param name="tipSrc"></param>
    /// <returns></returns>
    public static string GetImage(string defaultShowImg, string mouseOverImg = "", string className = "", int width = 0, int height = 0, string tipSrc = "") {

        string resizeHandler = "";
        // The DrawImage resize script is attached only when both sizes are positive; width 100
        // with height 0 adds no onload.
        if(width > 0 && height > 0) {
            resizeHandler = string.Format(" onload=\"javascript:DrawImage(this,{0},{1});\" ", width, height);
        }

        // With no image, a hidden img with an empty src is still returned, keeping the class and
        // qtipsrc.
        if(string.IsNullOrWhiteSpace(defaultShowImg)) {
            return string.Format("<img src=\"\" border=\"0\" class=\"{0}\" onerror=\"javascript:this.style.display='none';this.onerror=null;\" style=\"display:none;\" {1} qtipsrc=\"{2}\">", WebUtility.HtmlEncode(className),
            resizeHandler, WebUtility.HtmlEncode(tipSrc));
        }

        if(string.IsNullOrWhiteSpace(mouseOverImg)) {
            return string.Format("<img border=\"0\" class=\"{0}\" onerror=\"javascript:this.style.display='none';this.onerror=null;\" {1} src=\"{2}\" qtipsrc=\"{3}\">",
                WebUtility.HtmlEncode(className), resizeHandler, WebUtility.HtmlEncode(defaultShowImg), WebUtility.HtmlEncode(tipSrc));
        } else {
            // Hover swaps src to mouseOverImg ({3}) and mouse out restores defaultShowImg ({5});
            // both go through EncodeScriptAttribute because they land inside script strings.
            return string.Format("<img border=\"0\" class=\"{0}\" onerror=\"javascript:this.style.display='none';this.onerror=null;\" {1} src=\"{2}\" onMouseOver=\"javascript:this.src='{3}';\" onMouseOut=\"javascript:this.src='{5}';\" qtipsrc=\"{4}\">",
                WebUtility.HtmlEncode(className), resizeHandler, WebUtility.HtmlEncode(defaultShowImg), EncodeScriptAttribute(mouseOverImg), WebUtility.HtmlEncode(tipSrc), EncodeScriptAttribute(defaultShowImg));
        }
    }
}
