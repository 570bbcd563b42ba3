/*
 * Shows the result of a calculated input question read-only and passes it on unchanged.
 * CreateLayout builds a label above a scrollable answer text, plus a hidden image view. Initialize
 * then fills these views from m_objValue. It formats dates and times according to the question's
 * input method, loads a drawing thumbnail for a BlobPointer, or falls back to ToString or a
 * skinned can't-calculate message. When a thumbnail loads, DisplayImage swaps the text views out
 * for the image. FormulateOutput returns the same m_objValue under the field name, so nothing on
 * this page changes the answer.
 */
using System;

using Android.Content;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using NorreRex.UI.ControlLayer;
using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.InterfaceLayer.ImageEditView;
using NorreRex.UI.Helpers;

using NorreRex.Constants;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.Managers;
using NorreRex.Controllers;

using DalviTor.PresentationLayer;
namespace DalviTor.InterfaceLayer.Pages.Input
{
    [Activity(Label = "Touch Mobile", MainLauncher = false, ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenLayout | ConfigChanges.ScreenSize)]
    public class pInputMathResult : pInputBase
    {
        #region Class Declarations
        /// <summary>
        /// Holds the formatted result, or an error message when there is no value or the media
        /// fails to load. It sits inside m_scrollView so long text can scroll.
        /// </summary>
        protected TextView m_tvAnswer = null;
        /// <summary>
        /// Starts Gone and is shown only after DisplayImage receives a non-null bitmap.
        /// </summary>
        protected ImageEditView m_ivPhotoAnswer = null;
        protected TextView m_tvLabel = null;

        /// <summary>
        /// Full width with wrap-content height, so the answer text can grow taller than the scroll
        /// view and be scrolled.
        /// </summary>
        protected FrameLayout.LayoutParams m_etParam = null;
        ScrollView m_scrollView = null;

        #endregion
        #region "Constructors"
        public pInputMathResult()
        {
        }

