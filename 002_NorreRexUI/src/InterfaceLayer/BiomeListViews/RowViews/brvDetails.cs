/*
 * Shows one question and its answer side by side. The question name sits in the left 40%, coloured
 * by whether the question is required. The right 60% shows either the answer text or an image
 * thumbnail. When settings allow links, the answer text is underlined in blue and a tap launches a
 * dial, email or map intent chosen from the question's input method. Populate stores that choice
 * and the value to send in m_curInteraction and m_clickValue, and AnswerClicked reads them later.
 * Tapping the image opens the stored file in the media dialog.
 */
using System;
using System.Linq;
using Android.Content;
using NorreRex.UI.InterfaceLayer;
using Android.Util;
using Android.Database;
using Android.Views;
using Android.Widget;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.Skinning;
using Android.Graphics;
using Android.Graphics.Drawables;
using NorreRex.UI.Helpers;
using System.Collections.Generic;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.UI.PresentationLayer;

namespace NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews
{
    /// <summary>
    /// A Standard row that is used by the biome list
    /// </summary>
    public class brvDetails : brvQuestion
    {
        #region Constructors
        /// <summary>
        /// Right-hand container that holds the relative layout overlaying the image view and the
        /// answer text.
        /// </summary>
        private LinearLayout m_layAnswer;
        private RelativeLayout m_rlayAnswer;
        private TextView m_txtQuestion;
        private TextView m_txtAnswer;

        private bool m_bPhoneClick = false;
        private bool m_bAddressClick = false;
        private bool m_bEmailClick = false;

        /// <summary>
        /// Guards the child disposal so it runs once. base.Dispose is still called on every call.
        /// </summary>
        private bool m_bDisposing;

        /// <summary>
        /// Which action a tap on the answer text triggers. Populate sets it and AnswerClicked
        /// switches on it.
        /// </summary>
        private NorreRex.Objects.InputMethods.TextInputMethod.TextInteractiveOptions m_curInteraction;

        /// <summary>
        /// The payload for the answer-tap intent. It is normally the answer string, and for
        /// position answers it is the position's string form.
        /// </summary>
        private object m_clickValue;


        /// <summary>
        /// Standard Constructor
        /// </summary>
        /// <param name="context"></param>
        /// <param name="attrs"></param>
        public brvDetails(Context context, IAttributeSet attrs) : base(context, attrs) {
            // Each constructor calls Initialize after the base constructor, so every instance
            // disables the click indicator and has the row click handler attached.
            Initialize();
        }

        /// <summary>
        /// Standard Constructor
        /// </summary>
        /// <param name="context"></param>
        public brvDetails(Context context) : base(context)
        {
            Initialize();
        }

        /// <summary>
        /// Custom Constructor
        /// </summary>
        /// <param name="context"></param>
        /// <param name="_bExpanded"></param>
        public brvDetails(Context context, Boolean _bExpanded)
            : base(context, _bExpanded)
        {
            Initialize();
        }
        #endregion

        void Initialize()
        {
            m_bEnableRowClickIndicator = false;
            // A tap anywhere on the row reports a row click with the Tag as its key, so Tag must
            // be set beforehand.
            Click += brvDetails_Click;
        }

        private void brvDetails_Click(object sender, EventArgs e)
        {
            FireRowClicked(this, this.Tag.ToString(), null);
        }

        protected override void Dispose(bool _disposing)
        {
            
            if (!m_bDisposing)
            {
                m_bDisposing = true;

                if (this.m_imageView != null)
                {
                    this.m_imageView.Dispose();
                    this.m_imageView = null;
                }
                if (m_txtAnswer != null)
                {
                    m_txtAnswer.Dispose();
                    m_txtAnswer = null;
                }

                if (m_txtQuestion != null)
                {
                    m_txtQuestion.Dispose();
                    m_txtQuestion = null;
                }
            }
            // Runs even when the guard above has already been passed once.
            base.Dispose(_disposing);
        }

