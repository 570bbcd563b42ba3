/*
 * Shows one row of a question list, either a group heading or a single question with its state.
 * Populate picks the group path when the row has a non-null group name, and otherwise takes the
 * question path. The question path first packs the question's kind, answer status and requirement
 * into a flag set. AdjustViews and the text setters then read that flag set to choose colors,
 * visibility and labels. All views are created once in SetupStandardView, which the expanded setup
 * also calls. Each Populate only toggles visibility between the question and group layouts and
 * rewrites their contents.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.ControlLayer.BiomeListViews;
using Android.Widget;
using NorreRex.UI.ControlLayer;
using Android.Util;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.UI.Helpers;
using Android.Graphics;
using NorreRex.Objects.InputMethods;
using NorreRex.UI.PresentationLayer;
using Android.Support.V4.App;
using Android.Views.Animations;
using Android.Views;

namespace NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews
{
  public class brvQuestion : BiomeRowView
  {
    /// <summary>
    /// Base size used throughout the row: TEXT_HEIGHT is (int)(20*0.9) = 18 dip. The scaled
    /// TEXT_SPACE sets the spacer bar to half its height, the image view to five times and the
    /// group text to three times.
    /// </summary>
    protected static int TEXT_SPACE = 20;
    protected static int TEXT_HEIGHT = (int)(TEXT_SPACE*0.9);
    /// <summary>
    /// Each member is a separate bit, so states combine with |. SetState sets exactly one of Text
    /// or Image, one of Answered, Unanswered or Defaulted, and one of Required or Unrequired,
    /// together with Question. For example, an unanswered, required photo question gives 2+8+32+128
    /// = 170.
    /// </summary>
    protected enum QuestionState
    {
      None = 0,

      Question = 1 << 1,              

      Text = 1 << 2,                  
      Image = 1 << 3,

      Answered = 1 << 4,
      Unanswered = 1 << 5,
      Defaulted = 1 << 6,

      Required = 1 << 7,              
      Unrequired = 1 << 8            
    }
    

    public const string COL_QUESTION_GROUP = "COL_QUESTION_GROUP";
    public const string COL_QUESTION_GROUP_GUID = "COL_QUESTION_GROUP_GUID";
    public const string COL_QUESTION_GROUP_NAME = "COL_QUESTION_GROUP_NAME";
    public const string COL_QUESTION = "COL_QUESTION";
    public const string COL_QUESTION_TYPE = "COL_QUESTION_TYPE";
    public const string COL_NUMBER = "COL_NUMBER";
    public const string COL_ENTERED_DATE = "COL_ENTERED_DATE";
    public const string COL_ANSWER_STRING = "COL_ANSWER_STRING";
    public const string COL_ANSWER_IMG_GUID = "COL_ANSWER_IMG_GUID";
    public const string COL_QUESTION_NAME = "COL_QUESTION_NAME";
    public const string COL_BLOB = "COL_BLOB";
    public const string COL_QUESTION_SELECTED = "COL_QUESTION_SELECTED";
    
    /// <summary>
    /// True after PopulateGroup and false after PopulateQuestion, so it reflects the row most
    /// recently populated.
    /// </summary>
    public bool IsGroup { get; set; }

    protected LinearLayout m_questionLayout;
    protected LinearLayout m_groupLayout;

    View m_topGrayBar;
    LinearLayout m_topLayout;
    LinearLayout m_topTextLayout;
    TextView m_topLeftText;
    TextView m_topRightText;
    TextView m_questionText;
    TextView m_answerText;
    protected SimpleImageView m_imageView;
    protected TextView m_groupText;

    /// <summary>
    /// Written only by SetState and read through StateContains. It therefore has to be set for the
    /// current row before AdjustViews or the label logic runs.
    /// </summary>
    protected QuestionState m_curState = QuestionState.None;
    
    

    public brvQuestion(Context context, IAttributeSet attrs) : base(context, attrs)
    {
      Initialize();
    }
    public brvQuestion(Context context) : base(context)
    {
      Initialize();
    }
    public brvQuestion(Context context, bool _bExpanded) : base(context, _bExpanded)
    {
      Initialize();
    }

    

    /// <summary>
    /// Each constructor calls this, so every instance reacts to clicks.
    /// </summary>
    private void Initialize()
    {
      Click += new EventHandler(brvQuestion_Click);
    }

    /// <summary>
    /// Builds a short horizontal shift of -0.2 absolute units lasting 150 ms, which reverses once
    /// so the row ends where it started after 300 ms. The animation is passed with the row's tag to
    /// FireRowClicked.
    /// </summary>
    void brvQuestion_Click(object sender, EventArgs e)
    {
      TranslateAnimation ta = new TranslateAnimation(Android.Views.Animations.Dimension.Absolute, 0, Android.Views.Animations.Dimension.Absolute,  -0.2f, Android.Views.Animations.Dimension.Absolute, 0, Android.Views.Animations.Dimension.Absolute,0);
      ta.Duration = 150;
      ta.RepeatMode = RepeatMode.Reverse;
      ta.RepeatCount = 1;
      // Tag must be set when the row is clicked, because ToString is called on it directly.
      FireRowClicked(this, this.Tag.ToString(), ta);

    }
    /// <summary>
    /// The group path is chosen only when the group-name key exists and its value is non-null. A
    /// key with a null value falls through to the question path.
    /// </summary>
    public override void Populate(BiomeDataRow _bdr)
    {
      if (_bdr.Cells.ContainsKey(COL_QUESTION_GROUP_NAME) && _bdr[COL_QUESTION_GROUP_NAME] != null)
      {
        PopulateGroup(_bdr);
      }
      else
      {
        PopulateQuestion(_bdr);
      }
    }

    /// <summary>
    /// This row type supplies no media, so an empty list is returned.
    /// </summary>
    internal override List<BiomeListMedia> GetListMedia(BiomeDataRow _bdr)
    {
      return new List<BiomeListMedia>();
    }

    /// <summary>
    /// Hides the question layout and shows the group layout, so a reused row shows only the
    /// heading.
    /// </summary>
    public void PopulateGroup(BiomeDataRow _bdr)
    {
      IsGroup = true; 

      m_questionLayout.Visibility = ViewStates.Gone;
      m_groupLayout.Visibility = ViewStates.Visible;

      m_groupText.SetText(_bdr[COL_QUESTION_GROUP_NAME].ToString(), TextView.BufferType.Normal);
    }

    /// <summary>
    /// Expects a Question and a QuestionType in the row. The state is computed from them before any
    /// view is adjusted.
    /// </summary>
    public void PopulateQuestion(BiomeDataRow _bdr)
    {
      IsGroup = false;

      m_questionLayout.Visibility = ViewStates.Visible;
      m_groupLayout.Visibility = ViewStates.Gone;

      Question _curQ = (Question)_bdr[COL_QUESTION];
      QuestionType _curQT = (QuestionType)_bdr[COL_QUESTION_TYPE];

      // SetState must come before AdjustViews and the label code below, since all of them read
      // m_curState.
      SetState(_curQT, _curQ);

      AdjustViews(_bdr);

      m_questionText.SetText(_bdr[COL_QUESTION_NAME].ToString(), TextView.BufferType.Normal);
      // The prefix is the required mark (when required) followed by the row number. When the type
      // has a non-negative sequence number and the setting allows it, "(n) " is put in front. For
      // example, sequence 3 and number 7 on a required question give "(3) ", then the mark, then
      // 7. A null number adds nothing because of the ?. operator.
      string _sTopLeftPrefix = "";
      if (StateContains(QuestionState.Required))
      {
        _sTopLeftPrefix += (string)LoadComponent(
            @"Common\Lists\RowView\Question\Text\txt_RequiredMark", true);
      }
      _sTopLeftPrefix += _bdr[COL_NUMBER]?.ToString();
      if (_curQT.SequenceNumber >= 0 && plSettings.ShowQuestionTypeNumbers)
      {
        _sTopLeftPrefix = "(" + _curQT.SequenceNumber + ") " + _sTopLeftPrefix;
      }
      m_topLeftText.SetText(_sTopLeftPrefix,
            TextView.BufferType.Normal);

      // Answered and defaulted rows show the entry time, converted to local time and formatted as
      // month abbreviation, day, year and 24-hour time. Other rows show the skin's not-answered
      // text.
      if (StateContains(QuestionState.Answered) || StateContains(QuestionState.Defaulted))
      {
        DateTime _dtPresent = (DateTime)_bdr[COL_ENTERED_DATE];
        string _sPresentString = _dtPresent.ToLocalTime().ToString("MMM d yyyy HH:mm:ss");
        m_topRightText.SetText(_sPresentString, TextView.BufferType.Normal);
      }
      else
      {
        m_topRightText.SetText((string)LoadComponent(
          @"Common\Lists\RowView\Question\Text\txt_NotAnswered", true)
          ,TextView.BufferType.Normal);
      }

      // Photo-type answers show a fixed label instead of the stored value: a signature label when
      // the input method is a signature method, otherwise a photo label. Text answers show the
      // answer string. Unanswered rows leave this text as it is, because AdjustViews hides it.
      if (StateContains(QuestionState.Answered) || StateContains(QuestionState.Defaulted))
      {
        if (StateContains(QuestionState.Image))
        {
          if (_curQT.BiomeDataType.InputMethod is AbstractSignatureInputMethod)
          {
            m_answerText.SetText((string)LoadComponent(
              @"Common\Lists\RowView\Question\Text\txt_SignatureTaken", true),
              TextView.BufferType.Normal);
          }
          else
          {
            m_answerText.SetText((string)LoadComponent(
              @"Common\Lists\RowView\Question\Text\txt_PhotoTaken", true),
              TextView.BufferType.Normal);
          }
        }
        else
        {

          m_answerText.SetText(_bdr[COL_ANSWER_STRING].ToString(),
          TextView.BufferType.Normal);
        }
        
      }
    }

    /// <summary>
    /// True only when every bit of the argument is set in the current state, so passing None always
    /// returns true.
    /// </summary>
    protected bool StateContains(QuestionState _State)
    {
      return (m_curState & _State) == _State;
    }



    /// <summary>
    /// The selected cell picks the highlight or normal colors for the top block and the question
    /// text. Answered and defaulted rows then show the answer text, while unanswered rows hide it.
    /// In both cases the header strip takes the required or non-required color, and the image view
    /// stays hidden.
    /// </summary>
    private void AdjustViews(BiomeDataRow _bdr)
    {
      if((bool)_bdr[COL_QUESTION_SELECTED])
      {
        m_topLayout.SetBackgroundColor(
            (Android.Graphics.Color)LoadComponent(@"Common\Lists\RowView\Question\Color\color_SelectedQuestion"));

        m_questionText.SetTextColor(
            (Android.Graphics.Color)LoadComponent(@"Common\Lists\RowView\Question\Color\color_SelectedQuestionText"));
      }
      else
      {
        m_topLayout.SetBackgroundColor(
            (Android.Graphics.Color)LoadComponent(@"Common\Lists\RowView\Question\Color\color_Background"));

        m_questionText.SetTextColor(
            (Android.Graphics.Color)LoadComponent(@"Common\Lists\RowView\Question\Color\color_Text"));
      }



      if (StateContains(QuestionState.Answered) || StateContains(QuestionState.Defaulted))
      {
        if (StateContains(QuestionState.Required))
        {
          m_topTextLayout.SetBackgroundColor((Android.Graphics.Color)LoadComponent(@"Common\Lists\RowView\Question\Color\color_Required", true));
        }
        else
        {
          m_topTextLayout.SetBackgroundColor((Android.Graphics.Color)LoadComponent(@"Common\Lists\RowView\Question\Color\color_NonRequired", true));
        }

        // v only aliases the answer text, which receives the defaulted or answered background.
        View v = null;

        v = m_answerText;

        m_imageView.Visibility = ViewStates.Gone;
        m_answerText.Visibility = ViewStates.Visible;

        if (StateContains(QuestionState.Defaulted))
        {
          v.SetBackgroundColor((Android.Graphics.Color)LoadComponent(@"Common\Lists\RowView\Question\Color\color_DefaultedBackground", true));
        }
        else
        {
          v.SetBackgroundColor((Android.Graphics.Color)LoadComponent(@"Common\Lists\RowView\Question\Color\color_AnsweredBackground", true));
        }
      }
      else
      {
        m_answerText.Visibility = ViewStates.Gone;
        m_imageView.Visibility = ViewStates.Gone;
        
        if (StateContains(QuestionState.Required))
        {
          m_topTextLayout.SetBackgroundColor((Android.Graphics.Color)LoadComponent(@"Common\Lists\RowView\Question\Color\color_Required", true));
        }
        else
        {
          m_topTextLayout.SetBackgroundColor((Android.Graphics.Color)LoadComponent(@"Common\Lists\RowView\Question\Color\color_NonRequired", true));
        }
      }
    }
    /// <summary>
    /// Builds the flag set from scratch each time, so nothing from a previously shown question
    /// remains. A default answer takes priority over a real answer: HasAnswer is checked only when
    /// HasDefaultAnswer is false.
    /// </summary>
    protected void SetState(QuestionType _questionType, Question _question)
    {
      QuestionState curState = QuestionState.Question;
      
      if(QuestionHelper.IsPhotoQuestion(_questionType, true))
      {
        curState |= QuestionState.Image;
      }
      else
      {
        curState |= QuestionState.Text;
      }

      if (QuestionHelper.HasDefaultAnswer(_question))
      {
        curState |= QuestionState.Defaulted;
      }
      else if (QuestionHelper.HasAnswer(_question))
      {
        curState |= QuestionState.Answered;
      }
      else
      {
        curState |= QuestionState.Unanswered;
      }

      if (_questionType.Required)
      {
        curState |= QuestionState.Required;
      }
      else
      {
        curState |= QuestionState.Unrequired;
      }

      m_curState = curState;
    }

    protected override void Dispose(bool _disposing)
    {
      base.Dispose(_disposing);
    }

    /// <summary>
    /// Builds the vertical view tree once. The question layout holds the spacer bar and the top
    /// block with the header line, question text, answer text and image view. The group layout
    /// follows as a sibling. Both are added to the row, and Populate decides which one is visible.
    /// </summary>
    protected override void SetupStandardView()
    {
      base.SetupStandardView();

      Orientation = Orientation.Vertical;

      m_questionLayout = new LinearLayout(Context);
      m_questionLayout.Orientation = Orientation.Vertical;
      LayoutParams qL1 = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
      this.AddView(m_questionLayout);


      m_topGrayBar = new View(Context);
      // The spacer height is half of TEXT_SPACE after scaling, so it keeps its size relative to
      // the text across screen densities.
      LinearLayout.LayoutParams qL3 = new LinearLayout.LayoutParams(LayoutParams.MatchParent, GuiUtility.ScaledInt(TEXT_SPACE, Context)/2);
      m_topGrayBar.SetBackgroundColor((Android.Graphics.Color)LoadComponent(@"Common\Lists\RowView\Question\Color\color_Spacer", true));
      m_questionLayout.AddView(m_topGrayBar, qL3);

      m_topLayout = new LinearLayout(Context);
      m_topLayout.Orientation = Orientation.Vertical;
      m_topLayout.SetBackgroundColor(
               (Android.Graphics.Color)LoadComponent(@"Common\Lists\RowView\Question\Color\color_Background", true));
      LinearLayout.LayoutParams qL2 = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
      m_questionLayout.AddView(m_topLayout, qL2);

      m_topTextLayout = new LinearLayout(Context);
      m_topTextLayout.Orientation = Orientation.Horizontal;
      LinearLayout.LayoutParams qL8 = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
      qL8.TopMargin = -5;
      m_topLayout.AddView(m_topTextLayout, qL8);

      
      m_topLeftText = new TextView(Context);
      m_topLeftText.Gravity = GravityFlags.Left;
      m_topLeftText.SetTextColor((Android.Graphics.Color)LoadComponent(@"Common\Lists\RowView\Question\Color\color_TopText", true));
      // The header text size is (int)(18*.90) = 16 dip, which is slightly smaller than the 18 dip
      // question text.
      m_topLeftText.SetTextSize(ComplexUnitType.Dip, (int)(TEXT_HEIGHT*.90));
      m_topLeftText.SetTypeface(Typeface.Create(Typeface.Default,TypefaceStyle.Bold), TypefaceStyle.Bold);
      // Within the header line the left text gets weight .3 and the right (date) text gets .6 of
      // the width.
      LinearLayout.LayoutParams qL4 = new LinearLayout.LayoutParams(0, LayoutParams.WrapContent, .3f);
      qL4.SetMargins(5,5,0,0);
      m_topTextLayout.AddView(m_topLeftText, qL4);


      m_topRightText = new TextView(Context);
      m_topRightText.Gravity = GravityFlags.Right;
      m_topRightText.SetTextColor((Android.Graphics.Color)LoadComponent(@"Common\Lists\RowView\Question\Color\color_TopText", true));
      m_topRightText.SetTextSize(ComplexUnitType.Dip, (int)(TEXT_HEIGHT*.90));
      m_topRightText.SetTypeface(Typeface.Create(Typeface.Default, TypefaceStyle.Bold), TypefaceStyle.Bold);
      LinearLayout.LayoutParams qL6 = new LinearLayout.LayoutParams(0, LayoutParams.WrapContent, .6f);
      qL6.SetMargins(0, 5, 5, 0);
      m_topTextLayout.AddView(m_topRightText, qL6);


      

      m_questionText = new TextView(Context);
      m_questionText.Gravity = GravityFlags.Left;
      m_questionText.SetTextColor((Android.Graphics.Color)LoadComponent(@"Common\Lists\RowView\Question\Color\color_Text", true));
      m_questionText.SetTextSize(ComplexUnitType.Dip, TEXT_HEIGHT);
      LinearLayout.LayoutParams qL5 = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
      qL5.SetMargins(5,5,5,5);
      m_topLayout.AddView(m_questionText, qL5); 

      

      m_answerText = new TextView(Context);
      m_answerText.Gravity = GravityFlags.Center;
      m_answerText.SetTextColor((Android.Graphics.Color)LoadComponent(@"Common\Lists\RowView\Question\Color\color_Text", true));
      m_answerText.SetTextSize(ComplexUnitType.Dip, TEXT_HEIGHT);
      LinearLayout.LayoutParams qL7 = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
      qL7.SetMargins(5,0,5,5);
      m_topLayout.AddView(m_answerText, qL7);

      

      m_imageView = new SimpleImageView(Context);
      m_imageView.SetBackgroundColor(Android.Graphics.Color.Pink);
      m_imageView.SetPadding(5,5,5,5);
      // The image area is five scaled TEXT_SPACE units tall. AdjustViews keeps it hidden in every
      // state.
      LinearLayout.LayoutParams qL10000 = new LinearLayout.LayoutParams(LayoutParams.MatchParent, GuiUtility.ScaledInt(TEXT_SPACE, Context)*5);
      m_topLayout.AddView(m_imageView, qL10000);

      

      // The group layout's background shows through its 5 px padding as a border around the group
      // text. The group text is three scaled TEXT_SPACE units tall.
      m_groupLayout = new LinearLayout(Context);
      m_groupLayout.SetBackgroundColor((Android.Graphics.Color)LoadComponent(@"Common\Lists\RowView\Question\Color\color_GroupBorder", true));
      m_groupLayout.SetPadding(5, 5, 5, 5);
      LayoutParams qL1000 = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
      this.AddView(m_groupLayout, qL1000);
      m_groupText = new TextView(Context);
      m_groupText.Gravity = GravityFlags.Center;
      m_groupText.SetBackgroundColor((Android.Graphics.Color)LoadComponent(@"Common\Lists\RowView\Question\Color\color_GroupBackground", true));
      m_groupText.SetTextColor((Android.Graphics.Color)LoadComponent(@"Common\Lists\RowView\Question\Color\color_Text", true));
      m_groupText.SetTextSize(ComplexUnitType.Dip, (int)(TEXT_HEIGHT*.90));
      m_groupText.SetTypeface(Typeface.Create(Typeface.Default, TypefaceStyle.Bold), TypefaceStyle.Bold);
      LinearLayout.LayoutParams qL9 = new LinearLayout.LayoutParams(LayoutParams.MatchParent, GuiUtility.ScaledInt(TEXT_SPACE, Context)*3);
      m_groupLayout.AddView(m_groupText, qL9);
      
    }

    /// <summary>
    /// The expanded form reuses the standard view tree, built after the base expanded setup.
    /// </summary>
    protected override void SetupExpandedView()
    {
      base.SetupExpandedView();
      
      SetupStandardView();
    }
    
  }
}
