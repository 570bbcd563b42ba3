/*
 * Lets a user pick files and turns each existing one into an Answer whose Value is a BlobPointer,
 * adding it to an answer dictionary and a display list of (answer Guid, file name) pairs kept in
 * step with that dictionary. Paths from OpenFileBrowser feed CreateNewAnswers, and RemoveAnswer
 * later removes an entry from both collections. OpenAnswer, LocalAnswerExists and DownloadAnswer
 * look up the BlobPointer through GetAnswer and use the BlobManager from the MobileCoreController
 * instance. Each of these three reads the "DownloadOriginalMedia" setting to choose Original over
 * Mini media, so they always act on the same stored file type.
 */
namespace Biome.AIS.CDT.UILayer.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Forms;

    using NorreRex.Controllers;
    using NorreRex.Enums;
    using NorreRex.Exceptions;
    using NorreRex.Helpers;
    using NorreRex.Interfaces;
    using NorreRex.Managers;
    using NorreRex.Objects;
    using NorreRex.Objects.InputMethods;


    public class FileBucketHelper
    {
        /// <summary>
        /// Returns the full paths of the selected files, or null if the user cancels;
        /// CreateNewAnswers treats a null array as nothing to add.
        /// </summary>
        public static string[] OpenFileBrowser()
        {
            string filePath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            // The dialog starts in the Pictures folder, and uses the Personal folder when no
            // Pictures path is returned.
            if (string.IsNullOrEmpty(filePath))
            {
                filePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            var dialog = new OpenFileDialog
                             {
                                 CheckFileExists = true,
                                 CheckPathExists = true,
                                 ShowHelp = true,
                                 Multiselect = true,
                                 Title = "Select Files",
                                 RestoreDirectory = true,
                                 InitialDirectory = filePath, 
                             };
            dialog.InitializeLifetimeService();
            
            // Only Cancel yields null; any other dialog result returns FileNames.
            if (dialog.ShowDialog() == DialogResult.Cancel)
            {
                return null;
            }

            return dialog.FileNames;
        }

        /// <summary>
        /// For each path that still exists on disk, builds a BlobPointer and a new Answer holding
        /// it, and adds that Answer to answers and a display pair to _FilesAdded; paths that no
        /// longer exist are skipped silently. _inputMethod must also implement
        /// IScaledMediaInputMethod, or the cast below throws InvalidCastException.
        /// </summary>
        public static void CreateNewAnswers(FileBucketInputMethod _inputMethod, string[] _files, BiomeDictionary<Answer> answers, BindingList<KeyValuePair<Guid, string>> _FilesAdded, AbstractDocument _doc, AbstractDocumentType _docType)
        {

            if (_files != null)
            {
                BlobManager blobManager = MobileCoreController.GetInstance().BlobManager;

                foreach (string file in _files)
                {

                    // A file removed between selection and this call fails the Exists check and
                    // gets no answer.
                    var fi = new FileInfo(file);
                    if (fi.Exists)
                    {
                        // Create a new blob
                        BlobPointer blobPointer = new BlobPointer(MIMETypeHelper.ExtensionToMIMEType(fi.Extension));
                        // The original media reference points at the local file, and Size is
                        // FileInfo.Length in bytes.
                        blobPointer.OriginalMediaReference.FileLocation = file;
                        blobPointer.Name = fi.Name;
                        blobPointer.Size = fi.Length;
                        blobPointer.AutoDownload = false;
                        blobPointer.SetConstraints((IScaledMediaInputMethod)_inputMethod, _doc, _docType);

                        blobManager.PrepBlob(blobPointer, true);
                        
                        // Create a new answer and put the blob in as the value
                        Answer answer = new Answer();
                        answer.Value = blobPointer;
                        answers.Add(answer);
                        // The display pair is keyed by the answer's Guid, which is the key
                        // RemoveAnswer and OpenAnswer use to find it again.
                        _FilesAdded.Add(new KeyValuePair<Guid, string>(answer.Guid, fi.Name));
                    }

                }
            }
        }

        /// <summary>
        /// Removes the answer from _answers by Guid, then removes the first display pair with the
        /// same key.
        /// </summary>
        public static void RemoveAnswer(KeyValuePair<Guid, string> _selectedValue, BiomeDictionary<Answer> _answers, BindingList<KeyValuePair<Guid, string>> _filesAdded)
        {
            // remove from database
            _answers.Remove(_selectedValue.Key);

            // remove from display so we don't have to repopulate it.
            foreach (KeyValuePair<Guid, string> itemKVP in _filesAdded)
            {
                if (itemKVP.Key == _selectedValue.Key)
                {
                    _filesAdded.Remove(itemKVP);
                    // Removing an item while the list is being enumerated invalidates the
                    // enumerator, so the loop has to stop right after the removal.
                    break;
                }
            }
        }

        /// <summary>
        /// Attempts to download (if not already local) and open the original media 
        /// associated with a particular blobpointer contained in an answer.
        /// </summary>
        public static void OpenAnswer(Guid _answerGuid, BiomeDictionary<Answer> _answers)
        {
            // GetAnswer returns null for an unknown Guid or for a Value that is not a BlobPointer,
            // and in that case nothing is opened.
            BlobPointer blobPointer = GetAnswer(_answerGuid, _answers);

            if (blobPointer != null)
            {
                BlobManager blobManager = MobileCoreController.GetInstance().BlobManager;

                // try to download this blob - just in case it's not already downloaded....
                ImageStoreFileType type = ImageStoreFileType.Mini;
                if (Config.GetBoolean("DownloadOriginalMedia", false))
                {
                    type = ImageStoreFileType.Original;
                }

                // The path is read only when LoadBlob reports success for the chosen type with a
                // Path reference.
                if (blobPointer != null && blobManager.LoadBlob(blobPointer, type, MediaReferenceType.Path))
                {
                    MediaReference mediaReference = blobPointer.GetMediaReference( type );
                    string path = mediaReference.FileLocation;
                    // The path is copied to a local variable, and the reference's FileLocation is
                    // cleared before the file is opened.
                    mediaReference.FileLocation = null;

                    if (File.Exists(path))
                    {                        
                        // The local file is opened with Process.Start, so the operating system
                        // chooses the program from its file association.
                        Process.Start(path);
                    }
                }
            }
        }

        /// <summary>
        /// Returns false for an unknown Guid or a non-blob answer; otherwise asks
        /// BlobManager.FileExsits for the same Mini or Original type that OpenAnswer uses.
        /// </summary>
        public static bool LocalAnswerExists(Guid _answerGuid, BiomeDictionary<Answer> _answers)
        {
            BlobPointer blobPointer = GetAnswer(_answerGuid, _answers);
            if (blobPointer != null)
            {
                BlobManager blobManager = MobileCoreController.GetInstance().BlobManager;

                ImageStoreFileType type = ImageStoreFileType.Mini;
                if (Config.GetBoolean("DownloadOriginalMedia", false))
                {
                    type = ImageStoreFileType.Original;
                }

                return blobManager.FileExsits(blobPointer, type);
            }

            return false;
        }

        /// <summary>
        /// Returns true once DownloadFile returns without throwing. Returns false for an unknown
        /// Guid or a non-blob answer, or after an exception, which is logged to the trace file.
        /// </summary>
        public static bool DownloadAnswer(Guid _answerGuid, BiomeDictionary<Answer> _answers)
        {
            // try to download this blob - just in case it's not already downloaded....
            try
            {
                BlobPointer blobPointer = GetAnswer(_answerGuid, _answers);
                if (blobPointer != null)
                {
                    BlobManager blobManager = MobileCoreController.GetInstance().BlobManager;

                    ImageStoreFileType type = ImageStoreFileType.Mini;
                    if (Config.GetBoolean("DownloadOriginalMedia", false))
                    {
                        type = ImageStoreFileType.Original;
                    }

                    var download = new BiomeFileDownload(blobPointer, type);
                    // The download object is passed by ref, so the manager may replace it; this
                    // method does not read it afterwards.
                    blobManager.DownloadFile(ref download);

                    return true;
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }

            return false;
        }

        #region Helper Methods

        /// <summary>
        /// Uses a safe "as" cast, so an answer whose Value is not a BlobPointer gives null just
        /// like a missing key.
        /// </summary>
        public static BlobPointer GetAnswer(Guid _answerGuid, BiomeDictionary<Answer> _answers)
        {
            if (_answers.ContainsKey(_answerGuid))
            {
                Answer answer = _answers[_answerGuid];
                BlobPointer blobPointer = answer.Value as BlobPointer;
                return blobPointer;
            }
            else
            {
                return null;
            }
        }

        #endregion
    }
}
