/*
 * Checks that a Double lies within Min and Max inclusive. Null passes.
 */
using System;

namespace Clarity.Framework.Helper.FormValidateHelper;

public class DoubleRangeValidator : IFormValidator<Double>
{
    public Double Min { get; set; } = Double.MinValue;

    public Double Max { get; set; } = Double.MaxValue;

    public override async Task<Boolean> Validate(Object value)
    {
        if (value is null) return true;

        try
        {
            // Only a boxed Double succeeds here; a boxed Int32 or Single gives null and fails
            // rather than being converted.
            Double? testValue = value as Double?;
            if (testValue == null) return false;
            return await Validate(testValue.Value);
        }
        catch
        {
            return false;
        }
    }

    public override async Task<Boolean> Validate(double value)
    {
        if (value < Min) return false;

        if (value > Max) return false;

        return true;
    }
}
