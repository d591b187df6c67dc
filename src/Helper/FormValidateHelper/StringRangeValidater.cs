/*
 * Bounds a string between Min and Max with String.Compare, a culture-sensitive comparison. An
 * empty Min or Max leaves that side open. Null or empty values pass, and non-string Objects fail.
 */
using System;

namespace Clarity.Framework.Helper.FormValidateHelper;

public class StringRangeValidater : IFormValidator<String>
{
    public String Min { get; set; } = String.Empty;

    public String Max { get; set; } = String.Empty;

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
        if (!String.IsNullOrEmpty(value))
        {
            if (!String.IsNullOrEmpty(Min))
            {
                // Example with Min "b" and Max "d": "a" fails, "c" passes, and "dz" sorts after
                // "d" and fails.
                if (String.Compare(Convert.ToString(value), Convert.ToString(Min)) == -1) return false;
            }

            if (!String.IsNullOrEmpty(Max))
            {
                if (String.Compare(Convert.ToString(value), Convert.ToString(Max)) == 1) return false;
            }
        }

        return true;
    }
}
