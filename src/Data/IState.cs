/*
 * Contract for types that expose a settable boolean state flag.
 */
namespace Clarity.Framework.Data
{
    public interface IState
    {
        bool State { get; set; }
    }
}
