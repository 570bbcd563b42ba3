/*
 * Runs a modal dialog that builds a ConditionCollection from condition entries and nested inner
 * conditions, joined by one stored boolean operator. A single entry tool always sits last in an
 * AndOrListBox: each tool event removes it, inserts the new entry or operator, then re-adds it so
 * it stays at the end. Until an operator has been chosen, adding the first entry switches the tool
 * to its operator buttons, and choosing an operator switches it back. Done validates the children,
 * then rebuilds the collection from the list box into Condition, while Cancel sets Condition to
 * null. Constructors that take a collection load its entries before the tool is added.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Normelor.AIS.CDT.UILayer.FormControls;
using NorreRex.Enums;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.UI.InterfaceLayer.AndOr;
using NorreRex.UI.Interfaces;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

namespace NorreRex.UI.InterfaceLayer.ConditionControls
{
    /// <summary>
    /// Implements IShowEntireConditionText so an owner can take over displaying the whole condition
    /// text through the ShowEntireConditionText event.
    /// </summary>
    public class frmCondition : System.Windows.Forms.Form, IShowEntireConditionText
    {
        /// <summary>
        /// Format for lblTypeName, taking the answer type and then the subtype, giving text such as
        /// "Numeric (Integer)", the designer's placeholder.
        /// </summary>
        private const string TYPE_LABEL = "{0} ({1})";
        /// <summary>
        /// Null when the form is built without a question type; entry controls then get the
        /// overloads that take only the document type.
        /// </summary>
        private QuestionType m_questionTypeObject;
        private IDocumentType m_documentType;
        private ConditionCollection m_condition;
        /// <summary>
        /// The one tool control that adds entries and operators; every handler re-adds it last so
        /// new items land before it.
        /// </summary>
        private ctrlAndOrConditionInnerCondition m_entryTool;
        /// <summary>
        /// Null until an operator is picked or loaded from a non-empty collection. It is passed
        /// with every AddBox, and UpdateCondition falls back to And while it is null.
        /// </summary>
        private BooleanOperators? m_booleanOpperator;
        /// <summary>
        /// Set by InitializeForm and handed to every entry and inner-condition control the form
        /// creates.
        /// </summary>
        public IClientDataProvider m_dataProvider;

        private IContainer components = null;
        private LayoutControl layoutControl1;
        private LabelControl lblTypeName;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem1;
        private AndOrListBox andOrListBox;
        private LayoutControlItem layoutControlItem3;
        private SimpleButton cmdCreate;
        private SimpleButton cmdCancel;
        private LabelControl m_conditionText;
        private LayoutControlItem layoutControlItem6;
        private LayoutControlItem layoutControlItem4;
        private LayoutControlItem layoutControlItem8;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem viewConditionToolStripMenuItem;
        private ToolStripMenuItem cmdViewEntireCondition;
        private ToolStripMenuItem cmdViewCurrentLocationCondition;
        private ToolStripMenuItem convertToolStripMenuItem;
        private ToolStripMenuItem cmdConvertToOr;
        private ToolStripMenuItem cmdConvertToAnd;
        private EmptySpaceItem emptySpaceItem1;

        /// <summary>
        /// Null until UpdateCondition runs (Done or either view command); Cancel resets it to null.
        /// </summary>
        public ConditionCollection Condition
        {
            get { return m_condition; }
        }

        /// <summary>
        /// Raised by OnShowEntireCondition after Condition has been rebuilt, so handlers can read
        /// it; with no subscribers the form shows the text itself.
        /// </summary>
        public event EventHandler ShowEntireConditionText;

        /// <summary>
        /// Shared setup that every public constructor runs first through this(). The tool is
        /// created and wired here but not added to the list box, so each constructor can add it
        /// after any loaded entries.
        /// </summary>
        private frmCondition()
        {
            InitializeComponent();
            m_entryTool = new ctrlAndOrConditionInnerCondition();
            m_entryTool.AddAnd += new EventHandler(m_entryTool_AddAnd);
            m_entryTool.AddOr  += new EventHandler(m_entryTool_AddOr);
            m_entryTool.AddCondition += new EventHandler(m_entryTool_AddCondition);
            m_entryTool.AddInnerCondition += new EventHandler(m_entryTool_AddInnerCondition);
            m_entryTool.AddNand += new EventHandler(m_entryTool_AddNand);
            m_entryTool.AddNor += new EventHandler(m_entryTool_AddNor);
            setButtonVisibilityToConditions();
            // Requests from the list box take the same path as the menu command, so both rebuild
            // Condition first.
            this.andOrListBox.ShowEntireConditionText +=new EventHandler(andOrListBox_ShowEntireConditionText);
            m_booleanOpperator = null;
        }

        void andOrListBox_ShowEntireConditionText(object sender, EventArgs e)
        {
            OnShowEntireCondition();
        }

        /// <summary>
        /// Starts an empty condition with no question type, so lblTypeName keeps its designer text.
        /// </summary>
        public frmCondition(IDocumentType _documentType, IClientDataProvider _dataProvider)
            : this()
        {
            InitializeForm(_documentType, _dataProvider);
            andOrListBox.AddBox(m_entryTool);
        }

        public frmCondition(QuestionType _questionType, IDocumentType _documentType, IClientDataProvider _dataProvider)
            : this()
        {
            InitializeForm(_questionType, _documentType, _dataProvider);
            andOrListBox.AddBox(m_entryTool);
        }

        /// <summary>
        /// Removing the tool before adding the inner condition and re-adding it after keeps the
        /// tool last. On the first entry the operator is still null, so the tool switches to
        /// operator buttons.
        /// </summary>
        void m_entryTool_AddInnerCondition(object sender, EventArgs e)
        {
            andOrListBox.RemoveControl(m_entryTool);
            ctrlInnerCondition entry = new ctrlInnerCondition(m_documentType,m_questionTypeObject, m_dataProvider);
            andOrListBox.AddBox(entry, m_booleanOpperator);
            andOrListBox.AddBox(m_entryTool, m_booleanOpperator);
            if (!m_booleanOpperator.HasValue)
            {
                setButtonVisibiliyToAndOr();
            }
        }

        void m_entryTool_AddCondition(object sender, EventArgs e)
        {
            andOrListBox.RemoveControl(m_entryTool);
            ctrlConditionEntry entry;
            // Picks the constructor by whether a question type was supplied, matching how
            // InitializeForm was called.
            if (m_questionTypeObject != null)
            {
                entry = new ctrlConditionEntry(m_questionTypeObject, m_documentType, m_dataProvider);
            }
            else
            {
                entry = new ctrlConditionEntry(m_documentType, m_dataProvider);
            }
            andOrListBox.AddBox(entry, m_booleanOpperator);
            andOrListBox.AddBox(m_entryTool, m_booleanOpperator);
            if (!m_booleanOpperator.HasValue)
            {
                setButtonVisibiliyToAndOr();
            }
        }

        /// <summary>
        /// Overwrites the single stored operator, so the last operator chosen is the one
        /// UpdateCondition writes for the whole collection.
        /// </summary>
        void m_entryTool_AddOr(object sender, EventArgs e)
        {
            andOrListBox.RemoveControl(m_entryTool);
            m_booleanOpperator = BooleanOperators.Or;
            andOrListBox.AddBox(m_entryTool,m_booleanOpperator);
            setButtonVisibilityToConditions();
        }

        void m_entryTool_AddAnd(object sender, EventArgs e)
        {
            andOrListBox.RemoveControl(m_entryTool);
            m_booleanOpperator = BooleanOperators.And;
            andOrListBox.AddBox(m_entryTool, m_booleanOpperator);
            setButtonVisibilityToConditions();
        }

        void m_entryTool_AddNor(object sender, EventArgs e)
        {
            andOrListBox.RemoveControl(m_entryTool);
            m_booleanOpperator = BooleanOperators.Nor;
            andOrListBox.AddBox(m_entryTool, m_booleanOpperator);
            setButtonVisibilityToConditions();
        }

        void m_entryTool_AddNand(object sender, EventArgs e)
        {
            andOrListBox.RemoveControl(m_entryTool);
            m_booleanOpperator = BooleanOperators.Nand;
            andOrListBox.AddBox(m_entryTool, m_booleanOpperator);
            setButtonVisibilityToConditions();
        }

        /// <summary>
        /// Passes the opposite flag pattern to setButtonVisibiliyToAndOr; the flag meanings come
        /// from SetButtonVisibility.
        /// </summary>
        private void setButtonVisibilityToConditions()
        {
            m_entryTool.SetButtonVisibility( false, false, true, true);
        }

        private void setButtonVisibiliyToAndOr()
        {
            m_entryTool.SetButtonVisibility(true, true, false, false);
        }

        private void InitializeForm(IDocumentType _documentType, IClientDataProvider _dataProvider)
        {
            m_documentType = _documentType;
            m_dataProvider = _dataProvider;
        }

        /// <summary>
        /// Reads _questionType.BiomeDataType.InputMethod, so _questionType must not be null here.
        /// </summary>
        private void InitializeForm(QuestionType _questionType, IDocumentType _documentType, IClientDataProvider _dataProvider)
        {
            lblTypeName.Text = string.Format(TYPE_LABEL,_questionType.BiomeDataType.InputMethod.AnswerType, _questionType.BiomeDataType.InputMethod.AnswerSubType);
            m_questionTypeObject = _questionType;
            m_documentType = _documentType;
            m_dataProvider = _dataProvider;
        }

        public frmCondition( QuestionType _questionType,IDocumentType _documentType, IClientDataProvider _dataProvider, ConditionCollection _conditionCollection )
            : this()
        {
            InitializeForm(_questionType, _documentType, _dataProvider);
            // An empty collection leaves the operator null, so the tool behaves as it does on a
            // new form: the first entry prompts for an operator.
            if (_conditionCollection.Count > 0 )
            {
                m_booleanOpperator = _conditionCollection.BooleanOperator;
            }
            else
            {
                m_booleanOpperator = null;
            }
            LoadAndOrs(andOrListBox, _conditionCollection);
            andOrListBox.AddBox(m_entryTool,m_booleanOpperator);
        }

        public frmCondition(IDocumentType _documentType, IClientDataProvider _dataProvider, ConditionCollection _conditionCollection)
            : this()
        {
            InitializeForm(_documentType, _dataProvider);
            if (_conditionCollection.Count > 0)
            {
                m_booleanOpperator = _conditionCollection.BooleanOperator;
            }
            else
            {
                m_booleanOpperator = null;
            }
            LoadAndOrs(andOrListBox, _conditionCollection);
            andOrListBox.AddBox(m_entryTool, m_booleanOpperator);
        }

        /// <summary>
        /// Creates the interior box with Or, with constructor arguments that include the question
        /// type only when one exists. The box's AndClicked adds another box through addAndBox.
        /// </summary>
        private  AndOrInteriorBox<ctrlConditionEntry> InitializeAndOrInteriorBox(BooleanOperators _op, QuestionType _questionType)
        {
            AndOrInteriorBox<ctrlConditionEntry> interiorBox;
            if ( _questionType != null )
            {
                interiorBox = new AndOrInteriorBox<ctrlConditionEntry>(BooleanOperators.Or, new object[] { _questionType, m_documentType }, m_dataProvider);
            }
            else
            {
                interiorBox = new AndOrInteriorBox<ctrlConditionEntry>(BooleanOperators.Or, new object[] { m_documentType }, m_dataProvider);
            }
            interiorBox.Removed += new EventHandler(interiorBox_Removed);
            interiorBox.AndClicked += new EventHandler(AndOrInteriorBox_AndClicked);
            return interiorBox;
        }

        private void AndOrInteriorBox_AndClicked(object _sender, EventArgs _e)
        {
            addAndBox();
        }

        /// <summary>
        /// Each nested ConditionCollection becomes a ctrlInnerCondition, and every other condition
        /// becomes a ctrlConditionEntry initialized from it. The outer collection's operator picks
        /// AddAndBox or AddOrBox.
        /// </summary>
        private void LoadAndOrs(AndOrListBox _listBox, ConditionCollection _collection)
        {
            Control entry;
            foreach (ICondition condition in _collection)
            {
                if (condition is ConditionCollection)
                {
                    ctrlInnerCondition innerConditionText = new ctrlInnerCondition(m_documentType,m_questionTypeObject, m_dataProvider, condition as ConditionCollection);
                    entry = innerConditionText;
                }
                else
                {
                    ctrlConditionEntry condText = new ctrlConditionEntry();
                    condText.Initialize(m_questionTypeObject, m_documentType,m_dataProvider,condition);
                    entry = condText;
                }
                switch (_collection.BooleanOperator)
                {
                    case BooleanOperators.And:
                        _listBox.AddAndBox(entry);
                        break;
                    case BooleanOperators.Or:
                        _listBox.AddOrBox(entry);
                        break;
                }
            }
        }

        /// <summary>
        /// Reached from an interior box's AndClicked and from cmdAddAnd_Click.
        /// </summary>
        private void addAndBox()
        {
            AndOrInteriorBox<ctrlConditionEntry> interiorBox = InitializeAndOrInteriorBox(BooleanOperators.Or, m_questionTypeObject);
            andOrListBox.AddAndBox(interiorBox);
        }

        private void interiorBox_Removed(object sender, EventArgs e)
        {
        }

        private void cmdAddAnd_Click(object sender, EventArgs e)
        {
            addAndBox();
        }

        /// <summary>
        /// ValidateChildren must pass first. The list must then hold at least one entry or inner
        /// condition, because the tool alone does not count. On failure the form stays open and
        /// shows an error.
        /// </summary>
        private void cmdCreate_Click(object sender, EventArgs e)
        {
            if (ValidateChildren() == true)
            {
                if (andOrListBox.GetControls().Exists(ContainsCondition))
                {
                    DialogResult = DialogResult.OK;
                    UpdateCondition();
                    this.Close();
                }
                else
                {
                    ShowNoConditionError();
                }
            }
        }

        /// <summary>
        /// Predicate for Exists; only the two condition control types count as content.
        /// </summary>
        private static bool ContainsCondition(Control obj)
        {
            return obj is ctrlConditionEntry || obj is ctrlInnerCondition;
        }

        /// <summary>
        /// Builds a new collection on every call, walking the list controls in display order and
        /// skipping the tool. For example, two entries with Or chosen give an Or collection of both
        /// conditions, while a lone entry with no operator gives an And collection of one.
        /// </summary>
        private void UpdateCondition()
        {
            var booleanOperator = BooleanOperators.And;
            if (m_booleanOpperator.HasValue)
            {
                booleanOperator = m_booleanOpperator.Value;
            }
            var conditionCollection = new ConditionCollection
            {
                BooleanOperator = booleanOperator
            };
            foreach (Control control in andOrListBox.GetControls())
            {
                if (control is ctrlInnerCondition)
                {
                    var ctrlInnerCondition = control as ctrlInnerCondition;
                    // An inner condition that has been edited but not saved contributes its
                    // UnsavedCondition in place of its Condition.
                    if (ctrlInnerCondition.UnsavedCondition != null)
                    {
                        conditionCollection.Add(ctrlInnerCondition.UnsavedCondition);
                    }
                    else
                    {
                        conditionCollection.Add(ctrlInnerCondition.Condition);
                    }
                }
                if (control is ctrlConditionEntry)
                {
                    var ctrlConditionEntry = control as ctrlConditionEntry;
                    conditionCollection.Add(ctrlConditionEntry.Condition);
                }
            }
            m_condition = conditionCollection;
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // Setting CausesValidation to false here and on cmdCancel lets the form close without
            // running child validation.
            CausesValidation = false;
            DialogResult = DialogResult.Cancel;
            m_condition = null;
            this.Close();
        }

        private void cmdViewCondition_Click(object sender, EventArgs e)
        {
            ShowConditionText();
        }

        /// <summary>
        /// Any exception from UpdateCondition or formatting leaves the default message, so
        /// incomplete entries still produce a dialog.
        /// </summary>
        private void ShowConditionText()
        {
            UpdateCondition();
            var message = "Unable to display incomplete conditions";
            try
            {
                string conditionString = m_condition.ToConditionString(m_documentType.AllQuestionTypes);
                message = conditionString;
            } 
            catch (Exception)
            {
                
            }
            MessageBox.Show(this,message , "Condition Equation");
        }

        private void ShowNoConditionError()
        {
            var message = "Unable to create incomplete condition.";
            MessageBox.Show(this, message, "Incomplete condition.", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Updates the stored operator and every operator in the list, then reloads so the shown
        /// entries match what UpdateCondition will write.
        /// </summary>
        private void cmdConvertToAnd_Click(object sender, EventArgs e)
        {
            m_booleanOpperator = BooleanOperators.And;
            this.andOrListBox.SetAllOperators(BooleanOperators.And);
            this.andOrListBox.ReloadConditions();
        }

        private void cmdConvertToOr_Click(object sender, EventArgs e)
        {
            m_booleanOpperator = BooleanOperators.Or;
            this.andOrListBox.SetAllOperators(BooleanOperators.Or);
            this.andOrListBox.ReloadConditions();
        }

        private void cmdViewEntireCondition_Click(object sender, EventArgs e)
        {
            OnShowEntireCondition();
        }

        /// <summary>
        /// Rebuilding first ensures handlers and ShowConditionText see the current entries.
        /// </summary>
        private void OnShowEntireCondition()
        {
            UpdateCondition();
            if (ShowEntireConditionText != null)
            {

                ShowEntireConditionText(this , new EventArgs());
            }
            else
            {
                ShowConditionText();
            }            
        }

        /// <summary>
        /// Frees designer-created components before the base form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the menu strip on top and a layout control holding the type label, the list
        /// box, a text label, and the Cancel and Done buttons. Done is the AcceptButton and Cancel
        /// the CancelButton, so Enter and Escape go through their click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmCondition));
            this.layoutControl1 = new LayoutControl();
            this.cmdCreate = new SimpleButton();
            this.cmdCancel = new SimpleButton();
            this.lblTypeName = new LabelControl();
            this.andOrListBox = new AndOrListBox();
            this.m_conditionText = new LabelControl();
            this.layoutControlGroup1 = new LayoutControlGroup();
            this.layoutControlItem1 = new LayoutControlItem();
            this.layoutControlItem3 = new LayoutControlItem();
            this.layoutControlItem6 = new LayoutControlItem();
            this.layoutControlItem4 = new LayoutControlItem();
            this.layoutControlItem8 = new LayoutControlItem();
            this.emptySpaceItem1 = new EmptySpaceItem();
            this.menuStrip1 = new MenuStrip();
            this.viewConditionToolStripMenuItem = new ToolStripMenuItem();
            this.cmdViewEntireCondition = new ToolStripMenuItem();
            this.cmdViewCurrentLocationCondition = new ToolStripMenuItem();
            this.convertToolStripMenuItem = new ToolStripMenuItem();
            this.cmdConvertToOr = new ToolStripMenuItem();
            this.cmdConvertToAnd = new ToolStripMenuItem();
            ((ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomizationMenu = false;
            this.layoutControl1.Controls.Add(this.cmdCreate);
            this.layoutControl1.Controls.Add(this.cmdCancel);
            this.layoutControl1.Controls.Add(this.lblTypeName);
            this.layoutControl1.Controls.Add(this.andOrListBox);
            this.layoutControl1.Controls.Add(this.m_conditionText);
            this.layoutControl1.Dock = DockStyle.Fill;
            this.layoutControl1.Location = new Point(0, 24);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new Size(601, 579);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // cmdCreate
            // 
            this.cmdCreate.Location = new Point(494, 555);
            this.cmdCreate.Name = "cmdCreate";
            this.cmdCreate.Size = new Size(105, 22);
            this.cmdCreate.StyleController = this.layoutControl1;
            this.cmdCreate.TabIndex = 8;
            this.cmdCreate.Text = "&Done";
            this.cmdCreate.Click += new EventHandler(this.cmdCreate_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.CausesValidation = false;
            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.Location = new Point(2, 555);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(89, 22);
            this.cmdCancel.StyleController = this.layoutControl1;
            this.cmdCancel.TabIndex = 7;
            this.cmdCancel.Text = "C&ancel";
            this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
            // 
            // lblTypeName
            // 
            this.lblTypeName.Appearance.Font = new Font("Tahoma", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTypeName.Location = new Point(2, 2);
            this.lblTypeName.Name = "lblTypeName";
            this.lblTypeName.Size = new Size(597, 25);
            this.lblTypeName.StyleController = this.layoutControl1;
            this.lblTypeName.TabIndex = 4;
            this.lblTypeName.Text = "Numeric (Integer)";
            // 
            // andOrListBox
            // 
            this.andOrListBox.AutoScroll = true;
            this.andOrListBox.BackColor = Color.Gray;
            this.andOrListBox.Location = new Point(2, 31);
            this.andOrListBox.Name = "andOrListBox";
            this.andOrListBox.Removable = true;
            this.andOrListBox.Size = new Size(597, 503);
            this.andOrListBox.TabIndex = 6;
            // 
            // m_conditionText
            // 
            this.m_conditionText.Location = new Point(2, 538);
            this.m_conditionText.Name = "m_conditionText";
            this.m_conditionText.Size = new Size(597, 13);
            this.m_conditionText.StyleController = this.layoutControl1;
            this.m_conditionText.TabIndex = 9;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "Root";
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem3,
            this.layoutControlItem6,
            this.layoutControlItem4,
            this.layoutControlItem8,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Location = new Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new Size(601, 579);
            this.layoutControlGroup1.Text = "Root";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.lblTypeName;
            this.layoutControlItem1.CustomizationFormText = "layoutControlItem1";
            this.layoutControlItem1.Location = new Point(0, 0);
            this.layoutControlItem1.MaxSize = new Size(0, 29);
            this.layoutControlItem1.MinSize = new Size(67, 29);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new Size(601, 29);
            this.layoutControlItem1.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem1.Text = "layoutControlItem1";
            this.layoutControlItem1.TextSize = new Size(0, 0);
            this.layoutControlItem1.TextToControlDistance = 0;
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.andOrListBox;
            this.layoutControlItem3.CustomizationFormText = "layoutControlItem3";
            this.layoutControlItem3.Location = new Point(0, 29);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new Size(601, 507);
            this.layoutControlItem3.Text = "layoutControlItem3";
            this.layoutControlItem3.TextSize = new Size(0, 0);
            this.layoutControlItem3.TextToControlDistance = 0;
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.m_conditionText;
            this.layoutControlItem6.CustomizationFormText = "layoutControlItem6";
            this.layoutControlItem6.Location = new Point(0, 536);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new Size(601, 17);
            this.layoutControlItem6.Text = "layoutControlItem6";
            this.layoutControlItem6.TextSize = new Size(0, 0);
            this.layoutControlItem6.TextToControlDistance = 0;
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.cmdCancel;
            this.layoutControlItem4.ControlAlignment = ContentAlignment.MiddleCenter;
            this.layoutControlItem4.CustomizationFormText = "Cancel";
            this.layoutControlItem4.FillControlToClientArea = false;
            this.layoutControlItem4.Location = new Point(0, 553);
            this.layoutControlItem4.MaxSize = new Size(93, 26);
            this.layoutControlItem4.MinSize = new Size(93, 26);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new Size(93, 26);
            this.layoutControlItem4.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem4.Text = "Cancel";
            this.layoutControlItem4.TextSize = new Size(0, 0);
            this.layoutControlItem4.TextToControlDistance = 0;
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.cmdCreate;
            this.layoutControlItem8.ControlAlignment = ContentAlignment.MiddleCenter;
            this.layoutControlItem8.CustomizationFormText = "Done";
            this.layoutControlItem8.FillControlToClientArea = false;
            this.layoutControlItem8.Location = new Point(492, 553);
            this.layoutControlItem8.MaxSize = new Size(109, 26);
            this.layoutControlItem8.MinSize = new Size(109, 26);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new Size(109, 26);
            this.layoutControlItem8.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem8.Text = "layoutControlItem8";
            this.layoutControlItem8.TextSize = new Size(0, 0);
            this.layoutControlItem8.TextToControlDistance = 0;
            this.layoutControlItem8.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.CustomizationFormText = "emptySpaceItem1";
            this.emptySpaceItem1.Location = new Point(93, 553);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new Size(399, 26);
            this.emptySpaceItem1.Text = "emptySpaceItem1";
            this.emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.viewConditionToolStripMenuItem,
            this.convertToolStripMenuItem});
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(601, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // viewConditionToolStripMenuItem
            // 
            this.viewConditionToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.cmdViewEntireCondition,
            this.cmdViewCurrentLocationCondition});
            this.viewConditionToolStripMenuItem.Name = "viewConditionToolStripMenuItem";
            this.viewConditionToolStripMenuItem.Size = new Size(100, 20);
            this.viewConditionToolStripMenuItem.Text = "&View Condition";
            // 
            // cmdViewEntireCondition
            // 
            this.cmdViewEntireCondition.Name = "cmdViewEntireCondition";
            this.cmdViewEntireCondition.Size = new Size(296, 22);
            this.cmdViewEntireCondition.Text = "View Entire Condition as Text";
            this.cmdViewEntireCondition.Click += new EventHandler(this.cmdViewEntireCondition_Click);
            // 
            // cmdViewCurrentLocationCondition
            // 
            this.cmdViewCurrentLocationCondition.Name = "cmdViewCurrentLocationCondition";
            this.cmdViewCurrentLocationCondition.Size = new Size(296, 22);
            this.cmdViewCurrentLocationCondition.Text = "View Current Location in Condtion as Text";
            this.cmdViewCurrentLocationCondition.Click += new EventHandler(this.cmdViewCondition_Click);
            // 
            // convertToolStripMenuItem
            // 
            this.convertToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.cmdConvertToOr,
            this.cmdConvertToAnd});
            this.convertToolStripMenuItem.Name = "convertToolStripMenuItem";
            this.convertToolStripMenuItem.Size = new Size(61, 20);
            this.convertToolStripMenuItem.Text = "Convert";
            // 
            // cmdConvertToOr
            // 
            this.cmdConvertToOr.Name = "cmdConvertToOr";
            this.cmdConvertToOr.Size = new Size(158, 22);
            this.cmdConvertToOr.Text = "Convert to OR";
            this.cmdConvertToOr.Click += new EventHandler(this.cmdConvertToOr_Click);
            // 
            // cmdConvertToAnd
            // 
            this.cmdConvertToAnd.Name = "cmdConvertToAnd";
            this.cmdConvertToAnd.Size = new Size(158, 22);
            this.cmdConvertToAnd.Text = "Convert to AND";
            this.cmdConvertToAnd.Click += new EventHandler(this.cmdConvertToAnd_Click);
            // 
            // frmCondition
            // 
            this.AcceptButton = this.cmdCreate;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new Size(601, 603);
            this.Controls.Add(this.layoutControl1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmCondition";
            this.Text = "Add Progression Condition";
            ((ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
