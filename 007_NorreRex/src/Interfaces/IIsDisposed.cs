namespace NorreRex.Interfaces
{
    /// <summary>
    /// Marshalling object to take .net component code that returns this value.
    /// </summary>
    public interface IIsDisposed
    {
        /// <summary>
        /// Lets callers check disposal before using the object.
        /// </summary>
        bool IsDisposed { get; }
    }
}
