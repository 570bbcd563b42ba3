/*
 * Lets the user capture a photo with the camera or pick one from the image gallery, shows it in an
 * ImageEditView, and lets them crop, rotate or draw on it before it is kept as a BlobPointer in
 * m_objValue. Camera and gallery results arrive in OnActivityResult, which runs GetPhotoFromCamera
 * or GetPhotoFromGallery on a background worker. Each of those wraps the image file in a new
 * BlobPointer, prepares it through the BlobManager, and then either moves on with Next or reloads
 * the image through LoadImageFromBlob. The static path fields carry the scratch file across page
 * instances, so Initialize can rebuild the value when the page is created again. SaveImage writes
 * edits back into the blob's drawing stream and keeps the image's EXIF tags.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using NorreRex;
using NorreRex.Application;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.InterfaceLayer.ImageEditView;
using NorreRex.UI.Constants;
using Environment = Android.OS.Environment;
using TagLib.Image;
using File = Java.IO.File;

using meAndroidPagedGui.ControlLayer.AsyncWorkers;
using Android.Media;
using Android.Support.V4.Content;
using System.Collections.Generic;
using Exception = System.Exception;
using DalviTor.InterfaceLayer.Pages.Input;

namespace DalviTor.InterfaceLayer.Pages.Input
{
	/// <summary>
	/// Because these configuration changes are declared, Android does not recreate the activity on
	/// rotation or keyboard changes, so the editor and its bitmap stay in place.
	/// </summary>
	[Activity(Label = "Touch Mobile", MainLauncher = false, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize | ConfigChanges.ScreenLayout | ConfigChanges.Keyboard)]
	public class pInputPhoto : pInputBase
	{
		#region Members

		/// <summary>
		/// The editing surface. CreateLayout creates it, and Dispose removes and disposes it and
		/// sets it to null so a second Dispose skips that work.
		/// </summary>
		private ImageEditView m_ivPicture;
		private LinearLayout.LayoutParams lp;
		/// <summary>
		/// Static, so the value is shared by every instance of the page. OnActivityResult writes it
		/// before the worker starts, and CopyGalleryFile reads it.
		/// </summary>
		private static Android.Net.Uri m_galleryUri;
        /// <summary>
        /// Skin keys passed to BiomeButton.Skin. GetLastUsedDefaultButtonName also returns the
        /// capture key.
        /// </summary>
        private const string CAPTURE_PHOTO_SKIN_PATH = "PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputPhoto\\btn_Photo";
        private const string CROP_PHOTO_SKIN_PATH = "PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputPhoto\\btn_Crop";
        private const string ROTATE_PHOTO_SKIN_PATH = "PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputPhoto\\btn_Rotate";
        private const string ACCEPT_SKIN_PATH = "PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputPhoto\\btn_Accept";
        private const string CANCEL_SKIN_PATH = "PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputPhoto\\btn_Cancel";
        private const string MODIFY_PATH = "PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputPhoto\\btn_ModifyPhoto";
        private const string DRAW_PATH = "PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputPhoto\\btn_Draw";
        private const string DRAW_COLOR_PATH = "PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputPhoto\\btn_DrawColor";
        private const string DRAW_LINE_SIZE_PATH = "PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputPhoto\\btn_DrawLineSize";
        /// <summary>
        /// This key sits under the pInputFileBucket skin branch. It is used here for the
        /// add-from-gallery button.
        /// </summary>
        private const string BTN_ADD = "PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputFileBucket\\btn_AddFile";

        /// <summary>
        /// Local bar holding accept, color, line size and cancel. DrawMode and CropMode show it in
        /// place of the base m_bottomBarLayout, and MoveMode swaps them back.
        /// </summary>
        private LinearLayout m_botLayout;

		private BiomeButton m_btnAccept;
		private BiomeButton m_btnCancel;
		private BiomeButton m_btnColor;
		private BiomeButton m_btnLineSize;
        #endregion Members

        #region Constants
		/// <summary>
		/// The REQ_CODE for camera photo
		/// </summary>
		private const int REQ_CODE_PICTURE = 1337;
        /// <summary>
        /// Tells gallery results apart from camera results (REQ_CODE_PICTURE) in OnActivityResult.
        /// </summary>
        private const int REQ_CODE_BROWSE = 891189;
        /// <summary>
        /// Static, so a captured file path survives the page being created again. An empty string
        /// means no scratch image is waiting, which is the test Initialize uses.
        /// </summary>
        private static String m_strPhotoPath = "";
        /// <summary>
        /// Last path known to hold a usable photo. ValidatePhotoFilePath falls back to it when a
        /// new capture file comes back empty.
        /// </summary>
        private static String m_strPreviousPhotoPath = "";
        #endregion //Constants

		#region Constructors
		public pInputPhoto()
			: base()
		{
		}

		/// <summary>
		/// Needed so the runtime can wrap an existing Java-side instance of the activity.
		/// </summary>
		public pInputPhoto(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}


		#endregion

		#region Methods

		/// <summary>
		/// Creates the layouts.
		/// </summary>
		protected override void CreateLayout()
		{
			// m_content, m_topLayout, m_buttonParams and m_bottomBarLayoutParams are used below
			// but not created in this class, so the base layout has to be built first.
			base.CreateLayout();

			lp = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
			m_ivPicture = new ImageEditView(this);
			// The mode caption stays hidden until DisplayImage has loaded a picture and turns it
			// on.
			m_ivPicture.ShowModeText = false;
			m_content.AddView(m_ivPicture, lp);

			m_btnAccept = new BiomeButton(this, this);
			m_btnAccept.Skin(ACCEPT_SKIN_PATH);
			m_btnAccept.Click += btnAccept_Click;

			m_btnCancel = new BiomeButton(this, this);
			m_btnCancel.Skin(CANCEL_SKIN_PATH);
			m_btnCancel.Click += btnCancel_Click;

			m_btnColor = new BiomeButton(this, this);
			m_btnColor.Skin(DRAW_COLOR_PATH);
			m_btnColor.Click += btnColor_Click;
			// Color and line-size buttons only appear in draw mode. DrawMode shows them, and
			// CropMode and MoveMode hide them again.
			m_btnColor.Visibility = ViewStates.Gone;

			m_btnLineSize = new BiomeButton(this, this);
			m_btnLineSize.Skin(DRAW_LINE_SIZE_PATH);
			m_btnLineSize.Click += btnLineSize_Click;
			m_btnLineSize.Visibility = ViewStates.Gone;

			// The order of the AddView calls sets the left-to-right order: accept, color, line
			// size, cancel.
			m_botLayout = new LinearLayout(this);
			m_botLayout.Orientation = Android.Widget.Orientation.Horizontal;
			m_botLayout.AddView(m_btnAccept, m_buttonParams);
			m_botLayout.AddView(m_btnColor, m_buttonParams);
			m_botLayout.AddView(m_btnLineSize, m_buttonParams);
			m_botLayout.AddView(m_btnCancel, m_buttonParams);

			m_topLayout.AddView(m_botLayout, m_bottomBarLayoutParams);
			// Starts hidden, matching move mode, where the base bottom bar is in use.
			m_botLayout.Visibility = ViewStates.Gone;
		}

		private void btnLineSize_Click(object sender, EventArgs e)
		{
			// The dialog opens with the current stroke. Its positive event is handled by
			// StrokePositiveEvent, which applies the chosen value.
			BiomeLineWeightDialog.Show("", SkinManager.Instance.LoadComponentValue("Dialog\\Drawing\\txt_LineSize").ToString(), m_ivPicture.Stroke, this).PositiveEvent += StrokePositiveEvent;
		}

		private void StrokePositiveEvent(object sender, EventArgs eventArgs)
		{
			BiomeLineWeightDialog dialog = (BiomeLineWeightDialog)sender;
			float strokeSize = dialog.Stroke;

			if (strokeSize == 0) { strokeSize = 1; } // if they use the back button we need to reset the stroke

			if (strokeSize != 0)
			{
				// The current color is saved first and written back after the mode switch, so the
				// user's color stays in effect with the new stroke.
				Color tmpColor = m_ivPicture.DrawColor;
				// Pending edits are committed before the drawing settings change.
				m_ivPicture.CommitChanges();
				DrawMode();
				m_ivPicture.Stroke = strokeSize;
				m_ivPicture.DrawColor = tmpColor;
			}
		}

		private void btnColor_Click(object sender, EventArgs e)
		{
			BiomeColorPickerDialog.Show(
				"",
				SkinManager.Instance.LoadComponentValue("Dialog\\Drawing\\txt_Color").ToString(),
				m_ivPicture.DrawColor,
				this).PositiveEvent += DrawColorPositiveEvent;
		}

        /// <summary>
        /// Clears the view's blob pointer and empties the static scratch path, so a later
        /// Initialize does not rebuild the value from the same file again.
        /// </summary>
        private void clearImageScrath() {
            m_ivPicture.BlobPointer = null;
            m_strPhotoPath = "";
        }

		/// <summary>
		/// Mirror of StrokePositiveEvent. The stroke is saved and restored around the commit and
		/// mode switch, so only the color changes.
		/// </summary>
		private void DrawColorPositiveEvent(object sender, EventArgs eventArgs)
		{
			BiomeColorPickerDialog dialog = (BiomeColorPickerDialog)sender;

			Color color = dialog.CurrentColor;
			float stroke = m_ivPicture.Stroke;
			m_ivPicture.CommitChanges();
			DrawMode();
			m_ivPicture.DrawColor = color;
			m_ivPicture.Stroke = stroke;
		}

		/// <summary>
		/// Which slot each button takes depends on whether a photo already exists. With a
		/// BlobPointer, the capture button goes into m_btn2's bottle and Modify sits at m_btn3.
		/// Without one, Modify goes into the bottle and capture moves to m_btn3.
		/// </summary>
		protected override void SetupBottle()
		{
			base.SetupBottle();

			BiomeButton btnPhoto = null;
			BiomeButton btn2 = null;

			if (m_objValue is BlobPointer)
			{
				btnPhoto = m_btn2.Bottle.AddButton(this); // Third button that displays when the value is a BlobPointer
                btnPhoto.IsAllowedInMore = false; //will be visible only in 2nd spot
				btn2 = m_btn3; // The optional button at the third location
			}
			else
			{
                btn2 = m_btn2.Bottle.AddButton(this);
                btn2.IsAllowedInMore = false; //will be visible only in 2nd spot
				btnPhoto = m_btn3; // Moves photo to very last when displayed
			}

            #region Modify Bottle

            btn2.Skin(MODIFY_PATH);
            btn2.Click += btnModify_Click;

            // Modify gets a horizontal bottle of three sub-buttons, filled below as index 0 crop,
            // 1 rotate, 2 draw.
            btn2.UseBottle(3, BiomeButton.BottleDirection.Horizontal, this, GravityFlags.Bottom);

            btn2.Bottle[0].Skin(CROP_PHOTO_SKIN_PATH);
            btn2.Bottle[0].IsAllowedInMore = false;
            btn2.Bottle[0].Click += btnCrop_Click;

            btn2.Bottle[1].Skin(ROTATE_PHOTO_SKIN_PATH);
            btn2.Bottle[1].IsAllowedInMore = false;
            btn2.Bottle[1].Click += btnRotate_Click;

            btn2.Bottle[2].Skin(DRAW_PATH);
            btn2.Bottle[2].IsAllowedInMore = false;
            btn2.Bottle[2].Click += btnDraw_Click;
            #endregion

            #region Photo Taking Bottle

            btnPhoto.Skin(CAPTURE_PHOTO_SKIN_PATH);
            btnPhoto.Click += m_btnPhoto_Click;
            // Invisible rather than Gone, so the hidden button still keeps its place in the
            // layout.
            if (((AbstractPhotoInputMethod)m_bdtType.InputMethod).PreventTakePhoto)
            {
                btnPhoto.Visibility = ViewStates.Invisible;
            }
            #endregion

            #region Adding a Add More Gallery Images Button
            // The gallery button is only added when taking photos is allowed. i is read before
            // AddButton, so it indexes the new button; with one button already in the bottle, i is
            // 1.
            if (!((AbstractPhotoInputMethod)m_bdtType.InputMethod).PreventTakePhoto) {
                int i = m_btn2.Bottle.Count;
                m_btn2.Bottle.AddButton(this);
                m_btn2.Bottle[i].IsAllowedInMore = true;
                m_btn2.Bottle[i].Skin(BTN_ADD);
                m_btn2.Bottle[i].Click += btn_AddClick;
            }
            #endregion
        }

		private void btn_AddClick(object sender, System.EventArgs e) {
            AddFile();
        }

        /**
        * Method to create an intent for Picking an image from Gallery for a selected document
        * and launch the intent.
        */
        private void AddFile() {
            Intent intent = null;
            //Pictures URL:  content://com.android.providers.media.documents/document/image%3A21 
            if (Build.VERSION.SdkInt >= (BuildVersionCodes)21) {
                intent = new Intent(Intent.ActionPick, Android.Provider.MediaStore.Images.Media.ExternalContentUri);
            } else {
                intent = new Intent(Intent.ActionGetContent);
            }
            intent.SetFlags(ActivityFlags.GrantReadUriPermission);
            intent.SetFlags(ActivityFlags.GrantWriteUriPermission);

            string s = "image/*";
            intent.SetType(s); //filter only images
            StartActivityForResult(intent, REQ_CODE_BROWSE);
        }

        private void btnDraw_Click(object sender, EventArgs e)
        {
            // Without a loaded image the click does nothing.
            if (m_ivPicture.HasImage) //drawing on image
            {
                DrawMode();
            }
        }


        /// <summary>
        /// Opens or closes the crop/rotate/draw bottle attached to the Modify button.
        /// </summary>
        private void btnModify_Click(object sender, EventArgs e)
        {
            ((BiomeButton)sender).ToggleBottle();
        }

        protected override void Dispose(bool _disposing)
		{
			base.Dispose(_disposing);

            if (m_ivPicture != null)
            {
                // The view is detached from m_content before being disposed, then nulled so it is
                // not disposed twice.
                m_content.RemoveView(m_ivPicture);
                m_ivPicture.Dispose();
                m_ivPicture = null;
            }
        }
        protected override void m_btn2_Click(object sender, EventArgs e)
        {
            //Override the click event of the second button
            ShiftBottle();
            // The scroll is only queued before the base click runs, so it takes effect after the
            // base handler has finished.
            base.m_btn2_Click(sender, e);
           
        }
        private void ShiftBottle()
        {
            // A short-lived thread waits 10 ms and then posts the scroll to the UI thread. That
            // lets the current click finish before the bottle moves 30 pixels horizontally.
            Thread t = new Thread(new ThreadStart(() =>
            {
                Thread.Sleep(10);
                RunOnUiThread(() =>
                {
                    m_btn2.Bottle.ScrollTo(30, 0);//move the [modify, crop , rotate, draw] shifting to the left
                });
            }));
            t.Start();
        }
       
		/// <summary>
		/// Hides the base bottom bar, shows the local bar with its color and line-size buttons,
		/// switches the view to drawing and closes both bottles.
		/// </summary>
		private void DrawMode()
		{
			m_bottomBarLayout.Visibility = ViewStates.Gone;
			m_botLayout.Visibility = ViewStates.Visible;
			m_btnColor.Visibility = ViewStates.Visible;
		    m_btnLineSize.Visibility = ViewStates.Visible;
            m_ivPicture.Mode = ImageEditViewMode.Draw;
            m_btn2.HideBottle();
            m_btn3.HideBottle();
        }

		/// <summary>
		/// Same as DrawMode, but the color and line-size buttons stay hidden because they do not
		/// apply to cropping.
		/// </summary>
		private void CropMode()
		{
            m_bottomBarLayout.Visibility = ViewStates.Gone;
			m_btnColor.Visibility = ViewStates.Gone;
		    m_btnLineSize.Visibility = ViewStates.Gone;
			m_botLayout.Visibility = ViewStates.Visible;
			m_ivPicture.Mode = ImageEditViewMode.Crop;
            m_btn2.HideBottle();
            m_btn3.HideBottle();
        }

		/// <summary>
		/// Brings back the base bottom bar and hides the local one. Unlike the other two modes, it
		/// leaves the bottles as they are.
		/// </summary>
		private void MoveMode()
		{
			m_bottomBarLayout.Visibility = ViewStates.Visible;
			m_botLayout.Visibility = ViewStates.Gone;
			m_btnColor.Visibility = ViewStates.Gone;
		    m_btnLineSize.Visibility = ViewStates.Gone;
			m_ivPicture.Mode = ImageEditViewMode.Move;
		}

        private void btnAccept_Click(object sender, EventArgs e)
        {
			// The applied matrix is reset before saving. After the save the page returns to move
			// mode.
			m_ivPicture.ResetAppliedMatrix();
			SaveImage();
			MoveMode();
		}

		/// <summary>
		/// Runs only when a bitmap is loaded. EXIF tags are read from the existing drawing stream,
		/// the bitmap is written over it as JPEG at the blob's compression quality, the tags are
		/// read from the new bytes, and the old tags are copied onto them and saved.
		/// </summary>
		private void SaveImage()
		{
			if (m_ivPicture.Bitmap != null)
			{
				BlobManager bm = MobileCoreController.GetInstance().BlobManager;
				BlobPointer bp = m_objValue as BlobPointer;

				this.m_ivPicture.CommitChanges();
				if (bm.LoadBlob(bp, ImageStoreFileType.Drawing, MediaReferenceType.Stream))
				{
					using (bp.DrawingMediaReference.MediaStream)
					{
						if (bp.DrawingMediaReference.MediaStream != null)
						{
							Stream stream = bp.DrawingMediaReference.MediaStream;
							// Each read or write leaves the stream position at the end, so every
							// step rewinds to the start first.
							stream.Seek(0, SeekOrigin.Begin);
							TagLib.Image.File exifImage = ImageHelper.GetExifImageTag(stream, bp);
							stream.Seek(0, SeekOrigin.Begin);
							ImageHelper.SaveBitmap(m_ivPicture.Bitmap, stream, NorreRex.Helpers.ImageFormat.Jpeg, bm.GetCompressionQuality(bp));
							stream.Seek(0, SeekOrigin.Begin);
							TagLib.Image.File modified = ImageHelper.GetExifImageTag(stream, bp);

							if (modified != null && exifImage != null)
							{
								modified.CopyFrom(exifImage);
								modified.Save();
							}
						}
					}
					// The using block has already disposed the stream. Clearing the reference
					// makes the next LoadBlob open a fresh one.
					bp.DrawingMediaReference.MediaStream = null;
				}
				else
				{
					TraceFileHelper.Exception("Media Stream is null");
				}
			}
		}

		/// <summary>
		/// Overrides the input method last used.
		/// </summary>
		protected override bool OverrideLastUsed()
		{
			return true;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Leaves crop or draw mode without calling SaveImage, so nothing is written to the
			// blob.
			if(m_ivPicture.HasImage)
			{
				MoveMode();
			}
		}

        private void btnRotate_Click(object sender, EventArgs e)
        {
            if (!m_ivPicture.HasImage)
            {
                return;
            }
            // Each press turns the image 90 degrees and saves it at once; four presses bring it
            // back to the starting orientation.
            m_ivPicture.Rotate(90f);
            SaveImage();
        }

        private void btnCrop_Click(object sender, EventArgs e)
        {
            if (m_ivPicture.HasImage)
            {
                CropMode();
            }
        }

        protected override void DoneLoading(object sender, RunWorkerCompletedEventArgs e)
        {
            base.DoneLoading(sender, e);

            // The camera opens automatically only when the page has no value yet and the input
            // method asks for it.
            if (m_objValue == null && ((SinglePhotoInputMethod)m_aqtQuestionType.BiomeDataType.InputMethod).AutoStartCamera)
            {
                ShowCamera();
            }
        }

		private void m_btnPhoto_Click(object sender, EventArgs e)
		{
			ShowCamera();
		}

		protected override string GetLastUsedDefaultButtonName()
		{
			return CAPTURE_PHOTO_SKIN_PATH;
		}

		/// <summary>
		/// Pages the init.
		/// </summary>
		/// <param name="_psState">State of the ps.</param>
		protected override void Initialize(NorreRex.UI.ControlLayer.Pages.PageState _psState)
		{
			// There are three cases. A non-empty scratch path means a capture finished before the
			// page was rebuilt, so a BlobPointer is rebuilt from it and the scratch path is
			// cleared. A previous path with no scratch path only logs. Otherwise both are set to
			// the scratch path, which is empty in that branch.
			base.Initialize(_psState);
            this.Action("Initialize", "Called");
            var saveM = _psState.GetInputParam(m_strFieldName);
            if (saveM != null) {
                this.Action("---having saved state m_strFieldName: " + m_strFieldName + " value: " + saveM.ToString());
            } else {
                this.Action("---no saved state for m_strFieldName: " + m_strFieldName);
            }
            if (m_strPhotoPath != "") { // If a scratch image exists due to a page redraw, lets reuse it.
                BlobManager bm = MobileCoreController.GetInstance().BlobManager;

                System.IO.FileInfo fi = new System.IO.FileInfo(m_strPhotoPath);

                TraceFileHelper.Warning("!!!! Readonly is " + fi.IsReadOnly.ToString());
                m_objValue = new BlobPointer(MIMETypes.JPG);
                ((BlobPointer)m_objValue).MediaSource = MediaSource.Camera;
                ((BlobPointer)m_objValue).OriginalMediaReference.FileLocation = m_strPhotoPath;
                ((BlobPointer)m_objValue).OriginalMediaReference.IsTemp = true;
                ((BlobPointer)m_objValue).SetConstraints(m_aqtQuestionType, (AbstractDocument)Document, (AbstractDocumentType)DocumentType); //setup for vaulting here
                // Hacky bit to make the compression bitrate remain the same when doing a drawing for the same BlobPointer
                bm.SetBlobCompressionQuality((BlobPointer)m_objValue, bm.GetCompressionQuality((BlobPointer)m_objValue));
                bm.PrepBlob((BlobPointer)m_objValue, false, true);
                this.Action("Initialize", "using image that was scratched at " + m_strPhotoPath);
                clearImageScrath(); // clean up memory and change state
            }
            else if (m_strPreviousPhotoPath != "") { // If scratch exist but no scratch to put in scratch [return from a save] lets load it from blob manager.
                BlobManager bm = MobileCoreController.GetInstance().BlobManager;
                // The saved page value is deserialized and its drawing checked in memory. Both
                // outcomes only write log entries and leave m_objValue as it is.
                if ((saveM != null) && (CheckBlob(bm, BlobPointer.FromXML((string)saveM as string), ImageStoreFileType.Drawing, MediaReferenceType.InMemory))) {
                    this.Action("Initialize", "We have m_strPreviousPhotoPath: " + m_strPreviousPhotoPath + " and SavedValue from _psState (" + (saveM as string) + ") - but we are not messing with state..." );
                    this.Action("Initialize", "m_strPhotoPath should: " + m_strPhotoPath );
                    this.Action("Initialize", "m_objValue should: " + m_objValue );
                } else { //or we revert back to the original if saved value is not set
                    this.Action("Initialize", "Body - Clearing image scratch pad: " + m_strPreviousPhotoPath);
                }
            } else { //else, first time on this screen
                m_strPreviousPhotoPath = m_strPhotoPath;
            }
            base.GetPageInputParam(ref m_objValue, m_strFieldName); //Page Base Retrieval does set the value
            
            if (((BlobPointer)m_objValue) != null) {
                this.Action("---exiting Initialize as  we have an image path: " + m_strPhotoPath + " set into objValue");
            } else {
                this.Action("---exiting Initialize without image path: " + m_strPhotoPath + " set into objValue" );
            }
        }

		/// <summary>
		/// Background Loading Function
		/// </summary>
		protected override void Loading(object sender, DoWorkEventArgs e)
		{
			// Runs on the page's background worker, after the base loading.
			base.Loading(sender, e);
            LoadImageFromBlob();
		}

		private void ShowCamera()
		{
			StartCamera();
		}

		/// <summary>
		/// Loads the image from blob.
		/// </summary>
		private void LoadImageFromBlob()
		{
			// Uses the blob's in-memory drawing if there is one, or else a placeholder image.
			// Display is posted to the UI thread because this runs on worker threads (Loading and
			// both GetPhotoFrom handlers).
			try
			{
				if (m_objValue != null)
				{
					BlobManager bm = MobileCoreController.GetInstance().BlobManager;

                    Bitmap bmp;

                    if (CheckBlob(bm, (BlobPointer)m_objValue, ImageStoreFileType.Drawing, MediaReferenceType.InMemory))
                    {
                        // The blob's in-memory reference is cleared after the bitmap is taken, so
                        // the blob no longer holds the bitmap.
                        bmp = ((BlobPointer)m_objValue).DrawingMediaReference.InMemoryObject as Bitmap;
                        ((BlobPointer)m_objValue).DrawingMediaReference.InMemoryObject = null;
                    }
                    else
                    {
                        bmp = LoadDefaultImage("Misc\\MediaFile\\img_PhotoPlaceholder");
                    }
                    if (bmp != null) {
                        RunOnUiThread (() =>
						{
							DisplayImage(bmp);
						});
					}
				}
            }
            catch (OutOfMemoryException) {
                // Running out of memory while decoding shows an error dialog, posted to the UI
                // thread. No bitmap is displayed in that case.
                RunOnUiThread (() =>
				{
                    BiomeMessageDialog.Show(LoadComponent("Dialog\\Message\\ImageScaling\\txt_ErrorImageToLarge").ToString(),
						LoadComponent("Dialog\\Message\\ImageScaling\\txt_ErrorImageToLargeCaption").ToString(),
						BiomeMessageDialog.Buttons.OK,
						BiomeMessageDialog.Mode.Error, this);
				});
            }
        }

		/// <summary>
		/// Displays the image.
		/// </summary>
		/// <param name="_bmp">The _BMP.</param>
		private void DisplayImage(Bitmap _bmp)
		{
			// The old bitmap is disposed before the new one is loaded. Load failures are only
			// logged. The caption and redraw happen even when _bmp is null.
			if (_bmp != null)
			{
				try
				{
                    if (m_ivPicture.Bitmap != null)
                    {
                        m_ivPicture.Bitmap.Dispose();
                    }
					m_ivPicture.Load(_bmp);
                }
                catch (Exception _ex)
				{
					TraceFileHelper.Exception(_ex);
				}
			}

			m_ivPicture.ShowModeText = true;
			m_ivPicture.Invalidate();
		}

		#endregion
		protected override PageParameterDictionary FormulateOutput()
		{
			PageParameterDictionary ppdOut = new PageParameterDictionary();
			// The output is a single entry keyed by the field name, and its value may be null.
			ppdOut.AddInputParameter(m_strFieldName, m_objValue);
            return ppdOut;
		}

		protected override void SetForReentry()
		{
		}

		/// <summary>
		/// Called when photo access is granted.
		/// </summary>
		protected override void PermissionGranted()
		{
			// Same entry point that StartCamera uses when the permission is already held.
			StartCameraInternal();
		}

		/// <summary>
		/// Called when photo access is denied.
		/// </summary>
		protected override void PermissionDenied()
		{
			TraceFileHelper.Exception("Access to the camera is denied");
        }

		/// <summary>
		/// Check permissions and starts the camera
		/// </summary>
		public void StartCamera()
		{
			// When the permission is missing, the result comes back through PermissionGranted or
			// PermissionDenied.
			if (HavePermission(Android.Manifest.Permission.Camera))
			{
				StartCameraInternal ();
			}
			else
			{
				GetCameraPermission();
			}
		}
        /// <summary>
        /// Starts the camera in legacy mode
        /// </summary>
        public void StartCameraLegacy() {
            try {
                m_strPhotoPath = FileSystem.CreatePublicFile(this.ApplicationContext, System.Guid.NewGuid().ToString() + ".jpg", true);

                if (((Bitmap)m_ivPicture.Bitmap) == null) {
                    // The fallback path is only replaced when no image is shown, so an existing
                    // photo stays the fallback for an empty capture.
                    m_strPreviousPhotoPath = m_strPhotoPath;
                }

                File file = new File(m_strPhotoPath);

                try {
                    if (!file.Exists()) {
                        // This throw is logged by the inner catch, rethrown, and logged again by
                        // the outer catch, so the camera is not launched.
                        throw new System.IO.FileNotFoundException(string.Format("Could not find temporary file {0}", m_strPhotoPath));
                    }
                } catch (Exception e) {
                    TraceFileHelper.Exception("Could not create photo file {0}. \r\n{1}", m_strPhotoPath, e.ToString());
                    throw;
                }

                Android.Net.Uri path = Android.Net.Uri.FromFile(file);

                Intent intent = new Intent(MediaStore.ActionImageCapture);
                intent.PutExtra(MediaStore.ExtraOutput, path);

                this.StartActivityForResult(intent, REQ_CODE_PICTURE);
            } catch (Exception exception) {
                TraceFileHelper.Exception(exception);
            }
        }
        /// <summary>
        /// Starts the camera via an intent.
        /// </summary>
        private void StartCameraInternal() {
            Intent intent = new Intent(MediaStore.ActionImageCapture);

            // NOT NEEDED IN NEWER PHONES
            if (Build.VERSION.SdkInt < BuildVersionCodes.Base11 && intent.ResolveActivity(ApplicationContext.PackageManager) == null) {
                TraceFileHelper.Warning("Unable to resolve camera activity, ResolveAcitivity returned null");
                return;
            }
            try {
                // The photo goes into the app's external Pictures directory under a GUID name, for
                // example a GUID followed by .jpg.
                File photoDir = ApplicationContext.GetExternalFilesDir(Environment.DirectoryPictures);
                File photoFile = new File(photoDir, String.Format("{0}.jpg", System.Guid.NewGuid()));

                if (photoFile != null) {
                    using (File mediaStorageDir = new File(photoDir, string.Empty)) {
                        // mediaStorageDir points at photoDir itself. The directory is created when
                        // missing, and failing to create it ends in the IOException catch.
                        if (!mediaStorageDir.Exists() && !mediaStorageDir.Mkdirs()) {
                            throw new System.IO.IOException("Couldn't create directory, have you added the WRITE_EXTERNAL_STORAGE permission?");
                        }
                        m_strPhotoPath = photoFile.AbsolutePath;

                        // As in the legacy path, the fallback path only follows the new file when
                        // no image is loaded.
                        if (((Bitmap)m_ivPicture.Bitmap) == null) {
                            m_strPreviousPhotoPath = m_strPhotoPath;
                        }
                    }
                }

                Android.Net.Uri photoURI = FileProvider.GetUriForFile(ApplicationContext, ApplicationContext.PackageName + ".provider", photoFile);
                
                intent.SetFlags(ActivityFlags.GrantReadUriPermission);
                intent.SetFlags(ActivityFlags.GrantWriteUriPermission);
                intent.PutExtra(MediaStore.ExtraOutput, photoURI);

                // On API 19 and below, every activity that can handle the intent is explicitly
                // granted read and write access to the output Uri.
                if ((int)Build.VERSION.SdkInt <= 19)
                {
                    IList<Android.Content.PM.ResolveInfo> resInfoList = ApplicationContext.PackageManager.QueryIntentActivities(intent, Android.Content.PM.PackageInfoFlags.MatchDefaultOnly);
                    foreach (var resolveInfo in resInfoList)
                    {
                        string packageName = resolveInfo.ActivityInfo.PackageName;
                        ApplicationContext.GrantUriPermission(packageName, photoURI, ActivityFlags.GrantWriteUriPermission | ActivityFlags.GrantReadUriPermission);
                    }
                }

                this.StartActivityForResult(intent, REQ_CODE_PICTURE);
            } catch (System.IO.IOException e) {
                TraceFileHelper.Exception(e);
                // Error occurred while creating the File
            }
        }

		/// <summary>
		/// Called from ActivityHandler when photo taken
		/// </summary> 
		protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent intent)
		{
			base.OnActivityResult(requestCode, resultCode, intent);
            // A camera result is processed for anything other than Canceled, while a gallery
            // result needs Ok and a non-null intent. The loading dialog shown here is hidden in
            // the worker's finally block.
            if ((requestCode == REQ_CODE_PICTURE) && (resultCode != Android.App.Result.Canceled))
			{
				TraceFileHelper.Verbose("Photo returned from Camera.");
				NormelorLoadingDialog.Show(LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputPhoto\\txt_MessageAquiringPhoto").ToString(), this);

				PagedBiomeBackgroundWorker bw = new PagedBiomeBackgroundWorker(this);
				bw.DoWork += GetPhotoFromCamera;
				bw.RunWorkerCompleted += backgroundWorker_RunWorkerCompleted;
				bw.RunWorkerAsync(intent);

			}
            else if (requestCode == REQ_CODE_BROWSE && resultCode == Android.App.Result.Ok && (intent != null))
            {
                TraceFileHelper.Verbose("Photo returned from Gallery.");
                NormelorLoadingDialog.Show(LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputPhoto\\txt_MessageAquiringPhoto").ToString(), this);

                m_galleryUri = intent.Data; // we have to put this in the page on return for android 11 bug

                PagedBiomeBackgroundWorker bw = new PagedBiomeBackgroundWorker(this);
                bw.DoWork += GetPhotoFromGallery;
                bw.RunWorkerCompleted += backgroundWorker_RunWorkerCompleted;
                bw.RunWorkerAsync(intent);
            }
		}


        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Completion only logs the worker's error, which is null when the work succeeded.
			TraceFileHelper.Debug("Worker Completed {0}", e.Error);
		}


        private void GetPhotoFromCamera(object sender, DoWorkEventArgs e)
        {
            try
            {
                TraceFileHelper.Verbose("Get Photo From Camera");

                // Captured before m_objValue is replaced, so auto-accept applies only to the first
                // photo for this input.
                bool isNewPhoto = m_objValue == null;

                // May throw when the file is missing, or switch m_strPhotoPath to the previous
                // photo when the new file is empty.
                ValidatePhotoFilePath();
                BlobManager bm = MobileCoreController.GetInstance().BlobManager;

                System.IO.FileInfo fi = new System.IO.FileInfo(m_strPhotoPath);

                TraceFileHelper.Warning("!!!! Readonly is " + fi.IsReadOnly.ToString());
                try {
                    BlobManager.AdjustForRotatedCameras(m_strPhotoPath);
                } catch (Exception ex) {
                    TraceFileHelper.Exception(ex);
                    // If adjusting fails, the file is copied beside the original with a "new_"
                    // prefix and the adjustment retried on the copy; /x/abc.jpg becomes
                    // /x/new_abc.jpg. A second failure is only logged.
                    System.IO.FileInfo sourceFileInfo = new System.IO.FileInfo(m_strPhotoPath);
                    string sourcedirName = sourceFileInfo.DirectoryName;
                    string fileName = sourceFileInfo.Name;
                    string destfilename = System.IO.Path.Combine(sourcedirName, "new_" + fileName);
                    System.IO.File.Copy(m_strPhotoPath, destfilename); //to write needed to change file to copy local copy since the camera will not let us change a shadow file
                    m_strPhotoPath = destfilename;
                    try {
                        BlobManager.AdjustForRotatedCameras(m_strPhotoPath);
                    } catch (Exception ) {
                        TraceFileHelper.Warning("Failed to adjust image");
                    }
                }
                // The new BlobPointer points at the temporary file and replaces any previous
                // value.
                m_objValue = new BlobPointer(MIMETypes.JPG);
                ((BlobPointer)m_objValue).MediaSource = MediaSource.Camera;
                ((BlobPointer)m_objValue).OriginalMediaReference.FileLocation = m_strPhotoPath;
                ((BlobPointer)m_objValue).OriginalMediaReference.IsTemp = true;
                TraceFileHelper.Verbose("New blob location: " + m_strPhotoPath);
                TraceFileHelper.Verbose("PrepBlob");
                ((BlobPointer)m_objValue).SetConstraints(m_aqtQuestionType, (AbstractDocument)Document, (AbstractDocumentType)DocumentType); //setup for vaulting here
                bm.PrepBlob((BlobPointer)m_objValue, false, true);

                // If this is the first time we're processing this Input, flag to not do load the image from the blob
                if (isNewPhoto && ((SinglePhotoInputMethod)m_aqtQuestionType.BiomeDataType.InputMethod).AutoAcceptPhoto)
                {
                    // Auto-accept moves straight to the next page without reloading. Otherwise
                    // LoadImageFromBlob shows the new image.
                    Next();
                }
                else
                {
                    LoadImageFromBlob();
                }
            }
            catch (OutOfMemoryException)
			{
				// hide the loading screen
				NormelorLoadingDialog.Hide();

				// show the dialog
				BiomeMessageDialog.Show(
					SkinManager.Instance.LoadComponentValue("Dialog\\Message\\ImageScaling\\txt_ErrorImageToLarge").ToString(),
					SkinManager.Instance.LoadComponentValue("Dialog\\Message\\ImageScaling\\txt_ErrorImageToLargeCaption").ToString(),
					BiomeMessageDialog.Buttons.OK,
					BiomeMessageDialog.Mode.Error, PageController.Instance.CurrentPage);
			}
			catch (Exception ex)
			{
				TraceFileHelper.Exception(ex);
			}
			finally
			{
				// hide the loading screen
				NormelorLoadingDialog.Hide();
				// Forces a collection after the large bitmap work, whichever way the handler
				// ended.
				GC.Collect();
			}
		}

        /// <summary>
        /// Copies the image from m_galleryUri, in 1024-byte chunks until Read returns 0, into a new
        /// public file with a GUID .jpg name, and returns that file's path.
        /// </summary>
        private string CopyGalleryFile(Android.Net.Uri _uri) {
                string scratchCameraImg = FileSystem.GetPublicFilePath(this.ApplicationContext, System.Guid.NewGuid().ToString()  + ".jpg");
                using (Stream iStream = ContentResolver.OpenInputStream(m_galleryUri)) {
                    using (FileStream oStream = System.IO.File.Create(scratchCameraImg)) {
                        byte[] buffer = new byte[1024];
                        int len;
                        while ((len = iStream.Read(buffer, 0, 1024)) > 0) {
                        oStream.Write(buffer, 0, len);
                        }
                    }
                }
                return scratchCameraImg;
        }

        private void GetPhotoFromGallery(object sender, DoWorkEventArgs e) 
        {
            try {
                TraceFileHelper.Verbose("Get Photo From Gallery");
                // Same flow as GetPhotoFromCamera, with two differences: it works on a local copy
                // of the chosen image, and it marks the source as the file system.
                bool isNewPhoto = m_objValue == null;

                // The local copy gives the blob a readable file path, which the picked content Uri
                // by itself does not.
                m_strPhotoPath = CopyGalleryFile(m_galleryUri); //copy image to local file

                ValidatePhotoFilePath();
                BlobManager bm = MobileCoreController.GetInstance().BlobManager;

                System.IO.FileInfo fi = new System.IO.FileInfo(m_strPhotoPath);

                TraceFileHelper.Warning("!!!! Readonly is " + fi.IsReadOnly.ToString());
                m_objValue = new BlobPointer(MIMETypes.JPG);
                ((BlobPointer)m_objValue).MediaSource = MediaSource.FileSystem;
                ((BlobPointer)m_objValue).OriginalMediaReference.FileLocation = m_strPhotoPath;
                ((BlobPointer)m_objValue).OriginalMediaReference.IsTemp = true;
                TraceFileHelper.Verbose("New blob location: " + m_strPhotoPath);
                TraceFileHelper.Verbose("PrepBlob");
                ((BlobPointer)m_objValue).SetConstraints(m_aqtQuestionType, (AbstractDocument)Document, (AbstractDocumentType)this.DocumentType); //setup for vaulting here
                bm.PrepBlob((BlobPointer)m_objValue, false, true);

                // If this is the first time we're processing this Input, flag to not do load the image from the blob
                if (isNewPhoto && ((SinglePhotoInputMethod)m_aqtQuestionType.BiomeDataType.InputMethod).AutoAcceptPhoto)
                {
                    Next();
                }
                else
                {
                    LoadImageFromBlob();
                }
            }
            catch (OutOfMemoryException ) {
                // hide the loading screen
                NormelorLoadingDialog.Hide();

                // show the dialog
                BiomeMessageDialog.Show(
                    SkinManager.Instance.LoadComponentValue("Dialog\\Message\\ImageScaling\\txt_ErrorImageToLarge").ToString(),
                    SkinManager.Instance.LoadComponentValue("Dialog\\Message\\ImageScaling\\txt_ErrorImageToLargeCaption").ToString(),
                    BiomeMessageDialog.Buttons.OK,
                    BiomeMessageDialog.Mode.Error, PageController.Instance.CurrentPage);
            }
            catch (Exception ex) {
                TraceFileHelper.Exception(ex);
            }
            finally {
                // hide the loading screen
                NormelorLoadingDialog.Hide();
                GC.Collect();
            }
        }

        /// <summary>
        /// Throws when the path is empty or the file is missing. Example: new /p/b.jpg has length 0
        /// and previous /p/a.jpg exists, so the path reverts to a.jpg. Otherwise the current path
        /// becomes the new fallback.
        /// </summary>
        private void ValidatePhotoFilePath()
		{
			if (string.IsNullOrEmpty(m_strPhotoPath))
			{
				throw new Exception("Photo File Path was null or empty.");
			}

			File photoFile = new File(m_strPhotoPath);

			if(!photoFile.Exists())
			{
				throw new Exception(m_strPhotoPath + " didn't exist after camera.");
			}

			// When the path already equals the previous path, an empty file is not treated as a
			// failed capture. It takes the else branch and is accepted.
			if (m_strPhotoPath != m_strPreviousPhotoPath &&
				photoFile.Length() == 0)
			{
				File previousPhoto = new File(m_strPreviousPhotoPath);
				if (!previousPhoto.Exists())
				{
					throw new Exception(m_strPreviousPhotoPath + " previous photo didn't exist after camera.");
				}
				m_strPhotoPath = m_strPreviousPhotoPath;
			}
			else
			{
				m_strPreviousPhotoPath = m_strPhotoPath;
			}
            TraceFileHelper.Verbose("Photo file length: " + photoFile.Length());
		}
	}
}
