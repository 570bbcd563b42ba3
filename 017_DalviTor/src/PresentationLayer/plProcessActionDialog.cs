/*
 * Handles the buttons pressed in a row action dialog. File and report rows can be opened,
 * downloaded again or removed, and document rows lead to a toggle, quick edit, details, new
 * inspection, new child or new form. Opening a file chains three steps: an optional background
 * download with a cancellable progress dialog, a UI-thread hand-off that shows a loading dialog,
 * and a second background worker that loads the blob, copies it to a temp file and launches a
 * viewer through a FileProvider URI. Values such as the current download, progress dialog, data
 * row and document guid are kept in fields between a dialog being shown and its callback firing,
 * so they describe only the most recently started operation.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.Support.V4.Content;
using Android.Widget;
using NorreRex.Application;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Pages.Animations;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.InterfaceLayer.BiomeListViews.Dialogs;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.InterfaceLayer.Pages;
using meAndroidPagedGui.ControlLayer.AsyncWorkers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using DalviTor.InterfaceLayer.Pages;
using DalviTor.InterfaceLayer.Pages.Input;

namespace DalviTor.PresentationLayer
{
    /// <summary>
    /// Receives button presses from BiomeBaseActionDialog. ProcessClick is the entry point, and the
    /// other public methods are the per-mode handlers it routes to.
    /// </summary>
    public class plProcessActionDialog : BiomeBaseActionDialog.IActionDialogProcessor
    {
        /// <summary>
        /// Document guid saved by BeginToggle and read by the confirmation callback, whose handler
        /// signature has no way to carry it.
        /// </summary>
        private Guid m_curDocGuid;

        private Guid m_docTypeGuid;

        /// <summary>
        /// Fetched from MobileCoreController by each entry point before use. OpenFile and the
        /// cancel handler rely on one of those entry points having set it first.
        /// </summary>
        private BlobManager m_blobManager;

        /// <summary>
        /// Progress dialog of the most recent download. DismissDialogOpenFile closes it, and the
        /// progress callback writes to its bar.
        /// </summary>
        private NormelorProgressDialog m_progressDialog;

        /// <summary>
        /// Download in flight. It is created before the worker starts, because worker_DoWork passes
        /// it by ref and the completion handler reads its pointer and file type back.
        /// </summary>
        private BiomeFileDownload m_currentDownload;

        /// <summary>
        /// Row chosen for removal, saved because the confirmation's positive callback takes no
        /// arguments.
        /// </summary>
        private BiomeDataRow m_currentDataRow;

        /// <summary>
        /// Buttons are matched by their skin key path. Keys not listed, and any mode other than
        /// Files or Reports, are ignored.
        /// </summary>
        public void ProcessFileClick(KeyValuePair<string, object> _buttonPressed,
                                   BiomeDataRow _dataRow,
                                   BiomeActionDialogEnum.Mode _mode,
                                   Dialog _dlg,
                                   Context _context)
        {
            TraceFileHelper.Warning("===Process File Click {0}", _context);
            if (_mode == BiomeActionDialogEnum.Mode.Files ||
                _mode == BiomeActionDialogEnum.Mode.Reports)
            {
                switch (_buttonPressed.Key)
                {
                    case "Dialog\\DocumentAction\\Button\\btn_Open":
                        DownloadAndOpen(_dataRow, _context, _dlg);
                        break;

                    case "Dialog\\DocumentAction\\Button\\btn_RemoveFile":
                        RemoveFileAnswer(_dataRow, _context, _dlg);
                        break;

                    case "Dialog\\DocumentAction\\Button\\btn_Redownload":
                        Redownload(_dataRow, _context, _dlg);
                        break;

                    default:

                        break;
                }
            }
        }

        /// <summary>
        /// Opens a row's blob in an external viewer using DrawingThumbnail as the file type, by the
        /// same steps as OpenFile. It reads the pointer from the row's BLOB_POINTER cell and loads
        /// the blob manager itself.
        /// </summary>
        private void ExportFile(BiomeDataRow _dataRow, Context _context, Dialog _dlg)
        {
            var ptr = _dataRow.Cells["BLOB_POINTER"] as BlobPointer;
            m_blobManager = MobileCoreController.GetInstance().BlobManager;
            ImageStoreFileType type = ImageStoreFileType.DrawingThumbnail;
            try
            {
                var filebucket = _context as pInputFileBucket;
                // Proceeds when either the requested type or the Original file is present.
                // Otherwise the download-failed message is shown.
                if (
                    m_blobManager.FileExsits(ptr, type) ||
                    m_blobManager.FileExsits(ptr, ImageStoreFileType.Original))
                {
                    try
                    {
                        // If this throws CryptographicException, the stored copy is rebuilt from
                        // the downloaded file, re-encrypted for the current library, and the load
                        // is tried once more. A second failure is caught by the outer handler and
                        // only logged.
                        m_blobManager.LoadBlob(ptr, type, MediaReferenceType.Path);
                    }
                    catch (CryptographicException)
                    {
                        //get encrypted blob directly from the blob store
                        var blobName = ptr.Guid;
                        // The source is the raw download, keyed by the pointer's Guid. The
                        // destination is the binary-store path keyed by FileBlobGuid and file
                        // type.
                        string srcfilename = DownloadHelper.GetFilePath(blobName.ToString());
                        string dstfilename = BinaryStoreHelper.GetFilePath(MobileCoreController.GetInstance().BlobBinaryStore, ptr.FileBlobGuid, type);

                        // An existing store file is deleted before the rebuilt one is written in
                        // its place.
                        if (File.Exists(dstfilename))
                        {
                            File.Delete(dstfilename);
                        }

                        //use the decrypt and re encrypt method
                        using (FileStream src = new FileStream(srcfilename, FileMode.Open))
                        {
                            using (FileStream dst = new FileStream(dstfilename, FileMode.Create))
                            {
                                MediaEncryptionHelper.DecryptFromLibraryAndReencrypt(src, dst, MobileCoreController.GetInstance().MemoryCachedObjects.CurrentLibraryGuid);
                            }
                        }
                        //try again
                        m_blobManager.LoadBlob(ptr, type, MediaReferenceType.Path);
                    }

                    //create temp file
                    string sourceFilename = "";
                    // The original file is used when it is temporary or no drawing location is
                    // set. Otherwise the drawing file is copied.
                    if (
                        ptr.OriginalMediaReference.IsTemp ||
                        ptr.DrawingMediaReference.FileLocation == null)
                    {
                        sourceFilename = this.CreateTempFileForViewing(_context, ptr.OriginalMediaReference.FileLocation);
                    }
                    else
                    {
                        sourceFilename = this.CreateTempFileForViewing(_context, ptr.DrawingMediaReference.FileLocation);
                    }

                    // When opened from the file bucket page, that page is told the temp copy's
                    // name so it can handle it later.
                    if (filebucket != null)
                    {
                        filebucket.DeleteTempFile = true;
                        filebucket.TempFileName = sourceFilename;
                    }
                    NormelorLoadingDialog.Hide();

                    Java.IO.File file = new Java.IO.File(sourceFilename);
                    MIMETypes mimeType = ptr.DrawingMediaReference.MimeType;

                    //clear the filelocation
                    ptr.DrawingMediaReference.FileLocation = null;
                    // Because the temp-copy branch above tests this location for null, a later
                    // open of the same pointer falls back to the original reference unless the
                    // location is filled again.
                    if (file.Exists())
                    {
                        // The authority must match the FileProvider declared for the app, here the
                        // package name followed by ".provider".
                        Android.Net.Uri uri = FileProvider.GetUriForFile(_context, _context.PackageName + ".provider", new Java.IO.File(sourceFilename));

                        Intent intent = new Intent(Intent.ActionView);
                        intent.SetDataAndType(uri, MIMETypeHelper.MIMETypeToString(mimeType));
                        // Every activity able to view this URI is given read and write access up
                        // front, since the URI points into this app's private files.
                        var resInfoList = _context.PackageManager.QueryIntentActivities(intent, PackageInfoFlags.MatchAll);

                        foreach (Android.Content.PM.ResolveInfo item in resInfoList)
                        {
                            string packageName = item.ActivityInfo.PackageName;
                            _context.GrantUriPermission(packageName, uri, ActivityFlags.GrantReadUriPermission | ActivityFlags.GrantWriteUriPermission);
                        }

                        intent.SetFlags(ActivityFlags.GrantReadUriPermission);
                        intent.SetFlags(ActivityFlags.GrantWriteUriPermission);
                        intent.SetFlags(ActivityFlags.ClearTop);
                        try
                        {
                            //start the activities
                            if (filebucket != null && filebucket.DeleteTempFile)
                            {
                                filebucket.StartActivityForResult(intent, 1337);
                            }
                            else
                            {
                                _context.StartActivity(intent);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Failure to start a viewer, such as no app handling the MIME type, is
                            // logged and reported to the user on the UI thread.
                            TraceFileHelper.Exception(string.Format("Cannot open filebucket file {0} ({1})", file, uri));
                            TraceFileHelper.Exception(ex);
                            ((Activity)PageController.Instance.CurrentPage).RunOnUiThread(new Action(() => this.ShowUnableToOpenMessageDialog(_context)));
                        }
                    }
                }
                else
                {
                    // Neither file exists locally, so the loading dialog is closed and a
                    // download-failed message is shown on the UI thread.
                    NormelorLoadingDialog.Hide();
                    ((Activity)PageController.Instance.CurrentPage).RunOnUiThread(new Action(() =>
                    {
                        string caption = (string)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputFileBucket\\txt_DownloadFailed");
                        string error = (string)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputFileBucket\\txt_DownloadFailedHeader");
                        BiomeMessageDialog.Show(caption, error, BiomeMessageDialog.Buttons.OK, _context);
                    }));
                }
            }
            catch (Exception)
            {
                TraceFileHelper.Exception("File Download Failed");
            }
        }

        /// <summary>
        /// Always goes through DownloadFile, even if the file is already stored, and opens it
        /// afterwards.
        /// </summary>
        private void Redownload(BiomeDataRow _dataRow, Context _context, Dialog _dlg)
        {
            this.m_blobManager = MobileCoreController.GetInstance().BlobManager;
            var ptr = _dataRow.Cells["BLOB_POINTER"] as BlobPointer;
            DownloadFile(ptr, _context, ImageStoreFileType.DrawingThumbnail, _dlg, true);
        }
        
        /// <summary>
        /// Dismisses the action dialog and asks for confirmation. RemoveFile runs only on the
        /// positive answer, using the row saved in m_currentDataRow.
        /// </summary>
        private void RemoveFileAnswer(BiomeDataRow _dataRow, Context _context, Dialog _dlg)
        {
            this.m_currentDataRow = _dataRow;
            _dlg.Dismiss();
            BiomeMessageDialog.Show((string)SkinManager.Instance["PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputFileBucket\\txt_RemoveFile"],
                 (string)SkinManager.Instance["PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputFileBucket\\txt_RemoveFileHeader"],
                 BiomeMessageDialog.Buttons.OKCANCEL, BiomeMessageDialog.Mode.SYSTEM, _context).PositiveEvent += RemoveFile;
        }

        /// <summary>
        /// Report rows are deactivated and persisted. Any other row's FILE_LIST cell is treated as
        /// a list of answers, and the first answer whose Guid equals ANSWER_GUID is removed. The
        /// visible list is refreshed in either case.
        /// </summary>
        private void RemoveFile()
        {
            if (m_currentDataRow.Cells["FILE_LIST"] is ReportRenderRequest)
            {
                var report = m_currentDataRow.Cells["FILE_LIST"] as ReportRenderRequest;
                report.Active = false;
                MobileCoreController.GetInstance().PartyManager.Persist(report);
            }
            else
            {
                var list = (List<Answer>)m_currentDataRow.Cells["FILE_LIST"];
                var guid = (Guid)m_currentDataRow.Cells["ANSWER_GUID"];
                foreach (var answer in list)
                {
                    if (answer.Guid == guid)
                    {
                        // The break is needed: removing from a List while enumerating it with
                        // foreach would throw on the next iteration.
                        list.Remove(answer);
                        break;
                    }
                }
            }
            RefreshList();
        }

        /// <summary>
        /// Opens straight away when the DrawingThumbnail blob is already in the store or the
        /// drawing is a temp file. Otherwise it downloads first and then opens.
        /// </summary>
        private void DownloadAndOpen(BiomeDataRow _dataRow, Context _context, Dialog _dlg)
        {
            var ptr = _dataRow.Cells["BLOB_POINTER"] as BlobPointer;
            this.m_blobManager = MobileCoreController.GetInstance().BlobManager;
            ImageStoreFileType type = ImageStoreFileType.DrawingThumbnail;
            if (this.m_blobManager.IsBlobInStore(ptr, type) || ptr.DrawingMediaReference.IsTemp)
            {
                ((Activity)PageController.Instance.CurrentPage).RunOnUiThread(new Action(() =>
                {
                    DismissDialogOpenFile(ptr, type, _context, _dlg);
                }));
            }
            else
            {
                DownloadFile(ptr, _context, type, _dlg, true);
            }
        }

        /// <summary>
        /// A temporary original needs no download and is opened directly. Otherwise a background
        /// worker downloads it with a progress dialog. The completion handler, and therefore the
        /// open, is attached only when _openAfterDownload is true.
        /// </summary>
        private void DownloadFile(BlobPointer _ptr, Context _context, ImageStoreFileType _fileType, Dialog _dlg, bool _openAfterDownload)
        {
            if (_ptr.OriginalMediaReference.IsTemp)
            {
                ((Activity)PageController.Instance.CurrentPage).RunOnUiThread(new Action(() =>
                {
                    DismissDialogOpenFile(_ptr, _fileType, _context, _dlg);
                }));
            }
            else
            {
                TraceFileHelper.Debug("Context Download File {0}", _context);
                BiomeBackgroundWorker worker = new BiomeBackgroundWorker();
                worker.DoWork += worker_DoWork;
                if (_openAfterDownload)
                {
                    worker.RunWorkerCompleted += worker_RunWorkerCompleted;
                }
                // Stored in the field before the worker starts, because worker_DoWork reads it
                // from there.
                m_currentDownload = new BiomeFileDownload(_ptr, _fileType);
                m_currentDownload.ReportDownloadProgress += m_currentDownload_ReportDownloadProgress;
                OpenDownloadDialog(_context, _dlg);
                // The Context is passed as the worker argument so it can come back through
                // e.Result in worker_RunWorkerCompleted.
                worker.RunWorkerAsync(_context);
            }
        }

        /// <summary>
        /// Mirrors each progress report from the download onto the progress dialog's bar.
        /// </summary>
        private void m_currentDownload_ReportDownloadProgress(int _progress)
        {
            this.m_progressDialog.ProgressBar.Progress = _progress;
        }

        /// <summary>
        /// Replaces the action dialog with a cancellable progress dialog bound to the current
        /// page's activity.
        /// </summary>
        private void OpenDownloadDialog(Context _context, Dialog _dlg)
        {
            _dlg.Dismiss();
            m_progressDialog = new NormelorProgressDialog(_context, (Activity)PageController.Instance.CurrentPage);
            m_progressDialog.Caption = "Downloading File...";
            m_progressDialog.SetButtons(NormelorProgressDialog.ButtonType.CANCEL);
            m_progressDialog.OnCancel += m_progressDialog_OnCancel;
            m_progressDialog.Show();
        }

        /// <summary>
        /// Asks the blob manager to cancel the current download. DismissDialogOpenFile later checks
        /// the download's UserCancelled flag before opening anything.
        /// </summary>
        private void m_progressDialog_OnCancel()
        {
            this.m_blobManager.CancelDownload(m_currentDownload);
        }

        /// <summary>
        /// The action dialog was already dismissed when the download started, so null is passed in
        /// its place. The open is posted to the UI thread because DismissDialogOpenFile shows
        /// dialogs.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                TraceFileHelper.Debug("Context worker_RunWorkerCompleted {0}", e.Result);
                ((Activity)PageController.Instance.CurrentPage).RunOnUiThread(new Action(() =>
                {
                    DismissDialogOpenFile(m_currentDownload.BlobPointer, m_currentDownload.FileType, (Context)e.Result, null);
                }));
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }
        }

        /// <summary>
        /// Closes any open dialogs. It then starts the open on a background worker with a loading
        /// dialog, unless the last download was cancelled by the user.
        /// </summary>
        private void DismissDialogOpenFile(BlobPointer _blobPointer, ImageStoreFileType _fileType, Context _result, Dialog _dlg)
        {
            if (_dlg != null)
                _dlg.Dismiss();
            if (this.m_progressDialog != null)
                m_progressDialog.Dismiss();
            if (m_currentDownload == null || !m_currentDownload.UserCancelled)
            {
                NormelorLoadingDialog.Show((string)SkinManager.Instance["PageBase\\Text\\txt_Loading"], (Activity)PageController.Instance.CurrentPage);
                BiomeBackgroundWorker worker = new BiomeBackgroundWorker();
                worker.DoWork += worker_OpenFile;
                // The array's order, pointer then file type then context, must match the unpacking
                // in worker_OpenFile.
                worker.RunWorkerAsync(new object[] { _blobPointer, _fileType, _result });
            }
        }

        /// <summary>
        /// Runs on the background worker. The file list refresh is marshalled to the UI thread by
        /// RefreshList.
        /// </summary>
        private void worker_OpenFile(object sender, DoWorkEventArgs e)
        {
            object[] param = ((object[])e.Argument);
            this.OpenFile((BlobPointer)param[0], (ImageStoreFileType)param[1], (Context)param[2]);
            RefreshList();
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Result is set before the download so the completion handler still receives the
            // Context if the download fails.
            e.Result = e.Argument;
            try
            {
                // An exception is logged and swallowed, so the worker completes normally and the
                // completion handler still runs.
                this.m_blobManager.DownloadFile(ref m_currentDownload);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                return;
            }
        }

        /// <summary>
        /// Copies the source into the app's external Pictures directory under a fresh GUID-based
        /// name with the source's extension. The random name keeps CopyTo from clashing with an
        /// existing file, and the new path is returned.
        /// </summary>
        private string CreateTempFileForViewing(Context _context, string _sourceFile)
        {
            FileInfo sourceFileInfo = new FileInfo(_sourceFile);
            Java.IO.File file = new Java.IO.File(_context.GetExternalFilesDir(Android.OS.Environment.DirectoryPictures), Guid.NewGuid().ToString() + "." + sourceFileInfo.Extension);
            sourceFileInfo.CopyTo(file.AbsolutePath);
            return file.AbsolutePath;
        }

        /// <summary>
        /// Runs on a background thread from worker_OpenFile. The caller has shown a loading dialog,
        /// which is hidden on each path before the user sees a result.
        /// </summary>
        private void OpenFile(BlobPointer _ptr, ImageStoreFileType _fileType, Context _context)
        {
            try
            {
                var filebucket = _context as pInputFileBucket;
                // Either the requested type or the Original file is enough to continue. If neither
                // is present, the download-failed message is shown instead.
                if (m_blobManager.FileExsits(_ptr, _fileType) ||
                    m_blobManager.FileExsits(_ptr, ImageStoreFileType.Original))
                {
                    try
                    {
                        // On CryptographicException, the stored copy is rebuilt by decrypting the
                        // raw download and re-encrypting it for the current library, and the load
                        // is then retried once.
                        m_blobManager.LoadBlob(_ptr, _fileType, MediaReferenceType.Path);
                    }
                    catch (CryptographicException)
                    {
                        //get encrypted blob directly from the blob store
                        var blobName = _ptr.Guid;
                        string srcfilename = DownloadHelper.GetFilePath(blobName.ToString());
                        // Source and destination are located differently: the raw download by the
                        // pointer's Guid, the store copy by FileBlobGuid and file type.
                        string dstfilename = BinaryStoreHelper.GetFilePath(MobileCoreController.GetInstance().BlobBinaryStore, _ptr.FileBlobGuid, _fileType);

                        if (File.Exists(dstfilename))
                        {
                            File.Delete(dstfilename);
                        }

                        //use the decrypt and re encrypt method
                        using (FileStream src = new FileStream(srcfilename, FileMode.Open))
                        {
                            using (FileStream dst = new FileStream(dstfilename, FileMode.Create))
                            {
                                MediaEncryptionHelper.DecryptFromLibraryAndReencrypt(src, dst, MobileCoreController.GetInstance().MemoryCachedObjects.CurrentLibraryGuid);
                            }
                        }
                        //try again
                        m_blobManager.LoadBlob(_ptr, _fileType, MediaReferenceType.Path);
                    }

                    //create temp file
                    string sourceFilename = "";
                    // The drawing file is used unless the original is temporary or the drawing has
                    // no location, in which case the original is copied.
                    if (
                        _ptr.OriginalMediaReference.IsTemp ||
                        _ptr.DrawingMediaReference.FileLocation == null)
                    {
                        sourceFilename = this.CreateTempFileForViewing(_context, _ptr.OriginalMediaReference.FileLocation);
                    }
                    else
                    {
                        sourceFilename = this.CreateTempFileForViewing(_context, _ptr.DrawingMediaReference.FileLocation);
                    }

                    // Lets the file bucket page know a temp copy exists and its path.
                    if (filebucket != null)
                    {
                        filebucket.DeleteTempFile = true;
                        filebucket.TempFileName = sourceFilename;
                    }
                    NormelorLoadingDialog.Hide();

                    // The MIME type is read before the drawing location is cleared below, and it
                    // determines which viewers the intent matches.
                    Java.IO.File file = new Java.IO.File(sourceFilename);
                    MIMETypes mimeType = _ptr.DrawingMediaReference.MimeType;

                    //clear the filelocation
                    _ptr.DrawingMediaReference.FileLocation = null;
                    if (file.Exists())
                    {
                        // This content URI is what other apps receive, since a raw file path into
                        // app storage is not shareable. The authority is the package name plus
                        // ".provider".
                        Android.Net.Uri uri = FileProvider.GetUriForFile(_context, _context.PackageName + ".provider", new Java.IO.File(sourceFilename));

                        Intent intent = new Intent(Intent.ActionView);
                        intent.SetDataAndType(uri, MIMETypeHelper.MIMETypeToString(mimeType));
                        // Each app that can handle the view intent is granted read and write
                        // access to the URI before launch.
                        var resInfoList = _context.PackageManager.QueryIntentActivities(intent, PackageInfoFlags.MatchAll);

                        foreach (Android.Content.PM.ResolveInfo item in resInfoList)
                        {
                            string packageName = item.ActivityInfo.PackageName;
                            _context.GrantUriPermission(packageName, uri, ActivityFlags.GrantReadUriPermission | ActivityFlags.GrantWriteUriPermission);
                        }

                        intent.SetFlags(ActivityFlags.GrantReadUriPermission);
                        intent.SetFlags(ActivityFlags.GrantWriteUriPermission);
                        intent.SetFlags(ActivityFlags.ClearTop);
                        try
                        {
                            //start the activities
                            if (filebucket != null && filebucket.DeleteTempFile)
                            {
                                filebucket.StartActivityForResult(intent, 1337);
                            }
                            else
                            {
                                _context.StartActivity(intent);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Launch failures are logged with the file and URI, then the user sees
                            // an unable-to-open message posted to the UI thread.
                            TraceFileHelper.Exception(string.Format("Cannot open filebucket file {0} ({1})", file, uri));
                            TraceFileHelper.Exception(ex);
                            ((Activity)PageController.Instance.CurrentPage).RunOnUiThread(new Action(() => this.ShowUnableToOpenMessageDialog(_context)));
                        }
                    }
                }
                else
                {
                    NormelorLoadingDialog.Hide();
                    ((Activity)PageController.Instance.CurrentPage).RunOnUiThread(new Action(() =>
                    {
                        string caption = (string)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputFileBucket\\txt_DownloadFailed");
                        string error = (string)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputFileBucket\\txt_DownloadFailedHeader");
                        BiomeMessageDialog.Show(caption, error, BiomeMessageDialog.Buttons.OK, _context);
                    }));
                }
            }
            catch (Exception)
            {
                TraceFileHelper.Exception("File Download Failed");
            }
        }

        /// <summary>
        /// Shows an OK-only message with the skin's file bucket header and unable-to-open text.
        /// </summary>
        private void ShowUnableToOpenMessageDialog(Context _context)
        {
            string str = (string)SkinManager.Instance.LoadComponentValue("Dialog\\FileBucket\\text_fileBucketHeader");
            BiomeMessageDialog.Show(
                            (string)SkinManager.Instance.LoadComponentValue("Dialog\\FileBucket\\text_unableToOpenFile"), str,
                            BiomeMessageDialog.Buttons.OK, _context);
        }

        /// <summary>
        /// Routes Files and Reports modes to ProcessFileClick and every other mode to
        /// ProcessDocumentClick.
        /// </summary>
        public void ProcessClick(KeyValuePair<string, object> _buttonPressed,
                                   BiomeDataRow _dataRow,
                                   BiomeActionDialogEnum.Mode _mode,
                                   Dialog _dlg,
                                   Context _context)
        {
            TraceFileHelper.Debug("===Process Click");
            if (_mode == BiomeActionDialogEnum.Mode.Files || _mode == BiomeActionDialogEnum.Mode.Reports)
            {
                ProcessFileClick(_buttonPressed, _dataRow, _mode, _dlg, _context);
            }
            else
            {
                ProcessDocumentClick(_buttonPressed, _dataRow, _mode, _dlg, _context);
            }
        }

        /// <summary>
        /// Returns without acting unless the row has document, type and parent guid cells and the
        /// document and type guids are non-empty. The parent is cast as nullable, so a null parent
        /// is allowed.
        /// </summary>
        public void ProcessDocumentClick(KeyValuePair<string, object> _buttonPressed,
                                            BiomeDataRow _dataRow,
                                            BiomeActionDialogEnum.Mode _mode,
                                            Dialog _dlg,
                                            Context _context)
        {
            TraceFileHelper.Debug("===Process Document Click");
            string key = _buttonPressed.Key;

            if (_dataRow.Cells.Count == 0 ||
                !_dataRow.Cells.ContainsKey("COL_DOCUMENT_GUID") ||
                !_dataRow.Cells.ContainsKey("COL_DOCUMENT_TYPE_GUID") ||
                !_dataRow.Cells.ContainsKey("COL_DOCUMENT_PARENT_GUID"))
            {
                return;
            }
            Guid docGuid = (Guid)_dataRow.Cells["COL_DOCUMENT_GUID"];
            Guid docTypeGuid = (Guid)_dataRow.Cells["COL_DOCUMENT_TYPE_GUID"];
            Guid? parentGuid = (Guid?)_dataRow.Cells["COL_DOCUMENT_PARENT_GUID"];
            if (docGuid == Guid.Empty || docTypeGuid == Guid.Empty)
            {
                return;
            }

            if (_mode == BiomeActionDialogEnum.Mode.Inspections)
            {
                switch (key)
                {
                    case "Dialog\\DocumentAction\\Button\\btn_Toggle":
                        _dlg.Dismiss();
                        BeginToggle(docGuid, _dlg);
                        break;
                    case "PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\btn_QuickEdit":
                        _dlg.Dismiss();
                        if (_buttonPressed.Value != null)
                        {
                            // For quick edit, the button's Value carries a pair whose Guid selects
                            // the question to open.
                            var questionInfo = (KeyValuePair<string, Guid>)_buttonPressed.Value;
                            plNavigation.NavToDocQuestion(docTypeGuid, docGuid, questionInfo.Value, false);
                        }
                        break;
                    case "Dialog\\DocumentAction\\Button\\btn_Details":
                        _dlg.Dismiss();
                        // Before showing details, the document's coordinates are placed in the
                        // current page's parameters, but only when the document loads and both
                        // latitude and longitude are set. Navigation happens either way.
                        var doc = MobileCoreController.GetInstance().DocInstanceManager.GetDocumentUltraLite(docGuid);
                        if (doc != null)
                        {
                            if (doc.Latitude != null)
                            {
                                if (doc.Longitude != null)
                                {
                                    if (PageController.Instance.CurrentPageState.PageParameters.ContainsKey("QUERY_RUNNER"))
                                    {
                                        PageController.Instance.CurrentPageState.PageParameters.RemoveParameter("QUERY_RUNNER");
                                    }

                                    // Any earlier GEO_POSITION is removed before adding this
                                    // document's position, so only the current one is passed on.
                                    if (PageController.Instance.CurrentPageState.PageParameters.ContainsInputParameter("GEO_POSITION"))
                                    {
                                        PageController.Instance.CurrentPageState.PageParameters.RemoveInputParameter("GEO_POSITION");
                                    }

                                    Position p = new Position((double)doc.Latitude.Value, (double)doc.Longitude.Value);
                                    PageController.Instance.CurrentPageState.PageParameters.AddInputParameter("GEO_POSITION", p);
                                }
                            }
                        }
                        plNavigation.NavToDetails(parentGuid, docGuid, docTypeGuid, DocTypeEnum.Inspection, false);
                        break;

                    case "Dialog\\DocumentAction\\Button\\btn_Inspect":
                        _dlg.Dismiss();
                        plNavigation.NavToCreateInspection(paSlide.Direction.Left, docGuid, docTypeGuid);
                        break;

                    case "Dialog\\DocumentAction\\Button\\btn_AddChild":
                        _dlg.Dismiss();
                        plNavigation.NavToCreateAsset(paSlide.Direction.Left, docGuid, docTypeGuid, false);
                        break;
                }
            }
            else if (_mode == BiomeActionDialogEnum.Mode.Assets)
            {
                switch (key)
                {
                    case "Dialog\\DocumentAction\\Button\\btn_AddForm":
                        _dlg.Dismiss();
                        // The form is created with an empty Guid as its first argument and this
                        // asset's guid and type.
                        plNavigation.NavToCreateForm(paSlide.Direction.Left, new Guid?(Guid.Empty), docGuid, docTypeGuid);
                        break;

                    case "Dialog\\DocumentAction\\Button\\btn_Details":
                        _dlg.Dismiss();
                        plNavigation.NavToDetails(parentGuid, docGuid, docTypeGuid, DocTypeEnum.Asset, false);
                        break;
                }
            }
            else if (_mode == BiomeActionDialogEnum.Mode.Forms)
            {
                switch (key)
                {
                    case "Dialog\\DocumentAction\\Button\\btn_Toggle":
                        _dlg.Dismiss();
                        BeginToggle(docGuid, _dlg);
                        break;
                    case "PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\btn_QuickEdit":
                        _dlg.Dismiss();
                        if (_buttonPressed.Value != null)
                        {
                            var questionInfo = (KeyValuePair<string, Guid>)_buttonPressed.Value;
                            plNavigation.NavToDocQuestion(docTypeGuid, docGuid, questionInfo.Value, false);
                        }
                        break;

                    case "Dialog\\DocumentAction\\Button\\btn_Details":
                        _dlg.Dismiss();
                        plNavigation.NavToDetails(parentGuid, docGuid, docTypeGuid, DocTypeEnum.Form, false);
                        break;
                }
            }
        }

        /// <summary>
        /// Asks the user to confirm. The guid is kept in m_curDocGuid for
        /// plDocActionDialog_PositiveEvent, which starts the toggle.
        /// </summary>
        protected void BeginToggle(Guid _docGuid, Dialog _dlg)
        {
            _dlg.Dismiss();
            this.m_curDocGuid = _docGuid;

            string message = (string)SkinManager.Instance["Dialog\\DocumentAction\\txt_ToggleMessage"];
            string title = (string)SkinManager.Instance["Dialog\\DocumentAction\\txt_ToggleTitle"];
            BiomeMessageDialog.Show(message, title, BiomeMessageDialog.Buttons.YES,
                (Context)PageController.Instance.CurrentPage).PositiveEvent += plDocActionDialog_PositiveEvent;
        }

        /// <summary>
        /// Shows an updating dialog and runs the toggle on a paged background worker with the saved
        /// document guid.
        /// </summary>
        private void plDocActionDialog_PositiveEvent()
        {
            NormelorLoadingDialog.Show((string)SkinManager.Instance["Dialog\\DocumentAction\\txt_Updating"], (Activity)PageController.Instance.CurrentPage);
            var worker = new PagedBiomeBackgroundWorker((Activity)PageController.Instance.CurrentPage);
            worker.DoWork += this.ToggleWorker_DoWork;
            worker.RunWorkerAsync(this.m_curDocGuid);
        }

        /// <summary>
        /// Toggles the document off the UI thread. On success the query page is refreshed, and on
        /// any exception the failure is logged and reported through FailedToggle on the UI thread.
        /// </summary>
        protected void ToggleWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            Guid docGuid = (Guid)e.Argument;
            try
            {
                MobileCoreController.GetInstance().DocInstanceManager.Toggle(docGuid);
                //sleep for a short bit to allow better responsiveness in the UI
                Thread.Sleep(100);
                this.RefreshQuery();
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                ((Activity)PageController.Instance.CurrentPage).RunOnUiThread(new Action(() => this.FailedToggle()));
            }
        }

        /// <summary>
        /// Closes the updating dialog and shows a long toast saying the toggle failed.
        /// </summary>
        private void FailedToggle()
        {
            NormelorLoadingDialog.Hide();
            Toast.MakeText((Context)PageController.Instance.CurrentPage, "Toggle has failed.", ToastLength.Long).Show();
        }

        /// <summary>
        /// Acts only when the current page is the file bucket or the report request list. The
        /// refresh is posted to the UI thread because callers such as worker_OpenFile run on
        /// background threads.
        /// </summary>
        private void RefreshList()
        {
            if (PageController.Instance.CurrentPage is pInputFileBucket || PageController.Instance.CurrentPage is pReportRequestList)
            {
                ((Activity)PageController.Instance.CurrentPage).RunOnUiThread(new Action(() =>
                 {
                     this.RefreshList_proc();
                 }));
            }
        }

        /// <summary>
        /// The page type is checked again because the current page may change between posting and
        /// running.
        /// </summary>
        private void RefreshList_proc()
        {
            if (PageController.Instance.CurrentPage is pInputFileBucket)
            {
                ((pInputFileBucket)PageController.Instance.CurrentPage).RefreshList();
            }
            else if (PageController.Instance.CurrentPage is pReportRequestList)
            {
                ((pReportRequestList)PageController.Instance.CurrentPage).RefreshList(true);
            }
        }

        /// <summary>
        /// Acts only when the current page is an IQueryPage, and posts the refresh to its UI thread
        /// since ToggleWorker_DoWork calls this from a worker.
        /// </summary>
        private void RefreshQuery()
        {
            if (PageController.Instance.CurrentPage is IQueryPage)
            {
                ((Activity)PageController.Instance.CurrentPage).RunOnUiThread(new Action(() =>
                 {
                     this.RefreshQuery_proc();
                 }));
            }
        }

        /// <summary>
        /// Reloads the query results with the position reset, then shows the skin's toggle-complete
        /// text as a long toast.
        /// </summary>
        private void RefreshQuery_proc()
        {
            ((IQueryPage)PageController.Instance.CurrentPage).RefreshQueryResetPosition();
            string value = (string)SkinManager.Instance["Dialog\\DocumentAction\\txt_ToggleComplete"];
            Toast.MakeText((Context)PageController.Instance.CurrentPage, value, ToastLength.Long).Show();
        }
    }
}
