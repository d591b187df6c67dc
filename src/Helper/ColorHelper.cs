using SkiaSharp;
using System;

namespace Clarity.Framework.Helper
{
    /// <summary>
    /// Named colours are rebuilt on each read and are opaque, except Transparent. Transparent is
    /// white with zero alpha, so Argb2Rgb turns it into the background unchanged. Channel arguments
    /// in the methods below are ints cast to byte, so out-of-range values are not rejected.
    /// </summary>
    public static class ColorHelper
    {
        /// <summary>
        /// 中緑色
        /// </summary>
        public static SKColor MediumAquamarine { get { return new SKColor(102, 205, 170); } }

        /// <summary>
        /// 適中藍色
        /// </summary>
        public static SKColor MediumBlue { get { return new SKColor(0, 0, 205); } }

        /// <summary>
        /// 中蘭花紫
        /// </summary>
        public static SKColor MediumOrchid { get { return new SKColor(186, 85, 211); } }

        /// <summary>
        /// 適中紫色
        /// </summary>
        public static SKColor MediumPurple { get { return new SKColor(147, 112, 219); } }

        /// <summary>
        /// 中海洋綠
        /// </summary>
        public static SKColor MediumSeaGreen { get { return new SKColor(60, 179, 113); } }

        /// <summary>
        /// 適中板岩暗藍灰色
        /// </summary>
        public static SKColor MediumSlateBlue { get { return new SKColor(123, 104, 238); } }

        /// <summary>
        /// 中春綠色
        /// </summary>
        public static SKColor MediumSpringGreen { get { return new SKColor(0, 250, 154); } }

        /// <summary>
        /// 適中綠寶石
        /// </summary>
        public static SKColor MediumTurquoise { get { return new SKColor(72, 209, 204); } }

        /// <summary>
        /// 中紫羅蘭紅
        /// </summary>
        public static SKColor MediumVioletRed { get { return new SKColor(199, 21, 133); } }

        /// <summary>
        /// 午夜藍
        /// </summary>
        public static SKColor MidnightBlue { get { return new SKColor(25, 25, 112); } }

        /// <summary>
        /// 薄荷奶油
        /// </summary>
        public static SKColor MintCream { get { return new SKColor(245, 255, 250); } }

        /// <summary>
        /// /薄霧玫瑰
        /// </summary>
        public static SKColor MistyRose { get { return new SKColor(255, 228, 225); } }

        /// <summary>
        /// 鹿皮色
        /// </summary>
        public static SKColor Moccasin { get { return new SKColor(255, 228, 181); } }

        /// <summary>
        /// 納瓦霍白
        /// </summary>
        public static SKColor NavajoWhite { get { return new SKColor(255, 222, 173); } }

        /// <summary>
        /// 海軍藍
        /// </summary>
        public static SKColor Navy { get { return new SKColor(0, 0, 128); } }

        /// <summary>
        /// 老花色
        /// </summary>
        public static SKColor OldLace { get { return new SKColor(253, 245, 230); } }

        /// <summary>
        /// 橄欖
        /// </summary>
        public static SKColor Olive { get { return new SKColor(128, 128, 0); } }

        /// <summary>
        /// 栗
        /// </summary>
        public static SKColor Maroon { get { return new SKColor(128, 0, 0); } }

        /// <summary>
        /// 橄欖土褐
        /// </summary>
        public static SKColor OliveDrab { get { return new SKColor(107, 142, 35); } }

        /// <summary>
        /// 洋紅色
        /// </summary>
        public static SKColor Magenta { get { return new SKColor(255, 0, 255); } }

        /// <summary>
        /// 酸橙綠
        /// </summary>
        public static SKColor LimeGreen { get { return new SKColor(50, 205, 50); } }

        /// <summary>
        /// 淡紫紅
        /// </summary>
        public static SKColor LavenderBlush { get { return new SKColor(255, 240, 245); } }

        /// <summary>
        /// 草坪綠
        /// </summary>
        public static SKColor LawnGreen { get { return new SKColor(124, 252, 0); } }

        /// <summary>
        /// 檸檬綢
        /// </summary>
        public static SKColor LemonChiffon { get { return new SKColor(255, 250, 205); } }

        /// <summary>
        /// 淺藍色
        /// </summary>
        public static SKColor LightBlue { get { return new SKColor(173, 216, 230); } }

