using System;

namespace Clarity.Framework.Helper.FormValidateHelper;

/// <summary>
/// Passes a boxed Boolean, and null for a switch left unset; any other value fails.
/// </summary>
public class SwitchValidator : IFormValidator
{
    public virtual String Message { get; set; } = String.Empty;

    public async Task<Boolean> Validate(Object value)
    {
        if (value is not null)
        {
            if (value.GetType() != typeof(Boolean))
            {
                return false;
            }
        }

        return true;
    }
}