        public pInputMathResult(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
        #endregion
        #region Abstract Implementations
        protected override void CreateLayout()
        {

            base.CreateLayout();
            m_scrollView = new ScrollView(this);
            // FillViewport stretches a short answer to fill the whole scroll area instead of
            // leaving it at its wrapped height.
            m_scrollView.FillViewport = true;
            m_scrollView.SetBackgroundColor(Color.Transparent);

            m_etParam = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            m_tvLabel = new TextView(this);
            m_tvAnswer = new TextView(this);
            m_tvAnswer.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(15f, (Context)this));
            m_tvAnswer.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
            m_tvLabel.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(15f, (Context)this));
            m_tvLabel.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
            // Both heights are zero, so the weights split the vertical m_content: the label gets
            // 0.1 of the height and the scrolling answer 0.9.
            LinearLayout.LayoutParams textParam = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, .1f);
            LinearLayout.LayoutParams imageParam = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, .9f);
            m_scrollView.AddView(m_tvAnswer, m_etParam);

            m_content.Orientation = Orientation.Vertical;
            m_content.AddView(m_tvLabel, textParam);
            m_content.AddView(m_scrollView, imageParam);

            m_ivPhotoAnswer = new ImageEditView(this);
            // The image view uses the same 0.1 weight as the label. While it is Gone it takes no
            // space; once shown, the label and scroll view are hidden instead.
            m_content.AddView(m_ivPhotoAnswer, textParam);
            m_ivPhotoAnswer.Visibility = ViewStates.Gone;
        }

        protected override void Initialize(PageState _psState)
        {
            base.Initialize(_psState);
            if (m_objValue != null)
            {
                BiomeDataType bdt = m_aqtQuestionType.BiomeDataType;
                // A DateTime is formatted according to the question's input method: long time,
                // long date, or both through ToString. With any other input method the answer text
                // is left unset.
                if (m_objValue is DateTime)
                {
                    DateTime dtAnswer = (DateTime)m_objValue;
                    if (bdt.InputMethod is TimeMathInputMethod)
                    {
                        m_tvAnswer.SetText(dtAnswer.ToLongTimeString(),TextView.BufferType.Normal);
                    }
                    else if (bdt.InputMethod is DateMathInputMethod)
                    {
                        m_tvAnswer.SetText(dtAnswer.ToLongDateString(), TextView.BufferType.Normal);
                    }
                    else if (bdt.InputMethod is DateTimeMathInputMethod)
                    {
                        m_tvAnswer.SetText(dtAnswer.ToString(), TextView.BufferType.Normal);
                    }
                }
                else if (m_objValue is BlobPointer)
                {
                    BlobManager bm = MobileCoreController.GetInstance().BlobManager;
                    BlobPointer bp =  m_objValue as BlobPointer;
                    // Loads the drawing thumbnail into the pointer's DrawingMediaReference. A
                    // false result shows a fixed error text instead of an image.
                    if (bm.LoadBlob(bp, ImageStoreFileType.DrawingThumbnail, MediaReferenceType.Path))
                    {
#pragma warning disable 612, 618
                        // The bitmap is taken out and the in-memory reference is then cleared, so
                        // the pointer no longer holds the bitmap once it is handed to the image
                        // view.
                        Bitmap bmp = ((BlobPointer)m_objValue).DrawingMediaReference.InMemoryObject as Bitmap;
                        ((BlobPointer)m_objValue).DrawingMediaReference.InMemoryObject = null;
#pragma warning restore 612, 618
                        // The visibility and image changes in DisplayImage are run through
                        // RunOnUiThread.
                        RunOnUiThread(() => { DisplayImage(bmp); });
                    }
                    else
                    {
                        m_tvAnswer.SetText("Unable to load media", TextView.BufferType.Normal);
                    }
                }
                else
                {
                    // A string result hides the label so the text stands alone. Other types, such
                    // as numbers, keep the label.
                    if (m_objValue is string)
                    {
                        m_tvLabel.Visibility = ViewStates.Gone;
                    }
                    m_tvAnswer.SetText(m_objValue.ToString(), TextView.BufferType.Normal);
                }
            }
            else
            {
                // A null value shows the skinned can't-calculate text in place of an answer.
                m_tvAnswer.SetText(SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputMath\\Text\\txt_CantCalc") as string, TextView.BufferType.Normal);
            }
        }

        #region Event Methods

        /// <summary>
        /// A null bitmap leaves the text views visible and only invalidates the image view. Any
        /// exception while swapping the views is logged and not rethrown.
        /// </summary>
        private void DisplayImage(Bitmap _bmp)
        {
            if (_bmp != null)
            {
                try
                {
                    m_tvLabel.Visibility = ViewStates.Gone;
                    m_scrollView.Visibility = ViewStates.Gone;
                    m_ivPhotoAnswer.Visibility = ViewStates.Visible;
                    m_ivPhotoAnswer.SetImageBitmap(_bmp);
                }
                catch (Exception exc)
                {
                    NorreRex.Helpers.TraceFileHelper.Exception(exc);
                }
            }
            m_ivPhotoAnswer.Invalidate();
        }

        #endregion

        protected override void LoadSkinComponents()
        {
            base.LoadSkinComponents();
            m_tvAnswer.SetBackgroundColor((Color)this.LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputMath\\Color\\color_AnswerBackground"));
            m_tvAnswer.SetTextColor((Color)this.LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputMath\\Color\\color_AnswerText"));
            m_tvLabel.SetBackgroundColor((Color)LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputMath\\Color\\color_LabelBackground"));
            m_tvLabel.SetTextColor((Color)this.LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputMath\\Color\\color_LabelText"));

            // The skinned label text gets a colon appended; for example, a label text of Total
            // becomes Total:.
            m_tvLabel.Text = (string)LoadComponent("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputMath\\Text\\txt_LabelText") + ":";
        }

        /// <summary>
        /// Returns m_objValue unchanged, including null, keyed by m_strFieldName.
        /// </summary>
        protected override PageParameterDictionary FormulateOutput()
        {
            PageParameterDictionary ppOut = new PageParameterDictionary();
            ppOut.AddInputParameter(m_strFieldName, m_objValue);
            return ppOut;
        }

        /// <summary>
        /// Nothing to reset here, since the page holds no user edits.
        /// </summary>
        protected override void SetForReentry()
        {
        }
        #endregion

    }
}