        /// <summary>
        /// 淺珊瑚
        /// </summary>
        public static SKColor LightCoral { get { return new SKColor(240, 128, 128); } }

        /// <summary>
        /// 淺青色
        /// </summary>
        public static SKColor LightCyan { get { return new SKColor(224, 255, 255); } }

        /// <summary>
        /// 淺金菊黃
        /// </summary>
        public static SKColor LightGoldenrodYellow { get { return new SKColor(250, 250, 210); } }

        /// <summary>
        /// 淺灰
        /// </summary>
        public static SKColor LightGray { get { return new SKColor(211, 211, 211); } }

        /// <summary>
        /// 淺綠色
        /// </summary>
        public static SKColor LightGreen { get { return new SKColor(144, 238, 144); } }

        /// <summary>
        /// 淺粉紅
        /// </summary>
        public static SKColor LightPink { get { return new SKColor(255, 182, 193); } }

        /// <summary>
        /// 淺鮭魚粉紅
        /// </summary>
        public static SKColor LightSalmon { get { return new SKColor(255, 160, 122); } }

        /// <summary>
        /// 淺海洋綠
        /// </summary>
        public static SKColor LightSeaGreen { get { return new SKColor(32, 178, 170); } }

        /// <summary>
        /// 淺天藍色
        /// </summary>
        public static SKColor LightSkyBlue { get { return new SKColor(135, 206, 250); } }

        /// <summary>
        /// 淺石板灰
        /// </summary>
        public static SKColor LightSlateGray { get { return new SKColor(119, 136, 153); } }

        /// <summary>
        /// 淺鋼藍
        /// </summary>
        public static SKColor LightSteelBlue { get { return new SKColor(176, 196, 222); } }

        /// <summary>
        /// 淺黃
        /// </summary>
        public static SKColor LightYellow { get { return new SKColor(255, 255, 224); } }

        /// <summary>
        /// 酸橙色
        /// </summary>
        public static SKColor Lime { get { return new SKColor(0, 255, 0); } }

        /// <summary>
        /// 亞麻
        /// </summary>
        public static SKColor Linen { get { return new SKColor(250, 240, 230); } }

        /// <summary>
        /// 黃
        /// </summary>
        public static SKColor Yellow { get { return new SKColor(255, 255, 0); } }

        /// <summary>
        /// 橙色
        /// </summary>
        public static SKColor Orange { get { return new SKColor(255, 165, 0); } }

        /// <summary>
        /// 蘭花紫
        /// </summary>
        public static SKColor Orchid { get { return new SKColor(218, 112, 214); } }

        /// <summary>
        /// 銀白
        /// </summary>
        public static SKColor Silver { get { return new SKColor(192, 192, 192); } }

        /// <summary>
        /// 天藍色
        /// </summary>
        public static SKColor SkyBlue { get { return new SKColor(135, 206, 235); } }

        /// <summary>
        /// 石蘭藍
        /// </summary>
        public static SKColor SlateBlue { get { return new SKColor(106, 90, 205); } }

        /// <summary>
        /// 石灰灰
        /// </summary>
        public static SKColor SlateGray { get { return new SKColor(112, 128, 144); } }

        /// <summary>
        /// 雪白
        /// </summary>
        public static SKColor Snow { get { return new SKColor(255, 250, 250); } }

        /// <summary>
        /// 春綠色
        /// </summary>
        public static SKColor SpringGreen { get { return new SKColor(0, 255, 127); } }

        /// <summary>
        /// 鋼藍
        /// </summary>
        public static SKColor SteelBlue { get { return new SKColor(70, 130, 180); } }

        /// <summary>
        /// 茶色
        /// </summary>
        public static SKColor Tan { get { return new SKColor(210, 180, 140); } }

        /// <summary>
        /// 水魚綠
        /// </summary>
        public static SKColor Teal { get { return new SKColor(0, 128, 128); } }

        /// <summary>
        /// 薊
        /// </summary>
        public static SKColor Thistle { get { return new SKColor(216, 191, 216); } }

        /// <summary>
        /// 蕃茄紅
        /// </summary>
        public static SKColor Tomato { get { return new SKColor(255, 99, 71); } }

        /// <summary>
        /// 透明
        /// </summary>
        public static SKColor Transparent { get { return new SKColor(255, 255, 255, 0); } }

