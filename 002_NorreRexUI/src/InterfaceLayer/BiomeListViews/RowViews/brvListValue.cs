/*
 * Defines list-value row views that show one selectable value with a left-side state image. Two
 * parallel bases, brvListValue on the standard view and brvListValueFake on the expanded view with
 * all properties shown, set the inherited layout flags in Initialize and offer Select and
 * UnSelect, which raise OnSelected and UnSelected. Each concrete row is one of four matching
 * pairs, one class per base. Their Populate, Select and UnSelect call the base first and then set
 * the left image from COL_LIST_SELECTED or from the selection call. The HMP and HSP pairs also
 * read COL_HAS_CHILDREN to show a drill-down image for parent rows, and the multiple-pick pairs
 * turn MultiClickDelay off.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;

using NorreRex.UI.ControlLayer.BiomeListViews;

namespace NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews
{
    /// <summary>
    /// Base for the list-value rows built on the standard view; it adds only layout flags, column
    /// keys and selection events to brvStandard.
    /// </summary>
    public class brvListValue : brvStandard
    {
        /// <summary>
        /// Column keys into BiomeDataRow. The subclasses here read only COL_LIST_SELECTED and
        /// COL_HAS_CHILDREN, both as text parsed to bool.
        /// </summary>
        public const string COL_LISTVALUE_GUID = "COL_LISTVALUE_GUID";
        public const string COL_LISTTYPE_GUID = "COL_LISTTYPE_GUID";
        public const string COL_LISTVALUE = "COL_LISTVALUE";
        public const string COL_LIST_SELECTED = "COL_LIST_SELECTED";
        public const string COL_HAS_CHILDREN = "COL_HAS_CHILDREN";

        protected int RightTopColor { get; set; }
        protected int RightBottomColor { get; set; }
        protected int Index { get; set; }

        #region Con/Destructors
        /// <summary>
        /// Every constructor calls Initialize after the base constructor, so flags and views are
        /// set up whichever way the row is created.
        /// </summary>
        public brvListValue(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public brvListValue(Context context) : base(context)
        {
            Initialize();
        }

        public brvListValue(Context context, bool _bExpandedView) : base(context, _bExpandedView)
        {
            Initialize();
        }
        #endregion

        #region Overrides
        /// <summary>
        /// The Show flags are assigned before SetupStandardView so they are already set when the
        /// standard views are built. The row shows the left side, right button and push pin, but
        /// hides push-pin numbers and the top-right image.
        /// </summary>
        public void Initialize()
        {
            ShowLeftSide = true;
            ShowRightButton = true;
            ShowPushPin = true;
            ShowPushPinNumbers = false;
            ShowTopRightImage = false;

            // Setup the views for the rowview.
            SetupStandardView();
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised only through Select and UnSelect. Each raise passes this row as sender and a new
        /// EventArgs.
        /// </summary>
        public event System.EventHandler OnSelected;
        public event System.EventHandler UnSelected;
        #endregion

        #region Event Methods
        /// <summary>
        /// Virtual so the subclasses can swap the left image after the handlers have run.
        /// </summary>
        public virtual void Select()
        {
            if (OnSelected != null)
                OnSelected(this, new System.EventArgs());
        }

        /// <summary>
        /// Mirrors Select, raising UnSelected only when a handler is attached.
        /// </summary>
        public virtual void UnSelect()
        {
            if (UnSelected != null)
                UnSelected(this, new System.EventArgs());
        }
        #endregion
    }

    /// <summary>
    /// Same members and column keys as brvListValue, but Initialize also sets ShowAllProperties and
    /// builds the expanded view instead of the standard one. Each concrete row type has a twin
    /// derived from this class.
    /// </summary>
    public class brvListValueFake : brvStandard
    {
        /// <summary>
        /// These strings equal the brvListValue keys, so one data row can fill either kind of row.
        /// </summary>
        public const string COL_LISTVALUE_GUID = "COL_LISTVALUE_GUID";
        public const string COL_LISTTYPE_GUID = "COL_LISTTYPE_GUID";
        public const string COL_LISTVALUE = "COL_LISTVALUE";
        public const string COL_LIST_SELECTED = "COL_LIST_SELECTED";
        public const string COL_HAS_CHILDREN = "COL_HAS_CHILDREN";

        protected int RightTopColor { get; set; }
        protected int RightBottomColor { get; set; }
        protected int Index { get; set; }

        #region Con/Destructors
        public brvListValueFake(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public brvListValueFake(Context context) : base(context)
        {
            Initialize();
        }

        public brvListValueFake(Context context, bool _bExpandedView) : base(context, _bExpandedView)
        {
            Initialize();
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Uses the same flag order as brvListValue.Initialize, with ShowAllProperties added, so
        /// SetupExpandedView sees every flag set before it runs.
        /// </summary>
        public void Initialize()
        {
            ShowLeftSide = true;
            ShowRightButton = true;
            ShowPushPin = true;
            ShowPushPinNumbers = false;
            ShowTopRightImage = false;
            ShowAllProperties = true;

            // Setup the views for the rowview.
            SetupExpandedView();
        }
        #endregion

        #region Events
        public event System.EventHandler OnSelected;
        public event System.EventHandler UnSelected;
        #endregion

        #region Event Methods
        /// <summary>
        /// Behaves the same as brvListValue.Select.
        /// </summary>
        public virtual void Select()
        {
            if (OnSelected != null)
                OnSelected(this, new System.EventArgs());
        }

        public virtual void UnSelect()
        {
            if (UnSelected != null)
                UnSelected(this, new System.EventArgs());
        }
        #endregion
    }

    /// <summary>
    /// Row whose left image is a checkbox for leaf values and a drill-down arrow for values that
    /// have children.
    /// </summary>
    public class brvListValueHMP : brvListValue
    {
        #region Con/Destructors
        public brvListValueHMP(Context _context) : base(_context)
        {
            //This property is new for Crud 8.1
            //All multiple pick rows should set it false
            //otherwise it will cause the COL_LIST_SELECTED to behave
            //some strange ways
            MultiClickDelay = false;
        }
        #endregion

        #region Methods
        /// <summary>
        /// The base fills the row first, and only then is the left image chosen. Example:
        /// COL_HAS_CHILDREN "False" and COL_LIST_SELECTED "True" give img_Checked. COL_HAS_CHILDREN
        /// "True" gives img_DrillDown, and COL_LIST_SELECTED is not read.
        /// </summary>
        public override void Populate(BiomeDataRow _bdr)
        {
            base.Populate(_bdr);

            // bool.Parse accepts only "True" or "False", in any case and with surrounding spaces.
            // Any other text throws FormatException, and a null cell throws on ToString.
            if (!bool.Parse(_bdr[COL_HAS_CHILDREN].ToString()))
            {
                m_ivStandardLeftImage.SetImageBitmap(null);

                if (bool.Parse(_bdr[COL_LIST_SELECTED].ToString()))
                    m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\ListValue\\HMultiPick\\Images\\img_Checked"));
                else
                    m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\ListValue\\HMultiPick\\Images\\img_Unchecked"));
            }
            else
            {
                m_ivStandardLeftImage.SetImageBitmap(null);
                m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\DocumentType\\Images\\img_DrillDown"));
            }
        }

        /// <summary>
        /// The handlers run first, then the image becomes img_Checked whatever COL_HAS_CHILDREN
        /// holds, replacing a drill-down image shown by Populate.
        /// </summary>
        public override void Select()
        {
            base.Select();

            m_ivStandardLeftImage.SetImageBitmap(null);
            m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\ListValue\\HMultiPick\\Images\\img_Checked"));
        }

        /// <summary>
        /// Like Select, this sets the image without checking COL_HAS_CHILDREN.
        /// </summary>
        public override void UnSelect()
        {
            base.UnSelect();

            m_ivStandardLeftImage.SetImageBitmap(null);
            m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\ListValue\\HMultiPick\\Images\\img_Unchecked"));
        }
        #endregion
    }

    /// <summary>
    /// Expanded-view twin of brvListValueHMP, with the same MultiClickDelay setting and the same
    /// image logic.
    /// </summary>
    public class brvListValueHMPFake : brvListValueFake
    {
        #region Con/Destructors
        public brvListValueHMPFake(Context _context) : base(_context)
        {
            //This property is new for Crud 8.1
            //All multiple pick rows should set it false
            //otherwise it will cause the COL_LIST_SELECTED to behave
            //some strange ways
            MultiClickDelay = false;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Same choice as brvListValueHMP.Populate: a drill-down image for parents, otherwise
        /// checked or unchecked from COL_LIST_SELECTED.
        /// </summary>
        public override void Populate(BiomeDataRow _bdr)
        {
            base.Populate(_bdr);

            if (!bool.Parse(_bdr[COL_HAS_CHILDREN].ToString()))
            {
                m_ivStandardLeftImage.SetImageBitmap(null);

                if (bool.Parse(_bdr[COL_LIST_SELECTED].ToString()))
                    m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\ListValue\\HMultiPick\\Images\\img_Checked"));
                else
                    m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\ListValue\\HMultiPick\\Images\\img_Unchecked"));
            }
            else
            {
                m_ivStandardLeftImage.SetImageBitmap(null);
                m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\DocumentType\\Images\\img_DrillDown"));
            }
        }

        /// <summary>
        /// Handlers run before the image switches to img_Checked.
        /// </summary>
        public override void Select()
        {
            base.Select();

            m_ivStandardLeftImage.SetImageBitmap(null);
            m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\ListValue\\HMultiPick\\Images\\img_Checked"));
        }

        public override void UnSelect()
        {
            base.UnSelect();

            m_ivStandardLeftImage.SetImageBitmap(null);
            m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\ListValue\\HMultiPick\\Images\\img_Unchecked"));
        }
        #endregion
    }

    /// <summary>
    /// Single-pick counterpart of brvListValueHMP, using selected and unselected images. Its
    /// constructor leaves MultiClickDelay as inherited.
    /// </summary>
    public class brvListValueHSP : brvListValue
    {
        #region Con/Destructors
        public brvListValueHSP(Context _context) : base(_context) { }
        #endregion

        #region Methods
        /// <summary>
        /// Unlike the HMP rows, this does not set a null bitmap before the new one. Example:
        /// COL_HAS_CHILDREN "False" with COL_LIST_SELECTED "False" gives img_Unselected, and
        /// COL_HAS_CHILDREN "True" gives img_DrillDown.
        /// </summary>
        public override void Populate(BiomeDataRow _bdr)
        {
            base.Populate(_bdr);

            if (!bool.Parse(_bdr[COL_HAS_CHILDREN].ToString()))
            {
                if (bool.Parse(_bdr[COL_LIST_SELECTED].ToString()))
                    m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\ListValue\\HSinglePick\\Images\\img_Selected"));
                else
                    m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\ListValue\\HSinglePick\\Images\\img_Unselected"));
            }
            else
                m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\DocumentType\\Images\\img_DrillDown"));
        }

        /// <summary>
        /// Sets img_Selected after the handlers, with no COL_HAS_CHILDREN check.
        /// </summary>
        public override void Select()
        {
            base.Select();
            m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\ListValue\\HSinglePick\\Images\\img_Selected"));
        }

        public override void UnSelect()
        {
            base.UnSelect();
            m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\ListValue\\HSinglePick\\Images\\img_Unselected"));
        }
        #endregion
    }

    /// <summary>
    /// Expanded-view twin of brvListValueHSP, with identical image logic.
    /// </summary>
    public class brvListValueHSPFake : brvListValueFake
    {
        #region Con/Destructors
        public brvListValueHSPFake(Context _context) : base(_context) { }
        #endregion

        #region Methods
        /// <summary>
        /// Same parent and leaf choice as brvListValueHSP.Populate.
        /// </summary>
        public override void Populate(BiomeDataRow _bdr)
        {
            base.Populate(_bdr);

            if (!bool.Parse(_bdr[COL_HAS_CHILDREN].ToString()))
            {
                if (bool.Parse(_bdr[COL_LIST_SELECTED].ToString()))
                    m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\ListValue\\HSinglePick\\Images\\img_Selected"));
                else
                    m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\ListValue\\HSinglePick\\Images\\img_Unselected"));
            }
            else
                m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\DocumentType\\Images\\img_DrillDown"));
        }

        /// <summary>
        /// Handlers run before the image switches to img_Selected.
        /// </summary>
        public override void Select()
        {
            base.Select();
            m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\ListValue\\HSinglePick\\Images\\img_Selected"));
        }

        public override void UnSelect()
        {
            base.UnSelect();
            m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\ListValue\\HSinglePick\\Images\\img_Unselected"));
        }
        #endregion
    }

    /// <summary>
    /// Multiple-pick row with no parent handling: it always shows a checkbox and reads
    /// COL_LIST_SELECTED alone. Its images and background colour load with true as the second
    /// argument to LoadComponent, unlike the HMP and HSP rows.
    /// </summary>
    public class brvListValueMultiplePick : brvListValue
    {
        #region Con/Destructors
        public brvListValueMultiplePick(Context _context) : base(_context)
        {
            //This property is new for Crud 8.1
            //All multiple pick rows should set it false
            //otherwise it will cause the COL_LIST_SELECTED to behave
            //some strange ways
            MultiClickDelay = false;
        }
        #endregion

        #region Methods
        /// <summary>
        /// The base builds the left container first, and the background colour is then applied over
        /// it.
        /// </summary>
        protected override void StandardCreateLeftSide(RelativeLayout _layStandardLeftContainer)
        {
            base.StandardCreateLeftSide(_layStandardLeftContainer);
            _layStandardLeftContainer.SetBackgroundColor((Color)LoadComponent("Common\\Lists\\Colors\\color_background", true));
        }

        /// <summary>
        /// COL_HAS_CHILDREN is never read here, so a row whose COL_LIST_SELECTED is "True" shows
        /// img_Checked even if it has children.
        /// </summary>
        public override void Populate(BiomeDataRow _bdr)
        {
            base.Populate(_bdr);

            if (bool.Parse(_bdr[COL_LIST_SELECTED].ToString()))
                m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\ListValue\\HMultiPick\\Images\\img_Checked", true));
            else
                m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\ListValue\\HMultiPick\\Images\\img_Unchecked", true));
        }

        /// <summary>
        /// Handlers run before the checkbox image is set to checked.
        /// </summary>
        public override void Select()
        {
            base.Select();
            m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\ListValue\\HMultiPick\\Images\\img_Checked", true));
        }

        public override void UnSelect()
        {
            base.UnSelect();
            m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\ListValue\\HMultiPick\\Images\\img_Unchecked", true));
        }
        #endregion
    }

    /// <summary>
    /// Expanded-view twin of brvListValueMultiplePick, with the same left background colour and
    /// checkbox logic.
    /// </summary>
    public class brvListValueMultiplePickFake : brvListValueFake
    {
        #region Con/Destructors
        public brvListValueMultiplePickFake(Context _context) : base(_context)
        {
            //This property is new for Crud 8.1
            //All multiple pick rows should set it false
            //otherwise it will cause the COL_LIST_SELECTED to behave
            //some strange ways
            MultiClickDelay = false;
        }
        #endregion

        #region Methods
        /// <summary>
        /// The colour is set after the base has built the container, as in
        /// brvListValueMultiplePick.
        /// </summary>
        protected override void StandardCreateLeftSide(RelativeLayout _layStandardLeftContainer)
        {
            base.StandardCreateLeftSide(_layStandardLeftContainer);
            _layStandardLeftContainer.SetBackgroundColor((Color)LoadComponent("Common\\Lists\\Colors\\color_background", true));
        }

        /// <summary>
        /// Only COL_LIST_SELECTED decides between the checked and unchecked images.
        /// </summary>
        public override void Populate(BiomeDataRow _bdr)
        {
            base.Populate(_bdr);

            if (bool.Parse(_bdr[COL_LIST_SELECTED].ToString()))
                m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\ListValue\\HMultiPick\\Images\\img_Checked", true));
            else
                m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\ListValue\\HMultiPick\\Images\\img_Unchecked", true));
        }

        public override void Select()
        {
            base.Select();
            m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\ListValue\\HMultiPick\\Images\\img_Checked", true));
        }

        public override void UnSelect()
        {
            base.UnSelect();
            m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\ListValue\\HMultiPick\\Images\\img_Unchecked", true));
        }
        #endregion
    }

    /// <summary>
    /// Single-pick row that, like brvListValueMultiplePick, ignores COL_HAS_CHILDREN. It loads the
    /// HSinglePick images with true as the second argument.
    /// </summary>
    public class brvListValueSinglePick : brvListValue
    {
        #region Con/Destructors
        public brvListValueSinglePick(Context _context) : base(_context) { }
        #endregion

        #region Methods
        /// <summary>
        /// Example: COL_LIST_SELECTED "true" parses to true and shows img_Selected, while "False"
        /// shows img_Unselected.
        /// </summary>
        public override void Populate(BiomeDataRow _bdr)
        {
            base.Populate(_bdr);
            
            if (bool.Parse(_bdr[COL_LIST_SELECTED].ToString()))
                m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\ListValue\\HSinglePick\\Images\\img_Selected", true));
            else
                m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\ListValue\\HSinglePick\\Images\\img_Unselected", true));            
        }

        /// <summary>
        /// Handlers run before the image switches to img_Selected.
        /// </summary>
        public override void Select()
        {
            base.Select();
            m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\ListValue\\HSinglePick\\Images\\img_Selected", true));
        }

        /// <summary>
        /// Handlers run before the image switches to img_Unselected.
        /// </summary>
        public override void UnSelect()
        {
            base.UnSelect();
            m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\ListValue\\HSinglePick\\Images\\img_Unselected", true));
        }
        #endregion
    }

    /// <summary>
    /// Expanded-view twin of brvListValueSinglePick, with the same image logic.
    /// </summary>
    public class brvListValueSinglePickFake : brvListValueFake
    {
        #region Con/Destructors
        public brvListValueSinglePickFake(Context _context) : base(_context) { }
        #endregion

        #region Methods
        /// <summary>
        /// Same choice as brvListValueSinglePick.Populate, driven only by COL_LIST_SELECTED.
        /// </summary>
        public override void Populate(BiomeDataRow _bdr)
        {
            base.Populate(_bdr);

            if (bool.Parse(_bdr[COL_LIST_SELECTED].ToString()))
                m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\ListValue\\HSinglePick\\Images\\img_Selected", true));
            else
                m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\ListValue\\HSinglePick\\Images\\img_Unselected", true));
        }

        /// <summary>
        /// Handlers run first, then the selected image is shown.
        /// </summary>
        public override void Select()
        {
            base.Select();
            m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\ListValue\\HSinglePick\\Images\\img_Selected", true));
        }

        /// <summary>
        /// Handlers run first, then the unselected image is shown.
        /// </summary>
        public override void UnSelect()
        {
            base.UnSelect();
            m_ivStandardLeftImage.SetImageBitmap((Bitmap)LoadComponent("Common\\Lists\\RowView\\Standard\\ListValue\\HSinglePick\\Images\\img_Unselected", true));
        }
        #endregion
    }
}
