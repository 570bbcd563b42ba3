using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Threading;
using NorreRex.UI.Helpers;
using System;

namespace NorreRex.UI.Helpers
{
	/// <summary>
	/// Caches images from the embedded NorreRex.UI.Images resources by key. When a key is not
	/// found it returns the image stored under DEFAULT.
	/// </summary>
	public static class ImageLibrary
	{
		#region Public Method(s)
		public static Image GetImage(string _imageKey)
		{
			// The cache is created on the first call, with the fallback image already under
			// DEFAULT.
			if (m_imageLibrary == null)
			{
				m_imageLibrary = new Dictionary<string, Image>();
                m_imageLibrary.Add(DEFAULT, Images.Unsupported_Type_32_x_32);
			}

			if (m_imageDirectory == null)
			{
				// The image directory comes from the ImageDirectory setting, or "Images" when that
				// is absent, under the application path. Images themselves are read from
				// resources, not from this directory.
				string strRelativeDirectory = NorreRex.Helpers.Config.GetSettingValue("ImageDirectory");

				if(strRelativeDirectory == null)
				{
					// Default to the images directory
					strRelativeDirectory = "Images";
				}

				string strPath = NorreRex.Helpers.FileSystem.GetApplicationPath();
				m_imageDirectory = System.IO.Path.Combine(strPath, strRelativeDirectory);
			}

			if (m_imageLibrary.ContainsKey(_imageKey))
			{
				return (m_imageLibrary[_imageKey]);
			}
			else
			{
                ResourceManager rm = new ResourceManager("NorreRex.UI.Images", Assembly.GetExecutingAssembly());
				
				
				try
				{
					// Lookup and add run under a lock on the dictionary. The key is checked again
					// inside because another thread may have added it since the first check.
					Monitor.Enter(m_imageLibrary);

                    Image image = rm.GetObject(_imageKey) as Image;

					if (image != null)
					{
						// Ensure other threads don't get in here at the same time (which could crash)
						if (!m_imageLibrary.ContainsKey(_imageKey))
						{
							NorreRex.Helpers.TraceFileHelper.Verbose(string.Format("Found file adding to library: {0}", _imageKey));
							m_imageLibrary.Add(_imageKey, image);
						}

						return (image);
					}
				}
				catch (Exception e)
				{
					NorreRex.Helpers.TraceFileHelper.Exception(e);
				}
				finally
				{
					// Unlock the m_imageLibrary
					Monitor.Exit(m_imageLibrary);
				}

				// Reached when the resources hold no image under that key or the lookup threw. The
				// DEFAULT image is returned, so the result is never null.
				NorreRex.Helpers.TraceFileHelper.Warning(string.Format("Unable to find image file: {0}", _imageKey));
				return m_imageLibrary[DEFAULT];
			}
		}
		#endregion

		#region Private Properties & Constants
        private const string DEFAULT = "Default";

		private static Dictionary<string, Image> m_imageLibrary = null;

		private static string m_imageDirectory = null;
		#endregion
	}
}
