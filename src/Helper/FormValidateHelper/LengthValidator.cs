/*
 * Bounds string length in UTF-16 code units, inclusive at both ends. Null and empty strings always
 * pass, and Min applies only when positive. Example: Min 3, Max 5 fails "ab" and "abcdef".
 */
namespace Clarity.Framework.Helper.FormValidateHelper;

public class LengthValidator : IFormValidator<String>
{
    public Int64 Min { get; set; } = -1;

    public Int64 Max { get; set; } = Int64.MaxValue;

    public override async Task<Boolean> Validate(Object value)
    {
        return await Validate(value?.ToString());
    }

    public override async Task<Boolean> Validate(String value)
    {
        if (!String.IsNullOrEmpty(value))
        {
            if (Min > 0)
            {
                if (value.Length < Min) return false;
            }

            if (value.Length > Max) return false;
        }

        return true;
    }
}
