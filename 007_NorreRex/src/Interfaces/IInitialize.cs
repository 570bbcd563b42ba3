using System;

namespace NorreRex.Interfaces
{
    /// <summary>
    /// Broad initialization taking an untyped argument array.
    /// </summary>
    public interface IInitialize
    {
        /// <summary>
        /// A standad broad initialization
        /// </summary>
        void Initialize(Object[] _arguments);
    }
}
