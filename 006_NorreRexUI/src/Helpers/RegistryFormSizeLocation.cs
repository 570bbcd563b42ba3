/*
 * Persists a form's size, location and window state as strings in the registry and restores them
 * later. Each key is the form name with a fixed suffix appended, so several forms can share one
 * registry app. Loading applies size, then location, then window state, and logs any exception
 * instead of rethrowing it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NorreRex.Helpers;

namespace NorreRex.UI.Helpers
{
    public static class RegistryFormSizeLocation
    {
        /// <summary>
        /// Suffixes appended to the form name; for example, a form named "Main" stores its width
        /// under "MainSIZE_X".
        /// </summary>
        private static readonly string SIZE_X = "SIZE_X";
        private static readonly string SIZE_Y = "SIZE_Y";
        private static readonly string LOCATION_X = "LOCATION_X";
        private static readonly string LOCATION_Y = "LOCATION_Y";
        private static readonly string WINDOW_STATE = "WINDOW_STATE";

        public static void SaveFormSizeLocationToRegistry(Form _frm, string _registryApp, string _registryFormName)
        {
            // Save the form size and location
            if (_frm.WindowState == FormWindowState.Normal)
            {
                RegistryHelper.Save(_registryApp, _registryFormName + SIZE_Y, _frm.Size.Height.ToString());
                RegistryHelper.Save(_registryApp, _registryFormName + SIZE_X, _frm.Size.Width.ToString());
                RegistryHelper.Save(_registryApp, _registryFormName + LOCATION_X, _frm.Location.X.ToString());
                RegistryHelper.Save(_registryApp, _registryFormName + LOCATION_Y, _frm.Location.Y.ToString());
            }

            // Save only if the window was not minimized
            if (_frm.WindowState != FormWindowState.Minimized)
            {
                RegistryHelper.Save(_registryApp, _registryFormName + WINDOW_STATE, _frm.WindowState.ToString());
            }
        }

        public static void LoadFormSizeLocationFromRegistry(Form _frm, string _registryApp, string _registryFormName)
        {
            try
            {
                // Values that are missing or not strings become null here, and the form's current
                // size is kept.
                string strSizeX = RegistryHelper.Load(_registryApp, _registryFormName + SIZE_X) as string;
                string strSizeY = RegistryHelper.Load(_registryApp, _registryFormName + SIZE_Y) as string;

                int sizeX = _frm.Width;
                int sizeY = _frm.Height;
                if (!String.IsNullOrEmpty(strSizeX) && !String.IsNullOrEmpty(strSizeY))
                {
                    // A failed TryParse sets its out variable to 0, so the size is applied only
                    // when both values parse.
                    if (Int32.TryParse(strSizeX, out sizeX) && Int32.TryParse(strSizeY, out sizeY))
                    {
                        _frm.Size = new Size(sizeX, sizeY);
                    }
                }

                string strLocationX = RegistryHelper.Load(_registryApp, _registryFormName + LOCATION_X) as string;
                string strLocationY = RegistryHelper.Load(_registryApp, _registryFormName + LOCATION_Y) as string;

                int locationX = _frm.Location.X;
                int locationY = _frm.Location.Y;
                if (!String.IsNullOrEmpty(strLocationX) && !String.IsNullOrEmpty(strLocationY))
                {
                    if (Int32.TryParse(strLocationX, out locationX) && Int32.TryParse(strLocationY, out locationY))
                    {
                        _frm.Location = new Point(locationX, locationY);
                    }
                }

                string strWindowState = RegistryHelper.Load(_registryApp, _registryFormName + WINDOW_STATE) as string;
                if (!String.IsNullOrEmpty(strWindowState))
                {
                    // An unrecognized name makes Enum.Parse throw; the catch then logs it, leaving
                    // the size and location already applied in place.
                    FormWindowState fws = (FormWindowState)Enum.Parse(typeof(FormWindowState), strWindowState);
                    _frm.WindowState = fws;
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Debug(ex.Message);
            }
        }
    }
}
