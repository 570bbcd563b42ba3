/*
 * Gets a photo into a fixed temp file, either from a device camera runner or from a file picked in
 * an open dialog. The dialog is used when no camera runner is usable or the caller asks for files.
 * Camera capture is asynchronous: TakePhoto starts the camera app and returns Waiting. The
 * runner's callbacks later copy the photo and raise OnPhotoSuccess or OnPhotoFailure. The dialog
 * path finishes synchronously with OK or Cancel, and Dispose releases the runner.
 */
using System;
using System.Windows.Forms;
using System.IO;

using NorreRex.Helpers;
using NorreRex.UI.ControlLayer.CameraRunners;
using NorreRex.UI.Helpers;

namespace NorreRex.UI.PresentationLayer
{
	public class plCamera : PresentationLayerBase, IDisposable
	{
		/// <summary>
		/// Waiting means the outcome arrives later through the photo events.
		/// </summary>
		public enum CameraResult
		{
			OK = 0,
			Cancel,
			Waiting,
		}

		public event GuiUtility.InvokeDelegate OnPhotoSuccess;
		public event GuiUtility.InvokeDelegate OnPhotoFailure;
		/// <summary>
		/// Created lazily by SetupCameraRunner and kept until Dispose.
		/// </summary>
		private CameraRunnerBase	m_crRunner = null;
		private bool				m_bDisposed;

		public const int MAX_PHOTO_RES = 10000;

		public static string PhotoPath
		{
			get { return Path.Combine(FileSystem.GetTempPath(), "temp.jpg"); }
		}

		public static string PhotoDir
		{
			get { return FileSystem.GetTempPath(); }
		}

		public static string PhotoName
		{
			get { return "temp.jpg"; }
		}

		/// <summary>
		/// Creates the temp media directory if it doesn't exist.
		/// </summary>
		public void CreateTempMediaDir()
		{
			string strDir = PhotoDir;
			// A null or empty temp path is rejected before any directory check.
			if (strDir == null || strDir.Length < 1)
			{
				throw new Exception("No temp media directory set.");
			}

			if (!Directory.Exists(strDir))
			{
				Directory.CreateDirectory(strDir);
			}
		}

		public CameraResult TakePhoto(Control _parentControl, bool _bUseFileSystem)
		{
			try
			{
				// Clearing the old photo first lets the callback's non-overwriting copy succeed,
				// and keeps a stale file from passing as a new result.
				if (File.Exists(PhotoPath))
				{
					File.Delete(PhotoPath);
				}
	
				if (!_bUseFileSystem && SetupCameraRunner(_parentControl))
				{
					m_crRunner.StartCameraApp();

					return CameraResult.Waiting;
				}
				{
					// Reached when files were requested or no camera runner is supported; falls
					// back to the personal folder when no pictures folder is found.
					string strPictureDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);
					if (string.IsNullOrEmpty(strPictureDir))
					{
						strPictureDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
					}


					OpenFileDialog ofdDialog = new OpenFileDialog();
					ofdDialog.CheckFileExists = true;
					ofdDialog.CheckPathExists = true;
					ofdDialog.ShowHelp = true;
					ofdDialog.Multiselect = false;
					ofdDialog.Title = "Open Photo";
					ofdDialog.RestoreDirectory = true;
					ofdDialog.InitialDirectory = strPictureDir;
					ofdDialog.Filter = "JPG files (*.jpg)|*.jpg|JPEG files (*.jpeg)|*.jpeg|PNG Files (*.png)|*.png";
					ofdDialog.InitializeLifetimeService();

					if (ofdDialog.ShowDialog() == DialogResult.Cancel)
					{

						return CameraResult.Cancel;
					}					
					// Overwrite is allowed here, and the copy is then made writable so a read-only
					// source attribute does not block later deletes.
					File.Copy(ofdDialog.FileName, PhotoPath, true);
					FileInfo fFile = new FileInfo(PhotoPath);
					fFile.IsReadOnly = false;

					if (!File.Exists(PhotoPath))
					{
						return CameraResult.Cancel;
					}

					return CameraResult.OK;
				}
			}
			catch (Exception ex)
			{
				// Any failure, including dialog or copy errors, is logged and reported as Cancel.
				TraceFileHelper.Exception(ex);
				return CameraResult.Cancel;
			}
		}

	    public void Dispose()
		{
			if (!m_bDisposed)
			{
				m_bDisposed = true;

				if (m_crRunner != null)
				{
					m_crRunner.Dispose();
					m_crRunner = null;
				}
			}
		}

		/// <summary>
		/// Tries three runner types in a fixed order and keeps the first whose device is supported,
		/// disposing each one that is not. Returns false when none fits.
		/// </summary>
		public bool SetupCameraRunner(Control _parentControl)
		{
			if (m_crRunner == null)
			{
				m_crRunner = new crGCamera(_parentControl);
				if (!m_crRunner.IsDeviceSupported())
				{
					m_crRunner.Dispose();
					m_crRunner = null;
				}
			}

			if (m_crRunner == null)
			{
				m_crRunner = new crPCam(_parentControl);
				if (!m_crRunner.IsDeviceSupported())
				{
					m_crRunner.Dispose();
					m_crRunner = null;
				}
			}

			if (m_crRunner == null)
			{
				m_crRunner = new crMECam(_parentControl);
				if (!m_crRunner.IsDeviceSupported())
				{
					m_crRunner.Dispose();
					m_crRunner = null;
				}
			}			

			if (m_crRunner == null)
			{
				return false;
			}

			m_crRunner.OnNewPhoto += m_crRunner_OnNewPhoto;
			m_crRunner.OnNoCapture += m_crRunner_OnTimeout;
			return true;
		}

		private void m_crRunner_OnTimeout()
		{
			if (OnPhotoFailure != null)
			{
				OnPhotoFailure();
			}
		}

		/// <summary>
		/// If a .jpg or .jpeg file exists beside the reported path, that file is copied instead;
		/// otherwise the path is used as given.
		/// </summary>
		private void m_crRunner_OnNewPhoto(string _strPhotoPath)
		{
			try
			{
				if (File.Exists(Path.ChangeExtension(_strPhotoPath, ".jpg")))
				{
					_strPhotoPath = Path.ChangeExtension(_strPhotoPath, ".jpg");
				}
				else if (File.Exists(Path.ChangeExtension(_strPhotoPath, ".jpeg")))
				{
					_strPhotoPath = Path.ChangeExtension(_strPhotoPath, ".jpeg");
				}

				// This copy does not overwrite, so it throws if the temp photo exists, and that
				// error ends in OnPhotoFailure.
				File.Copy(_strPhotoPath, PhotoPath);				
	
				if (OnPhotoSuccess != null)
				{
					OnPhotoSuccess();
				}
			}
			catch (Exception ex)
			{
				TraceFileHelper.Exception(ex);
				if (OnPhotoFailure != null)
				{
					OnPhotoFailure();
				}
			}
		}

		
		
	}
}
