/*
 * Pairs a value of any type with an integer count, which starts at 0 when only the value is given.
 */
namespace NorreRex.Reporting.Objects
{
using System;

public class Quantity<T>
{
    public T Value { get; set; }

    public int Amount { get; set; }

    public Quantity()
    {
    }

    public Quantity(int _amount, T _value)
    {
        Amount = _amount;
        Value = _value;
    }

    public Quantity(T _Value)
    {
        Amount = 0;
        Value = _Value;
    }

    public bool QuantityValueEqual(Quantity<T> _value)
    {
        // Equals is called on the argument's value, so a null value there throws
        // NullReferenceException.
        return _value.Value.Equals(Value);
    }
}
} // end namespace
