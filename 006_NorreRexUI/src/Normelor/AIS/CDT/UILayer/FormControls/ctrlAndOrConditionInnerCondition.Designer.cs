namespace Normelor.AIS.CDT.UILayer.FormControls {
    partial class ctrlAndOrConditionInnerCondition {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.cmdNor = new DevExpress.XtraEditors.SimpleButton();
            this.cmdNand = new DevExpress.XtraEditors.SimpleButton();
            this.cmdInnerCondition = new DevExpress.XtraEditors.SimpleButton();
            this.cmdCondition = new DevExpress.XtraEditors.SimpleButton();
            this.cmdAnd = new DevExpress.XtraEditors.SimpleButton();
            this.cmdOr = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.m_layoutAnd = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_layoutOr = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_layoutCondition = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_layoutInnerCondition = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_layoutNand = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_layoutNor = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutAnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutOr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutCondition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutInnerCondition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutNand)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutNor)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomizationMenu = false;
            this.layoutControl1.Controls.Add(this.cmdNor);
            this.layoutControl1.Controls.Add(this.cmdNand);
            this.layoutControl1.Controls.Add(this.cmdInnerCondition);
            this.layoutControl1.Controls.Add(this.cmdCondition);
            this.layoutControl1.Controls.Add(this.cmdAnd);
            this.layoutControl1.Controls.Add(this.cmdOr);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(3, 3);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsView.UseDefaultDragAndDropRendering = false;
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(629, 28);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // cmdNor
            // 
            this.cmdNor.AutoWidthInLayoutControl = true;
            this.cmdNor.Location = new System.Drawing.Point(296, 2);
            this.cmdNor.Name = "cmdNor";
            this.cmdNor.Size = new System.Drawing.Size(33, 22);
            this.cmdNor.StyleController = this.layoutControl1;
            this.cmdNor.TabIndex = 9;
            this.cmdNor.Text = "NOR";
            this.cmdNor.Click += new System.EventHandler(this.cmdNor_Click);
            // 
            // cmdNand
            // 
            this.cmdNand.AutoWidthInLayoutControl = true;
            this.cmdNand.Location = new System.Drawing.Point(215, 2);
            this.cmdNand.Name = "cmdNand";
            this.cmdNand.Size = new System.Drawing.Size(39, 22);
            this.cmdNand.StyleController = this.layoutControl1;
            this.cmdNand.TabIndex = 8;
            this.cmdNand.Text = "NAND";
            this.cmdNand.Click += new System.EventHandler(this.cmdNand_Click);
            // 
            // cmdInnerCondition
            // 
            this.cmdInnerCondition.AutoWidthInLayoutControl = true;
            this.cmdInnerCondition.Location = new System.Drawing.Point(483, 2);
            this.cmdInnerCondition.Name = "cmdInnerCondition";
            this.cmdInnerCondition.Size = new System.Drawing.Size(85, 22);
            this.cmdInnerCondition.StyleController = this.layoutControl1;
            this.cmdInnerCondition.TabIndex = 7;
            this.cmdInnerCondition.Text = "Inner Condition";
            this.cmdInnerCondition.Click += new System.EventHandler(this.cmdInnerCondition_Click);
            // 
            // cmdCondition
            // 
            this.cmdCondition.AutoWidthInLayoutControl = true;
            this.cmdCondition.Location = new System.Drawing.Point(358, 2);
            this.cmdCondition.Name = "cmdCondition";
            this.cmdCondition.Size = new System.Drawing.Size(56, 22);
            this.cmdCondition.StyleController = this.layoutControl1;
            this.cmdCondition.TabIndex = 6;
            this.cmdCondition.Text = "Condition";
            this.cmdCondition.Click += new System.EventHandler(this.cmdCondition_Click);
            // 
            // cmdAnd
            // 
            this.cmdAnd.AutoWidthInLayoutControl = true;
            this.cmdAnd.Location = new System.Drawing.Point(34, 2);
            this.cmdAnd.Name = "cmdAnd";
            this.cmdAnd.Size = new System.Drawing.Size(32, 22);
            this.cmdAnd.StyleController = this.layoutControl1;
            this.cmdAnd.TabIndex = 4;
            this.cmdAnd.Text = "AND";
            this.cmdAnd.Click += new System.EventHandler(this.cmdAnd_Click);
            // 
            // cmdOr
            // 
            this.cmdOr.AutoWidthInLayoutControl = true;
            this.cmdOr.Location = new System.Drawing.Point(133, 2);
            this.cmdOr.Name = "cmdOr";
            this.cmdOr.Size = new System.Drawing.Size(26, 22);
            this.cmdOr.StyleController = this.layoutControl1;
            this.cmdOr.TabIndex = 5;
            this.cmdOr.Text = "OR";
            this.cmdOr.Click += new System.EventHandler(this.cmdOr_Click);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.m_layoutAnd,
            this.m_layoutOr,
            this.m_layoutCondition,
            this.m_layoutInnerCondition,
            this.m_layoutNand,
            this.m_layoutNor});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(629, 28);
            this.layoutControlGroup1.Text = "Root";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // m_layoutAnd
            // 
            this.m_layoutAnd.Control = this.cmdAnd;
            this.m_layoutAnd.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_layoutAnd.CustomizationFormText = "m_layoutAnd";
            this.m_layoutAnd.FillControlToClientArea = false;
            this.m_layoutAnd.Location = new System.Drawing.Point(0, 0);
            this.m_layoutAnd.Name = "m_layoutAnd";
            this.m_layoutAnd.Size = new System.Drawing.Size(100, 28);
            this.m_layoutAnd.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.m_layoutAnd.Text = "m_layoutAnd";
            this.m_layoutAnd.TextSize = new System.Drawing.Size(0, 0);
            this.m_layoutAnd.TextToControlDistance = 0;
            this.m_layoutAnd.TextVisible = false;
            // 
            // m_layoutOr
            // 
            this.m_layoutOr.Control = this.cmdOr;
            this.m_layoutOr.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_layoutOr.CustomizationFormText = "m_layoutOr";
            this.m_layoutOr.FillControlToClientArea = false;
            this.m_layoutOr.Location = new System.Drawing.Point(100, 0);
            this.m_layoutOr.Name = "m_layoutOr";
            this.m_layoutOr.Size = new System.Drawing.Size(93, 28);
            this.m_layoutOr.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.m_layoutOr.Text = "m_layoutOr";
            this.m_layoutOr.TextSize = new System.Drawing.Size(0, 0);
            this.m_layoutOr.TextToControlDistance = 0;
            this.m_layoutOr.TextVisible = false;
            // 
            // m_layoutCondition
            // 
            this.m_layoutCondition.Control = this.cmdCondition;
            this.m_layoutCondition.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_layoutCondition.CustomizationFormText = "m_layoutCondition";
            this.m_layoutCondition.FillControlToClientArea = false;
            this.m_layoutCondition.Location = new System.Drawing.Point(349, 0);
            this.m_layoutCondition.Name = "m_layoutCondition";
            this.m_layoutCondition.Size = new System.Drawing.Size(74, 28);
            this.m_layoutCondition.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.m_layoutCondition.Text = "m_layoutCondition";
            this.m_layoutCondition.TextSize = new System.Drawing.Size(0, 0);
            this.m_layoutCondition.TextToControlDistance = 0;
            this.m_layoutCondition.TextVisible = false;
            // 
            // m_layoutInnerCondition
            // 
            this.m_layoutInnerCondition.Control = this.cmdInnerCondition;
            this.m_layoutInnerCondition.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_layoutInnerCondition.CustomizationFormText = "m_layoutInnerCondition";
            this.m_layoutInnerCondition.FillControlToClientArea = false;
            this.m_layoutInnerCondition.Location = new System.Drawing.Point(423, 0);
            this.m_layoutInnerCondition.Name = "m_layoutInnerCondition";
            this.m_layoutInnerCondition.Size = new System.Drawing.Size(206, 28);
            this.m_layoutInnerCondition.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.m_layoutInnerCondition.Text = "m_layoutInnerCondition";
            this.m_layoutInnerCondition.TextSize = new System.Drawing.Size(0, 0);
            this.m_layoutInnerCondition.TextToControlDistance = 0;
            this.m_layoutInnerCondition.TextVisible = false;
            // 
            // m_layoutNand
            // 
            this.m_layoutNand.Control = this.cmdNand;
            this.m_layoutNand.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_layoutNand.CustomizationFormText = "m_layoutNand";
            this.m_layoutNand.FillControlToClientArea = false;
            this.m_layoutNand.Location = new System.Drawing.Point(193, 0);
            this.m_layoutNand.Name = "m_layoutNand";
            this.m_layoutNand.Size = new System.Drawing.Size(83, 28);
            this.m_layoutNand.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.m_layoutNand.Text = "m_layoutNand";
            this.m_layoutNand.TextSize = new System.Drawing.Size(0, 0);
            this.m_layoutNand.TextToControlDistance = 0;
            this.m_layoutNand.TextVisible = false;
            // 
            // m_layoutNor
            // 
            this.m_layoutNor.Control = this.cmdNor;
            this.m_layoutNor.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_layoutNor.CustomizationFormText = "m_layoutNor";
            this.m_layoutNor.FillControlToClientArea = false;
            this.m_layoutNor.Location = new System.Drawing.Point(276, 0);
            this.m_layoutNor.Name = "m_layoutNor";
            this.m_layoutNor.Size = new System.Drawing.Size(73, 28);
            this.m_layoutNor.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.m_layoutNor.Text = "m_layoutNor";
            this.m_layoutNor.TextSize = new System.Drawing.Size(0, 0);
            this.m_layoutNor.TextToControlDistance = 0;
            this.m_layoutNor.TextVisible = false;
            // 
            // ctrlAndOrConditionInnerCondition
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "ctrlAndOrConditionInnerCondition";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(635, 34);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutAnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutOr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutCondition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutInnerCondition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutNand)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutNor)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.SimpleButton cmdInnerCondition;
        private DevExpress.XtraEditors.SimpleButton cmdCondition;
        private DevExpress.XtraEditors.SimpleButton cmdOr;
        private DevExpress.XtraEditors.SimpleButton cmdAnd;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem m_layoutAnd;
        private DevExpress.XtraLayout.LayoutControlItem m_layoutOr;
        private DevExpress.XtraLayout.LayoutControlItem m_layoutCondition;
        private DevExpress.XtraLayout.LayoutControlItem m_layoutInnerCondition;
        private DevExpress.XtraEditors.SimpleButton cmdNor;
        private DevExpress.XtraEditors.SimpleButton cmdNand;
        private DevExpress.XtraLayout.LayoutControlItem m_layoutNand;
        private DevExpress.XtraLayout.LayoutControlItem m_layoutNor;


    }
}