        /// <summary>
        /// Populate the Standard view
        /// </summary>
        public override void Populate(BiomeDataRow _bdr)
        {
            // The question and type cells must hold these exact types, or the casts throw.
            NorreRex.Objects.Question q  = (NorreRex.Objects.Question)_bdr[COL_QUESTION];

            NorreRex.Objects.QuestionType qt = (QuestionType)_bdr[COL_QUESTION_TYPE];

            // Clears the previous text and image first, so nothing from an earlier Populate call
            // remains when the new data lacks them.
            m_txtQuestion.SetText("", TextView.BufferType.Normal);
            m_txtAnswer.SetText("", TextView.BufferType.Normal);
            m_imageView.DestroyDrawingCache();
            m_imageView.SetImageDrawable(null);

            // SetState derives the state flags that the StateContains checks below read.
            SetState((QuestionType)qt, (NorreRex.Objects.Question)q);
            // Resets the link behaviour and styling so a row only becomes tappable when this data
            // calls for it.
            m_curInteraction = NorreRex.Objects.InputMethods.TextInputMethod.TextInteractiveOptions.None;
            ResetTexColor();

            if (StateContains(QuestionState.Required))
            {
                m_txtQuestion.SetTextColor((Color)LoadComponent("Common\\Lists\\RowView\\Question\\Details\\Color\\color_Required", true));

            }
            else
            {
                m_txtQuestion.SetTextColor((Color)LoadComponent("Common\\Lists\\RowView\\Question\\Details\\Color\\color_NotRequired", true));
            }

            // The name cell must be non-null, because ToString is called on it.
            String strQestionText = _bdr[COL_QUESTION_NAME].ToString();

            m_txtQuestion.SetText(strQestionText, TextView.BufferType.Normal);

            if ((StateContains(QuestionState.Answered) || StateContains(QuestionState.Defaulted)))
            {
                // Image answers hide the text as Invisible rather than Gone, and show the image
                // view that GetListMedia targets.
                if (StateContains(QuestionState.Image))
                {
                    m_txtAnswer.Visibility = ViewStates.Invisible;
                    m_imageView.Visibility = ViewStates.Visible;
                }
                else
                {
                    m_txtAnswer.Visibility = ViewStates.Visible;
                    m_imageView.Visibility = ViewStates.Gone;
                    m_clickValue = _bdr[COL_ANSWER_STRING];
                    // Answer links are styled only when the details setting allows them. Otherwise
                    // the answer stays plain and m_curInteraction stays None, so taps do nothing.
                    if (plSettings.AllowLinksInDetails )
                    {
                        if (qt.BiomeDataType.InputMethod is NorreRex.Objects.InputMethods.TextInputMethod)
                        {
                            NorreRex.Objects.InputMethods.TextInputMethod tim = qt.BiomeDataType.InputMethod as NorreRex.Objects.InputMethods.TextInputMethod;
                            m_curInteraction = tim.InteractiveOption;
                            if(tim.InteractiveOption != NorreRex.Objects.InputMethods.TextInputMethod.TextInteractiveOptions.None)
                            {
                                
                                m_txtAnswer.PaintFlags = m_txtAnswer.PaintFlags | PaintFlags.UnderlineText;
                                m_txtAnswer.SetTextColor(Color.Blue);
                            }
                        }
                        else if (qt.BiomeDataType.InputMethod is NorreRex.Objects.InputMethods.AbstractPositionInputMethod)
                        {
                            m_curInteraction = NorreRex.Objects.InputMethods.TextInputMethod.TextInteractiveOptions.MapIt;
                            m_txtAnswer.PaintFlags = m_txtAnswer.PaintFlags | PaintFlags.UnderlineText;
                            m_txtAnswer.SetTextColor(Color.Blue);
                            // For position answers the click value is replaced by the first
                            // answer's Position formatted with ToString(false). The displayed text
                            // still comes from the answer string cell. First throws if the
                            // question has no answers.
                            m_clickValue = ((Position)q.Answers.First().Value.Value).ToString(false);
                        }
                    }
                    String strAnswerText = _bdr[COL_ANSWER_STRING].ToString();
                    // Caps the displayed answer at 500 characters. A 1200-character answer shows
                    // its first 500 characters, while a 30-character answer shows whole.
                    m_txtAnswer.SetText(strAnswerText.Substring(0, Math.Min(strAnswerText.Length, 500)), TextView.BufferType.Normal);
                }
            }
            else
            {
                // For an unanswered question the image is removed from layout, and the answer text
                // stays visible but empty.
                m_imageView.Visibility = ViewStates.Gone;
            }
        }

        private void AnswerClicked(object sender, EventArgs e)
        {
            // Runs when the answer text is tapped. None and any other value do nothing.
            switch (m_curInteraction)
            {
                case NorreRex.Objects.InputMethods.TextInputMethod.TextInteractiveOptions.Phone:
                    PhoneClick();
                    break;
                case NorreRex.Objects.InputMethods.TextInputMethod.TextInteractiveOptions.Address:
                    AddressClick();
                    break;
                case NorreRex.Objects.InputMethods.TextInputMethod.TextInteractiveOptions.MapIt:
                    PositionClick();
                    break;
                case NorreRex.Objects.InputMethods.TextInputMethod.TextInteractiveOptions.Email:
                    EmailClick();
                    break;
                default:
                    break;
            }

        }