        /// <summary>
        /// 黑
        /// </summary>
        public static SKColor Black { get { return new SKColor(0, 0, 0); } }

        /// <summary>
        /// 綠寶石
        /// </summary>
        public static SKColor Turquoise { get { return new SKColor(64, 224, 208); } }

        /// <summary>
        /// 紫羅蘭
        /// </summary>
        public static SKColor Violet { get { return new SKColor(238, 130, 238); } }

        /// <summary>
        /// 小麥色
        /// </summary>
        public static SKColor Wheat { get { return new SKColor(245, 222, 179); } }

        /// <summary>
        /// 白
        /// </summary>
        public static SKColor White { get { return new SKColor(255, 255, 255); } }

        /// <summary>
        /// 白煙
        /// </summary>
        public static SKColor WhiteSmoke { get { return new SKColor(245, 245, 245); } }

        public static SKColor Sienna { get { return new SKColor(160, 82, 45); } }

        /// <summary>
        /// 橙紅色
        /// </summary>
        public static SKColor OrangeRed { get { return new SKColor(255, 69, 0); } }

        /// <summary>
        /// 海貝殼
        /// </summary>
        public static SKColor SeaShell { get { return new SKColor(255, 245, 238); } }

        /// <summary>
        /// 沙棕
        /// </summary>
        public static SKColor SandyBrown { get { return new SKColor(244, 164, 96); } }

        /// <summary>
        /// 蒼金菊黃
        /// </summary>
        public static SKColor PaleGoldenrod { get { return new SKColor(238, 232, 170); } }

        /// <summary>
        /// 蒼綠
        /// </summary>
        public static SKColor PaleGreen { get { return new SKColor(152, 251, 152); } }

        /// <summary>
        /// 蒼綠寶石
        /// </summary>
        public static SKColor PaleTurquoise { get { return new SKColor(175, 238, 238); } }

        /// <summary>
        /// 蒼紫羅蘭紅
        /// </summary>
        public static SKColor PaleVioletRed { get { return new SKColor(219, 112, 147); } }

        /// <summary>
        /// 番木瓜
        /// </summary>
        public static SKColor PapayaWhip { get { return new SKColor(255, 239, 213); } }

        /// <summary>
        /// 桃色
        /// </summary>
        public static SKColor PeachPuff { get { return new SKColor(255, 218, 185); } }

        /// <summary>
        /// 秘魯色
        /// </summary>
        public static SKColor Peru { get { return new SKColor(205, 133, 63); } }

        /// <summary>
        /// 粉紅
        /// </summary>
        public static SKColor Pink { get { return new SKColor(255, 192, 203); } }

        /// <summary>
        /// 梅紅 洋李色
        /// </summary>
        public static SKColor Plum { get { return new SKColor(221, 160, 221); } }

        /// <summary>
        /// 粉藍
        /// </summary>
        public static SKColor PowderBlue { get { return new SKColor(176, 224, 230); } }

        /// <summary>
        /// 紫
        /// </summary>
        public static SKColor Purple { get { return new SKColor(128, 0, 128); } }

        /// <summary>
        /// 紅
        /// </summary>
        public static SKColor Red { get { return new SKColor(255, 0, 0); } }

        /// <summary>
        /// 玫瑰棕色
        /// </summary>
        public static SKColor RosyBrown { get { return new SKColor(188, 143, 143); } }

        /// <summary>
        /// 皇家藍
        /// </summary>
        public static SKColor RoyalBlue { get { return new SKColor(65, 105, 225); } }

        /// <summary>
        /// 薩德爾棕色
        /// </summary>
        public static SKColor SaddleBrown { get { return new SKColor(139, 69, 19); } }

        /// <summary>
        /// 鮭魚粉紅
        /// </summary>
        public static SKColor Salmon { get { return new SKColor(250, 128, 114); } }

        /// <summary>
        /// 海洋綠
        /// </summary>
        public static SKColor SeaGreen { get { return new SKColor(46, 139, 87); } }

        /// <summary>
        /// 花綠色
        /// </summary>
        public static SKColor YellowGreen { get { return new SKColor(154, 205, 50); } }

