/*
 * Runs the G-Camera application. GetAppPath finds its executable in one of two fixed folders, and
 * GetPhotoDestinationPath reads the config.ini beside it for the current Windows user's picture
 * folder, falling back to My Pictures. In rotated mode, the rotation overrides undo the display
 * rotation after the base set-up and reapply it before the base reset.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using NorreRex.Controllers;
using NorreRex.UI.Helpers;

namespace NorreRex.UI.ControlLayer.CameraRunners
{
    public class crGCamera : CameraRunnerBase
    {
        public crGCamera(Control _parentControl) : base(_parentControl)
        {
        }

        protected override string GetPhotoDestinationPath()
        {
            try
            {
                string userName;
                string destination;
                string gCameraInitFileLocation = GetAppPath();
                // With no executable, an empty path is returned rather than My Pictures.
                if (string.IsNullOrEmpty(gCameraInitFileLocation))
                {
                    return "";
                }

                gCameraInitFileLocation = Path.GetDirectoryName(gCameraInitFileLocation);
                gCameraInitFileLocation = Path.Combine(gCameraInitFileLocation, "config.ini");
                userName = Environment.UserName;

                if (!string.IsNullOrEmpty(userName) && File.Exists(gCameraInitFileLocation))
                {
                    using (StreamReader sr = new StreamReader(gCameraInitFileLocation))
                    {
                        bool isCorrectUser = false;
                        while (!sr.EndOfStream)
                        {
                            string line = sr.ReadLine();
                            if (line.StartsWith("["))
                            {
                                // Drops the first and last characters, so [JSMITH] gives JSMITH,
                                // which is compared upper-cased with the Windows user name.
                                isCorrectUser = line.ToUpper().Substring(1, line.Length - 2) == userName.ToUpper();
                            }
                            else if (isCorrectUser && line.ToUpper().Contains("PICPATH"))
                            {
                                // Takes the text after the last =, so PicPath=D:\Photos\a.jpg
                                // returns D:\Photos; the first match in the user's section wins.
                                destination = line.Substring(line.LastIndexOf('=') + 1);
                                return Path.GetDirectoryName(destination);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                NorreRex.Helpers.TraceFileHelper.Exception(e);
            }
            

            // Reached when the ini or the user name is missing, the user's section has no PICPATH
            // line, or reading threw.
            return Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
        }

        /// <summary>
        /// Gets the path of the G-Camera App. 
        /// </summary>
        protected override string GetAppPath()
        {
            string res = Path.GetFullPath(@"C:\Program Files\GTC\G-Camera\G-Camera.exe");
            string res64 = Path.GetFullPath(@"C:\Program Files (x86)\GTC\G-Camera\G-Camera.exe");
            
            // Program Files is checked before Program Files (x86); an empty string means neither
            // exists.
            if (File.Exists(res))
                return res;
            
            if (File.Exists(res64))
                return res64;
            

            return "";
        }

        public override void SetRotationMode()
        {
            base.SetRotationMode();

            if (AppModes.RotatedMode)
            {
                Rectangle screenSize = Screen.PrimaryScreen.Bounds;
                // A height greater than the width means the screen is currently portrait.
                if (screenSize.Height > Screen.PrimaryScreen.Bounds.Width)
                {
                    DisplayRotation.RevertRotate();
                }
            }
        }

        public override void ResetRotationMode()
        {
            if (AppModes.RotatedMode)
            {
                Rectangle screenSize = Screen.PrimaryScreen.Bounds;
                // Rotates 270 degrees only when the screen is currently landscape.
                if (screenSize.Width > Screen.PrimaryScreen.Bounds.Height)
                {
                    DisplayRotation.Rotate270();
                }
            }
            base.ResetRotationMode();
        }
    }
}
