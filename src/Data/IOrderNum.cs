/*
 * Contract for types that carry a settable long ordering number.
 */
namespace Clarity.Framework.Data
{
    public interface IOrderNum
    {
        long OrderNum { get; set; }
    }
}
