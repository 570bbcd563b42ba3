/*
 * Shows a page for browsing reference images: the page parameter USER_INPUT_REF_MEDIA supplies a
 * dictionary of blob pointers, and the active ones become an ordered list. CreateLayout stacks a
 * full-size ImageEditView under a HorizontalImageBar thumbnail strip, Initialize fills the list
 * and strip, and ShowImage loads one blob as a bitmap through the BlobManager and hands it to
 * DisplayImage on the UI thread. The previous and next buttons and taps in the strip move
 * m_imageIndex and call ShowImage, while ButtonState enables each button only where a neighbouring
 * image exists. The media button hides or shows the strip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.InterfaceLayer.ImageEditView;
using NorreRex.Controllers;
using ZXing;
using ZXing.Mobile;

namespace com.dalvitor.InterfaceLayer.Pages
{
    /// <summary>
    /// Handling orientation, layout and size changes in the activity stops Android recreating it on
    /// rotation, so the loaded bitmap and index survive.
    /// </summary>
    [Activity(Label = "Touch Mobile", MainLauncher = false, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenLayout | ConfigChanges.ScreenSize)]
    public class pRefMedia : NorreRex.UI.InterfaceLayer.Pages.FourButtonPage
    {
        // UI elements
        private ImageEditView m_ivPicture;

        /// <summary>
        /// Active pointers only, in the dictionary's enumeration order; every navigation index
        /// refers to this list.
        /// </summary>
        protected List<BlobPointer> m_listBlobPointers;
        protected BiomeDictionary<BlobPointer> m_dicRefMedia;
        /// <summary>
        /// Index of the shown image, 0 by default.
        /// </summary>
        protected int m_imageIndex;

        // page percentages
        private const float CONTENT_FULL = .84f;
        /// <summary>
        /// Content weights are .84 of the page in portrait and .81 in landscape, next to header
        /// weights of .04 and .05.
        /// </summary>
        private const float CONTENT_FULL_L = .81f;
        // UI buttons
        NorreRex.UI.InterfaceLayer.HorizontalImageBar m_horizontalImageBar;
        /// <summary>
        /// True while the thumbnail strip is visible, which it is when the page opens.
        /// </summary>
        private Boolean m_bToggleScroll = true;

        #region Initialization
        public pRefMedia()
        {
        }
        public pRefMedia(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Creates the layout.
        /// </summary>
        protected override void CreateLayout()
        {
            base.CreateLayout();

            m_bAllowBackPath = false;

            // The picture fills the frame and the strip is added after it with bottom gravity, so
            // the strip draws over the lower edge of the picture.
            FrameLayout.LayoutParams flpFill = new FrameLayout.LayoutParams(
                ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

            m_ivPicture = new ImageEditView(this);
            m_ivPicture.ShowModeText = false;
            FrameLayout flContent = new FrameLayout(this);
            flContent.AddView(m_ivPicture, flpFill);

            FrameLayout.LayoutParams flpGallery = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, GravityFlags.Bottom);
            m_horizontalImageBar = new NorreRex.UI.InterfaceLayer.HorizontalImageBar(this);
            flContent.AddView(m_horizontalImageBar, flpGallery);


            // content frame
            LinearLayout.LayoutParams llLayout = new LinearLayout.LayoutParams(
                ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            m_content.AddView(flContent, llLayout);

            // Only the previous button is wired here; the media and next buttons reach this page
            // through the overridden m_btn2_Click and NextButtonClick.
            m_btn3.Click += new EventHandler(this.m_btn3_Click);

            SetHeaderColor(PageHeader.Mode.Color);
            SetTopHeaderText((string)SkinManager.Instance.LoadComponentValue(
                    @"PageBase\TwoButtonPage\FourButtonPage\pInputBase\pRefMedia\txt_PageName"));
        }
        protected override void Dispose(bool _disposing)
        {
            base.Dispose(_disposing);

            // The strip subscription made in Initialize is removed before the strip is disposed.
            if (m_horizontalImageBar != null)
            {
                m_horizontalImageBar.OnSelectImage -= new EventHandler(this.ImageSelected);
                m_horizontalImageBar.Dispose();
            }
            if (m_ivPicture != null)
            {
                m_ivPicture.Dispose();
            }
        }

        protected override void Initialize(PageState _psState)
        {
            base.Initialize(_psState);
            try
            {
                
                // create new blobpointer list
                m_listBlobPointers = new List<BlobPointer>();

                // When GetPageParam reports no dictionary, or the dictionary is empty, the list
                // stays empty and the strip is neither filled nor subscribed to.
                if(GetPageParam<BiomeDictionary<BlobPointer>>(ref m_dicRefMedia, "USER_INPUT_REF_MEDIA"))
                {
                    if (m_dicRefMedia.Count > 0)
                    {
                        foreach (BlobPointer bp in m_dicRefMedia.Values)
                        {
                            // Inactive pointers are skipped, so list positions can differ from
                            // dictionary positions.
                            if (bp.Active)
                            {
                                //only add 
                                m_listBlobPointers.Add(bp);
                            }
                        }
                        m_horizontalImageBar.SetupImageButtons(m_listBlobPointers, m_imageIndex);
                        m_horizontalImageBar.OnSelectImage += new EventHandler(this.ImageSelected);
                    }
                }
            }
            catch (System.OutOfMemoryException)
            {
                // After an out-of-memory failure a garbage collection is forced and the
                // too-large-image message is shown on the UI thread; the page still goes on to
                // ShowImage.
                System.GC.Collect();
                // The bitmap is to large, let the user know
                RunOnUiThread(() =>
                {
                    BiomeMessageDialog.Show((string)LoadComponent(BiomeComponent.DIALOG_MESSAGE_IMAGESCALING, "txt_ErrorImageToLarge"), (string)LoadComponent(BiomeComponent.DIALOG_MESSAGE_IMAGESCALING, "txt_ErrorImageToLargeCaption"), BiomeMessageDialog.Buttons.OkOnly, BiomeBaseDialog.Mode.Failure, this);
                });
            }

            // Runs even when loading failed; with an empty list ShowImage only disables both
            // buttons.
            ShowImage(m_imageIndex);
        }
       
        protected override void LoadSkinComponents()
        {
            //setup layout paths
            m_btn2.Skin( @"PageBase\TwoButtonPage\FourButtonPage\pInputBase\pRefMedia\btn_Media");
            m_btn3.Skin( @"PageBase\TwoButtonPage\FourButtonPage\pInputBase\pRefMedia\btn_Previous");
            m_btn4.Skin( @"PageBase\TwoButtonPage\FourButtonPage\pInputBase\pRefMedia\btn_Next");
           
            // The same background colour is loaded for the content area and, on the next line, for
            // the top layout.
            Color color = (Color)SkinManager.Instance.LoadComponentValue(@"PageBase\TwoButtonPage\FourButtonPage\pInputBase\pRefMedia\color_Background");
            m_content.SetBackgroundColor(color);

            m_topLayout.SetBackgroundColor((Color)SkinManager.Instance.LoadComponentValue(@"PageBase\TwoButtonPage\FourButtonPage\pInputBase\pRefMedia\color_Background"));
        }

        protected override void DoneLoading(object sender, RunWorkerCompletedEventArgs e)
        {
            // When loading finishes the strip's buttons are resized to match m_btn1's current
            // width and height.
            NorreRex.UI.InterfaceLayer.Dialogs.NormelorLoadingDialog.Hide();
            if(m_horizontalImageBar != null)
                m_horizontalImageBar.ReadjustButtonSize(this.m_btn1.Width, this.m_btn1.Height);
        }

        /// <summary>
        /// Shows the image.
        /// </summary>
        /// <param name="_index">The _index.</param>
        private void ShowImage(int _index)
        {

            // Example with three images: _index 2 passes the check Count - 1 >= _index (2 >= 2)
            // while 3 does not, and then nothing loads although ButtonState has already run.
            try
            {
                // Set Button State
                ButtonState(_index);

                // Must have at least one image to load
                if (this.m_listBlobPointers != null && m_listBlobPointers.Count - 1 >= _index)
                {
                    // let the selector known which one is selected
                    // (may make the change later)
                    m_horizontalImageBar.SelectImage(_index);

                    // get a reference to the blob manager
                    BlobManager bm = MobileCoreController.GetInstance().BlobManager;

                    // variable to hold the blobpointer
                    BlobPointer bp = m_listBlobPointers[_index];

                    // Forcing a collection before loading releases unreferenced earlier bitmaps
                    // first.
                    GC.Collect();
                    // Try to load the image
                    if (bp != null && bm.LoadBlob(bp, ImageStoreFileType.Drawing, MediaReferenceType.Path))
                    {
						// The bitmap is taken out of the pointer and the pointer's reference
						// cleared, so the pointer no longer keeps it alive; DisplayImage disposes
						// the view's previous bitmap when the next one loads.
						Bitmap bmp = bp.DrawingMediaReference.InMemoryObject as Bitmap;
                        bp.DrawingMediaReference.InMemoryObject = null;

                        // Move to UI thread to display
                        RunOnUiThread(() =>
                        {
                            DisplayImage(bmp);
                        });
                    }
                }
            }
            catch (System.OutOfMemoryException)
            {
                // The bitmap is to large, let the user know
                RunOnUiThread(() =>
                {
                    BiomeMessageDialog.Show((string)LoadComponent(@"Dialog\Message\ImageScaling\txt_ErrorImageToLarge"), (string)LoadComponent(@"Dialog\Message\ImageScaling\txt_ErrorImageToLargeCaption"), BiomeMessageDialog.Buttons.OkOnly, BiomeBaseDialog.Mode.Failure, this);
                });
            }
        }

        /// <summary>
        /// Displays the image.
        /// </summary>
        /// <param name="_bmp">The _BMP.</param>
        private void DisplayImage(Bitmap _bmp)
        {
            // The old bitmap is disposed before the new one is loaded; a null bitmap leaves the
            // current picture in place, but the view is still invalidated.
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
                catch (System.Exception e)
                {
                    TraceFileHelper.Exception(e);
                }
            }
            m_ivPicture.Invalidate();
        }
        #endregion

        #region UpdateUI
        protected override LinearLayout.LayoutParams HeaderParamPortrait()
        {
            // A height of 0 with a weight lets the parent LinearLayout share its height out by
            // weight.
            return new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0,
                    .04f);
        }

        protected override LinearLayout.LayoutParams HeaderParamLandscape()
        {
            return new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0,
                .05f);
        }

        protected override LinearLayout.LayoutParams ContentParamPortrait()
        {
            return new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0,
                CONTENT_FULL);
        }

        protected override LinearLayout.LayoutParams ContentParamLandscape()
        {
            return new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0,
                CONTENT_FULL_L);
        }

        /// <summary>
        /// Controls button state.
        /// </summary>
        /// <param name="_index">The _index.</param>
        private void ButtonState(int _index)
        {
            // With three images: index 0 disables previous only, index 1 enables both, index 2
            // disables next only. A single image at index 0, or an empty list, disables both.
            if (m_listBlobPointers.Count > 0)
            {
                if (_index <= 0)
                {
                    // Disable previous button
                    m_btn3.Enabled = false;
                }
                else
                {
                    m_btn3.Enabled = true;
                }

                if (_index == m_listBlobPointers.Count - 1)
                {
                    // Disable next button
                    m_btn4.Enabled = false;
                }
                else
                {
                    m_btn4.Enabled = true;
                }
            }
            else
            {
                m_btn3.Enabled = false;
                m_btn4.Enabled = false;
            }

        }


        /// <summary>
        /// Shows the next.
        /// </summary>
        private void NextImage()
        {
            // With three images and m_imageIndex 2, the new index 3 fails the bound and nothing
            // changes, which matches the disabled next button.
            int index = this.m_imageIndex + 1;

            if (index < m_listBlobPointers.Count && index >= 0)
            {
                this.m_imageIndex = index;

                // Show next image
                ShowImage(index);
            }
        }

        /// <summary>
        /// Shows the preview.
        /// </summary>
        private void PrevImage()
        {
            // The new index must be at least 0 and below the last position; from m_imageIndex 2 of
            // three images, 1 passes (2 > 1) and is shown.
            int index = this.m_imageIndex - 1;

            if (index >= 0 && (m_listBlobPointers.Count - 1) > index)
            {
                this.m_imageIndex = index;

                // Show previou image
                ShowImage(index);
            }
        }

        /// <summary>
        /// The sender is the strip raising OnSelectImage; ShowImage runs on its SelectedIndex
        /// before m_imageIndex is updated to the same value.
        /// </summary>
        private void ImageSelected(object _sender, EventArgs _e)
        {
            // Get a reference to the HorizontalImageBar
            NorreRex.UI.InterfaceLayer.HorizontalImageBar hib = _sender as NorreRex.UI.InterfaceLayer.HorizontalImageBar;

            ShowImage(hib.SelectedIndex);
            this.m_imageIndex = hib.SelectedIndex;
        }

        /// <summary>
        /// Toggles the media images
        /// </summary>
        /// <returns></returns>
        private Boolean ToggleMedia()
        {
            // Gone, rather than Invisible, removes the strip from layout; the return value is true
            // when the strip is visible afterwards.
            if (!m_bToggleScroll)
            {
                m_bToggleScroll = true;
                m_horizontalImageBar.Visibility = ViewStates.Visible;
                return true;
            }
            else
            {
                m_bToggleScroll = false;
                m_horizontalImageBar.Visibility = ViewStates.Gone;
                return false;
            }
        }
        #endregion

        #region Events

        protected override void m_btn2_Click(object sender, EventArgs e)
        {
            this.ToggleMedia();
        }

        private void m_btn3_Click(object sender, EventArgs e)
        {
            this.PrevImage();
        }

        protected override void NextButtonClick(object _sender, EventArgs _e)
        {
            this.NextImage();
        }
        #endregion

        #region Unused Methods
        /// <summary>
        /// Shows the same too-large-image failure dialog as the error path in ShowImage.
        /// </summary>
        void cb()
        {
            BiomeMessageDialog.Show((string)LoadComponent(@"Dialog\Message\ImageScaling\txt_ErrorImageToLarge"), (string)LoadComponent(@"Dialog\Message\ImageScaling\txt_ErrorImageToLargeCaption"), BiomeMessageDialog.Buttons.OkOnly, BiomeBaseDialog.Mode.Failure, this);
        }
        #endregion
    }
}
