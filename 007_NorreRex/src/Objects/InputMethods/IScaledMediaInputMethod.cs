namespace NorreRex.Objects.InputMethods
{
    /// <summary>
    /// A scaled media input method is a media based where jobs have the ability to create scaled version of the media that
    /// they do. A good example is ASSIMILATE_PICTURE.  These scaled media objects have of their own values on it in
    /// addition to their dependence on the original object.  For simplicity, the framework will look for a method with this name and if found it will used these methods to configure a scaled media instance
    /// @since 8.0.0.0
    /// </summary>
    public interface IScaledMediaInputMethod
    {
        /// <summary>
        /// The downscale size for this scaled media input method.
        /// #since 8.0.0.0
        /// </summary>
        int DownscaleSize
        {
            // Set during scaled media configuration alongside CompressedQuality and
            // StampExpression; the image defaults for these come from the DEFAULT_IMAGE_DOWNSCALE,
            // DEFAULT_IMAGE_QUALITY and DEFAULT_IMAGE_STAMP user settings.
            get;set;
        }
        
        /// <summary>
        /// The desired compressed quality for this on disk.
        /// #since 8.0.0.0
        /// </summary>
        int CompressedQuality
        {
            // Quality applied when the scaled copy is compressed to disk, separate from the
            // original media.
            get;set;
        }

        /// <summary>
        /// The expression used to stamp this media.
        /// #since 8.0.0.0
        /// </summary>
        string StampExpression
        {
            // Expression stamped onto the scaled media.
            get;set;
        }
    }
}
