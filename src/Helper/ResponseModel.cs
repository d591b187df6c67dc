/*
 * Carries a title, content text, a URL and a timeout value, set through fluent setters that return
 * the same instance. All members are virtual, so subclasses can override them, and the strings
 * start empty.
 */
namespace Clarity.Framework.Helper;

public class ResponseModel
{
    public virtual ResponseModel SetTitle(string title)
    {
        Title = title;

        return this;
    }

    public virtual ResponseModel SetContent(string content)
    {
        Content = content;

        return this;
    }

    public virtual ResponseModel SetUrl(string url)
    {
        Url = url;

        return this;
    }

    public virtual ResponseModel SetTimeOut(long timeOut)
    {
        TimeOut = timeOut;
        return this;
    }

    public virtual string Title { get; set; } = string.Empty;
    public virtual string Content { get; set; } = string.Empty;
    public virtual string Url { get; set; } = string.Empty;
    public virtual long TimeOut { get; set; } = 0;
}
