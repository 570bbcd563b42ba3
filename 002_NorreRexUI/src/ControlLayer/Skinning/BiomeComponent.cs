namespace NorreRex.UI.ControlLayer.Skinning
{
    /// <summary>
    /// Skin sections that pages read components from by name (PageBase.LoadComponent(section, name)).
    /// </summary>
    public static class BiomeComponent
    {
        /// <summary>
        /// The messages shown when a picture is too large to scale.
        /// </summary>
        public const string DIALOG_MESSAGE_IMAGESCALING = @"Dialog\Message\ImageScaling";
    }
}
