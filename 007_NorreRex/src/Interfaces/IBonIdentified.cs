/*
 * Contract for objects that carry a settable string identifier, BonIdentifier.
 */
namespace NorreRex.Interfaces
{
    public interface IBonIdentified
    {
        string BonIdentifier { get; set; }
    }
}
