/*
 * Tests a string against a list of case-sensitive regular expressions, each matched anywhere in
 * the value unless anchored. Null passes and a non-string Object fails.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Clarity.Framework.Enums;

namespace Clarity.Framework.Helper.FormValidateHelper;

public class RegexValidator : IFormValidator<String>
{
    public List<String> Regexs { get; set; } = new List<String>();

    public RegexValidatorCompareType ValidatorCompareType { get; set; } = RegexValidatorCompareType.And;

    public override async Task<Boolean> Validate(Object value)
    {
        if (value is null) return true;

        try
        {
            String? testValue = value as String;
            if (testValue == null) return false;
            return await Validate(testValue);
        }
        catch
        {
            return false;
        }
    }

    public override async Task<Boolean> Validate(String value)
    {
        if (value is not null)
        {
            // And requires every pattern to match, and an empty list passes. Example with ^\d+$
            // and ^.{4}$: "1234" passes, "123" fails.
            if (ValidatorCompareType == RegexValidatorCompareType.And)
            {
                foreach (String regex in Regexs)
                {
                    if (!Regex.IsMatch(value, regex, RegexOptions.Compiled))
                    {
                        return false;
                    }
                }
            }
            else
            {
                // Any other compare type passes on the first matching pattern and fails when none
                // matches, so "123" passes the example above. An empty list passes.
                foreach (String regex in Regexs)
                {
                    if (Regex.IsMatch(value, regex, RegexOptions.Compiled))
                    {
                        return true;
                    }
                }

                return Regexs.Count == 0;
            }
        }

        return true;
    }
}