        private void ResetTexColor()
        {
            // Setting the flags to 0 clears the underline and every other paint flag a previous
            // link styling added.
            m_txtAnswer.PaintFlags = 0;
            // Black replaces the skinned answer colour that SetupStandardView applied.
            m_txtAnswer.SetTextColor(Color.Black);
        }
        
        private void m_imageView_Click(object sender, EventArgs e)
        {
            // Does nothing when the row has no image file guid. Otherwise it opens the media
            // dialog for that file as an image blob.
            if (DataRow.Cells[COL_ANSWER_IMG_GUID] != null)
            {
                Guid gFileGuid = (Guid)DataRow.Cells[COL_ANSWER_IMG_GUID];
                NorreRex.UI.InterfaceLayer.Dialogs.BiomeMediaDialog.Show(new BlobPointer(NorreRex.Enums.MIMETypes.Image) { FileBlobGuid = gFileGuid }, Context);
            }
        }

        void EmailClick()
        {
            // Sends a plain-text ActionSend intent with the value as the sole recipient. There is
            // no chooser or try block, so a failure in StartActivity propagates.
            if (m_clickValue != null && m_clickValue is string)
            {
            
                Android.Content.Intent email = new Android.Content.Intent(Android.Content.Intent.ActionSend);
                email.SetType("text/plain");
                email.PutExtra(Android.Content.Intent.ExtraEmail, new string[] { m_clickValue as string });
                 
            Context.StartActivity(email);
            }
            
        }


        void PositionClick()
        {
             
            // URL-encodes the value into the query of a maps web search URL and opens it with
            // ActionView. Any exception, such as no app to handle the intent, is logged and
            // swallowed.
            if (m_clickValue != null && m_clickValue is string)
            {
               
                    try
                    {
                    // address must somehow to url encoded for spaces to get processed, but this causes a whole series of other bad things.
                        string strURL = "http://maps.google.com/?q=" + Java.Net.URLEncoder.Encode(m_clickValue.ToString());
                        Android.Content.Intent location = new Android.Content.Intent(Android.Content.Intent.ActionView, Android.Net.Uri.Parse(strURL));
                        Context.StartActivity(location);
                    }
                    catch (Exception e)
                    {
                        TraceFileHelper.Exception(e);
                    }
                
            }
        }

        void AddressClick()
        {
            // Same flow as PositionClick, but it uses the raw answer string as the address text.
            if (m_clickValue != null && m_clickValue is string)
            {
                
                    try
                    {
                        // address must somehow to url encoded for spaces to get processed, but this causes a whole series of other bad things.
                        string strURL = "http://maps.google.com/?q=" + Java.Net.URLEncoder.Encode(m_clickValue.ToString());
                        Android.Content.Intent address = new Android.Content.Intent(Android.Content.Intent.ActionView, Android.Net.Uri.Parse(strURL));
                        Context.StartActivity(address);
                    }
                    catch (Exception e)
                    {
                        TraceFileHelper.Exception(e);
                    }
                 
            }
        }

        void PhoneClick()
        {
            // Without the CallPhone permission, a short toast is shown and no call is attempted.
            if (Android.Support.V4.Content.ContextCompat.CheckSelfPermission(Context, Android.Manifest.Permission.CallPhone) != Android.Content.PM.Permission.Granted)

            {
                Android.Widget.Toast.MakeText(Context, "Call Phone permission is required to perform this action", Android.Widget.ToastLength.Short).Show();
                return;
            }
            if (m_clickValue != null && m_clickValue is string)
            {
                
                   // ActionCall dials the tel: number directly instead of opening the dialer.
                   Android.Content.Intent phone = new Android.Content.Intent(Android.Content.Intent.ActionCall);
                        phone.SetData(Android.Net.Uri.Parse("tel:" + m_clickValue?.ToString()));
                        Context.StartActivity(phone);
                 
            }
        }


