using System.Security.Cryptography;
using System.Text;

namespace Clarity.Framework.Helper;

/// <summary>
/// 随机数字助手类
/// </summary>
public static class RandomHelper
{
    /// <summary>
    /// 获取随机串
    /// </summary>
    /// <param name="length">位数</param>
    /// <param name="isHasSymbol">是否包含符号</param>
    public static string NextString(int length, bool isHasSymbol = false)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < length; i++)
        {
            char c = ' ';
            if (isHasSymbol)
            {
                c = (char)RndNum(32, 127);
            }
            else
            {
                // 0..61 maps to '0'-'9', then 'A'-'Z', then 'a'-'z'; e.g. 10 becomes 'A' and 36
                // becomes 'a'.
                int index = RndNum(0, 62);
                if (index < 10)
                    c = (char)(48 + index);
                else if (index < 36)
                    c = (char)(65 + index - 10);
                else
                    c = (char)(97 + index - 10 - 26);
            }
            sb.Append(c);
        }
        return sb.ToString();
    }

    /// <summary>
    /// 获取随机编码: DateTime + 随机数
    /// </summary>
    public static string RndDateTimeNum()
    {
        Random random = new Random(Guid.NewGuid().GetHashCode());

        string rndNum = DateTime.Now.ToString("yyyyMMddHHmmssffff");
        // The upper bound is exclusive, so the suffix is always five digits, 10000..99998.
        rndNum += random.Next(10000, 99999).ToString();

        return rndNum;
    }
    /// <summary>
    /// 获取随机编码: Time + 随机数
    /// </summary>
    public static string RndTimeNum()
    {
        Random random = new Random(Guid.NewGuid().GetHashCode());

        string rndNum = DateTime.Now.ToString("HHmmssffff");
        rndNum += random.Next(10000, 99999).ToString();

        return rndNum;
    }

    /// <summary>
    /// 返回一个随机数
    /// 如果intMin > intMax 则交换位置
    /// </summary>
    /// <param name="intMax">最大值</param>
    /// <returns>最大值</returns>
    public static int RndNum(int intMax = int.MaxValue)
    {
        return RndNum(0, intMax);
    }

    /// <summary>
    /// 返回一个随机数
    /// 如果intMin > intMax 则交换位置
    /// </summary>
    /// <param name="intMin">最小值</param>
    /// <param name="intMax">最大值</param>
    /// <returns>中间数</returns>
    public static int RndNum(int intMin, int intMax)
    {
        // Arguments in either order are accepted; the result lies in [min, max), and equal bounds
        // return that value.
        int min = intMin < intMax ? intMin : intMax;
        int max = intMin < intMax ? intMax : intMin;

        return min == max ? min : RandomNumberGenerator.GetInt32(min, max);
    }

    /// <summary>
    /// 返回一个指定长度的随机数
    /// </summary>
    /// <param name="length">位数</param>
    /// <returns>随机数</returns>
    public static long RndNumLength(int length)
    {
        Random random = new Random(Guid.NewGuid().GetHashCode());

        // Yields 0 up to 10^length - 1 and is not zero-padded, so fewer than length digits can
        // come back.
        return Convert.ToInt64(Math.Floor(random.NextDouble() * Math.Pow(10.0, length)));
    }

    /// <summary>
    /// 获取随机类
    /// </summary>
    public static Random Rnddom()
    {
        return new Random(Guid.NewGuid().GetHashCode());
    }

    #region 自带的好像有点问题所以手动处理

    /// <summary>
    /// 返回一个GUID
    /// </summary>
    /// <returns></returns>
    public static System.Guid GetGuid()
    {
        return Guid.NewGuid();
    }
    /// <summary>
    /// 返回一个GUID的 N 字符
    /// </summary>
    /// <returns></returns>
    public static string GetGuidString()
    {
        return Guid.NewGuid().ToString().Replace("-", "");

    }
    /// <summary>
    /// 返回一个GUID的 D 字符
    /// </summary>
    /// <returns></returns>
    public static string GetGuidFullString()
    {
        return Guid.NewGuid().ToString();

    }
    #endregion
}
