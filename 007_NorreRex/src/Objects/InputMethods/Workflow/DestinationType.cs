namespace NorreRex.Objects.InputMethods.Workflow
{
    /// <summary>
    /// Destination types supported by the biome_destinations object.
    /// @since 6.6.8
    /// </summary>
    public enum DestinationType
    {
        /// <summary>
        /// Values are positional; appending keeps existing ordinals unchanged.
        /// </summary>
        Original,
        Instance,
        Both
    };
}
