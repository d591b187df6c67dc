/*
 * Checks that an Int64 lies within Min and Max inclusive. Null passes.
 */
using System;

namespace Clarity.Framework.Helper.FormValidateHelper;

public class LongRangeValidator : IFormValidator<long>
{
    public long Min { get; set; } = Int64.MinValue;

    public long Max { get; set; } = Int64.MaxValue;

    public override async Task<Boolean> Validate(Object value)
    {
        if (value is null) return true;

        try
        {
            // Only a boxed Int64 succeeds here; a boxed Int32 such as 5 gives null and fails.
            Int64? testValue = value as Int64?;
            if (testValue == null) return false;
            return await Validate(testValue.Value);
        }
        catch
        {
            return false;
        }
    }

    public override async Task<Boolean> Validate(long value)
    {
        if (value < Min) return false;

        if (value > Max) return false;

        return true;
    }
}
