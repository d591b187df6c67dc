/*
 * When IsRequired is set, fails null and the empty string, while " " passes. The Object entry uses
 * ToString, so a boxed 0 becomes "0" and passes.
 */
namespace Clarity.Framework.Helper.FormValidateHelper;

public class RequiredValidator : IFormValidator<String>
{
    public Boolean IsRequired { get; set; } = false;

    public override async Task<Boolean> Validate(Object value)
    {
        return await Validate(value?.ToString());
    }

    public override async Task<Boolean> Validate(String value)
    {
        if (IsRequired)
        {
            if (value is null) return false;

            if (value.Length == 0) return false;
        }

        return true;
    }
}
