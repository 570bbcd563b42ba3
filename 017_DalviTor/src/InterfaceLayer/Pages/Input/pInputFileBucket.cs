/*
 * Lets the user attach files to a question as a list of answers whose values are BlobPointer
 * objects. The add button and a granted permission both lead to the cross-platform file picker.
 * The chosen file is copied to a public path and registered with the blob manager by SaveBlob,
 * which appends an answer and refreshes the list view. The copy is then deleted. A name already in
 * the list raises a yes/no dialog: yes replaces the old answer, and no saves the file under a
 * "(n)" prefix. Initialize makes m_lAnswers and m_objValue the same list when the value is a list,
 * so additions reach the output built by FormulateOutput.
 */
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Android;
using Plugin.FilePicker.Abstractions;
using NorreRex.Controllers;
using NorreRex.Exceptions;
using NorreRex.Helpers;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Database;
using Android.Webkit;
using NorreRex.UI.InterfaceLayer.Dialogs;
using System.ComponentModel;
using System.Threading;
using Android.App;
using Android.Support.V4.Content;
using Android.Support.V4.App;
using Android.Content.PM;
using Android.Util;
using static Android.Support.V4.App.ActivityCompat;
using DalviTor.PresentationLayer;

namespace DalviTor.InterfaceLayer.Pages.Input
{

    [Activity(Label = "Touch Mobile", MainLauncher = false, ConfigurationChanges = global::Android.Content.PM.ConfigChanges.ScreenLayout | global::Android.Content.PM.ConfigChanges.ScreenSize | global::Android.Content.PM.ConfigChanges.ScreenLayout | global::Android.Content.PM.ConfigChanges.ScreenSize | global::Android.Content.PM.ConfigChanges.KeyboardHidden | global::Android.Content.PM.ConfigChanges.Keyboard | global::Android.Content.PM.ConfigChanges.Orientation)]
    public class pInputFileBucket : pInputBase
    {
        /// <summary>
        /// Rows are rebuilt from m_lAnswers by RefreshList and PopulateResults.
        /// </summary>
        private NorreRex.UI.InterfaceLayer.BiomeListViews.BiomeListView m_listView;
        private List<NorreRex.Objects.Answer> m_lAnswers;
        /// <summary>
        /// Request code for the gallery/content intent started by OldPicker and handled in
        /// OnActivityResult.
        /// </summary>
        private const int REQ_CODE_BROWSE = 891189;
        private bool m_AllowFileDeletion;
        /// <summary>
        /// Holds the picked file between FilePickerAsync and the overwrite dialog handlers, which
        /// read and rename it.
        /// </summary>
        private FileData m_picked;
        /// <summary>
        /// Read in OnActivityResult when a REQ_CODE_OPENFILE result returns. Both values are reset
        /// there afterwards.
        /// </summary>
        public bool DeleteTempFile = false;
        public string TempFileName = string.Empty;

        public const int REQ_CODE_OPENFILE = 1337;

        /// <summary>
        /// Skin key applied to the add-file button in SetupBottle.
        /// </summary>
        public const string BTN_ADD = "PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputFileBucket\\btn_AddFile";

        protected override void CreateLayout()
        {
            base.CreateLayout();

            // The list view fills the content area, and long-click and right-button actions are
            // turned off.
            m_listView = new NorreRex.UI.InterfaceLayer.BiomeListViews.BiomeListView(this, PageController.Instance.CurrentPage);
            m_content.AddView(m_listView, Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.MatchParent);
            m_listView.AllowLongClick = false;
            m_listView.AllowRightButtonClick = false;

            m_listView.ShowDialog = true;
        }

        protected override void Initialize(PageState _psState)
        {
            base.Initialize(_psState);
            // A single Answer is wrapped in a new list, and that list replaces m_objValue, so all
            // later code can treat the value as a list. A null value starts an empty shared list.
            if (m_objValue != null && m_objValue.GetType() == typeof(Answer))
            {
                List<Answer> ans = new List<Answer>();
                ans.Add((Answer)m_objValue);
                m_objValue = ans;
                m_lAnswers = ans;
            }
            else if (m_objValue != null)
            {
                m_lAnswers = m_objValue as List<Answer>;
            }
            else
            {
                m_lAnswers = new List<Answer>();
                m_objValue = m_lAnswers;
            }

            // The cast requires the question's input method to be a FileBucketInputMethod; any
            // other type throws InvalidCastException here.
            m_AllowFileDeletion = ((FileBucketInputMethod)m_aqtQuestionType.BiomeDataType.InputMethod).AllowFileDeletion;

            // Row clicks store the clicked position, which SetSelectedRow later restores.
            m_listView.OnRowClick += new BiomeListView.ClickedDelegate(m_listView_OnRowClick);
        }

