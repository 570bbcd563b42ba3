namespace NorreRex.UI.Interfaces
{
    /// <summary>
    /// Part of a loading screen mechanism
    /// </summary>
    public interface IDesktopMainForm
    {
        /// <summary>
        /// Implementers must match this exact lowercase name.
        /// </summary>
        void showMe();
    }
}
