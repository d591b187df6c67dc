/*
 * Looks the chosen value up in List by Value; Min and Max bound the found index, not the value.
 * Null or empty passes.
 */
using System;
using System.Collections.Generic;

namespace Clarity.Framework.Helper.FormValidateHelper;

public class SelectOneValidator : IFormValidator<String>
{
    public virtual List<ChosenDisableModel>? List { get; set; }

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
            Int32? index = List?.FindIndex(x => x.Value == value);

            // With Min at its default -1, an unlisted value (index -1) passes; Min 0 requires a
            // match. A null List fails.
            if (index is null || index.Value < Min) return false;

            if (index.Value > Max) return false;
        }

        return true;
    }
}
