using System.ComponentModel;

namespace Clarity.Framework.Enums
{
    /// <summary>
    /// a标签打开方式
    /// </summary>
    public enum Target
    {
        /// <summary>
        /// _self
        /// </summary>
        [Description("当前窗口")]
        _self = 0,
        /// <summary>
        /// _blank
        /// </summary>
        [Description("新窗口")]
        _blank = 1,
        /// <summary>
        /// _parent
        /// </summary>
        [Description("父窗口")]
        _parent = 2,
        /// <summary>
        /// _top
        /// </summary>
        [Description("浏览器窗口")]
        _top = 3
    }

}
