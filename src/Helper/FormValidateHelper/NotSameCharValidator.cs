/*
 * Rejects a string containing a run of at least Max identical characters, ignoring case. With Max
 * 3, "aaa" and "aAa" fail while "aab" passes. Null passes; a non-string Object fails.
 */
namespace Clarity.Framework.Helper.FormValidateHelper;

public class NotSameCharValidator : IFormValidator<String>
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
            if (IsSameChar(value, Max))
            {
                return false;
            }
        }

        return true;
    }

    private static Boolean IsSameChar(String str, Int32 maxLength)
    {
        str = str.ToLower();
        // Max below 2 acts as 2, so a single character never fails.
        maxLength = Math.Max(maxLength, 2);

        if (str.Length == 0) return false;

        Int32 index = 1;
        Char nowCh = str[0];
        for (Int32 i = 1; i < str.Length; i++)
        {
            // A different character restarts the count at 1, so only adjacent repeats count: in
            // "abab" the count never exceeds 1.
            if (nowCh != str[i])
            {
                index = 1;
                nowCh = str[i];
                continue;
            }

            index++;

            if (index >= maxLength)
            {
                return true;
            }
        }

        return false;
    }
}