        /// <summary>
        /// 隨機色
        /// </summary>
        /// <returns></returns>
        public static SKColor RandomColor()
        {
            // Each call seeds a new Random from a fresh Guid hash, so calls made in quick
            // succession do not share a seed. Next(256) yields 0 to 255, so Convert.ToByte cannot
            // overflow.
            Random ran = new Random(Guid.NewGuid().GetHashCode());
            int R = ran.Next(256);
            int G = ran.Next(256);
            int B = ran.Next(256);
            // The three-channel constructor leaves alpha at 255, so the result is always opaque.
            return new SKColor(Convert.ToByte(R), Convert.ToByte(G), Convert.ToByte(B));
        }

        /// <summary>
        /// 隨機色
        /// </summary>
        /// <returns></returns>
        public static SKColor RandomAColor()
        {
            // This is seeded the same way as RandomColor. Alpha is random here too, so the result
            // can be anything from fully transparent (0) to opaque (255).
            Random ran = new Random(Guid.NewGuid().GetHashCode());
            int R = ran.Next(256);
            int G = ran.Next(256);
            int B = ran.Next(256);
            int A = ran.Next(256);
            return new SKColor(Convert.ToByte(R), Convert.ToByte(G), Convert.ToByte(B), Convert.ToByte(A));
        }

        /// <summary>
        /// Long ARGB值创建颜色结构
        /// </summary>
        /// <param name="argb"></param>
        /// <returns></returns>
        public static SKColor FromArgb(long argb)
        {
            // The value is read as 0xAARRGGBB, and only the low 32 bits count. For example,
            // 0x80FF8000 gives red 255, green 128, blue 0 and alpha 128. A value with no alpha
            // byte, such as 0xFF8000, comes out fully transparent. A negative int widened to long
            // still yields the right bytes, since sign extension only touches bits above 31.
            var red = (byte)((argb >> 16) & 0xFF);
            var green = (byte)((argb >> 8) & 0xFF);
            var blue = (byte)((argb) & 0xFF);
            var alpha = (byte)((argb >> 24) & 0xFF);

            return new SKColor(red, green, blue, alpha);
        }

        /// <summary>
        /// rgb值创建颜色结构
        /// </summary>
        /// <param name="r"></param>
        /// <param name="g"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static SKColor FromRgb(int r, int g, int b)
        {
            // In the default unchecked context the (byte) casts keep only the low 8 bits, so 256
            // becomes 0 and -1 becomes 255. Alpha is set to 255.
            return new SKColor((byte)r, (byte)g, (byte)b);
        }

        /// <summary>
        /// alpha,rgb值创建颜色结构
        /// </summary>
        /// <param name="a"></param>
        /// <param name="r"></param>
        /// <param name="g"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static SKColor FromArgb(int a, int r, int g, int b)
        {
            // Alpha comes first in the parameters but last in the SKColor constructor. FromRgba
            // below takes the same values in RGBA order.
            return new SKColor((byte)r, (byte)g, (byte)b, (byte)a);
        }

        /// <summary>
        /// rgb+alpha值创建颜色结构
        /// </summary>
        /// <param name="r"></param>
        /// <param name="g"></param>
        /// <param name="b"></param>
        /// <param name="a"></param>
        /// <returns></returns>
        public static SKColor FromRgba(int r, int g, int b, int a)
        {
            return new SKColor((byte)r, (byte)g, (byte)b, (byte)a);
        }

        /// <summary>
        /// Hex颜色值转换为.NET中的Color
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static SKColor HexToColor(string? name)
        {
            // Null becomes an empty string, so null and blank input take the same path through
            // SKColor.Parse. Eight-digit hex is read alpha first (#AARRGGBB), not in the CSS-style
            // #RRGGBBAA order.
            return SKColor.Parse(name ?? "");
        }

        /// <summary>
        /// rgb值转换为html16进制颜色值，此值不包括alpha
        /// </summary>
        /// <param name="r"></param>
        /// <param name="g"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static string Rgb2Hex(int r, int g, int b)
        {
            var color = new SKColor((byte)r, (byte)g, (byte)b);
            // X2 gives two upper-case digits per channel and alpha is dropped, so (255, 165, 0)
            // gives "#FFA500".
            return $"#{color.Red:X2}{color.Green:X2}{color.Blue:X2}";
        }

        /// <summary>
        /// SkColor值转换为html16进制颜色值，此值不包括alpha
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public static string Rgb2Hex(SKColor color)
        {
            // Only the stored channels are written, so a translucent colour gives the same text as
            // its opaque version. Flatten it with Argb2Rgb first to get the colour as seen on a
            // background.
            return $"#{color.Red:X2}{color.Green:X2}{color.Blue:X2}";
        }

