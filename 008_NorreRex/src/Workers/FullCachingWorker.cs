/*
 * Downloads a complete prebuilt cache for one data layer type and installs it. DoWork logs in,
 * picks a new GUID-named path under DBPath, clears old files and downloads the cache there. If the
 * worker is still running, it renames the download to bCache plus the layer's extension; a stopped
 * run deletes the download instead. A refused download or any exception ends as FailedToRequest,
 * and a failed login ends as FailedToLogin.
 */
using System;
using System.IO;
using NorreRex.Database;
using NorreRex.Helpers;
using NorreRex.Local.Objects;
using NorreRex.Objects;
using global::Android.OS;

namespace NorreRex.Workers
{
    public class FullCachingWorker : AbstractCachingWorker
    {
        #region Access methods

        private string GetExtension
        {
            get
            {
                return DBFactory.GetDataLayerExtension(m_dataLayerType);
            }
        }

        #endregion

        public FullCachingWorker(DataLayerTypes _dataLayerType, ValidationInfoWithStatus _validationInfo) : base(_validationInfo)
        {
            m_dataLayerType = _dataLayerType;
        }

        #region Abstract implementation
        public override void DoWork()
        {
            try
            {
                // try to login as it is safer to try to login than not login
                Login();

                if (IsLoggedIn)
                {
                    SetPath();
                    CleanDirectory();
                    // DownloadData returns false only when the server answered with an error
                    // status. WorkCompleted then promotes the version read from the response.
                    if (DownloadData())
                    {
                        RenameFile();

                        WorkCompleted();
                    }
                    else
                    {
                        FailedToRequest();
                    }
                }
                else
                {
                    FailedToLogin();
                }
                


            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                FailedToRequest();
            }
        }

        private void CleanDirectory()
        {
            if (IsRunning)
            {
                if (File.Exists(m_DataFile))
                {
                    File.Delete(m_DataFile);
                }

                if (File.Exists("bCache"))
                    File.Delete("bCache");
            }
        }

        private void RenameFile()
        {
            if (IsRunning)
            {
                string folder = Path.GetDirectoryName(m_DataFile);

                string ext = GetExtension;
                string filename = Path.Combine(folder, "bCache" + ext);

                // File.Move won't overwrite, so the previous cache file is removed first.
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }

                File.Move(m_DataFile, filename);
                File.SetCreationTime(filename, DateTime.Now);
            }
            else
            {
                if (File.Exists(m_DataFile))
                {
                    File.Delete(m_DataFile);
                }
            }
        }

        /// <summary>
        /// The name has no extension; RenameFile adds one when it installs the file. When the
        /// worker isn't running, m_DataFile keeps its previous value.
        /// </summary>
        private void SetPath()
        {
            if (IsRunning)
            {
                m_DataFile = Path.Combine(ValidationInfo.DBPath, System.Guid.NewGuid().ToString());
            }
        }

        #endregion

        /// <summary>
        /// _bIndex is ignored here, because the full cache is one file requested per department.
        /// </summary>
        protected override RequestState GetDownloadResponse(bool _bIndex, BiomeFileDownload _downloadProgress)
        {
            RequestState state = AppCommAgent.GetCacheFileResponse(m_dataLayerType, ValidationInfo.Credentials.DepartmentGuid, _downloadProgress);
            return state;
        }
    }
}
