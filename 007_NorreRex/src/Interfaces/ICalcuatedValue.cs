/*
 * Untyped and typed calculated-value contracts; the generic interface extends the object version.
 */
using NorreRex.Objects.Constants;

namespace NorreRex.Interfaces
{
    public interface ICalcuatedValue
    {
        object GetCalculatedValue();
    }

    public interface ICalculatedValue<T>: ICalcuatedValue
    {
        T GetTypedCalculatedValue();
    }
}
