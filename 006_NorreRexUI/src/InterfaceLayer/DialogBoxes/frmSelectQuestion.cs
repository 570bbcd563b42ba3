/*
 * Modal dialog for picking one or more question types from an asset tree. The static Show
 * overloads create the form, hand it either a client or a list of root document-type groups plus
 * filter options, show it modally, and return the chosen question types on OK or null otherwise.
 * OnShown turns those properties into tree settings, fills the tree, then filters and expands it.
 * The Select button gathers the selected question-type nodes and closes the dialog only when the
 * pick-list compatibility check passes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;
using NorreRex.UI.ControlLayer.TreeNodes.AssetTree;
using NorreRex.UI.Enums;
using NorreRex.UI.InterfaceLayer.Trees;
using NorreRex.UI.Managers;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

namespace NorreRex.UI.InterfaceLayer.DialogBoxes
{
    public class frmSelectQuestion : System.Windows.Forms.Form
    {
        private IContainer components;
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private AssetTreeView m_assetTree;
        private SimpleButton cmdOk;
        private SimpleButton cmdCancel;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlItem layoutControlItem3;
        private EmptySpaceItem emptySpaceItem1;
        private SimpleButton cmdCollapse;
        private LayoutControlItem layoutControlItem4;
        private EmptySpaceItem emptySpaceItem2;

        /// <summary>
        /// When non-null, OnShown limits the tree to these types' input methods and adds each type
        /// to the tree filter, and the Select check compares list GUIDs against them.
        /// </summary>
        public List<IQuestionType> LimitQuestionTypes { get; set; }
        public bool MultiSelect { get; set; }
        public List<IDocumentTypeGroup> RootDocumentTypeGroups { get; set; }
        /// <summary>
        /// Created empty in the constructor and rebuilt on each Select click; Show returns it only
        /// when the dialog ends with OK.
        /// </summary>
        public List<IQuestionType> SelectedQuestionTypes { get; set; }
        public bool ShowFixedProperties { get; set; }
        /// <summary>
        /// When set, OnShown fills the tree from the client and ignores RootDocumentTypeGroups, so
        /// one of the two must be non-null before the form is shown.
        /// </summary>
        public Client Client { get; set; }

        public frmSelectQuestion()
        {
            InitializeComponent();
            SelectedQuestionTypes = new List<IQuestionType>();
        }

        /// <summary>
        /// Wraps the single limiting type in a one-element list and forwards to the list overload.
        /// </summary>
        public static List<NorreRex.Interfaces.IQuestionType> Show(NorreRex.Objects.Client _client, bool _multiSelect, IQuestionType _limitQuestionType, bool _showFixedProperties)
        {
            return Show(_client, _multiSelect, new List<NorreRex.Interfaces.IQuestionType> { _limitQuestionType }, _showFixedProperties);
        }

        public static List<NorreRex.Interfaces.IQuestionType> Show(NorreRex.Objects.Client _client, bool _multiSelect, List<NorreRex.Interfaces.IQuestionType> _limitQuestionType, bool _showFixedProperties)
        {
            var x_frmSelectQuestion = new frmSelectQuestion
            {
                Client = _client,
                MultiSelect = _multiSelect,
                LimitQuestionTypes = _limitQuestionType,
                ShowFixedProperties = _showFixedProperties
            };

            // Callers must tell null (cancelled or closed) apart from an empty list, which Select
            // can return when no question node was chosen.
            if (x_frmSelectQuestion.ShowDialog() == DialogResult.OK)
                return x_frmSelectQuestion.SelectedQuestionTypes;
            return null;
        }

        public static List<NorreRex.Interfaces.IQuestionType> Show(List<NorreRex.Interfaces.IDocumentTypeGroup> _parentage, bool _multiSelect, NorreRex.Interfaces.IQuestionType _limitQuestionType, bool _showFixedProperties)
        {
            return Show(_parentage, _multiSelect, new List<NorreRex.Interfaces.IQuestionType> {_limitQuestionType}, _showFixedProperties);
        }

        public static List<NorreRex.Interfaces.IQuestionType> Show(List<NorreRex.Interfaces.IDocumentTypeGroup> _parentage, bool _multiSelect, List<NorreRex.Interfaces.IQuestionType> _limitQuestionType, bool _showFixedProperties)
        {
            var x_frmSelectQuestion = new frmSelectQuestion
                                          {
                                              RootDocumentTypeGroups = _parentage,
                                              MultiSelect = _multiSelect,
                                              LimitQuestionTypes = _limitQuestionType,
                                              ShowFixedProperties = _showFixedProperties
                                          };

            if (x_frmSelectQuestion.ShowDialog() == DialogResult.OK)
                return x_frmSelectQuestion.SelectedQuestionTypes;
            return null;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            m_assetTree.setToThinNode();

            if (LimitQuestionTypes != null)
            {
                var x_inputMethods = new List<AbstractInputMethod>();
                foreach (IQuestionType x_questionType in LimitQuestionTypes)
                {
                    x_inputMethods.Add(x_questionType.BiomeDataType.InputMethod);
                }
                m_assetTree.LimitToInputMethods = x_inputMethods;
                // Both flags are set only together with an input-method limit; otherwise the
                // designer default of false stays in effect.
                m_assetTree.TreatMathAndNumericEqually = true;
                m_assetTree.TreatMathAndTextEqually = true;
            }
            m_assetTree.ShowFixedProperties = ShowFixedProperties;
            // Holds the node inserted last, which is passed as the reference for the next
            // InitializeNewNode call so the root groups are added in order.
            AIFAbstractNode x_node = null;
            m_assetTree.AllowMultiselect = MultiSelect;
            if (LimitQuestionTypes != null)
            {
                foreach (IQuestionType x_questionType in LimitQuestionTypes)
                {
                    m_assetTree.AddSpecificObjectToFilter(x_questionType);
                }
            }
            

            // Sequencing stays suspended while the tree is filled, filtered and expanded, and is
            // switched back on at the end of this method.
            NodeManager.SuspendSequencing = true;
            if (Client != null)
            {
                m_assetTree.PopulateClientTree(Client, true);
            }
            else
            {
                
                for (int x = 0; x < RootDocumentTypeGroups.Count; x++)
                {
                    x_node = m_assetTree.InitializeNewNode(RootDocumentTypeGroups[x] as AbstractNamedObject, NodeInsertionTypeEnum.ADD, x_node);
                    AIFAbstractNode x_destinationNode = x_node;
                    IBiomeObject x_source = RootDocumentTypeGroups[x];
                    // For an item-type root, population goes into its first child node, using that
                    // child's object as the source, so the root node must have at least one child.
                    if (x_node is ItemTypeNode)
                    {
                        x_destinationNode = x_node.Nodes[0] as AIFAbstractNode;
                        x_source = x_destinationNode.InternalAbstractNamedObject;
                    }
                    m_assetTree.PopulateTree(x_source, x_destinationNode, false);
                }
            }

            // The filter runs after population so it sees every node, and ExpandAll then shows
            // whatever remains visible.
            m_assetTree.applyFilter();
            m_assetTree.ExpandAll();
            NodeManager.SuspendSequencing = false;
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            // Clearing first stops a second Select click from adding the same types again; nodes
            // that do not wrap a question type are skipped.
            SelectedQuestionTypes.Clear();
            var x_selectedNodes = m_assetTree.SelectedNodes;
            foreach (AIFAbstractNode x_node in x_selectedNodes)
            {

                if (x_node.InternalAbstractNamedObject is IQuestionType)
                {
                    SelectedQuestionTypes.Add(x_node.InternalAbstractNamedObject as IQuestionType);
                }
            }

            // On failure the dialog stays open with the list already filled, and Cancel still
            // makes Show return null.
            if (ValidateQuestionTypesAreCompatible(LimitQuestionTypes, SelectedQuestionTypes))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// For each source whose data type uses a pick-list input method and has a non-empty
        /// ListTypeGuid, every destination must have the same ListTypeGuid. The break only leaves
        /// the inner loop, so each failing source shows its own message: two such sources with GUID
        /// A and one destination with GUID B give two message boxes and false. A null source list
        /// passes.
        /// </summary>
        private static bool ValidateQuestionTypesAreCompatible(List<IQuestionType> _source, List<IQuestionType> _destinations)
        {
            var x_continue = true;

            if (_source != null)
            {
                foreach (var x_source in _source)
                {
                    if (x_source.BiomeDataType != null && 
                        x_source.BiomeDataType.InputMethod is AbstractPickListInputMethod)
                    {
                        foreach (var x_destination in _destinations)
                        {
                            if (!x_source.ListTypeGuid.IsNullOrEmpty())
                            {
                                if (x_destination.ListTypeGuid != x_source.ListTypeGuid)
                                {
                                    x_continue = false;
                                    System.Windows.Forms.MessageBox.Show("Source and destination list questions must use the same list.", "List Questions", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return x_continue;
        }

        /// <summary>
        /// Only collapses the tree; selection and filter are left as they are.
        /// </summary>
        private void cmdCollapse_Click(object sender, EventArgs e)
        {
            m_assetTree.CollapseAll();
        }

        /// <summary>
        /// Disposes the designer component container before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the Collapse row at the top, the tree in the middle and the Cancel and Select
        /// buttons at the bottom. Enter triggers Select because it is the AcceptButton. Cancel
        /// closes through its DialogResult, while Select has none and closes only from its click
        /// handler.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            layoutControl1 = new LayoutControl();
            cmdCollapse = new SimpleButton();
            cmdCancel = new SimpleButton();
            cmdOk = new SimpleButton();
            layoutControlGroup1 = new LayoutControlGroup();
            layoutControlItem1 = new LayoutControlItem();
            layoutControlItem2 = new LayoutControlItem();
            emptySpaceItem1 = new EmptySpaceItem();
            layoutControlItem4 = new LayoutControlItem();
            emptySpaceItem2 = new EmptySpaceItem();
            m_assetTree = new AssetTreeView();
            layoutControlItem3 = new LayoutControlItem();
            ((ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((ISupportInitialize)layoutControlGroup1).BeginInit();
            ((ISupportInitialize)layoutControlItem1).BeginInit();
            ((ISupportInitialize)layoutControlItem2).BeginInit();
            ((ISupportInitialize)emptySpaceItem1).BeginInit();
            ((ISupportInitialize)layoutControlItem4).BeginInit();
            ((ISupportInitialize)emptySpaceItem2).BeginInit();
            ((ISupportInitialize)m_assetTree).BeginInit();
            ((ISupportInitialize)layoutControlItem3).BeginInit();
            SuspendLayout();

            // layoutControl1
            layoutControl1.AllowCustomizationMenu = false;
            layoutControl1.Controls.Add(cmdCollapse);
            layoutControl1.Controls.Add(m_assetTree);
            layoutControl1.Controls.Add(cmdCancel);
            layoutControl1.Controls.Add(cmdOk);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(815, 200, 250, 350);
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new Size(547, 458);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";

            // cmdCollapse
            cmdCollapse.Location = new Point(12, 12);
            cmdCollapse.Name = "cmdCollapse";
            cmdCollapse.Size = new Size(79, 22);
            cmdCollapse.StyleController = layoutControl1;
            cmdCollapse.TabIndex = 7;
            cmdCollapse.Text = "Collapse All";
            cmdCollapse.Click += cmdCollapse_Click;

            // cmdCancel
            cmdCancel.DialogResult = DialogResult.Cancel;
            cmdCancel.Location = new Point(12, 424);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Size = new Size(183, 22);
            cmdCancel.StyleController = layoutControl1;
            cmdCancel.TabIndex = 4;
            cmdCancel.Text = "&Cancel";

            // cmdOk
            cmdOk.Location = new Point(338, 424);
            cmdOk.Name = "cmdOk";
            cmdOk.Size = new Size(197, 22);
            cmdOk.StyleController = layoutControl1;
            cmdOk.TabIndex = 5;
            cmdOk.Text = "&Select";
            cmdOk.Click += cmdOk_Click;

            // layoutControlGroup1
            layoutControlGroup1.CustomizationFormText = "Root";
            layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[]
            {
                layoutControlItem1,
                layoutControlItem3,
                layoutControlItem2,
                emptySpaceItem1,
                layoutControlItem4,
                emptySpaceItem2
            });
            layoutControlGroup1.Location = new Point(0, 0);
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Size = new Size(547, 458);
            layoutControlGroup1.Text = "Root";
            layoutControlGroup1.TextVisible = false;

            // layoutControlItem1
            layoutControlItem1.Control = cmdCancel;
            layoutControlItem1.CustomizationFormText = "layoutControlItem1";
            layoutControlItem1.Location = new Point(0, 412);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new Size(187, 26);
            layoutControlItem1.Text = "layoutControlItem1";
            layoutControlItem1.TextSize = new Size(0, 0);
            layoutControlItem1.TextToControlDistance = 0;
            layoutControlItem1.TextVisible = false;

            // layoutControlItem2
            layoutControlItem2.Control = cmdOk;
            layoutControlItem2.CustomizationFormText = "layoutControlItem2";
            layoutControlItem2.Location = new Point(326, 412);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new Size(201, 26);
            layoutControlItem2.Text = "layoutControlItem2";
            layoutControlItem2.TextSize = new Size(0, 0);
            layoutControlItem2.TextToControlDistance = 0;
            layoutControlItem2.TextVisible = false;

            // emptySpaceItem1
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.CustomizationFormText = "emptySpaceItem1";
            emptySpaceItem1.Location = new Point(187, 412);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new Size(139, 26);
            emptySpaceItem1.Text = "emptySpaceItem1";
            emptySpaceItem1.TextSize = new Size(0, 0);

            // layoutControlItem4
            layoutControlItem4.Control = cmdCollapse;
            layoutControlItem4.CustomizationFormText = "layoutControlItem4";
            layoutControlItem4.Location = new Point(0, 0);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new Size(83, 26);
            layoutControlItem4.Text = "layoutControlItem4";
            layoutControlItem4.TextSize = new Size(0, 0);
            layoutControlItem4.TextToControlDistance = 0;
            layoutControlItem4.TextVisible = false;

            // emptySpaceItem2
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.CustomizationFormText = "emptySpaceItem2";
            emptySpaceItem2.Location = new Point(83, 0);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new Size(444, 26);
            emptySpaceItem2.Text = "emptySpaceItem2";
            emptySpaceItem2.TextSize = new Size(0, 0);

            // m_assetTree
            m_assetTree.AccessibleName = "RadTreeView";
            m_assetTree.AccessibleRole = AccessibleRole.List;
            m_assetTree.AllowDragDropBetweenTreeViews = false;
            m_assetTree.AllowIncrementalSearch = true;
            m_assetTree.ApplicationName = null;
            m_assetTree.AssetOnlyView = false;
            m_assetTree.BackColor = SystemColors.Window;
            m_assetTree.BackgroundImageLayout = ImageLayout.None;
            m_assetTree.CollapseOnDoubleClick = true;
            m_assetTree.Cursor = Cursors.Default;
            m_assetTree.DropFeedbackColor = Color.FromArgb(0, 192, 0);
            m_assetTree.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            m_assetTree.ForeColor = SystemColors.ControlText;
            m_assetTree.ghostForChildren = false;
            m_assetTree.isTarget = false;
            m_assetTree.ItemHeight = 50;
            m_assetTree.LimitToInputMethods = null;
            m_assetTree.Location = new Point(12, 38);
            m_assetTree.Name = "m_assetTree";
            m_assetTree.RightToLeft = RightToLeft.No;
            m_assetTree.ShowFixedProperties = false;
            m_assetTree.ShowLines = true;
            m_assetTree.Size = new Size(523, 382);
            m_assetTree.TabIndex = 6;
            m_assetTree.Text = "assetTreeView1";
            m_assetTree.ThemeName = "ControlDefault";
            m_assetTree.TreatMathAndNumericEqually = false;
            m_assetTree.TreatMathAndTextEqually = false;
            m_assetTree.UseDefaultSelection = true;

            // layoutControlItem3
            layoutControlItem3.Control = m_assetTree;
            layoutControlItem3.CustomizationFormText = "layoutControlItem3";
            layoutControlItem3.Location = new Point(0, 26);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new Size(527, 386);
            layoutControlItem3.Text = "layoutControlItem3";
            layoutControlItem3.TextSize = new Size(0, 0);
            layoutControlItem3.TextToControlDistance = 0;
            layoutControlItem3.TextVisible = false;

            // frmSelectQuestion
            AcceptButton = cmdOk;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cmdCancel;
            ClientSize = new Size(547, 458);
            Controls.Add(layoutControl1);
            Name = "frmSelectQuestion";
            ShowIcon = false;
            Text = "Select a Question";

            ((ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)layoutControlGroup1).EndInit();
            ((ISupportInitialize)layoutControlItem1).EndInit();
            ((ISupportInitialize)layoutControlItem2).EndInit();
            ((ISupportInitialize)emptySpaceItem1).EndInit();
            ((ISupportInitialize)layoutControlItem4).EndInit();
            ((ISupportInitialize)emptySpaceItem2).EndInit();
            ((ISupportInitialize)m_assetTree).EndInit();
            ((ISupportInitialize)layoutControlItem3).EndInit();
            ResumeLayout(false);
        }
    }
}
