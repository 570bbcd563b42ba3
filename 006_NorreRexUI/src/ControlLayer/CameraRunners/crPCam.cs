/*
 * Runs the Panasonic Camera Utility. GetAppPath looks for PCam.exe in two fixed install folders,
 * and GetPhotoDestinationPath reads the wszSnapFolder value from the utility's per-user registry
 * key, falling back to My Pictures.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using NorreRex.Controllers;

namespace NorreRex.UI.ControlLayer.CameraRunners
{
    public class crPCam : CameraRunnerBase
    {
        public crPCam(Control _parentControl) : base(_parentControl)
        {
        }


        protected override string GetPhotoDestinationPath()
        {
            try
            {
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Panasonic\PCam");
                // A missing key makes OpenSubKey return null, so this line throws and the method
                // returns My Pictures; a missing value returns null instead.
                object o = key.GetValue("wszSnapFolder");
                return (string)o;
            }
            catch (Exception e)
            {
                NorreRex.Helpers.TraceFileHelper.Exception(e);
            }
            
            return Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
        }

        /// <summary>
        /// Gets the path of the Panasonic Camera Utility app, preferring the Program Files (x86) install.
        /// </summary>
        protected override string GetAppPath()
        {
            string res="";
            string res32 = Path.GetFullPath(@"C:\Program Files\Panasonic\Panasonic Camera Utility\PCam.exe");
            string res64 = Path.GetFullPath(@"C:\Program Files (x86)\Panasonic\Panasonic Camera Utility\PCam.exe");
            if (File.Exists(res32))
            {
                res = res32;
            }
            // Checked second, so the (x86) path wins when both exist; the result is empty when
            // neither does.
            if (File.Exists(res64))
            {
                res = res64;
            }
            return res;
        }
    }
}
