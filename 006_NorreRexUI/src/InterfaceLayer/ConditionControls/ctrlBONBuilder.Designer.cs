namespace NorreRex.UI.InterfaceLayer.ConditionControls
{
    partial class ctrlBONBuilder
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrlBONBuilder));
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.m_ctrlBonDocumentTester = new NorreRex.UI.InterfaceLayer.Bon.ctrlBonDocumentTester();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.m_equationTesting = new NorreRex.UI.InterfaceLayer.MathInterface.ctrlEquationTesting();
            this.m_btnInsert = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.cmbBox_Constants = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cmbBox_Contexts = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cmbBox_Functions = new DevExpress.XtraEditors.ComboBoxEdit();
            this.m_txtEquation = new NorreRex.UI.InterfaceLayer.Bon.ctrlBonIntellisense();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.ExpressionGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.m_topLayoutGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.insertSection = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.testSection = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbBox_Constants.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbBox_Contexts.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbBox_Functions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ExpressionGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_topLayoutGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.insertSection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.testSection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomizationMenu = false;
            this.layoutControl1.Controls.Add(this.xtraTabControl1);
            this.layoutControl1.Controls.Add(this.m_btnInsert);
            this.layoutControl1.Controls.Add(this.labelControl1);
            this.layoutControl1.Controls.Add(this.cmbBox_Constants);
            this.layoutControl1.Controls.Add(this.cmbBox_Contexts);
            this.layoutControl1.Controls.Add(this.cmbBox_Functions);
            this.layoutControl1.Controls.Add(this.m_txtEquation);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(711, 185, 250, 350);
            this.layoutControl1.OptionsView.UseDefaultDragAndDropRendering = false;
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(729, 545);
            this.layoutControl1.TabIndex = 1;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Location = new System.Drawing.Point(17, 326);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage2;
            this.xtraTabControl1.Size = new System.Drawing.Size(695, 202);
            this.xtraTabControl1.TabIndex = 19;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage2,
            this.xtraTabPage1});
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.m_ctrlBonDocumentTester);
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(689, 174);
            this.xtraTabPage2.Text = "Document Tester";
            // 
            // m_ctrlBonDocumentTester
            // 
            this.m_ctrlBonDocumentTester.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ctrlBonDocumentTester.Location = new System.Drawing.Point(0, 0);
            this.m_ctrlBonDocumentTester.Name = "m_ctrlBonDocumentTester";
            this.m_ctrlBonDocumentTester.Size = new System.Drawing.Size(689, 174);
            this.m_ctrlBonDocumentTester.TabIndex = 0;
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.m_equationTesting);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(689, 174);
            this.xtraTabPage1.Text = "Load by Guid";
            // 
            // m_equationTesting
            // 
            this.m_equationTesting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_equationTesting.Location = new System.Drawing.Point(0, 0);
            this.m_equationTesting.Margin = new System.Windows.Forms.Padding(0);
            this.m_equationTesting.Name = "m_equationTesting";
            this.m_equationTesting.Size = new System.Drawing.Size(689, 174);
            this.m_equationTesting.TabIndex = 9;
            // 
            // m_btnInsert
            // 
            this.m_btnInsert.Location = new System.Drawing.Point(544, 112);
            this.m_btnInsert.Name = "m_btnInsert";
            this.m_btnInsert.Size = new System.Drawing.Size(171, 23);
            this.m_btnInsert.StyleController = this.layoutControl1;
            this.m_btnInsert.TabIndex = 18;
            this.m_btnInsert.Text = "Insert Expression...";
            this.m_btnInsert.Click += new System.EventHandler(this.m_btnInsert_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(14, 112);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(526, 23);
            this.labelControl1.StyleController = this.layoutControl1;
            this.labelControl1.TabIndex = 17;
            this.labelControl1.Text = "Expression";
            // 
            // cmbBox_Constants
            // 
            this.cmbBox_Constants.Location = new System.Drawing.Point(382, 80);
            this.cmbBox_Constants.Name = "cmbBox_Constants";
            this.cmbBox_Constants.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbBox_Constants.Properties.DropDownRows = 16;
            this.cmbBox_Constants.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cmbBox_Constants.Size = new System.Drawing.Size(161, 20);
            this.cmbBox_Constants.StyleController = this.layoutControl1;
            this.cmbBox_Constants.TabIndex = 16;
            this.cmbBox_Constants.SelectedIndexChanged += new System.EventHandler(this.cmbBox_Constants_SelectedIndexChanged);
            this.cmbBox_Constants.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.cmbBox_DrawItem);
            // 
            // cmbBox_Contexts
            // 
            this.cmbBox_Contexts.Location = new System.Drawing.Point(22, 80);
            this.cmbBox_Contexts.Name = "cmbBox_Contexts";
            this.cmbBox_Contexts.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbBox_Contexts.Properties.DropDownRows = 16;
            this.cmbBox_Contexts.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cmbBox_Contexts.Size = new System.Drawing.Size(356, 20);
            this.cmbBox_Contexts.StyleController = this.layoutControl1;
            this.cmbBox_Contexts.TabIndex = 15;
            this.cmbBox_Contexts.SelectedIndexChanged += new System.EventHandler(this.cmbBox_Contexts_SelectedIndexChanged);
            this.cmbBox_Contexts.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.cmbBox_Contexts_DrawItem);
            // 
            // cmbBox_Functions
            // 
            this.cmbBox_Functions.Location = new System.Drawing.Point(547, 80);
            this.cmbBox_Functions.Name = "cmbBox_Functions";
            this.cmbBox_Functions.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbBox_Functions.Properties.DropDownRows = 16;
            this.cmbBox_Functions.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cmbBox_Functions.Size = new System.Drawing.Size(160, 20);
            this.cmbBox_Functions.StyleController = this.layoutControl1;
            this.cmbBox_Functions.TabIndex = 13;
            this.cmbBox_Functions.SelectedIndexChanged += new System.EventHandler(this.cmbBox_Functions_SelectedIndexChanged);
            // 
            // m_txtEquation
            // 
            this.m_txtEquation.Location = new System.Drawing.Point(14, 139);
            this.m_txtEquation.Name = "m_txtEquation";
            this.m_txtEquation.SelectionStart = 0;
            this.m_txtEquation.Size = new System.Drawing.Size(701, 156);
            this.m_txtEquation.TabIndex = 8;
            this.m_txtEquation.EditValueChanged += new System.EventHandler(this.m_txtEquation_EditValueChanged);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "Root";
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.ExpressionGroup});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(729, 545);
            this.layoutControlGroup1.Text = "Root";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // ExpressionGroup
            // 
            this.ExpressionGroup.CustomizationFormText = "Bon Expression";
            this.ExpressionGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.m_topLayoutGroup,
            this.layoutControlItem1,
            this.insertSection,
            this.layoutControlItem5,
            this.testSection,
            this.splitterItem1});
            this.ExpressionGroup.Location = new System.Drawing.Point(0, 0);
            this.ExpressionGroup.Name = "ExpressionGroup";
            this.ExpressionGroup.Size = new System.Drawing.Size(729, 545);
            this.ExpressionGroup.Text = "Bon Expression";
            // 
            // m_topLayoutGroup
            // 
            this.m_topLayoutGroup.CustomizationFormText = "Add Expression Parts";
            this.m_topLayoutGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem11,
            this.layoutControlItem12,
            this.layoutControlItem10});
            this.m_topLayoutGroup.Location = new System.Drawing.Point(0, 0);
            this.m_topLayoutGroup.Name = "m_topLayoutGroup";
            this.m_topLayoutGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
            this.m_topLayoutGroup.Size = new System.Drawing.Size(705, 79);
            this.m_topLayoutGroup.Text = "Add Expression Parts";
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem11.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutControlItem11.Control = this.cmbBox_Contexts;
            this.layoutControlItem11.CustomizationFormText = "Contexts";
            this.layoutControlItem11.Image = ((System.Drawing.Image)(resources.GetObject("layoutControlItem11.Image")));
            this.layoutControlItem11.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Size = new System.Drawing.Size(360, 44);
            this.layoutControlItem11.Text = "Contexts";
            this.layoutControlItem11.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem11.TextSize = new System.Drawing.Size(71, 17);
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem12.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutControlItem12.Control = this.cmbBox_Constants;
            this.layoutControlItem12.CustomizationFormText = "Constants";
            this.layoutControlItem12.Image = ((System.Drawing.Image)(resources.GetObject("layoutControlItem12.Image")));
            this.layoutControlItem12.Location = new System.Drawing.Point(360, 0);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Size = new System.Drawing.Size(165, 44);
            this.layoutControlItem12.Text = "Constants";
            this.layoutControlItem12.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem12.TextSize = new System.Drawing.Size(71, 17);
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem10.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutControlItem10.Control = this.cmbBox_Functions;
            this.layoutControlItem10.CustomizationFormText = "Functions";
            this.layoutControlItem10.Image = ((System.Drawing.Image)(resources.GetObject("layoutControlItem10.Image")));
            this.layoutControlItem10.Location = new System.Drawing.Point(525, 0);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Size = new System.Drawing.Size(164, 44);
            this.layoutControlItem10.Text = "Functions";
            this.layoutControlItem10.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem10.TextSize = new System.Drawing.Size(71, 17);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.labelControl1;
            this.layoutControlItem1.CustomizationFormText = "layoutControlItem1";
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 79);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(67, 17);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(530, 27);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.Text = "layoutControlItem1";
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextToControlDistance = 0;
            this.layoutControlItem1.TextVisible = false;
            // 
            // insertSection
            // 
            this.insertSection.Control = this.m_btnInsert;
            this.insertSection.CustomizationFormText = "layoutControlItem2";
            this.insertSection.Location = new System.Drawing.Point(530, 79);
            this.insertSection.MinSize = new System.Drawing.Size(82, 26);
            this.insertSection.Name = "insertSection";
            this.insertSection.Size = new System.Drawing.Size(175, 27);
            this.insertSection.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.insertSection.Text = "insertSection";
            this.insertSection.TextSize = new System.Drawing.Size(0, 0);
            this.insertSection.TextToControlDistance = 0;
            this.insertSection.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.m_txtEquation;
            this.layoutControlItem5.CustomizationFormText = "Expression";
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 106);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(705, 160);
            this.layoutControlItem5.Text = "Expression";
            this.layoutControlItem5.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextToControlDistance = 0;
            this.layoutControlItem5.TextVisible = false;
            // 
            // testSection
            // 
            this.testSection.CustomizationFormText = "Testing";
            this.testSection.ExpandButtonVisible = true;
            this.testSection.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2});
            this.testSection.Location = new System.Drawing.Point(0, 271);
            this.testSection.Name = "testSection";
            this.testSection.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.testSection.Size = new System.Drawing.Size(705, 231);
            this.testSection.Text = "Testing";
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.xtraTabControl1;
            this.layoutControlItem2.CustomizationFormText = "layoutControlItem2";
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(699, 206);
            this.layoutControlItem2.Text = "layoutControlItem2";
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextToControlDistance = 0;
            this.layoutControlItem2.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.CustomizationFormText = "splitterItem1";
            this.splitterItem1.Location = new System.Drawing.Point(0, 266);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(705, 5);
            // 
            // ctrlBONBuilder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "ctrlBONBuilder";
            this.Size = new System.Drawing.Size(729, 545);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage2.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbBox_Constants.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbBox_Contexts.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbBox_Functions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ExpressionGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_topLayoutGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.insertSection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.testSection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private NorreRex.UI.InterfaceLayer.MathInterface.ctrlEquationTesting m_equationTesting;
        private NorreRex.UI.InterfaceLayer.Bon.ctrlBonIntellisense m_txtEquation;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.ComboBoxEdit cmbBox_Constants;
        private DevExpress.XtraEditors.ComboBoxEdit cmbBox_Contexts;
        private DevExpress.XtraEditors.ComboBoxEdit cmbBox_Functions;
        private DevExpress.XtraEditors.SimpleButton m_btnInsert;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private NorreRex.UI.InterfaceLayer.Bon.ctrlBonDocumentTester m_ctrlBonDocumentTester;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlGroup m_topLayoutGroup;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem insertSection;
        private DevExpress.XtraLayout.LayoutControlGroup testSection;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraLayout.LayoutControlGroup ExpressionGroup;
    }
}
