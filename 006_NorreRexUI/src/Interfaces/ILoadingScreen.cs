namespace NorreRex.UI.Interfaces
{
    /// <summary>
    /// Part of a loading screen mechanism
    /// </summary>
    public interface ILoadingScreen
    {
        /// <summary>
        /// Sets the status message the loading screen displays.
        /// </summary>
        void SetText(string text);
        void CloseLoadingWindow();
    }
}