        protected override void SetupBottle()
        {
            base.SetupBottle();
            // Count is read before AddButton, so it indexes the new button when AddButton appends.
            // For example, with two existing buttons the new one is at index 2.
            int count = m_btn2.Bottle.Count;
            m_btn2.Bottle.AddButton(this);
            m_btn2.Bottle[count].IsAllowedInMore = true;
            m_btn2.Bottle[count].Skin(BTN_ADD);
            m_btn2.Bottle[count].Click += btn_AddClick;
        }


        private void btn_AddClick(object sender, System.EventArgs e)
        {
            AddFile();
        }

        /// <summary>
        /// Once permission arrives, the picker is opened again as if the add button had been
        /// pressed.
        /// </summary>
        protected override void PermissionGranted()
        {
            AddFile();
        }

        private void AddFile()
        {
            // Clearing m_picked keeps a previous pick from reaching the dialog handlers if this
            // pick is cancelled or fails.
            m_picked = null;

            FilePickerAsync();
        }

        private void OldPicker()
        {
            Intent intent;
            if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.Lollipop)
            {
                intent = new Intent(Intent.ActionPick, MediaStore.Images.Media.ExternalContentUri);
            }
            else
            {
                intent = new Intent(Intent.ActionGetContent);
            }

            intent.SetFlags(ActivityFlags.GrantReadUriPermission);
            intent.SetFlags(ActivityFlags.GrantWriteUriPermission);
            string filter = Config.GetSettingValue("AddFileFilter", "image/* video/*");
            intent.SetType(filter);
            StartActivityForResult(intent, REQ_CODE_BROWSE);
        }

        private async void FilePickerAsync()
        {
            Android.Net.Uri file = null;
            try
            {
                // A null result or an empty path means nothing usable was picked, and the method
                // ends without changes.
                FileData fileData = await Plugin.FilePicker.CrossFilePicker.Current.PickFile();
                if (fileData == null || string.IsNullOrEmpty(fileData.FilePath))
                {
                    return;
                }

                m_picked = fileData;

                // An unnamed file gets a new GUID as its name, so it skips the duplicate check and
                // is saved directly, as is any name not yet in the list.
                if (string.IsNullOrEmpty(m_picked.FileName) || !AlreadyInList(m_picked))
                {
                    if (string.IsNullOrEmpty(m_picked.FileName))
                    {
                        m_picked.FileName = System.Guid.NewGuid().ToString();
                    }
                    file = CopyFile(m_picked);
                    SaveBlob(file);
                    return;
                }

                // In this branch file stays null, so the finally block deletes nothing; each
                // dialog handler removes its own copy. Blocking outside-touch cancel forces a Yes
                // or No answer.
                var dialog = BiomeMessageDialog.Show("File with same name already exists in the list, do you want to overwrite?",
                        "File Already Exists",
                        BiomeMessageDialog.Buttons.YesNo,
                        BiomeBaseDialog.Mode.SinglePane, this);
                dialog.SetCanceledOnTouchOutside(false);
                dialog.PositiveEvent += Overwrite_PositiveEvent;
                dialog.NegativeEvent += Overwrite_NegativeEvent;
                dialog.Show();
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine("Exception choosing file: " + ex.ToString());
            }
            finally
            {
                RemoveFile(file);
            }
        }

        /// <summary>
        /// Failures are only logged, so cleanup of the copy cannot interrupt the pick flow.
        /// </summary>
        private void RemoveFile(Android.Net.Uri _file)
        {
            try
            {
                //delete temp file
                if (_file != null)
                {
                    string path = GetRealPathFromURI(_file);
                    if (System.IO.File.Exists(path))
                    {
                        System.IO.File.Delete(path);
                    }
                }
            }
            catch (System.Exception ex)
            {
                TraceFileHelper.Exception(string.Format("Failed to delete temporary file {0}", _file), ex);
            }
        }

        /// <summary>
        /// A missing file or name counts as not in the list.
        /// </summary>
        private bool AlreadyInList(FileData _fileData)
        {
            if (_fileData == null || string.IsNullOrEmpty(_fileData.FileName))
            {
                return false;
            }

            return AlreadyInList(_fileData.FileName);
        }

        private bool AlreadyInList(string _filename)
        {
            // Every answer value is cast to BlobPointer, so a value of any other type throws here.
            if (m_lAnswers.Any(a => ((BlobPointer)a.Value).Name == _filename))
            {
                return true;
            }
            return false;
        }

