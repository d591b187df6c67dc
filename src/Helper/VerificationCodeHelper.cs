/*
 * Generates captcha images as GIF or PNG, into a caller's stream or as a byte array, and returns
 * the answer the user must type. Each public entry point raises the font size to at least 9 (and,
 * for GIF, the frame count to at least 1). It then gets a pair of drawn text and answer from
 * GetCodeStr, builds a font through FontHelper and hands the text to a renderer. CreatImagePng
 * draws each image: it fills the background, draws random lines, draws the text with a random
 * colour and skew per character, and finally scatters random dots over it. In arithmetic modes the
 * drawn text is an equation and the answer is its result. In the other modes the drawn text and
 * the answer are the same characters.
 */
using Clarity.Framework.Extensions;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace Clarity.Framework.Helper
{
    /// <summary>
    /// 验证码工具类，默认返回的生成验证码结果字符都是省略大小写，字母都为大小
    /// </summary>
    public class VerificationCodeHelper
    {

        /// <summary>
        /// 生成图片验证码到Stream显示流
        /// </summary>
        /// <param name="stream">显示流</param>
        /// <param name="imageCount">生成的图片数量</param>
        /// <param name="intWidth">图片宽度</param>
        /// <param name="intHeight">图片高度</param>
        /// <param name="verificationCodeString">验证码字符串</param>
        /// <param name="codeFont">验证码字符串的文字字体</param>
        /// <param name="bgColor">背景色彩范围</param>
        /// <param name="intDispose">干扰点密度</param>
		/// <param name="intLine">混淆线条数</param>       
        /// <param name="intDelay">每张图片停留时间</param>
        public static void CreatGifStream(Stream stream, int imageCount, int intWidth, int intHeight, string verificationCodeString, SKFont codeFont, SKColor bgColor, int intDispose, int intLine, int intDelay)
        {
            // Each call gets its own manager sized to the image, and the using block disposes it
            // once Save has written the animation to the stream.
            using (GifManager manager = new GifManager(intWidth, intHeight))
            {
                // The delay is given once and applies to every frame; the overloads that pick the
                // text pass 200 by default.
                manager.SetDelay(intDelay);
                // A repeat count of 0 makes the GIF loop without end.
                manager.SetRepeat(0);//重复播放
                // This overload is public and takes the count as given, so it clamps again: a zero
                // or negative count still yields one frame.
                imageCount = Math.Max(1, imageCount);
                for (int i = 0; i < imageCount; i++)
                {
                    // Every frame redraws the same text from scratch. The characters stay fixed
                    // while line and dot positions, character colours and skew change from frame
                    // to frame. Example: imageCount 4 with delay 200 gives four differing frames.
                    manager.AddFrame(CreatImagePng(verificationCodeString, intWidth, intHeight, codeFont, bgColor, intDispose, intLine), null, 0, 0, GifManager.GifInitializeFrame.Background);
                }
                // The stream is written only after all frames are added.
                manager.Save(stream, SKEncodedImageFormat.Gif, 100);
            }
        }

        /// <summary>
        /// 生成图片验证码到Stream显示流
        /// </summary>
        /// <param name="stream">显示流</param>
        /// <param name="bgColor">背景色</param>
        /// <param name="valiCodeChar">可用的验证码格式，如果为数字和算术则right参数失效</param>
        /// <param name="codeLength">验证码字符串长度,4[默认值]</param>
        /// <param name="intWidth">图片宽度,80[默认值]</param>
        /// <param name="intHeight">图片高度,24[默认值]</param>
        /// <param name="fontFamily">字体,黑体[默认值]</param>
        /// <param name="fontSize">字体大小,15[默认值]</param>
        /// <param name="fontWeight">图片背景色彩范围,BoldFont[默认值],流行色</param> };
        /// <param name="intDispose">干扰点密度,intDispose/(intDispose+intLine)</param>
		/// <param name="intLine">混淆线条数</param>       
        /// <returns>验证码结果值</returns>
        public static string CreatGifStream(Stream stream, SKColor bgColor, VerificationCodeChar valiCodeChar = VerificationCodeChar.Letter, int codeLength = 4, int intWidth = 80, int intHeight = 24, string fontFamily = "", int fontSize = 14, int fontWeight = 700, int intDispose = 12, int intLine = 4, int imageCount = 4, int intDelay = 200)
        {
            // A count of 0 or less becomes 1; larger counts pass through unchanged.
            if (imageCount < 1)
            {
                imageCount = 1;
            }
            if (fontSize < 9)
            {
                // Sizes below 9 are raised to 9, so fontSize 6 renders at 9; larger sizes are
                // kept.
                fontSize = 9;
            }
            (string code, string value) = GetCodeStr(valiCodeChar, codeLength);
            // One font is built and shared by every frame.
            SKFont codeFont = FontHelper.CreateFont(fontFamily, fontSize, fontWeight);
            // Only the drawn text reaches the image; the answer is never drawn.
            CreatGifStream(stream, imageCount, intWidth, intHeight, code, codeFont, bgColor, intDispose, intLine, intDelay);
            // The caller keeps this string to compare with user input; in arithmetic modes it is
            // the result, not the equation shown.
            return value;
        }
        /// <summary>
        /// 生成gif图片验证码到Stream显示流，背景为白色
        /// </summary>
        /// <param name="stream">显示流</param>
        /// <param name="valiCodeChar">可用的验证码格式，如果为数字和算术则right参数失效</param>
        /// <param name="codeLength">验证码字符串长度,4[默认值]</param>
        /// <param name="intWidth">图片宽度,80[默认值]</param>
        /// <param name="intHeight">图片高度,24[默认值]</param>
        /// <param name="fontFamily">字体</param>
        /// <param name="fontSize">字体大小,14[默认值]</param>
        /// <param name="fontWeight">字体粗细,700[默认值]</param>
        /// <param name="intDispose">干扰点密度</param>
        /// <param name="intLine">混淆线条数</param>
        /// <param name="imageCount">生成的图片数量</param>
        /// <param name="intDelay">每张图片停留时间</param>
        /// <returns>验证码结果值</returns>
        public static string CreatGifStream(Stream stream, VerificationCodeChar valiCodeChar = VerificationCodeChar.Letter, int codeLength = 4, int intWidth = 80, int intHeight = 24, string fontFamily = "", int fontSize = 14, int fontWeight = 700, int intDispose = 12, int intLine = 4, int imageCount = 4, int intDelay = 200)
        {
            // Same as the overload that takes a colour, with a white background; every other
            // default matches it.
            return CreatGifStream(stream, ColorHelper.White, valiCodeChar, codeLength, intWidth, intHeight, fontFamily, fontSize, fontWeight, intDispose, intLine, imageCount, intDelay);
        }


        /// <summary>
        /// 生成图片验证码到byte数组，默认Image.RawFormat为Gif
        /// </summary>
        /// <param name="valiCodeChar">可用的验证码格式，如果为数字和算术则right参数失效</param>
        /// <param name="codeLength">验证码字符串长度,4[默认值]</param>
        /// <param name="intWidth">图片宽度,80[默认值]</param>
        /// <param name="intHeight">图片高度,24[默认值]</param>
        /// <param name="fontFamily">字体,黑体[默认值]</param>
        /// <param name="fontSize">字体大小,15[默认值]</param>
        /// <param name="fontWeight">图片背景色彩范围,BoldFont[默认值],流行色</param> };
        /// <param name="intDispose">干扰点密度,intDispose/(intDispose+intLine)</param>
		/// <param name="intLine">混淆线条数</param>       
		/// <returns>验证码结果值</returns>
		public static (byte[], string) CreatGifBytes(SKColor bgColor, VerificationCodeChar valiCodeChar = VerificationCodeChar.Letter, int codeLength = 4, int intWidth = 80, int intHeight = 24, string fontFamily = "", int fontSize = 14, int fontWeight = 700, int intDispose = 12, int intLine = 4, int imageCount = 4, int intDelay = 200)
        {
            // Clamped the same way as the stream overload before drawing.
            if (imageCount < 1)
            {
                imageCount = 1;
            }
            if (fontSize < 9)
            {
                fontSize = 9;
            }
            (string code, string value) = GetCodeStr(valiCodeChar, codeLength);
            // Built once and reused by every frame of the GIF.
            SKFont codeFont = FontHelper.CreateFont(fontFamily, fontSize, fontWeight);
            byte[] result = null;
            // The GIF is rendered into memory first, and ToArray copies out everything written
            // before the stream is disposed.
            using (MemoryStream ms = new MemoryStream())
            {
                CreatGifStream(ms, imageCount, intWidth, intHeight, code, codeFont, bgColor, intDispose, intLine, intDelay);
                result = ms.ToArray();
                ms.Close();
            }
            // Returns the image bytes together with the answer; the drawn text itself is not
            // returned.
            return (result, value);
        }
        /// <summary>
		/// 生成gif图片验证码到byte数组，默认Image.RawFormat为Gif
		/// </summary>
		/// <param name="valiCodeChar">可用的验证码格式，如果为数字和算术则right参数失效</param>
		/// <param name="codeLength">验证码字符串长度,4[默认值]</param>
		/// <param name="intWidth">图片宽度,80[默认值]</param>
		/// <param name="intHeight">图片高度,24[默认值]</param>
		/// <param name="fontFamily">字体,黑体[默认值]</param>
		/// <param name="fontSize">字体大小,15[默认值]</param>
		/// <param name="fontWeight">图片背景色彩范围,BoldFont[默认值],流行色</param> };
		/// <param name="intDispose">干扰点密度,intDispose/(intDispose+intLine)</param>
		/// <param name="intLine">混淆线条数</param>       
		/// <returns>验证码结果值</returns>
		public static (byte[], string) CreatGifBytes(VerificationCodeChar valiCodeChar = VerificationCodeChar.Letter, int codeLength = 4, int intWidth = 80, int intHeight = 24, string fontFamily = "", int fontSize = 14, int fontWeight = 700, int intDispose = 12, int intLine = 4, int imageCount = 4, int intDelay = 200)
        {
            // White-background shortcut for the byte-array GIF overload.
            return CreatGifBytes(ColorHelper.White, valiCodeChar, codeLength, intWidth, intHeight, fontFamily, fontSize, fontWeight, intDispose, intLine, imageCount, intDelay);
        }
        #region [SkiaSharp-Png]
        /// <summary>
        /// 生成图片验证码到Stream显示流
        /// </summary>
        /// <param name="stream">显示流</param>
        /// <param name="intWidth">图片宽度</param>
        /// <param name="intHeight">图片高度</param>
        /// <param name="verificationCodeString">验证码字符串</param>
        /// <param name="codeFont">验证码字符串的文字字体</param>
        /// <param name="bgColor">背景色彩范围</param>
        /// <param name="intDispose">干扰点密度</param>
		/// <param name="intLine">混淆线条数</param>       
        private static void CreatPngStream(Stream stream, int intWidth, int intHeight, string verificationCodeString, SKFont codeFont, SKColor bgColor, int intDispose, int intLine)
        {
            // The bitmap is disposed once encoded, since only the PNG bytes leave this method.
            using (SKBitmap image = CreatImagePng(intWidth, intHeight, verificationCodeString, codeFont, bgColor, intDispose, intLine))
            {
                using var data = image.Encode(SKEncodedImageFormat.Png, 100);
                // Writes the encoded bytes into the caller's stream; closing that stream is left
                // to the caller.
                data.SaveTo(stream);
            }
        }
        /// <summary>
        /// 生成png图片验证码到byte数组，默认Image.RawFormat为Png
        /// </summary>
        /// <param name="bgColor">背景色</param>
        /// <param name="valiCodeChar">可用的验证码格式，如果为数字和算术则right参数失效</param>
        /// <param name="codeLength">验证码字符串长度,4[默认值]</param>
        /// <param name="intWidth">图片宽度,80[默认值]</param>
        /// <param name="intHeight">图片高度,24[默认值]</param>
        /// <param name="fontFamily">字体,黑体[默认值]</param>
        /// <param name="fontSize">字体大小,15[默认值]</param>
        /// <param name="fontWeight">图片背景色彩范围,BoldFont[默认值],流行色</param>
        /// <param name="intDispose">干扰点密度,intDispose/(intDispose+intLine)</param>
		/// <param name="intLine">混淆线条数</param>       
		/// <returns>验证码结果值</returns>
		public static (byte[], string) CreatPngBytes(SKColor bgColor, VerificationCodeChar valiCodeChar = VerificationCodeChar.Letter, int codeLength = 4, int intWidth = 80, int intHeight = 24, string fontFamily = "", int fontSize = 14, int fontWeight = 700, int intDispose = 12, int intLine = 4)
        {
            // PNG has no frame count, so only the font-size floor applies here.
            if (fontSize < 9)
            {
                fontSize = 9;
            }
            (string code, string value) = GetCodeStr(valiCodeChar, codeLength);
            SKFont codeFont = FontHelper.CreateFont(fontFamily, fontSize, fontWeight);
            byte[] result = null;
            // Collects the PNG in memory so the bytes can be returned with the answer.
            using (MemoryStream ms = new MemoryStream())
            {
                CreatPngStream(ms, intWidth, intHeight, code, codeFont, bgColor, intDispose, intLine);
                result = ms.ToArray();
                ms.Close();
            }
            // The first item is the PNG, the second the answer to check against.
            return (result, value);
        }
        /// <summary>
		/// 生成png图片验证码到byte数组，默认Image.RawFormat为Png
		/// </summary>
		/// <param name="valiCodeChar">可用的验证码格式，如果为数字和算术则right参数失效</param>
		/// <param name="codeLength">验证码字符串长度,4[默认值]</param>
		/// <param name="intWidth">图片宽度,80[默认值]</param>
		/// <param name="intHeight">图片高度,24[默认值]</param>
		/// <param name="fontFamily">字体,黑体[默认值]</param>
		/// <param name="fontSize">字体大小,15[默认值]</param>
		/// <param name="fontWeight">图片背景色彩范围,BoldFont[默认值],流行色</param>
		/// <param name="intDispose">干扰点密度,intDispose/(intDispose+intLine)</param>
		/// <param name="intLine">混淆线条数</param>       
		/// <returns>验证码结果值</returns>
		public static (byte[], string) CreatPngBytes(VerificationCodeChar valiCodeChar = VerificationCodeChar.Letter, int codeLength = 4, int intWidth = 80, int intHeight = 24, string fontFamily = "", int fontSize = 14, int fontWeight = 700, int intDispose = 12, int intLine = 4)
        {
            // White-background shortcut for the byte-array PNG overload.
            return CreatPngBytes(ColorHelper.White, valiCodeChar, codeLength, intWidth, intHeight, fontFamily, fontSize, fontWeight, intDispose, intLine);
        }
        /// <summary>
		/// 生成图片验证码到Stream显示流
		/// </summary>
		/// <param name="stream">显示流</param>
		/// <param name="bgColor">背景色</param>
		/// <param name="valiCodeChar">可用的验证码格式，如果为数字和算术则right参数失效</param>
		/// <param name="codeLength">验证码字符串长度,4[默认值]</param>
		/// <param name="intWidth">图片宽度,80[默认值]</param>
		/// <param name="intHeight">图片高度,24[默认值]</param>
		/// <param name="fontFamily">字体,黑体[默认值]</param>
		/// <param name="fontSize">字体大小,15[默认值]</param>
		/// <param name="fontWeight">图片背景色彩范围,BoldFont[默认值],流行色</param>
		/// <param name="intDispose">干扰点密度,intDispose/(intDispose+intLine)</param>
		/// <param name="intLine">混淆线条数</param>       
		/// <returns>验证码结果值</returns>
		public static string CreatPngStream(Stream stream, SKColor bgColor, VerificationCodeChar valiCodeChar = VerificationCodeChar.Letter, int codeLength = 4, int intWidth = 80, int intHeight = 24, string fontFamily = "", int fontSize = 14, int fontWeight = 700, int intDispose = 12, int intLine = 4)
        {
            // Same font-size floor as the other entry points: 8 becomes 9.
            if (fontSize < 9)
            {
                fontSize = 9;
            }
            (string code, string value) = GetCodeStr(valiCodeChar, codeLength);
            SKFont codeFont = FontHelper.CreateFont(fontFamily, fontSize, fontWeight);
            // Writes a single PNG image into the caller's stream.
            CreatPngStream(stream, intWidth, intHeight, code, codeFont, bgColor, intDispose, intLine);
            // Only the answer comes back; the image is already in the stream.
            return value;
        }
        /// <summary>
		/// 生成图片验证码到Stream显示流
		/// </summary>
		/// <param name="stream">显示流</param>
		/// <param name="valiCodeChar">可用的验证码格式，如果为数字和算术则right参数失效</param>
		/// <param name="codeLength">验证码字符串长度,4[默认值]</param>
		/// <param name="intWidth">图片宽度,80[默认值]</param>
		/// <param name="intHeight">图片高度,24[默认值]</param>
		/// <param name="fontFamily">字体,黑体[默认值]</param>
		/// <param name="fontSize">字体大小,15[默认值]</param>
		/// <param name="fontWeight">图片背景色彩范围,BoldFont[默认值],流行色</param>
		/// <param name="intDispose">干扰点密度,intDispose/(intDispose+intLine)</param>
		/// <param name="intLine">混淆线条数</param>       
		/// <returns>验证码结果值</returns>
		public static string CreatPngBytes(Stream stream, VerificationCodeChar valiCodeChar = VerificationCodeChar.Letter, int codeLength = 4, int intWidth = 80, int intHeight = 24, string fontFamily = "", int fontSize = 14, int fontWeight = 700, int intDispose = 12, int intLine = 4)
        {
            // Writes a white-background PNG into the stream and returns the answer, despite
            // returning no bytes.
            return CreatPngStream(stream, ColorHelper.White, valiCodeChar, codeLength, intWidth, intHeight, fontFamily, fontSize, fontWeight, intDispose, intLine);
        }
        #endregion
        #region [Helper]
        /// <summary>
        /// 获取验证码
        /// </summary>
        /// <param name="valiCodeChar">验证码生成类型</param>
        /// <param name="codeLength">验证码字符串长度,4[默认值]</param>
        /// <returns>验证码字符串，返回值待验证值</returns>
        private static (string, string) GetCodeStr(VerificationCodeChar valiCodeChar, int codeLength = 4)
        {
            // Both strings stay empty when codeLength is zero or negative in a character mode;
            // CreatImagePng later draws a single space instead.
            string code = "";
            string value = "";
            // Every mode except the two arithmetic ones draws random characters from a pool chosen
            // below.
            if (valiCodeChar != VerificationCodeChar.AddOrDiff && valiCodeChar != VerificationCodeChar.Calculation)
            {
                string words = "";
                if (valiCodeChar == VerificationCodeChar.Number)
                {
                    // Digits only; with codeLength 4 a result might be "0719", and leading zeros
                    // are kept because the code stays a string.
                    words = "1234567890";
                }
                else if (valiCodeChar == VerificationCodeChar.NumberLetter)
                {
                    words = "1234567890ABCDEFGHIJKLMNOPQRSTUWXYZ";
                }
                else if (valiCodeChar == VerificationCodeChar.Letter)
                {
                    words = "ABCDEFGHIJKLMNOPQRSTUWXYZ";
                }
                else if (valiCodeChar == VerificationCodeChar.Chinese)
                {
                    words = "的一是在了不和有大这主中人上为们地个用工时要动国产以我到他会作来分生对于学下级就年阶义发成部民可出能方进同行面说种过命度革而多子后自社加小机也经力线本电高量长党得实家定深法表着水理化争现所二起政三好十战无农使性前等反体合斗路图把结第里正新开论之物从当两些还天资事队批如应形想制心样干都向变关点育重其思与间内去因件日利相由压员气业代全组数果期导平各基或月毛然问比展那它最及外没看治提五解系林者米群头意只明四道马认次文通但条较克又公孔领军流入接席位情运器并飞原油放立题质指建区验活众很教决特此常石强极土少已根共直团统式转别造切九你取西持总料连任志观调七么山程百报更见必真保热委手改管处己将修支识病象几先老光专什六型具示复安带每东增则完风回南广劳轮科北打积车计给节做务被整联步类集号列温装即毫知轴研单色坚据速防史拉世设达尔场织历花受求传口断况采精金界品判参层止边清至万确究书术状厂须离再目海交权且儿青才证低越际八试规斯近注办布门铁需走议县兵固除般引齿千胜细影济白格效置推空配刀叶率述今选养德话查差半敌始片施响收华觉备名红续均药标记难存测士身紧液派准斤角降维板许破述技消底床田势端感往神便贺村构照容非搞亚磨族火段算适讲按值美态黄易彪服早班麦削信排台声该击素张密害侯草何树肥继右属市严径螺检左页抗苏显苦英快称坏移约巴材省黑武培著河帝仅针怎植京助升王眼她抓含苗副杂普谈围食射源例致酸旧却充足短划剂宣环落首尺波承粉践府鱼随考刻靠够满夫失包住促枝局菌杆周护岩师举曲春元超负砂封换太模贫减阳扬江析亩木言球朝医校古呢稻宋听唯输滑站另卫字鼓刚写刘微略范供阿块某功套友限项余倒卷创律雨让骨远帮初皮播优占死毒圈伟季训控激找叫云互跟裂粮粒母练塞钢顶策双留误础吸阻故寸盾晚丝女散焊功株亲院冷彻弹错散商视艺灭版烈零室轻血倍缺厘泵察绝富城冲喷壤简否柱李望盘磁雄似困巩益洲脱投送奴侧润盖挥距触星松送获兴独官混纪依未突架宽冬章湿偏纹吃执阀矿寨责熟稳夺硬价努翻奇甲预职评读背协损棉侵灰虽矛厚罗泥辟告卵箱掌氧恩爱停曾溶营终纲孟钱待尽俄缩沙退陈讨奋械载胞幼哪剥迫旋征槽倒握担仍呀鲜吧卡粗介钻逐弱脚怕盐末阴丰编印蜂急拿扩伤飞露核缘游振操央伍域甚迅辉异序免纸夜乡久隶缸夹念兰映沟乙吗儒杀汽磷艰晶插埃燃欢铁补咱芽永瓦倾阵碳演威附牙芽永瓦斜灌欧献顺猪洋腐请透司危括脉宜笑若尾束壮暴企菜穗楚汉愈绿拖牛份染既秋遍锻玉夏疗尖殖井费州访吹荣铜沿替滚客召旱悟刺脑措贯藏敢令隙炉壳硫煤迎铸粘探临薄旬善福纵择礼愿伏残雷延烟句纯渐耕跑泽慢栽鲁赤繁境潮横掉锥希池败船假亮谓托伙哲怀割摆贡呈劲财仪沉炼麻罪祖息车穿货销齐鼠抽画饲龙库守筑房歌寒喜哥洗蚀废纳腹乎录镜妇恶脂庄擦险赞钟摇典柄辩竹谷卖乱虚桥奥伯赶垂途额壁网截野遗静谋弄挂课镇妄盛耐援扎虑键归符庆聚绕摩忙舞遇索顾胶羊湖钉仁音迹碎伸灯避泛亡答勇频皇柳哈揭甘诺概宪浓岛袭谁洪谢炮浇斑讯懂灵蛋闭孩释乳巨徒私银伊景坦累匀霉杜乐勒隔弯绩招绍胡呼痛峰零柴簧午跳居尚丁秦稍追梁折耗碱殊岗挖氏刃剧堆赫荷胸衡勤膜篇登驻案刊秧缓凸役剪川雪链渔啦脸户洛孢勃盟买杨宗焦赛旗滤硅炭股坐蒸凝竟陷枪黎救冒暗洞犯筒您宋弧爆谬涂味津臂障褐陆啊健尊豆拔莫抵桑坡缝警挑污冰柬嘴啥饭塑寄赵喊垫康遵牧遭幅园腔订香肉弟屋敏恢忘衣孙龄岭骗休借丹渡耳刨虎笔稀昆浪萨茶滴浅拥穴覆伦娘吨浸袖珠雌妈紫戏塔锤震岁貌洁剖牢锋疑霸闪埔猛诉刷狠忽灾闹乔唐漏闻沈熔氯荒茎男凡抢像浆旁玻亦忠唱蒙予纷捕锁尤乘乌智淡允叛畜俘摸锈扫毕璃宝芯爷鉴秘净蒋钙肩腾枯抛轨堂拌爸循诱祝励肯酒绳穷塘燥泡袋朗喂铝软渠颗惯贸粪综墙趋彼届墨碍启逆卸航雾冠丙街莱贝辐肠付吉渗瑞惊顿挤秒悬姆烂森糖圣凹陶词迟蚕亿矩";
                }

                // Zero or negative lengths skip the loop entirely.
                if (codeLength > 0)
                {
                    for (int i = 0; i < codeLength; i++)
                    {
                        // GetInt32 draws uniformly from [0, words.Length) with a cryptographic
                        // generator, so each position is independent and characters can repeat.
                        // For an enum value that matches none of the pools, words stays empty, and
                        // GetInt32(0, 0) throws for any positive codeLength.
                        int index = RandomNumberGenerator.GetInt32(0, words.Length);
                        code += words[index];
                    }
                }
                if (code.Length > codeLength)
                {
                    code = code.Remove(codeLength);
                }
                // In character modes the text drawn is itself the answer.
                value = code;
            }
            else
            {
                // AddOrDiff picks only from the addition and subtraction types, while Calculation
                // widens the range to include multiplication and division.
                var calculation = (VerificationCalculationCode)RandomHelper.RndNum(0, 2);
                if (valiCodeChar == VerificationCodeChar.Calculation)
                {
                    calculation = (VerificationCalculationCode)RandomHelper.RndNum(0, 4);
                }
                // Multiplication and division share one random operand, numTmp, drawn from
                // RndNum(2, 10).
                if (calculation == VerificationCalculationCode.Multiplication || calculation == VerificationCalculationCode.Division)
                {
                    long num = RandomHelper.RndNumLength(codeLength);
                    int numTmp = RandomHelper.RndNum(2, 10);//随机的乘数或者除数
                    if (calculation == VerificationCalculationCode.Multiplication)
                    {
                        // Truncates num down to a multiple of numTmp. Example: num 1234, numTmp 7:
                        // 1234 / 7 = 176.28, so num2 is 176 and num becomes 1232.
                        long num2 = (int)Math.Floor((decimal)num / numTmp);
                        num = num2 * numTmp;
                        // Steps num2 up until the product has exactly codeLength digits. Example:
                        // codeLength 4, num 1003, numTmp 9 gives 111 × 9 = 999, which has three
                        // digits. num2 then goes to 112, and num becomes 1008.
                        while (num.ToString().Length != codeLength)
                        {
                            num2 = num2 + 1;
                            num = num2 * numTmp;
                        }
                        // The equation shows both factors, e.g. "176×7=?", and the answer is the
                        // product, "1232".
                        code = num2 + "×" + numTmp + "=?";
                        value = num + "";
                    }
                    else
                    {
                        // The dividend is built as num × numTmp, so the division is always exact:
                        // num 1234, numTmp 3 gives "3702÷3=?" with answer "1234".
                        code = num * numTmp + "÷" + numTmp + "=?";
                        value = num + "";
                    }
                }
                else
                {
                    // Both addition and subtraction are built backwards from num1, so num1 is
                    // always the answer.
                    long num1 = RandomHelper.RndNumLength(codeLength);
                    long random = RandomHelper.RndNum(0, 10);
                    if (calculation == VerificationCalculationCode.Subtraction)
                    {
                        // Example: num1 1234, random 5 gives "1239-5=?" with answer "1234".
                        code = (random + num1) + "-" + random + "=?";
                        value = num1 + "";
                    }
                    else
                    {
                        // Example: num1 1234, random 5 gives "1229+5=?" with answer "1234".
                        code = (num1 - random) + "+" + random + "=?";
                        value = num1 + "";
                    }
                }
            }
            // The first item is drawn on the image, the second is returned to callers as the
            // answer.
            return (code, value);
        }
        private static SKBitmap CreatImagePng(string verificationCodeString, int intWidth, int intHeight, SKFont codeFont, SKColor bgColor, int intDispose, int intLine)
        {
            // A null or empty code becomes one space, so the drawing step still gets one character
            // and the image is produced.
            if (string.IsNullOrEmpty(verificationCodeString))
            {
                verificationCodeString = " ";
            }
            char[] verificationCodeChars = verificationCodeString.ToCharArray();
            // 创建图片
            SKBitmap image = new SKBitmap(new SKImageInfo(intWidth, intHeight, SKImageInfo.PlatformColorType, SKAlphaType.Premul));
            // The canvas only draws into the bitmap and is disposed here; the bitmap itself is
            // returned, and the caller must dispose it.
            using (SKCanvas g = new SKCanvas(image))
            {
                // The fill covers any previous pixel data, since the new bitmap is not cleared
                // otherwise.
                g.Clear(bgColor);//清空画布并以背景色填充
                // Lines are drawn before the text, so the characters sit on top of them.
                AddDisposeDrawLine(g, intLine, intWidth, intHeight);
                // Each character gets its own random colour, and the text is centred in the image.
                AddWaterMark(g, intWidth, intHeight, codeFont, ImageDrawPosition.中_中, textValues: verificationCodeString.ToList().Select(x => (x, ColorHelper.RandomColor())).ToArray());
                // Dots come last, so they also fall on top of the characters.
                AddDisposePixel(g, intDispose, intWidth, intHeight);
            }
            return image;
        }
        /// <summary>
        /// Same as the overload above with the first three arguments in another order;
        /// CreatPngStream calls this form.
        /// </summary>
        private static SKBitmap CreatImagePng(int intWidth, int intHeight, string verificationCodeString, SKFont codeFont, SKColor bgColor, int intDispose, int intLine)
        {
            return CreatImagePng(verificationCodeString, intWidth, intHeight, codeFont, bgColor, intDispose, intLine);
        }
        /// <summary>
        /// 在画布上绘制验证码文字
        /// </summary>
        /// <returns>绘制后的画布</returns>
        private static SKCanvas AddWaterMark(SKCanvas canvas, int width, int height, SKFont font, ImageDrawPosition drawPosition = ImageDrawPosition.左_上, int offset_x = 0, int offset_y = 0, params (char, SKColor)[] textValues)
        {
            // A null or empty array draws nothing and returns the canvas unchanged.
            if (textValues != null && textValues.Any())
            {
                // The paint takes its typeface and size from the given font, so measurement and
                // drawing agree.
                using (var paint = new SKPaint(font))
                {
                    paint.StrokeWidth = 1;
                    paint.IsAntialias = true;
                    SKRect rectText = new SKRect();
                    // Measuring the joined string gives the size of the whole text block used to
                    // position it.
                    paint.MeasureText(string.Join("", textValues.Select(x => x.Item1)), ref rectText);
                    var w = (int)(rectText.Width - rectText.Left);
                    var h = (int)(rectText.Height - rectText.Top);
                    // rectText.Top is negative above the baseline, so its negation is the ascent
                    // height in pixels.
                    var ascent = (int)-rectText.Top;
                    // The block size and drawPosition, plus any offsets, go to
                    // ImageManager.CalculatePosition to find the starting point.
                    var pos = ImageManager.CalculatePosition(width, height, w, h, drawPosition, offset_x, offset_y);
                    // DrawText places glyphs on their baseline, so the point is moved down.
                    // Example: a bounds Top of -10 gives an ascent of 10, and Y grows by 15.
                    pos.Y += ascent * 1.5f;//需要向下移动一定的高度

                    // Seeding from a new Guid's hash keeps Random instances created within the
                    // same moment from producing the same skew sequence.
                    var random = new Random(Guid.NewGuid().GetHashCode());
                    foreach (var text in textValues)
                    {
                        paint.Color = text.Item2;
                        // rectText is reused to hold this one character's bounds, which set how
                        // far the next character moves right.
                        paint.MeasureText(text.Item1 + "", ref rectText);
                        // Operators, '=' and '?' stay upright so arithmetic prompts remain
                        // readable; every other character gets a random value in -100..99.
                        var skewX = text.Item1 switch
                        {
                            '+' => 0,
                            '-' => 0,
                            '×' => 0,
                            '÷' => 0,
                            '/' => 0,
                            '=' => 0,
                            '?' => 0,
                            _ => random.Next(-100, 100),
                        };
                        // Dividing by 400 limits the skew to about -0.25 to 0.25.
                        paint.TextSkewX = skewX / 400f;
                        canvas.DrawText(text.Item1 + "", pos, paint);
                        // Characters are laid out by their measured bounds width, not a fixed
                        // pitch, so narrow and wide glyphs keep their own spacing.
                        pos.X += rectText.Width;
                    }
                }
            }
            return canvas;
        }
        /// <summary>
		/// 生成带有干扰点的图片
		/// </summary>
		/// <param name="canvas">原始图片对象</param>
		/// <param name="count">干扰点个数 </param>
		/// <param name="width">原始图片宽</param>
		/// <param name="height">图片高</param>
		/// <returns>返回带有干扰点的图片</returns>
		private static SKCanvas AddDisposePixel(SKCanvas canvas, int count, int width, int height, Func<int, SKColor> creatColor = null)
        {
            // A count of zero or less draws no dots.
            if (count > 0)
            {
                var random = new Random(Guid.NewGuid().GetHashCode());
                using (var paint = new SKPaint())
                {
                    paint.StrokeWidth = 1;
                    paint.IsAntialias = true;
                    for (int i = 0; i < count; i++)
                    {
                        // A supplied creatColor gets the dot's index, so it can vary colour along
                        // the sequence; otherwise each dot gets a random colour.
                        paint.Color = creatColor != null ? creatColor(i) : ColorHelper.RandomColor();
                        // Next(width) and Next(height) yield 0..width-1 and 0..height-1, keeping
                        // every dot inside the image.
                        canvas.DrawPoint(new SKPoint(random.Next(width), random.Next(height)), paint);
                    }
                }
            }
            return canvas;
        }
        /// <summary>
		/// 生成带有干扰线的图片
		/// </summary>
		/// <param name="canvas">原始图片对象</param>
		/// <param name="count">干扰线个数 </param>
		/// <param name="width">原始图片宽</param>
		/// <param name="height">图片高</param>
		/// <returns>返回带有干扰线的图片</returns>
		private static SKCanvas AddDisposeDrawLine(SKCanvas canvas, int count, int width, int height, Func<int, SKColor> creatColor = null)
        {
            // A count of zero or less draws no lines.
            if (count > 0)
            {
                var random = new Random(Guid.NewGuid().GetHashCode());
                using (var paint = new SKPaint())
                {
                    paint.StrokeWidth = 1;
                    paint.IsAntialias = true;
                    for (int i = 0; i < count; i++)
                    {
                        paint.Color = creatColor != null ? creatColor(i) : ColorHelper.RandomColor();
                        // Both endpoints are random points inside the image, so lines can run in
                        // any direction and may be very short.
                        canvas.DrawLine(random.Next(width), random.Next(height), random.Next(width), random.Next(height), paint);
                    }
                }
            }
            return canvas;
        }
        #endregion
    }
}
