using System.ComponentModel;

namespace Clarity.Framework.Helper
{
    /// <summary>
    /// 分页项外观
    /// </summary>
    public enum PageItemStyle
    {
        /// <summary>
        /// 按钮
        /// </summary>
        [Description("按钮")]
        Button = 0,
        /// <summary>
        /// 文本
        /// </summary>
        [Description("文本")]
        Text = 1,
        /// <summary>
        /// 下拉框
        /// </summary>
        [Description("下拉框")]
        Select = 2,
        /// <summary>
        /// 输入框
        /// </summary>
        [Description("输入框")]
        Input = 3
    }

    /// <summary>
    /// 分页显示位置
    /// </summary>
    public enum PageItemPosition
    {
        /// <summary>
        /// 不显示
        /// </summary>
        [Description("不显示")]
        None = 0,
        /// <summary>
        /// 右侧显示
        /// </summary>
        [Description("右侧显示")]
        Right = 1,
        /// <summary>
        /// 左侧显示
        /// </summary>
        [Description("左侧显示")]
        Left = 2
    }
}
