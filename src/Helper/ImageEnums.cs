using SkiaSharp;
using System.ComponentModel;

namespace Clarity.Framework.Helper
{
    /// <summary>
    /// 翻转类型
    /// </summary>
    public enum FlipType
    {
        /// <summary>
        /// 左右翻转
        /// </summary>
        FlipX,
        /// <summary>
        /// 上下翻转
        /// </summary>
        FlipY,
        /// <summary>
        /// 上下左右翻转
        /// </summary>
        FlipXY
    }
    /// <summary>
    /// 灰度模式
    /// </summary>
    public enum GrayMode
    {
        /// <summary>
        /// 平均 G=(R+G+B)/3
        /// </summary>
        [Description("平均")]
        Average,
        /// <summary>
        /// 加权平均 G=(R_a+G_b+B_b)/(a+b+c)
        /// </summary>
        [Description("加权平均")]
        WeightAverage,
        /// <summary>
        /// 最大值 R=G=B=Max( R, G, B )
        /// </summary>
        [Description("最大值")]
        MaxValue,
        /// <summary>
        /// 仅取绿色 G=G
        /// </summary>
        [Description("仅取绿色")]
        Green,
    }
}
