/*
 * Builds a horizontal row of BiomeImageButton thumbnails from blob pointers and keeps one of them
 * marked as selected. SetupImageButtons replaces all the buttons, loading each thumbnail through
 * the core controller's BlobManager. A tap goes through Button_OnPress to SelectImage and then
 * raises OnSelectImage, after which listeners read SelectedIndex. m_lButtons and the children of
 * m_layButtons hold the same buttons in the same order, so a list index equals the position in the
 * strip; ClearButtons, also run from Dispose, unhooks, removes and disposes them together.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Managers;
using NorreRex.Objects;

namespace NorreRex.UI.InterfaceLayer
{
    /// <summary>
    /// A scrolling strip of picture thumbnails, one BiomeImageButton a picture; tapping one selects
    /// it and raises OnSelectImage (the sender is the strip, SelectedIndex the tapped picture).
    /// </summary>
    public class HorizontalImageBar : HorizontalScrollView
    {
        /// <summary>
        /// The only child of the scroll view; the buttons go into it because a HorizontalScrollView
        /// holds just one direct child.
        /// </summary>
        private LinearLayout m_layButtons;
        private readonly List<BiomeImageButton> m_lButtons = new List<BiomeImageButton>();

        public event EventHandler OnSelectImage;

        public int SelectedIndex { get; private set; }

        public HorizontalImageBar(Context _context) : base(_context)
        {
            m_layButtons = new LinearLayout(_context);
            m_layButtons.Orientation = Orientation.Horizontal;
            SetBackgroundColor(Color.Transparent);
            AddView(m_layButtons, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent));
        }

        /// <summary>
        /// One button for each picture, showing its drawing thumbnail; the picture at
        /// _selectedIndex starts selected.
        /// </summary>
        public void SetupImageButtons(List<BlobPointer> _blobPointers, int _selectedIndex)
        {
            // Old buttons are unhooked and disposed first, so repeated setups neither stack up
            // thumbnails nor leave press handlers on dead buttons.
            ClearButtons();

            BlobManager bm = MobileCoreController.GetInstance().BlobManager;
            foreach (BlobPointer bp in _blobPointers)
            {
                BiomeImageButton button = new BiomeImageButton(Context);
                button.FileBlobGuid = bp.Guid;
                try
                {
                    // When the load fails or throws, the button is still added without an image,
                    // so button indexes stay aligned with _blobPointers.
                    if (bm.LoadBlob(bp, ImageStoreFileType.DrawingThumbnail, MediaReferenceType.Path))
                    {
                        button.LoadImage(bp.DrawingMediaReference.InMemoryObject as Bitmap);
                        // The pointer's reference to the bitmap is cleared once the bitmap has
                        // been handed to the button.
                        bp.DrawingMediaReference.InMemoryObject = null;
                    }
                }
                catch (Exception ex)
                {
                    TraceFileHelper.Exception(ex);
                }
                button.OnPress += Button_OnPress;
                m_lButtons.Add(button);
                m_layButtons.AddView(button, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent));
            }

            // Runs after every button exists, so the selection mark lands on the right one.
            SelectImage(_selectedIndex);
        }

        /// <summary>
        /// Shows the picture at _index as the selected one.
        /// </summary>
        public void SelectImage(int _index)
        {
            for (int i = 0; i < m_lButtons.Count; i++)
            {
                // An index outside the list, such as -1, leaves every button unselected but is
                // still stored in SelectedIndex.
                if (i == _index) m_lButtons[i].ShowSelected();
                else m_lButtons[i].Unselect();
            }
            SelectedIndex = _index;
        }

        /// <summary>
        /// The thumbnails take the size of the page's buttons.
        /// </summary>
        public void ReadjustButtonSize(int _width, int _height)
        {
            foreach (BiomeImageButton button in m_lButtons)
            {
                // Each button gets new layout params; RequestLayout below makes the row measure
                // itself again with the new size.
                button.LayoutParameters = new LinearLayout.LayoutParams(_width, _height);
            }
            m_layButtons.RequestLayout();
        }

        private void Button_OnPress(object _sender, EventArgs _e)
        {
            // IndexOf gives -1 when the sender is not one of this strip's buttons, which clears
            // the selection.
            SelectImage(m_lButtons.IndexOf(_sender as BiomeImageButton));
            if (OnSelectImage != null)
            {
                OnSelectImage(this, EventArgs.Empty);
            }
        }

        private void ClearButtons()
        {
            foreach (BiomeImageButton button in m_lButtons)
            {
                button.OnPress -= Button_OnPress;
                m_layButtons.RemoveView(button);
                button.Dispose();
            }
            m_lButtons.Clear();
        }

        protected override void Dispose(bool _disposing)
        {
            if (_disposing)
            {
                ClearButtons();
            }
            base.Dispose(_disposing);
        }
    }
}
