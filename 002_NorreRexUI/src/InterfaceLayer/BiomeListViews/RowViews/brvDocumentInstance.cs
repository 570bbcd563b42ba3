/*
 * Builds and fills a list row for a document instance on top of the standard row from brvStandard.
 * The Initialize overrides switch on the right button, push pin, numbers, all properties and the
 * left side before calling the base. The base then builds the layout through the create and
 * param-setup overrides. Those overrides give a thin two-band color strip on the left, and a
 * center split between the text and a narrow column of three icon slots. Populate lets the base
 * fill the row, then shows or hides an incomplete icon in the first slot and puts a cloud or phone
 * icon in the third slot.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.Helpers;

using Android.Util;
using Android.Graphics.Drawables;

namespace NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews
{
  public class brvDocumentInstance : brvStandard
  {
    /// <summary>
    /// The three icon slots stacked in the narrow column beside the center text. Populate sets only
    /// the first and third.
    /// </summary>
    protected ImageView m_firstIconImageView;
    protected ImageView m_secondIconImageView;
    protected ImageView m_thirdIconImageView;

    /// <summary>
    /// Fill colors for the upper and lower bands of the left strip. They are read only while the
    /// strip is built, so changing them afterwards does not recolor an existing row.
    /// </summary>
    protected Android.Graphics.Color LeftTopColor { get; set; }
    protected Android.Graphics.Color LeftBottomColor { get; set; }

    public const string COL_DOCUMENT_GUID = "COL_DOCUMENT_GUID";
    public const string COL_DOCUMENT_PARENT_GUID = "COL_DOCUMENT_PARENT_GUID";
    public const string COL_DOCUMENT_TYPE_GUID = "COL_DOCUMENT_TYPE_GUID";
    public const string COL_DOCUMENT_INCOMPLETE = "COL_DOCUMENT_INCOMPLETE";

    /// <summary>
    /// Gates the incomplete icon: while false, Populate hides the first icon slot whatever the
    /// row's incomplete cell says.
    /// </summary>
    protected bool ShowIncompleteIcon = false;
    public const string COL_DOCUMENT_REMOTE = "COL_DOCUMENT_REMOTE";
    /// <summary>
    /// Skin component paths passed to SkinManager; each is cast to a Bitmap when loaded.
    /// </summary>
    public const string INCOMPLETE_ICON_PATH = @"Common\Lists\RowView\Standard\DocumentInstance\Images\img_Incomplete";
    public const string CLOUD_ICON_PATH = @"Common\Lists\RowView\Standard\DocumentInstance\Images\img_Cloud";
    public const string PHONE_ICON_PATH = @"Common\Lists\RowView\Standard\DocumentInstance\Images\img_Phone";
    public const string COL_DOCUMENT_SELECTED = "COL_DOCUMENT_SELECTED";
    public const string COL_DOCUMENT_AIF = "COL_DOCUMENT_AIF";

    public brvDocumentInstance(Context context, IAttributeSet attrs) : base(context, attrs)
    {

    }
    public brvDocumentInstance(Context context) : base(context)
    {

    }
    public brvDocumentInstance(Context context, bool _bExpanded)
      : base(context, _bExpanded)
    {

    }

    /// <summary>
    /// The flags are assigned before base.InitializeStandard so they already hold these values
    /// while the base builds the row.
    /// </summary>
    protected override void InitializeStandard()
    {
      ShowRightButton = true;
      ShowPushPin = true;
      ShowPushPinNumbers = true;
      ShowAllProperties = true;

      ShowLeftSide = true;

      base.InitializeStandard();
    }
    /// <summary>
    /// Same flags as the standard setup, plus the expanded left side, again set before the base
    /// call.
    /// </summary>
    protected override void InitializeExpanded()
    {
      ShowRightButton = true;
      ShowPushPin = true;
      ShowPushPinNumbers = true;
      ShowAllProperties = true;

      ShowLeftSide = true;
      ShowExpandedLeftSide = true;
      base.InitializeExpanded();
    }

    /// <summary>
    /// Replaces the left image with a vertical container holding two bands of zero height and
    /// weights .28 and .72, so they share the height 28:72. For example, 100 px left after padding
    /// gives 28 px on top and 72 px below. The container gets 1 scaled unit of padding left and
    /// right and 5 top and bottom, and the bands fill it through MatchParent params.
    /// </summary>
    protected override void StandardCreateLeftSide(RelativeLayout _layStandardLeftContainer)
    {
      m_ivStandardLeftImage = new SimpleImageView(Context);
      LinearLayout layStandardLeftImageContainer = new LinearLayout(Context);
      layStandardLeftImageContainer.SetBackgroundColor(Android.Graphics.Color.Transparent);
      layStandardLeftImageContainer.Orientation = Orientation.Vertical;
      LinearLayout leftTopLayout = new LinearLayout(Context);
      LinearLayout leftBottomLayout = new LinearLayout(Context);
      LinearLayout.LayoutParams pL1 = new LinearLayout.LayoutParams(LayoutParams.MatchParent, 0, .28f);
      LinearLayout.LayoutParams pL2 = new LinearLayout.LayoutParams(LayoutParams.MatchParent, 0, .72f);
      leftTopLayout.SetBackgroundColor((Android.Graphics.Color)this.LeftTopColor);
      leftBottomLayout.SetBackgroundColor((Android.Graphics.Color)this.LeftBottomColor);
      layStandardLeftImageContainer.AddView(leftTopLayout, pL1);
      layStandardLeftImageContainer.AddView(leftBottomLayout, pL2);
      _layStandardLeftContainer.SetPadding(GuiUtility.ScaledInt(1, Context), GuiUtility.ScaledInt(5, Context), GuiUtility.ScaledInt(1, Context), GuiUtility.ScaledInt(5, Context));
      RelativeLayout.LayoutParams param = new RelativeLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
      _layStandardLeftContainer.AddView(layStandardLeftImageContainer, param);

    }

    /// <summary>
    /// Splits the center horizontally with weights .9 and .1. The base builds its usual text
    /// content inside the wider child instead of the given layout. The narrower child becomes a
    /// vertical icon column.
    /// </summary>
    protected override void StandardCreateCenter(LinearLayout _layStandardText)
    {
      _layStandardText.Orientation = Orientation.Horizontal;
      LinearLayout.LayoutParams pL1 = new LinearLayout.LayoutParams(0, LayoutParams.MatchParent, .9f);
      LinearLayout centerStandardTextLayout = new LinearLayout(Context);
      _layStandardText.AddView(centerStandardTextLayout, pL1);
      base.StandardCreateCenter(centerStandardTextLayout);
      LinearLayout.LayoutParams pL2 = new LinearLayout.LayoutParams(0, LayoutParams.MatchParent, .1f);
      LinearLayout rightStandardLayout = new LinearLayout(Context);
      rightStandardLayout.Orientation = Orientation.Vertical;
      _layStandardText.AddView(rightStandardLayout, pL2);
      // Each slot has zero height and weight 1, so the three icons share the column height
      // equally. The same params object is reused for all three.
      LinearLayout.LayoutParams pL3 = new LinearLayout.LayoutParams(LayoutParams.MatchParent, 0, 1);
      m_firstIconImageView = new ImageView(Context);
      rightStandardLayout.AddView(m_firstIconImageView, pL3);

      m_secondIconImageView = new ImageView(Context);
      rightStandardLayout.AddView(m_secondIconImageView, pL3);

      m_thirdIconImageView = new ImageView(Context);
      rightStandardLayout.AddView(m_thirdIconImageView, pL3);
    }

    /// <summary>
    /// The base fills the common cells first. This method then only sets the icon slots, so it
    /// depends on StandardCreateCenter having created them.
    /// </summary>
    public override void Populate(BiomeDataRow _bdr)
    {
      base.Populate(_bdr);

      // The incomplete icon shows only when the flag is on, the cell exists and its value is true.
      // Every other case hides the slot with Gone, so it takes no space.
      if (ShowIncompleteIcon && _bdr.Cells.ContainsKey(COL_DOCUMENT_INCOMPLETE))
      {
        if ((bool)_bdr.Cells[COL_DOCUMENT_INCOMPLETE])
        {
          m_firstIconImageView.Visibility = ViewStates.Visible;
          Bitmap incompleteBmp = (Bitmap)SkinManager.Instance.LoadComponentValue(INCOMPLETE_ICON_PATH, true);
          m_firstIconImageView.SetImageBitmap(incompleteBmp);
        }
        else
        {
          m_firstIconImageView.Visibility = ViewStates.Gone;
        }
      }
      else
      {
        m_firstIconImageView.Visibility = ViewStates.Gone;
      }

      // Unlike the incomplete cell, no key check is made here. The row must carry a boolean under
      // COL_DOCUMENT_REMOTE for the cast to succeed. True selects the cloud icon and false selects
      // the phone icon.
      if ((bool)_bdr.Cells[COL_DOCUMENT_REMOTE])
      {
        Bitmap cloudBmp = (Bitmap)SkinManager.Instance.LoadComponentValue(CLOUD_ICON_PATH, true);
        m_thirdIconImageView.SetImageBitmap(cloudBmp);
      }
      else
      {
        Bitmap localBmp = (Bitmap)SkinManager.Instance.LoadComponentValue(PHONE_ICON_PATH, true);
        m_thirdIconImageView.SetImageBitmap(localBmp);
      }
    }

    /// <summary>
    /// Builds the same two-band strip as StandardCreateLeftSide, with the same 28:72 split and
    /// padding, for the expanded form of the row.
    /// </summary>
    protected override void ExpStandardCreateLeftSide(RelativeLayout _layStandardLeftContainer)
    {
      m_ivStandardLeftImage = new SimpleImageView(Context);
     
      LinearLayout layStandardLeftImageContainer = new LinearLayout(Context);
      layStandardLeftImageContainer.SetBackgroundColor(Android.Graphics.Color.Transparent);
      layStandardLeftImageContainer.Orientation = Orientation.Vertical;
      LinearLayout leftTopLayout = new LinearLayout(Context);
      LinearLayout leftBottomLayout = new LinearLayout(Context);
      LinearLayout.LayoutParams pL1 = new LinearLayout.LayoutParams(LayoutParams.MatchParent, 0, .28f);
      LinearLayout.LayoutParams pL2 = new LinearLayout.LayoutParams(LayoutParams.MatchParent, 0, .72f);
      leftTopLayout.SetBackgroundColor((Android.Graphics.Color)this.LeftTopColor);
      leftBottomLayout.SetBackgroundColor((Android.Graphics.Color)this.LeftBottomColor);
      layStandardLeftImageContainer.AddView(leftTopLayout, pL1);
      layStandardLeftImageContainer.AddView(leftBottomLayout, pL2);
      _layStandardLeftContainer.SetPadding(GuiUtility.ScaledInt(1, Context), GuiUtility.ScaledInt(5, Context), GuiUtility.ScaledInt(1, Context), GuiUtility.ScaledInt(5, Context));
      RelativeLayout.LayoutParams param = new RelativeLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
      _layStandardLeftContainer.AddView(layStandardLeftImageContainer, param);
    }

    /// <summary>
    /// Weights .03, .72 and .25 add up to 1. For example, a 400 px wide row gives 12 px for the
    /// color strip, 288 px for the center and 100 px for the right side.
    /// </summary>
    protected override void StandardParamSetup()
    {
      m_prmStandardLeftContainer = new LinearLayout.LayoutParams(0, LayoutParams.MatchParent, .03f);
      m_prmStandardCenter = new LinearLayout.LayoutParams(0, LayoutParams.MatchParent, .72f);
      m_prmStandardRightContainer = new LinearLayout.LayoutParams(0, LayoutParams.MatchParent, .25f);
    }

    /// <summary>
    /// Sets the standard-part params to the same values as StandardParamSetup, then the
    /// expanded-part params with a .75 center.
    /// </summary>
    protected override void ExpandedParamSetup()
    {
      m_prmStandardLeftContainer = new LinearLayout.LayoutParams(0, LayoutParams.MatchParent, .03f);
      m_prmStandardCenter = new LinearLayout.LayoutParams(0, LayoutParams.MatchParent, .72f);
      m_prmStandardRightContainer = new LinearLayout.LayoutParams(0, LayoutParams.MatchParent, .25f);
      m_prmExpandedLeftContainer = new LinearLayout.LayoutParams(0, LayoutParams.MatchParent, .03f);
      m_prmExpandedCenter = new LinearLayout.LayoutParams(0, LayoutParams.MatchParent, .75f);
      m_prmExpandedRightContainer = new LinearLayout.LayoutParams(0, LayoutParams.MatchParent, .25f);
    }

  }
}
