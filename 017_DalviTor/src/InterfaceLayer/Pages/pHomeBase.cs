/*
 * Adds password checks, logout and startup work to PageBase for the pages built on it. A password
 * check runs on the UI thread and shows either a verify dialog or a change dialog. Accepting
 * either dialog calls plLogin and passes the PasswordResult to PasswordChangeResult, which shows a
 * message and, after an incorrect or invalid password, restarts the check when OK is pressed.
 * Loading sends a broadcast and makes sure the shared MobileCoreController holds photo and
 * signature placeholder images written into its blob store. Logout stops the core and ends the
 * process.
 */
using System;
using System.ComponentModel;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.IO;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Skinning;
using Android.Graphics;
using Android.Support.V4.App;
using NorreRex.Controllers;
using NorreRex.LocalStorage.Query;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.PresentationLayer;
using NorreRex.UI.PresentationLayer.Queries;

namespace DalviTor.InterfaceLayer.Pages
{
    [Activity(Label = "Touch Mobile", MainLauncher = false, ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.ScreenLayout | ConfigChanges.Orientation, HardwareAccelerated = false)]
    public class pHomeBase : PageBase
    {
        #region constructors
        public pHomeBase()
        {
        }

        public pHomeBase(System.IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        { }
        #endregion

        #region CheckForPasswordChanges
        protected void CheckForPasswordChanges(bool _bForce = false)
        {
            // Forcing skips plLogin's own reauthentication test; the retry path uses this so the
            // dialog reappears after a failed attempt.
            if (_bForce || plLogin.ShouldAskForReauthentication())
            {
                RunOnUiThread(new System.Action(CheckIfPasswordChange));

            }
        }

        private void CheckIfPasswordChange()
        {
            // A changed password is verified first; the change dialog appears only when no
            // verification is pending and a change is required.
            if (plLogin.PasswordChanged)
            {
                NormelorVerifyPasswordDialog mb = NormelorVerifyPasswordDialog.Show(this);
                mb.VerifyAcceptEvent += mb_VerifyAcceptEvent;
                mb.VerifyCancelEvent += mb_VerifyCancelEvent;
            }
            else if (plLogin.MustChangePassword)
            {
                NormelorChangePasswordDialog mb = NormelorChangePasswordDialog.Show(this);
                mb.ChangePasswordAcceptEvent += cp_ChangePasswordAcceptEvent;
                mb.ChangePasswordCancelEvent += cp_ChangePasswordCancelEvent;
            }
        }
        #endregion

        #region Events
        void cp_ChangePasswordCancelEvent(object sender, EventArgs e)
        {
        }

        void cp_ChangePasswordAcceptEvent(object sender, EventArgs e)
        {
            var box = sender as NormelorChangePasswordDialog;
            PasswordChangeResult(plLogin.SetNewPassword(box.Value)); 
        }

        #region Event handlers
        /// <summary>
        /// Both cancel handlers are empty, so cancelling ends the retry loop without any message.
        /// </summary>
        protected void mb_VerifyCancelEvent(object sender, EventArgs e)
        {
        }

        protected void mb_VerifyAcceptEvent(object sender, EventArgs e)
        {
            var box = sender as NormelorVerifyPasswordDialog;

            var result = plLogin.VerifyPassword(box.Value);
            PasswordChangeResult(result);
        }

        protected void PasswordChangeResult(PasswordResult _result)
        {
            // Dialogs attach to the controller's current page, which need not be this activity.
            var curPage = PageController.Instance.CurrentPage;
            // Each result maps to a skin caption and message; only PasswordIncorrect and
            // PasswordValidationFailed hook OK to a retry, and an unlisted result shows nothing.
            switch (_result)
            {
                case PasswordResult.ConnectionError:
                    BiomeMessageDialog.Show((string)LoadComponent(@"Dialog\Message\ChangePassword\Result\txt_MessageLostConnection"), (string)LoadComponent(@"Dialog\Message\ChangePassword\Result\txt_CaptionLostConnection"), BiomeMessageDialog.Buttons.OK, BiomeBaseDialog.Mode.StatusRed, curPage);
                    break;
                case PasswordResult.Failure:
                    BiomeMessageDialog.Show((string)LoadComponent(@"Dialog\Message\ChangePassword\Result\txt_MessageUnknownFailure"), (string)LoadComponent(@"Dialog\Message\ChangePassword\Result\txt_CaptionUnknownFailure"), BiomeMessageDialog.Buttons.OK, BiomeBaseDialog.Mode.StatusOrange, curPage);
                    break;
                case PasswordResult.PasswordIncorrect:
                    BiomeMessageDialog.Show((string)LoadComponent(@"Dialog\Message\ChangePassword\Result\txt_MessagePasswordIncorrect"), (string)LoadComponent(@"Dialog\Message\ChangePassword\Result\txt_CaptionPasswordIncorrect"), BiomeMessageDialog.Buttons.OK, BiomeBaseDialog.Mode.StatusRed, curPage).PositiveEvent += mb_ResultIncorrectPositiveEvent;
                    break;
                case PasswordResult.PasswordValidationFailed:
                    BiomeMessageDialog.Show((string)LoadComponent(@"Dialog\Message\ChangePassword\Result\txt_MessageValidationFailed"), (string)LoadComponent(@"Dialog\Message\ChangePassword\Result\txt_CaptionValidationFailed"), BiomeMessageDialog.Buttons.OK, BiomeBaseDialog.Mode.StatusRed, curPage).PositiveEvent += mb_ResultIncorrectPositiveEvent;
                    break;
                case PasswordResult.Success:
                    BiomeMessageDialog.Show((string)LoadComponent(@"Dialog\Message\ChangePassword\Result\txt_MessagePasswordSet"), (string)LoadComponent(@"Dialog\Message\ChangePassword\Result\txt_CaptionPasswordSet"), BiomeMessageDialog.Buttons.OK, BiomeBaseDialog.Mode.StatusGreen, curPage);
                    break;
            }
        }

        private void mb_ResultIncorrectPositiveEvent()
        {
            // Forced, so the same verify or change dialog returns whatever
            // ShouldAskForReauthentication would say.
            CheckForPasswordChanges(true);
        }

        #endregion
        #endregion

        protected void Logout()
        {
            // The trace buffer is written to file before shutdown so it is not lost when the
            // process exits.
            BufferTraceController.Instance.DumpToFile(this);
            // StopCore is queued before KillIt, so the core stops before the process is
            // terminated.
            RunOnUiThread(new System.Action(() => plCore.StopCore()));
            RunOnUiThread(new System.Action(KillIt));
            return;
        }

        private void KillIt()
        {
            // Finishes every activity in this task, then exits the process with status 0.
            FinishAffinity();
            Java.Lang.Runtime.GetRuntime().Exit(0);
        }

        private void ct()
        {
            KillIt();
        }

        protected bool CheckConnection()
        {
            return MobileCoreController.GetInstance().TestConnection();
        }

        protected override void Loading(object sender, DoWorkEventArgs e)
        {
            base.Loading(sender, e);

            // A broadcast with a fixed action is sent on every load; nothing here waits for or
            // checks a receiver.
            var broadcast = new Intent("com.handheldgroup.anysend.RESET_UHF_TAGLIST");
            SendBroadcast(broadcast);

            CreatePlaceHolderPointers();
        }

        /// <summary>
        /// For the photo and then the signature, builds a BlobPointer with a fixed GUID only if the
        /// singleton controller has none, so later loads skip the work. The skin bitmap is kept in
        /// memory on the pointer and also written as a PNG file at the path the blob store derives
        /// from that GUID, and that path is then recorded on the media reference.
        /// </summary>
        private void CreatePlaceHolderPointers()
        {
            MobileCoreController mCon = MobileCoreController.GetInstance();
            if (mCon.PhotoPlaceholder == null)
            {
                mCon.PhotoPlaceholder = new BlobPointer(MIMETypes.JPEG)
                {
                    Guid = GuidConstants.PHOTO_PH_GUID, FileBlobGuid = GuidConstants.PHOTO_PH_GUID, MIMEType = MIMETypes.JPEG
                };
                // The skin value must be a Bitmap, because the cast during writing throws
                // otherwise.
                var imgRef = new MediaReference(MIMETypes.JPEG) { InMemoryObject = SkinManager.Instance.LoadComponentValue(@"Misc\MediaFile\img_PhotoPlaceholder") };
                mCon.PhotoPlaceholder.SetMediaReference(ImageStoreFileType.Original, imgRef);

                var filepath = BinaryStoreHelper.GetFilePath(MobileCoreController.GetInstance().BlobBinaryStore, mCon.PhotoPlaceholder.FileBlobGuid, ImageStoreFileType.Original);
                // Any file left from an earlier run is removed, and its folder is created before
                // writing.
                if (File.Exists(filepath)) File.Delete(filepath);

                FileSystem.BuildFolderIfMissing(filepath);
                // Quality 100 is passed, which PNG ignores since it is lossless.
                using (var fsWrite = new FileStream(filepath, FileMode.Create))
                {
                    ((Bitmap) imgRef.InMemoryObject).Compress(Bitmap.CompressFormat.Png, 100, fsWrite);
                    fsWrite.Close();
                }
                // The file location is set only after the write completes, so it never points at
                // an unwritten file.
                imgRef.FileLocation = filepath;
            }

            // Same steps as for the photo, with the signature GUID and skin image.
            if (mCon.SignaturePlaceholder == null)
            {
                mCon.SignaturePlaceholder = new BlobPointer(MIMETypes.JPEG)
                {
                    Guid = GuidConstants.SIG_PH_GUID, FileBlobGuid = GuidConstants.SIG_PH_GUID, MIMEType = MIMETypes.JPEG
                };
                var imgRef = new MediaReference(MIMETypes.JPEG) { InMemoryObject = SkinManager.Instance.LoadComponentValue(@"Misc\MediaFile\img_SigPlaceholder") };
                mCon.SignaturePlaceholder.SetMediaReference(ImageStoreFileType.Original, imgRef);

                var filepath = BinaryStoreHelper.GetFilePath(MobileCoreController.GetInstance().BlobBinaryStore, mCon.SignaturePlaceholder.FileBlobGuid, ImageStoreFileType.Original);
                if (File.Exists(filepath)) File.Delete(filepath);

                FileSystem.BuildFolderIfMissing(filepath);
                using (var fsWrite = new FileStream(filepath, FileMode.Create))
                {
                    ((Bitmap)imgRef.InMemoryObject).Compress(Bitmap.CompressFormat.Png, 100, fsWrite);
                    fsWrite.Close();
                }
                imgRef.FileLocation = filepath;
            }
        }
    }
}