        private void Overwrite_PositiveEvent()
        {
            // Single requires exactly one answer with the picked name. The old answer is removed
            // before the new copy is saved in its place.
            Answer ans = m_lAnswers.Single(a => ((BlobPointer)a.Value).Name == m_picked.FileName);
            m_lAnswers.Remove(ans);
            Android.Net.Uri file = CopyFile(m_picked);
            SaveBlob(file);
            RemoveFile(file);
        }

        private void Overwrite_NegativeEvent()
        {
            // The pre-increment starts the search at 1. If "a.jpg" and "(1)a.jpg" both exist,
            // "(1)" is taken, "(2)a.jpg" is free, and the loop ends with i = 2.
            int i = 0;
            while (AlreadyInList(string.Format("({0}){1}", ++i, m_picked.FileName)));

            m_picked.FileName = string.Format("({0}){1}", i, m_picked.FileName);
            Android.Net.Uri file = CopyFile(m_picked);
            SaveBlob(file);
            RemoveFile(file);
        }

        /// <summary>
        /// A path starting with "/" is treated as a file system path; anything else is parsed as a
        /// content Uri. File.Create truncates an existing file at the destination. The stream is
        /// copied in 1024-byte chunks until Read returns 0, and a file Uri for the copy is
        /// returned.
        /// </summary>
        private Android.Net.Uri CopyFile(FileData _fileData)
        {

            string path = FileSystem.GetPublicFilePath(this.ApplicationContext, _fileData.FileName);
            Android.Net.Uri uri = _fileData.FilePath.StartsWith("/") ? Android.Net.Uri.FromFile(new Java.IO.File(_fileData.FilePath)) : Android.Net.Uri.Parse(_fileData.FilePath);
            using (Stream sr = this.ContentResolver.OpenInputStream(uri))
            {
                using (FileStream fs = File.Create(path))
                {
                    byte[] buffer = new byte[1024];
                    int len;
                    do
                    {
                        len = sr.Read(buffer, 0, 1024);
                        if (len > 0)
                        {
                            fs.Write(buffer, 0, len);
                        }
                    } while (len > 0);
                }
            }
            return Android.Net.Uri.FromFile(new Java.IO.File(path));

        }

        protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Android.Content.Intent data)
        {
            // Saving runs on a new thread while the loading dialog shows. SaveBlob hides the
            // dialog through the UI thread when it finishes.
            if (requestCode == REQ_CODE_BROWSE && resultCode == Android.App.Result.Ok)
            {
                NormelorLoadingDialog.Show(PageBase.m_strWaitDialogText, this);

                // Spawn a new thread to save.
                (new Thread(new ThreadStart(() =>
                {
                    SaveBlob(data);
                }))).Start();
            }
            // This is checked whatever the result code. The finally block resets both fields so a
            // later result cannot delete the same file again.
            if (requestCode == REQ_CODE_OPENFILE)
            {
                try
                {
                    if (DeleteTempFile)
                    {
                        FileSystem.DeleteIfExists(TempFileName);
                    }
                }
                catch (System.Exception ex)
                {
                    TraceFileHelper.Exception(ex);
                }
                finally
                {
                    DeleteTempFile = false;
                    TempFileName = string.Empty;
                }
            }

            // The base receives every result after this page's handling.
            base.OnActivityResult(requestCode, resultCode, data);
        }

        private void SaveBlob(Android.Content.Intent data)
        {
            Android.Net.Uri uri = data.Data;
            SaveBlob(uri);
        }

        /// <summary>
        /// May run on the worker thread from OnActivityResult, so list refresh and dialog hiding
        /// are posted to the UI thread. Hiding happens even when no path is found or the file does
        /// not exist.
        /// </summary>
        private void SaveBlob(Android.Net.Uri _uri)
        {
            string realPath = GetRealPathFromURI(_uri);

            if (!string.IsNullOrEmpty(realPath))
            {
                BlobManager bmBlob = MobileCoreController.GetInstance().BlobManager;
                FileInfo fileinfo = new FileInfo(realPath);
                if (fileinfo.Exists)
                {
                    // The MIME type is derived from the file extension. Name and Size come from
                    // the file on disk, and the constraints tie the blob to this question,
                    // document and document type.
                    BlobPointer bp = new BlobPointer(MIMETypeHelper.ExtensionToMIMEType(fileinfo.Extension));
                    bp.OriginalMediaReference.FileLocation = realPath;
                    bp.Name = fileinfo.Name;
                    bp.Size = fileinfo.Length;

                    bp.SetConstraints(m_aqtQuestionType, (AbstractDocument)Document, (AbstractDocumentType)DocumentType);

                    bp.AutoDownload = false;

                    bmBlob.PrepBlob(bp, true, true);

                    Answer ans = new Answer();
                    ans.Value = bp;
                    // The answer is added to the list shared with m_objValue, so it appears in the
                    // page output.
                    m_lAnswers.Add(ans);
                    RunOnUiThread(RefreshList);
                }
            }
            RunOnUiThread(NormelorLoadingDialog.Hide);
        }

        /// <summary>
        /// Returns the media data column of the first row when the query yields rows. Otherwise it
        /// falls back to the Uri's path, and returns null if that is empty too.
        /// </summary>
        private string GetRealPathFromURI(Android.Net.Uri _uri)
        {
            string[] proj = { MediaStore.MediaColumns.Data };
            ICursor cursor = this.ContentResolver.Query(_uri, proj, null, null, null);
            if (cursor != null && cursor.Count > 0)
            {
                cursor.MoveToFirst();
                int column_index = cursor.GetColumnIndex(MediaStore.MediaColumns.Data);
                return cursor.GetString(column_index);
            }

            //if there is no result
            var path = _uri.Path;
            if (!string.IsNullOrEmpty(path))
            {
                return path;
            }

            return null;
        }

        

        override protected void Loading(object sender, DoWorkEventArgs e)
        {
            base.Loading(sender, e);
        }

        override protected void DoneLoading(object sender, RunWorkerCompletedEventArgs e)
        {
            base.DoneLoading(sender, e);
            // The list is refreshed only when answers exist; the stored row selection is restored
            // in either case.
            if (m_lAnswers != null && m_lAnswers.Count > 0)
            {
                RunOnUiThread(RefreshList);
            }
            SetSelectedRow();
        }

        protected void PopulateResults()
        {
            TraceFileHelper.Debug("========== Populate Results");

            // Fills the list like RefreshList but does not invalidate the views.
            plDRMediaFiles.PopulateFileBucketList<brvMediaFile>(m_listView, m_lAnswers, null, m_AllowFileDeletion);
        }

        private void m_listView_OnRowClick(Android.Views.View _clickedView, int _rowPos)
        {
            RememberSelectedRow(_rowPos);
        }

        protected virtual void RememberSelectedRow(int _rowpos)
        {            
            // GetPageParam reports whether the key exists. An existing entry is updated; otherwise
            // the key is added, so it is stored only once.
            int selectedRowPos = 0;
            if(GetPageParam<int>(ref selectedRowPos, "SELECTED_LIST_POSITION"))
            {
                CurrentState.PageParameters["SELECTED_LIST_POSITION"] = _rowpos;
            }
            else
            {
                CurrentState.PageParameters.Add("SELECTED_LIST_POSITION", _rowpos);                
            }
        }

        /// <summary>
        /// Set the selected row, called when Done Loading
        /// </summary>
        protected virtual void SetSelectedRow()
        {
            // A stored position beyond the rows is ignored. For example, position 5 with 3 rows
            // leaves the selection unchanged. With nothing stored, row 0 is used.
            if(m_listView.Count > GetSelectedRow())
            {
                m_listView.SetSelection(GetSelectedRow());
            }
        }

        protected virtual int GetSelectedRow()
        {
            int selectedRow = 0;            
            GetPageParam<int>(ref selectedRow, "SELECTED_LIST_POSITION");
            return selectedRow;
        }

        protected override PageParameterDictionary FormulateOutput()
        {
            // Builds its own output without calling the base. An empty list is reported as a null
            // value instead of an empty list.
            PageParameterDictionary ppd = new PageParameterDictionary();

            if (m_lAnswers.Count > 0)
            {
                ppd.AddInputParameter(m_strFieldName, m_objValue);
            }
            else
            {
                ppd.AddInputParameter(m_strFieldName, null);
            }

            return ppd;
        }

        protected override void SetForReentry()
        {
            // do nothing
        }

        /// <summary>
        /// Refresh the litView
        /// </summary>
        public void RefreshList()
        {
            plDRMediaFiles.PopulateFileBucketList<brvMediaFile>(m_listView, m_lAnswers, null, m_AllowFileDeletion);
            m_listView.InvalidateViews();
        }

        /// <summary>
        /// Nulling the field after disposing keeps a repeated Dispose call from disposing the list
        /// view twice.
        /// </summary>
        protected override void Dispose(bool _disposing)
        {
            base.Dispose(_disposing);

            if (m_listView != null)
            {
                this.m_listView.Dispose();
                this.m_listView = null;
            }
        }
    }
}
