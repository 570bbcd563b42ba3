using NorreRex.Objects;

namespace NorreRex.LocalStorage.DataCache
{
    /// <summary>
    /// Stores a name value pair of runtime system setting.
    /// </summary>
    public class CacheSetting : AbstractObject
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value
        { get; set; }
    }
}
