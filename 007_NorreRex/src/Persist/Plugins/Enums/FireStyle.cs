namespace NorreRex.Persist.Plugins.Enums
{
    /// <summary>
    /// How should the plugin be fired.
    /// Note: if no email is set on biome_user, no plugin will fire off.
    /// </summary>
    /// @since 6.3.7.226
    public enum FireStyle
    {
        /// <summary>
        /// Create a plugin instance and only fire once.
        /// </summary>
        /// @since 6.3.7.226
        SingleInstance,
        /// <summary>
        /// Create a plugin instance and only fire once if the instance is new.
        /// </summary>
        /// @since 6.3.7.226
        SingleInstanceCreationOnly,
        /// <summary>
        /// Create a plugin instance and only fire once if the instance is updated (not new).
        /// </summary>
        /// @since 6.3.7.226
        SingleInstanceUpdateOnly,
        /// <summary>
        /// Create a plugin instance for every persist.
        /// </summary>
        /// @since 6.3.7.226
        InstancePerPersist,
        /// <summary>
        /// Create a plugin instance for every persist where the asset already exists.
        /// </summary>
        /// @since 6.3.7.226
        UpdateOnly,
    }
}
