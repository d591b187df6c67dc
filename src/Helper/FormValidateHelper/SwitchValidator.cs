using System;

namespace Clarity.Framework.Helper.FormValidateHelper;

/// <summary>
/// Fails any boxed Boolean and passes everything else, null included.
/// </summary>
public class SwitchValidator : IFormValidator
{
    public virtual String Message { get; set; } = String.Empty;

    public async Task<Boolean> Validate(Object value)
    {
        if (value is not null)
        {
            if (value.GetType() == typeof(Boolean))
            {
                return false;
            }
        }

        return true;
    }
}
