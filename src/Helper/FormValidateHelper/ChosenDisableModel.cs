/*
 * Carries one option's title, value and disabled flag, defaulting to empty strings and false so
 * none start null.
 */
using Clarity.Framework.Extensions;

namespace Clarity.Framework.Helper.FormValidateHelper
{
    public class ChosenDisableModel
    {

        public bool IsDisabled { get; set; } = false;
        public string Title { get; set; } = string.Empty;
        public string Value { get; set; } = string.Empty;
    }
}
