/*
 * Fails a string that begins or ends with a space when the matching flag is set. Null passes, and
 * with both flags off every string passes.
 */
namespace Clarity.Framework.Helper.FormValidateHelper;

public class LeftRightSpaceValidator : IFormValidator<String>
{
    public Boolean IsNotAllowLeftSpace { get; set; } = false;
    public Boolean IsNotAllowRightSpace { get; set; } = false;

    public override async Task<Boolean> Validate(Object value)
    {
        return await Validate(value?.ToString());
    }

    public override async Task<Boolean> Validate(String value)
    {
        if (value is not null)
        {
            if (IsNotAllowLeftSpace)
            {
                // Only the space character counts; a leading tab passes.
                if (value.StartsWith(" ")) return false;
            }

            if (IsNotAllowRightSpace)
            {
                if (value.EndsWith(" ")) return false;
            }
        }

        return true;
    }
}
