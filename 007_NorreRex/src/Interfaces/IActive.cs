/*
 * Contract for objects that have a settable Active flag.
 */
namespace NorreRex.Interfaces
{
    public interface IActive
    {
        bool Active { get; set; }
    }
}
