/*
 * Runs the meCamera application from the program's own folder, picking a separate executable on
 * Windows 8 and later. It reports a Camera folder under the temp path, created on demand, as the
 * photo destination.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using NorreRex.Controllers;
using NorreRex.Helpers;

namespace NorreRex.UI.ControlLayer.CameraRunners
{
    public class crMECam : CameraRunnerBase
    {
        public crMECam(Control _parentControl) : base(_parentControl)
        {
        }

        protected override string GetPhotoDestinationPath()
        {
            try
            {
                string destinationPath =  Path.Combine(FileSystem.GetTempPath(),"Camera");

                // Creating the folder here means the returned folder exists; if creation or the
                // path lookup throws, My Pictures is returned instead.
                if (!Directory.Exists(destinationPath))
                    Directory.CreateDirectory(destinationPath);

                return destinationPath;
            }
            catch (Exception e)
            {
                TraceFileHelper.Exception(e);
            }

            return Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
        }

        /// <summary>
        /// Gets the path of the meCamera app. If you install mobileDeskGUI into c:\program files\normelor\mobileDeskGUI then this will return: 
        /// c:\program files\normelor\mobileDeskGUI\device\meCamera.exe
        /// </summary>
        protected override string GetAppPath()
        {
            Version win8 = new Version(6, 2, 9200, 0);
            string executableName = "meCamera.exe"; // Application executable name
            // 6.2.9200 is the Windows 8 build, so Windows 8 and later NT versions get
            // meCameraWin8.exe.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version >= win8)
            {
                executableName = "meCameraWin8.exe";
            }
            return Path.Combine(FileSystem.GetApplicationPath(), executableName);
        }
    }
}
