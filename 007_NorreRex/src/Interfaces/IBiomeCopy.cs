/*
 * Generic copy contract; Copy returns a T, and implementers decide how deep the copy goes.
 */
namespace NorreRex.Interfaces
{
    public interface IBiomeCopy<T>
    {
        T Copy();
    }
}
