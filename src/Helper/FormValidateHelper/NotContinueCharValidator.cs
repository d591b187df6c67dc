/*
 * Rejects strings holding a run of at least Max consecutive ascending characters, such as "abc" or
 * "123", ignoring case. Descending runs are caught by testing the reversed string too. Null
 * passes, and a non-string Object fails.
 */
namespace Clarity.Framework.Helper.FormValidateHelper;

public class NotContinueCharValidator : IFormValidator<String>
{
    public Int32 Max { get; set; } = 3;

    public override async Task<Boolean> Validate(Object value)
    {
        if (value is null) return true;

        try
        {
            String? testValue = value as String;
            if (testValue == null) return false;
            return await Validate(testValue);
        }
        catch
        {
            return false;
        }
    }

    public override async Task<Boolean> Validate(String value)
    {
        if (value is not null)
        {
            String testValue = value.ToLower();
            if (IsContinuousChar(testValue, Max) ||
                IsContinuousChar(String.Join("", testValue.Reverse()), Max))
            {
                return false;
            }
        }

        return true;
    }

    //连续性字符检查
    private static Boolean IsContinuousChar(String str, Int32 maxLength)
    {
        str = str.ToLower();
        // Max below 2 acts as 2.
        maxLength = Math.Max(maxLength, 2);

        if (str.Length == 0) return false;

        Int32 index = 1;
        Char nowCh = str[0];
        for (Int32 i = 1; i < str.Length; i++)
        {
            // A character that is not exactly one code point above the previous one starts a new
            // run. With Max 3, "xabd" passes: the run a, b stops at d with length 2.
            if (str[i] != nowCh + 1)
            {
                index = 1;
                nowCh = str[i];
                continue;
            }

            index++;
            nowCh = str[i];

            if (index >= maxLength)
            {
                return true;
            }
        }

        return false;
    }
}
