/*
 * Checks a multi-select answer: the count of chosen values must lie within Min and Max inclusive,
 * and each must equal some List entry's Value. Null passes; through the Object entry only a
 * String[] is accepted.
 */
using System;
using System.Collections.Generic;

namespace Clarity.Framework.Helper.FormValidateHelper;

public class SelectMultipleValidator : IFormValidator<String[]>
{
    public virtual List<ChosenDisableModel>? List { get; set; }

    public Int64 Min { get; set; } = 0;

    public Int64 Max { get; set; } = Int64.MaxValue;

    public override async Task<Boolean> Validate(Object value)
    {
        if (value is null) return true;

        try
        {
            String[]? testValue = value as String[];
            if (testValue == null) return false;
            return await Validate(testValue);
        }
        catch
        {
            return false;
        }
    }

    public override async Task<Boolean> Validate(String[] value)
    {
        if (value is not null)
        {
            if (value.Length < Min || value.Length > Max) return false;

            foreach (String item in value)
            {
                // With List null the index is null, so any chosen item fails, though an empty
                // selection with Min 0 passes.
                Int32? index = List?.FindIndex(x => x.Value == item);
                if (index is null || index < 0) return false;
            }
        }

        return true;
    }
}