        /// <summary>
        /// Setup the view specific to standard view
        /// </summary>
        protected override void SetupStandardView()
        {
            Orientation = Android.Widget.Orientation.Vertical;

            m_questionLayout = new LinearLayout(Context);
            m_questionLayout.Orientation = Android.Widget.Orientation.Horizontal;
            LinearLayout.LayoutParams layParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            AddView(m_questionLayout, layParams);

            m_txtQuestion = new TextView(Context);
            m_txtQuestion.SetBackgroundColor((Color)LoadComponent("Common\\Lists\\RowView\\Question\\Details\\Color\\color_LeftSideBackground", true));
            
            m_txtQuestion.Gravity = GravityFlags.Left;
            m_txtQuestion.SetTextColor((Color)LoadComponent("Common\\Lists\\RowView\\Question\\Details\\Color\\color_QuestionText", true));
            m_txtQuestion.SetTextSize(Android.Util.ComplexUnitType.Dip, brvQuestion.TEXT_HEIGHT);
            m_txtQuestion.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);

            // A width of 0 combined with weights 0.4 and 0.6 splits the row 40/60 between the
            // question and the answer.
            LinearLayout.LayoutParams qLayParams = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 0.4f);
            m_questionLayout.AddView(m_txtQuestion, qLayParams);

            m_layAnswer = new LinearLayout(Context);
            m_layAnswer.Orientation = Android.Widget.Orientation.Horizontal;
            m_layAnswer.SetBackgroundColor((Color)LoadComponent("Common\\Lists\\RowView\\Question\\Details\\Color\\color_RightSideBackground", true));
            LinearLayout.LayoutParams aLayParams = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 0.6f);
            m_questionLayout.AddView(m_layAnswer, aLayParams);

            m_rlayAnswer = new RelativeLayout(Context);
            LinearLayout.LayoutParams alayParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            m_layAnswer.AddView(m_rlayAnswer, alayParams);

            m_imageView = new SimpleImageView(base.Context);
            m_imageView.SetBackgroundColor(Color.Transparent);
            m_imageView.SetPadding(5, 5, 5, 5);
            m_imageView.Click += m_imageView_Click;
            // The thumbnail is a fixed square, 150 units passed through GuiUtility.ScaledInt.
            RelativeLayout.LayoutParams _param = new RelativeLayout.LayoutParams(GuiUtility.ScaledInt(150, Context), GuiUtility.ScaledInt(150, Context));
            // Starts hidden, and Populate shows it only for answered image questions.
            m_imageView.Visibility = ViewStates.Gone;
            m_rlayAnswer.AddView(m_imageView, _param);

            m_txtAnswer = new TextView(Context);
           
            m_txtAnswer.Gravity = GravityFlags.Left;
            m_txtAnswer.SetPadding(4, 0, 0, 0);
            m_txtAnswer.SetBackgroundColor(Color.Transparent);
            m_txtAnswer.SetTextColor((Color)LoadComponent("Common\\Lists\\RowView\\Question\\Details\\Color\\color_AnswerText", true));
            m_txtAnswer.SetTextSize(Android.Util.ComplexUnitType.Dip, brvQuestion.TEXT_HEIGHT);
            m_txtAnswer.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
            // The text and the image share the same relative layout and overlap, so visibility
            // alone decides which one shows.
            RelativeLayout.LayoutParams a2layParams = new RelativeLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            m_rlayAnswer.AddView(m_txtAnswer, a2layParams);

            m_txtAnswer.Click += AnswerClicked;
        }

        /// <summary>
        /// Setup the view specific to standard view
        /// </summary>
        protected override void SetupExpandedView()
        {
            // The expanded layout is identical to the standard one.
            SetupStandardView();
        }

        internal override List<NorreRex.UI.ControlLayer.BiomeListViews.BiomeListMedia> GetListMedia(NorreRex.UI.ControlLayer.BiomeListViews.BiomeDataRow _bdr)
        {
            List<BiomeListMedia> returnLst = new List<BiomeListMedia>();
            // Returns one media entry that loads the answer image's drawing thumbnail into
            // m_imageView when the row has an image guid. Otherwise it returns an empty list.
            if ((_bdr[COL_ANSWER_IMG_GUID] != null))
            {
                NorreRex.UI.ControlLayer.BiomeListViews.BiomeListMedia bm = new NorreRex.UI.ControlLayer.BiomeListViews.BiomeListMedia((Guid)_bdr[COL_ANSWER_IMG_GUID], m_imageView, NorreRex.Enums.ImageStoreFileType.DrawingThumbnail, _bdr);
                 
                returnLst.Add(bm);

            }
            return returnLst;
        }
        #region Public Methods
        #endregion
    }
}
