/*
 * Fails only null, and only when IsNotNull is set; empty strings pass. It implements the interface
 * directly, without a typed overload.
 */
using System;

namespace Clarity.Framework.Helper.FormValidateHelper;

public class NotNullValidator : IFormValidator
{
    public Boolean IsNotNull { get; set; } = false;

    public virtual String Message { get; set; } = String.Empty;

    public async Task<Boolean> Validate(Object value)
    {
        if (IsNotNull)
        {
            if (value is null) return false;
        }

        return true;
    }
}
