/*
 * Checks that a date-time lies inside an inclusive range set by Min and Max. The bounds default to
 * the full DateTime span, so an instance whose bounds are never set accepts every value. The
 * object overload treats null as valid and rejects anything that is not a boxed DateTime. It hands
 * every other value to the typed overload, which makes the two bound comparisons.
 */
using Clarity.Framework.Extensions;
using System;
using System.Threading.Tasks;

namespace Clarity.Framework.Helper.FormValidateHelper
{
    public class DateTimeRangeValidator : IFormValidator<DateTime>
    {
        /// <summary>
        /// 最小值
        /// </summary>
        public DateTime Min { get; set; } = DateTime.MinValue;

        /// <summary>
        /// 最大值
        /// </summary>
        public DateTime Max { get; set; } = DateTime.MaxValue;

        public override async Task<bool> Validate(object value)
        {
            if (value == null)
            {
                // A missing value passes here, so a required check would have to be made
                // elsewhere.
                return true;
            }
            try
            {
                // The as-cast gives null instead of throwing for other types, so a date held in a
                // string is rejected, not parsed.
                DateTime? testValue = value as DateTime?;
                if (!testValue.HasValue)
                {
                    return false;
                }

                return await Validate(testValue.Value);
            }
            catch
            {
                return false;
            }
        }

        public override async Task<bool> Validate(DateTime value)
        {
            // Both comparisons are strict, so values equal to Min or Max pass.
            if (value < Min)
            {
                return false;
            }
            if (value > Max)
            {
                return false;
            }
            return true;
        }
    }
}
