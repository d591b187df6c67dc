namespace Clarity.Framework.Helper
{
    /// <summary>
    /// 图片大小调整枚举
    /// </summary>
    public enum ImageResizeMode
    {
        /// <summary>
        /// 指定宽高缩放（可能变形）
        /// </summary>
        Fixed = 0,
        /// <summary>
        /// 指定宽，高按比例
        /// </summary>
        ByWidth = 1,
        /// <summary>
        /// 指定高，宽按比例
        /// </summary>
        ByHeight = 2,
        /// <summary>
        /// 指定宽高裁减（不变形）
        /// </summary>
        Cut = 3,
        /// <summary>
        /// 填充
        /// </summary>
        Padding = 4
    }
    /// <summary>
    /// 文字位置
    /// </summary>
    public enum ImageDrawPosition
    {
        /// <summary>
        /// Values run 1 to 9 row by row from top left, so (value - 1) % 3 gives the column and
        /// (value - 1) / 3 the row, e.g. 右_中 = 6 gives column 2, row 1.
        /// </summary>
        左_上=1,
        中_上=2,
        右_上=3,

        左_中=4,
        中_中=5,
        右_中=6,

        左_下=7,
        中_下=8,
        右_下=9,
    }
}
