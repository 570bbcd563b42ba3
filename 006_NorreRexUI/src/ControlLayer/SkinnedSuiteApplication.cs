/*
 * An abstract suite application that takes its name, description, loading text and two icons from
 * a skin file, then serves them through the suite-application overrides. LoadSkin must run first;
 * until then the getters return null. It resolves the skin path, reads every value through a
 * short-lived SkinManager, and also sets two map text values through SlippyMap. Dispose releases
 * the two icon bitmaps once.
 */
using System;
using System.Drawing;
using System.IO;

using NorreRex.Helpers;
using NorreRex.Plugin;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.InterfaceLayer.SlippyMap;


namespace NorreRex.UI.ControlLayer
{
    public abstract class SkinnedSuiteApplication : OnDemandSuiteApplication, IDisposable
    {
        #region variables

        /// <summary>
        /// Filled by LoadSkin and released in Dispose, so this object treats these bitmaps as its
        /// own.
        /// </summary>
        protected Bitmap m_bmpAppTileIcon;
        protected Bitmap m_bmpAppTrayIcon;

        private string m_strApplicationName;
        private string m_strApplicationDesc;

        /// <summary>
        /// Protected, unlike the name and description, so derived classes can read the loading text
        /// directly.
        /// </summary>
        protected string m_strLoadingApplication;

        /// <summary>
        /// Guards Dispose so a second call does nothing.
        /// </summary>
        private bool m_bDisposed;

        #endregion

        #region utility methods

        protected void LoadSkin(string _strSkinFilename)
        {
            // The manager is disposed when this block ends, so every skin value is read inside it.
            using (SkinManager skinManager = new SkinManager())
            {
                InitializeSkinManager(skinManager, _strSkinFilename);

                // map themeing
                SlippyMap.m_strUnavailable = (string)skinManager["Common\\Map\\Text\\txt_Unavailable"];
                SlippyMap.m_strUnknownPositions = (string)skinManager["Common\\Map\\Text\\txt_UnknownPositions"];

                // component theming
                m_bmpAppTileIcon = (Bitmap)skinManager.LoadComponentValue("Application\\Images\\img_AppIcon");
                m_bmpAppTrayIcon = (Bitmap)skinManager.LoadComponentValue("Application\\Images\\img_AppTrayIcon");
                m_strApplicationName = (string)skinManager["Application\\Text\\txt_ApplicationName"];
                m_strApplicationDesc = (string)skinManager["Application\\Text\\txt_ApplicationDesc"];
                m_strLoadingApplication = (string)skinManager["Application\\Text\\txt_LoadingApp"];
            }
        }

        protected void InitializeSkinManager(SkinManager _skinManger, string _fileName)
        {
            string skinManagerpath = _fileName; // path of skin manager file
            // Example: "skins\\default.xml" is joined onto the application folder, while a rooted
            // path such as "C:\\skins\\a.xml" is passed on unchanged.
            if (!Path.IsPathRooted(_fileName))
            {
                skinManagerpath = Path.Combine(FileSystem.GetApplicationPath(), _fileName);
            }
            _skinManger.LoadSkin(skinManagerpath, false, true);
        }

        #endregion

        #region ISuiteApplication implementation

        /// <summary>
        /// Returns the application name
        /// </summary>
        public override string applicationName()
        {
            return m_strApplicationName;
        }

        /// <summary>
        /// Returns the application description
        /// </summary>
        public override string applicationDesc()
        {
            return m_strApplicationDesc;
        }

        /// <summary>
        /// Returns the tile icon that will be used for this application in the suite menu
        /// </summary>
        public override Bitmap GetTileIcon()
        {
            return m_bmpAppTileIcon;
        }

        /// <summary>
        /// Returns the tray icon that will be used to represent the application when it is minimized
        /// </summary>
        public override Bitmap GetTrayIcon()
        {
            return m_bmpAppTrayIcon;
        }

        #endregion

        #region IDisposable implementation

        public void Dispose()
        {
            if (m_bDisposed == false)
            {
                // Set before the icons are released, so a repeated call skips the whole block.
                m_bDisposed = true;

                // dispose of icons
                if (m_bmpAppTileIcon != null)
                {
                    m_bmpAppTileIcon.Dispose();
                }
                if (m_bmpAppTrayIcon != null)
                {
                    m_bmpAppTrayIcon.Dispose();
                }
            }
        }

        #endregion
    }
}
