/*
 * Runs an external camera program and waits for it to write a JPEG into a watched folder, then
 * reports either the photo path or that nothing was captured. StartCameraApp sets the rotation
 * mode, starts a file watcher and a five-minute timeout, then reuses a matching running process or
 * starts a new one. A new JPEG restarts a two-second timer on each write. When that timer elapses,
 * watching stops, the window is minimized, rotation is reset and OnNewPhoto fires. A timeout or
 * the program exiting first ends watching and fires OnNoCapture instead.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Permissions;
using System.Windows.Forms;
using NorreRex.Application;
using NorreRex.Helpers;
using NorreRex.UI.Helpers;

namespace NorreRex.UI.ControlLayer.CameraRunners
{
    public abstract class CameraRunnerBase : IDisposable
    {
        public delegate void NewPhotoEvent(string _strPhotoPath);
        public delegate void NoCaptureEvent();

        public event NewPhotoEvent OnNewPhoto;
        public event NoCaptureEvent OnNoCapture;

        /// <summary>
        /// The lock is static, so every runner instance shares it. It serializes the watcher
        /// handlers with the photo-complete handler.
        /// </summary>
        private static object m_objLock = new object();

        protected bool m_bDisposed;

        protected FileSystemWatcher m_fswWatcher;
        /// <summary>
        /// Empty means no photo has been seen yet. PhotoCreated_proc accepts a file only while this
        /// is empty, and the completion handler reports only when it is not.
        /// </summary>
        protected string m_strNewFilePath = "";
        protected BiomeTimer m_tmrTimeout;
        protected BiomeTimer m_tmrPhotoComplete;
        protected Process m_prcCameraApp;
        private Control m_parentControl;

        public CameraRunnerBase(Control _parentControl)
        {
            this.m_parentControl = _parentControl;

            // A quiet period of 2000 ms with no auto-reset. Each create or change of the photo
            // restarts it, so it fires once, 2 s after the last write.
            this.m_tmrPhotoComplete = new BiomeTimer(2000);
            this.m_tmrPhotoComplete.AutoReset = false;
            this.m_tmrPhotoComplete.Elapsed +=new BiomeTimer.ElapsedHandler(m_tmrPhotoComplete_Elapsed);

            // Capture timeout of 300000 ms, which is five minutes. It starts when watching begins
            // and stops when watching ends.
            this.m_tmrTimeout = new BiomeTimer(300000);
            this.m_tmrTimeout.Elapsed += new BiomeTimer.ElapsedHandler(m_tmrTimeout_Elapsed);
        }

        public void Dispose()
        {
            // The guard makes repeat calls harmless. The flag is set first, then the watcher, both
            // timers and any held process handle are released.
            if (!m_bDisposed)
            {
                this.m_bDisposed = true;
                this.StopWatchingForPhoto();
                this.m_tmrTimeout.Dispose();
                this.m_tmrPhotoComplete.Dispose();
                if (this.m_prcCameraApp != null)
                    this.m_prcCameraApp.Dispose();
            }
        }

        void m_tmrTimeout_Elapsed(object sender)
        {
            // A null watcher means capture already ended by photo, program exit or Dispose, so the
            // timeout then does nothing.
            if (this.m_fswWatcher != null)
            {
                this.StopWatchingForPhoto();

                NativeAPI.ShowWindow(this.m_prcCameraApp.MainWindowHandle, NativeAPI.WindowShowStyle.Minimize);

                //set back to normal
                this.ResetRotationMode();

                if (OnNoCapture != null)
                {
                    // Events are raised on the parent control's thread. When called from a timer
                    // or another thread, BeginInvoke queues them asynchronously.
                    if (this.m_parentControl.InvokeRequired)
                        this.m_parentControl.BeginInvoke(this.OnNoCapture);
                    else
                        OnNoCapture();
                }
            }
        }

        public void StartCameraApp()
        {
            // Watching and the timeout start before the program is shown, so a file written as
            // soon as the program comes up is still seen.
            this.SetRotationMode();
            this.StartWatchingForPhoto();

            string strAppPath = Path.GetFullPath(this.GetAppPath());
            // The key is the upper-cased file name without extension, matched as a substring of
            // each process name. For a path ending CamApp.exe the key is CAMAPP, so a process
            // named CamAppHost would also match.
            String strAppFilename = Path.GetFileNameWithoutExtension(strAppPath).ToUpper();

            bool bFound = false;

            Process[] prcProcList = Process.GetProcesses();
            foreach (Process prcTemp in prcProcList)
            {
                if (prcTemp.ProcessName.ToUpper().Contains(strAppFilename))
                {
                    bFound = true;
                    // The first match is restored to a normal window and reused instead of
                    // starting a second copy.
                    NativeAPI.ShowWindow(prcTemp.MainWindowHandle, NativeAPI.WindowShowStyle.Restore);
                    this.m_prcCameraApp = prcTemp;
                    break;
                }
            }

            if (!bFound)
            {
                // If no match is found, the program is started with its own folder as the working
                // directory.
                ProcessStartInfo startInfo = new ProcessStartInfo(strAppPath);
                startInfo.WorkingDirectory = Path.GetDirectoryName(strAppPath);
                this.m_prcCameraApp = Process.Start(startInfo);
           }

           // EnableRaisingEvents must be true for Exited to fire. This applies to both a found
           // process and a newly started one.
           this.m_prcCameraApp.EnableRaisingEvents = true;
           this.m_prcCameraApp.Exited += new EventHandler(m_prcCameraApp_Exited);
        }

        void m_prcCameraApp_Exited(object sender, System.EventArgs e)
        {
            if (this.m_fswWatcher != null) //user hasn't cancelled?
            {
                //set back to normal
                this.ResetRotationMode();

                this.StopWatchingForPhoto();

                if (OnNoCapture != null)
                {
                    if (this.m_parentControl.InvokeRequired)
                        this.m_parentControl.BeginInvoke(this.OnNoCapture);
                    else
                        OnNoCapture();
                }
            }
        }


        public virtual void SetRotationMode(){}
        public virtual void ResetRotationMode(){}

        public bool IsDeviceSupported()
        {
            try
            {
                string strAppPath = this.GetAppPath();
                // The device counts as supported only when GetAppPath returns a non-empty path to
                // an existing file. Any exception, such as from an invalid path, is traced and
                // counts as unsupported.
                if (!string.IsNullOrEmpty(strAppPath) && File.Exists(Path.GetFullPath(strAppPath)))
                {
                    return true;
                }
            }
            catch (Exception exc)
            {
                TraceFileHelper.Exception(exc);
            }

            return false;
        }

        protected void StartWatchingForPhoto()
        {
            // Any earlier watcher is stopped first, so each runner has at most one watcher at a
            // time.
            this.StopWatchingForPhoto();

            this.m_fswWatcher = new FileSystemWatcher();
            this.m_fswWatcher.Path = this.GetPhotoDestinationPath();
            this.m_fswWatcher.Created += new FileSystemEventHandler(PhotoCreated_proc);
            this.m_fswWatcher.Changed += new FileSystemEventHandler(PhotoChanged_proc);

            this.m_fswWatcher.EnableRaisingEvents = true;

            this.m_tmrTimeout.Start();
        }

        protected void StopWatchingForPhoto()
        {
            if (this.m_fswWatcher != null)
            {
                // The pending completion timer is stopped too, so a photo still being written is
                // dropped when watching ends.
                this.m_tmrPhotoComplete.Stop();

                this.m_fswWatcher.EnableRaisingEvents = false;
                // Removing a new delegate instance works because delegates compare equal by target
                // and method.
                this.m_fswWatcher.Created -= new FileSystemEventHandler(PhotoCreated_proc);
                this.m_fswWatcher.Changed -= new FileSystemEventHandler(PhotoChanged_proc);
                this.m_fswWatcher.Dispose();
                // Setting the field to null is the signal the other handlers check to see that
                // capture has ended.
                this.m_fswWatcher = null;
                this.m_tmrTimeout.Stop();
            }
        }

        void m_tmrPhotoComplete_Elapsed(object sender)
        {
            this.m_tmrPhotoComplete.Stop();

            lock (m_objLock) //lock to avoid race condition when trying to cancel
            {
                //check again, just in case
                if (this.m_fswWatcher != null && !string.IsNullOrEmpty(this.m_strNewFilePath))
                {
                    // Watching stops before the event is raised, so later file changes cannot
                    // restart the timer and report again.
                    this.StopWatchingForPhoto();

                    NativeAPI.ShowWindow(this.m_prcCameraApp.MainWindowHandle, NativeAPI.WindowShowStyle.Minimize);

                    this.ResetRotationMode();

                    if (OnNewPhoto != null)
                    {
                        if (this.m_parentControl.InvokeRequired)
                            this.m_parentControl.BeginInvoke(this.OnNewPhoto, this.m_strNewFilePath);
                        else
                            OnNewPhoto(this.m_strNewFilePath);
                    }
                }
            }
        }

        void PhotoCreated_proc(object sender, FileSystemEventArgs e)
        {
            lock (m_objLock) //lock to avoid race condition when trying to cancel
            {
                // Only .jpg or .jpeg files count, in any letter case. Path.GetExtension returns
                // only the last extension, so photo.jpg.tmp is ignored.
                String extension = Path.GetExtension(e.FullPath).ToUpper();

                if (this.m_fswWatcher != null && this.m_strNewFilePath == "" && (extension == ".JPG" || extension == ".JPEG"))
                {
                    this.m_strNewFilePath = e.FullPath;

                    //ok, we have a photo. wait for its completion
                    this.m_tmrPhotoComplete.Stop();
                    // Stop followed by Start restarts the two-second quiet period from now.
                    this.m_tmrPhotoComplete.Start();
                }
            }
        }

        void PhotoChanged_proc(object sender, FileSystemEventArgs e)
        {
            lock (m_objLock) //lock to avoid race condition when trying to cancel
            { 
                //this should help us with photos ending up in the wrong folder if the destination folder happens to be a subfolder of an already-being-watched folder
                if (this.m_fswWatcher != null && this.m_strNewFilePath == e.FullPath)
                {
                    // Reassigning the same path changes nothing. What matters is the timer restart
                    // below, which extends the wait while the file is still being written.
                    this.m_strNewFilePath = e.FullPath;

                    //ok, we have a photo. wait for its completion
                    this.m_tmrPhotoComplete.Stop();
                    this.m_tmrPhotoComplete.Start();
                }
            }
        }

        /// <summary>
        /// Subclasses return the folder to watch and the camera program path. The path may be
        /// relative, since callers pass it through Path.GetFullPath.
        /// </summary>
        protected abstract string GetPhotoDestinationPath();
        protected abstract string GetAppPath();
    }
}