        /// <summary>
        /// SkColor Argb值转出rgb值，并计算透明度，该值会使用白色背景计算
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static SKColor Argb2Rgb2(SKColor source)
        {
            // A translucent source is blended once onto white. For example, (0, 0, 255) at alpha
            // 51 gives (204, 204, 255).
            return Argb2Rgb(source);
        }

        /// <summary>
        /// SkColor Argb值转出rgb值，并计算透明度
        /// </summary>
        /// <param name="source">源数据</param>
        /// <param name="bgColor">该值不能包含Alpha值，如果为空以白色背景计算</param>
        /// <returns></returns>
        public static SKColor Argb2Rgb(SKColor source, SKColor? bgColor = null)
        {
            // Opaque input is returned as it is, alpha included, and nothing is blended.
            if (source.Alpha == 255) return source;
            // No background means white. A translucent background is first flattened onto white by
            // the recursive call, which passes no background and so stops there.
            if (!bgColor.HasValue) bgColor = new SKColor(255, 255, 255);
            else if (bgColor.Value.Alpha < 255) bgColor = Argb2Rgb(bgColor.Value);
            // This is alpha as a 0-to-1 fraction in decimal: 51 gives exactly 0.2, and 128 gives
            // about 0.502.
            decimal alpha = decimal.Divide(source.Alpha, 255);

            // Each channel is background × (1 − alpha) + source × alpha, truncated by the byte
            // cast rather than rounded, and the result is opaque. For example, (0, 0, 255) at
            // alpha 51 on white gives (204, 204, 255). Alpha 0 returns the background.
            return new SKColor(
                (byte)(decimal.Multiply(bgColor.Value.Red, 1 - alpha) + decimal.Multiply(source.Red, alpha)),
                (byte)(decimal.Multiply(bgColor.Value.Green, 1 - alpha) + decimal.Multiply(source.Green, alpha)),
                (byte)(decimal.Multiply(bgColor.Value.Blue, 1 - alpha) + decimal.Multiply(source.Blue, alpha))
                );
        }

        /// <summary>
        /// Argb值转出rgb值，并计算透明度，该值会使用白色背景计算
        /// </summary>
        /// <param name="r"></param>
        /// <param name="g"></param>
        /// <param name="b"></param>
        /// <param name="a"></param>
        /// <returns></returns>
        public static SKColor Argb2Rgb2(int r, int g, int b, int a)
        {
            // As in the SKColor overload, a translucent colour is blended once onto white.
            return Argb2Rgb(r, g, b, a);
        }

        /// <summary>
        /// Argb值转出rgb值，并计算透明度
        /// </summary>
        /// <param name="r"></param>
        /// <param name="g"></param>
        /// <param name="b"></param>
        /// <param name="a"></param>
        /// <param name="bgColor">该值不能包含Alpha值，如果为空以白色背景计算</param>
        /// <returns></returns>
        public static SKColor Argb2Rgb(int r, int g, int b, int a, SKColor? bgColor = null)
        {
            // Opaque input is returned with its channels cast to byte, and nothing is blended.
            if (a == 255) return new SKColor((byte)r, (byte)g, (byte)b, (byte)a);
            // Null means white. A translucent background is first flattened onto white.
            if (!bgColor.HasValue) bgColor = new SKColor(255, 255, 255);
            else if (bgColor.Value.Alpha < 255) bgColor = Argb2Rgb(bgColor.Value);
            // This is alpha as a fraction of 255. If a is outside 0 to 255, the weights leave the
            // 0-to-1 range. The decimal-to-byte casts below throw OverflowException whenever a
            // channel result falls outside 0 to 255, which can also happen when r, g or b are out
            // of range.
            decimal alpha = decimal.Divide(a, 255);

            // This is the same blend as in the SKColor overload, using the int channels directly.
            return new SKColor(
                (byte)(decimal.Multiply(bgColor.Value.Red, 1 - alpha) + decimal.Multiply(r, alpha)),
                (byte)(decimal.Multiply(bgColor.Value.Green, 1 - alpha) + decimal.Multiply(g, alpha)),
                (byte)(decimal.Multiply(bgColor.Value.Blue, 1 - alpha) + decimal.Multiply(b, alpha))
                );
        }
    }
}
