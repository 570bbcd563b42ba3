/*
 * Gives an object a settable integer SequenceNumber.
 */
namespace NorreRex.Interfaces
{
    public interface ISequenceObject
    {
        int SequenceNumber { get; set; }
    }
}
