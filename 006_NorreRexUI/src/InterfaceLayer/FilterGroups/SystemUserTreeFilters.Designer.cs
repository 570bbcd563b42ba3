namespace NorreRex.UI.InterfaceLayer.FilterGroups
{
    /// <summary>
    /// Summary description for SystemUserTreeFilters.
    /// </summary>
    partial class SystemUserTreeFilters
    {
        private System.Windows.Forms.GroupBox grpDepartment;
        private DevExpress.XtraEditors.GroupControl gcNodeView;
        private DevExpress.XtraEditors.CheckEdit chkShowVendors;
        private DevExpress.XtraEditors.CheckEdit chkShowCustomers;
        private DevExpress.XtraEditors.CheckEdit chkShowDepUsers;
        private DevExpress.XtraEditors.CheckEdit chkShowVendUsers;
        private DevExpress.XtraEditors.CheckEdit chkShowCustUsers;
        private DevExpress.XtraEditors.SimpleButton cmdViewInactive;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox grpCustomer;
        private DevExpress.XtraEditors.CheckEdit chkShowDepartments;
        private DevExpress.XtraEditors.SimpleButton btnSowAllNodesAndUsers;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public SystemUserTreeFilters()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gcNodeView = new DevExpress.XtraEditors.GroupControl();
            this.cmdViewInactive = new DevExpress.XtraEditors.SimpleButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkShowVendUsers = new DevExpress.XtraEditors.CheckEdit();
            this.chkShowVendors = new DevExpress.XtraEditors.CheckEdit();
            this.grpCustomer = new System.Windows.Forms.GroupBox();
            this.chkShowCustUsers = new DevExpress.XtraEditors.CheckEdit();
            this.chkShowCustomers = new DevExpress.XtraEditors.CheckEdit();
            this.btnSowAllNodesAndUsers = new DevExpress.XtraEditors.SimpleButton();
            this.grpDepartment = new System.Windows.Forms.GroupBox();
            this.chkShowDepartments = new DevExpress.XtraEditors.CheckEdit();
            this.chkShowDepUsers = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.gcNodeView)).BeginInit();
            this.gcNodeView.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowVendUsers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowVendors.Properties)).BeginInit();
            this.grpCustomer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowCustUsers.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowCustomers.Properties)).BeginInit();
            this.grpDepartment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowDepartments.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowDepUsers.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gcNodeView
            // 
            this.gcNodeView.AppearanceCaption.Options.UseTextOptions = true;
            this.gcNodeView.AppearanceCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gcNodeView.CaptionLocation = DevExpress.Utils.Locations.Left;
            this.gcNodeView.Controls.Add(this.cmdViewInactive);
            this.gcNodeView.Controls.Add(this.groupBox1);
            this.gcNodeView.Controls.Add(this.grpCustomer);
            this.gcNodeView.Controls.Add(this.btnSowAllNodesAndUsers);
            this.gcNodeView.Controls.Add(this.grpDepartment);
            this.gcNodeView.Location = new System.Drawing.Point(0, 0);
            this.gcNodeView.Name = "gcNodeView";
            this.gcNodeView.Size = new System.Drawing.Size(405, 102);
            this.gcNodeView.TabIndex = 23;
            this.gcNodeView.Text = "Node Filters";
            // 
            // cmdViewInactive
            // 
            this.cmdViewInactive.AllowFocus = false;
            this.cmdViewInactive.Appearance.Options.UseTextOptions = true;
            this.cmdViewInactive.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.cmdViewInactive.Enabled = false;
            this.cmdViewInactive.Location = new System.Drawing.Point(274, 30);
            this.cmdViewInactive.Name = "cmdViewInactive";
            this.cmdViewInactive.Size = new System.Drawing.Size(126, 21);
            this.cmdViewInactive.TabIndex = 27;
            this.cmdViewInactive.Text = "Show Inactive Nodes";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkShowVendUsers);
            this.groupBox1.Controls.Add(this.chkShowVendors);
            this.groupBox1.Location = new System.Drawing.Point(272, 48);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(128, 42);
            this.groupBox1.TabIndex = 26;
            this.groupBox1.TabStop = false;
            // 
            // chkShowVendUsers
            // 
            this.chkShowVendUsers.EditValue = true;
            this.chkShowVendUsers.Location = new System.Drawing.Point(0, 22);
            this.chkShowVendUsers.MinimumSize = new System.Drawing.Size(100, 18);
            this.chkShowVendUsers.Name = "chkShowVendUsers";
            this.chkShowVendUsers.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
            this.chkShowVendUsers.Properties.Appearance.ForeColor = System.Drawing.Color.Black;
            this.chkShowVendUsers.Properties.Appearance.Options.UseFont = true;
            this.chkShowVendUsers.Properties.Appearance.Options.UseForeColor = true;
            this.chkShowVendUsers.Properties.Caption = "Show Vend. Users      ";
            this.chkShowVendUsers.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.chkShowVendUsers.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.chkShowVendUsers.Size = new System.Drawing.Size(119, 22);
            this.chkShowVendUsers.TabIndex = 23;
            // 
            // chkShowVendors
            // 
            this.chkShowVendors.EditValue = true;
            this.chkShowVendors.Location = new System.Drawing.Point(0, 5);
            this.chkShowVendors.MinimumSize = new System.Drawing.Size(90, 18);
            this.chkShowVendors.Name = "chkShowVendors";
            this.chkShowVendors.Properties.Appearance.ForeColor = System.Drawing.Color.Black;
            this.chkShowVendors.Properties.Appearance.Options.UseForeColor = true;
            this.chkShowVendors.Properties.Caption = "Show Vendors";
            this.chkShowVendors.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.chkShowVendors.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.chkShowVendors.Size = new System.Drawing.Size(97, 22);
            this.chkShowVendors.TabIndex = 22;
            // 
            // grpCustomer
            // 
            this.grpCustomer.Controls.Add(this.chkShowCustUsers);
            this.grpCustomer.Controls.Add(this.chkShowCustomers);
            this.grpCustomer.Location = new System.Drawing.Point(150, 48);
            this.grpCustomer.Name = "grpCustomer";
            this.grpCustomer.Size = new System.Drawing.Size(116, 43);
            this.grpCustomer.TabIndex = 25;
            this.grpCustomer.TabStop = false;
            // 
            // chkShowCustUsers
            // 
            this.chkShowCustUsers.EditValue = true;
            this.chkShowCustUsers.Location = new System.Drawing.Point(0, 22);
            this.chkShowCustUsers.MinimumSize = new System.Drawing.Size(100, 18);
            this.chkShowCustUsers.Name = "chkShowCustUsers";
            this.chkShowCustUsers.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
            this.chkShowCustUsers.Properties.Appearance.ForeColor = System.Drawing.Color.Black;
            this.chkShowCustUsers.Properties.Appearance.Options.UseFont = true;
            this.chkShowCustUsers.Properties.Appearance.Options.UseForeColor = true;
            this.chkShowCustUsers.Properties.Caption = "Show Cust. Users      ";
            this.chkShowCustUsers.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.chkShowCustUsers.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.chkShowCustUsers.Size = new System.Drawing.Size(116, 22);
            this.chkShowCustUsers.TabIndex = 22;
            // 
            // chkShowCustomers
            // 
            this.chkShowCustomers.EditValue = true;
            this.chkShowCustomers.Location = new System.Drawing.Point(0, 5);
            this.chkShowCustomers.MinimumSize = new System.Drawing.Size(80, 18);
            this.chkShowCustomers.Name = "chkShowCustomers";
            this.chkShowCustomers.Properties.Appearance.ForeColor = System.Drawing.Color.Black;
            this.chkShowCustomers.Properties.Appearance.Options.UseForeColor = true;
            this.chkShowCustomers.Properties.Caption = "Show Customers";
            this.chkShowCustomers.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.chkShowCustomers.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.chkShowCustomers.Size = new System.Drawing.Size(110, 22);
            this.chkShowCustomers.TabIndex = 21;
            // 
            // btnSowAllNodesAndUsers
            // 
            this.btnSowAllNodesAndUsers.AllowFocus = false;
            this.btnSowAllNodesAndUsers.Appearance.Options.UseTextOptions = true;
            this.btnSowAllNodesAndUsers.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.btnSowAllNodesAndUsers.Location = new System.Drawing.Point(13, 29);
            this.btnSowAllNodesAndUsers.Name = "btnSowAllNodesAndUsers";
            this.btnSowAllNodesAndUsers.Size = new System.Drawing.Size(253, 20);
            this.btnSowAllNodesAndUsers.TabIndex = 24;
            this.btnSowAllNodesAndUsers.Text = "Show All Nodes and All Users";
            // 
            // grpDepartment
            // 
            this.grpDepartment.Controls.Add(this.chkShowDepartments);
            this.grpDepartment.Controls.Add(this.chkShowDepUsers);
            this.grpDepartment.Location = new System.Drawing.Point(13, 48);
            this.grpDepartment.Name = "grpDepartment";
            this.grpDepartment.Size = new System.Drawing.Size(131, 43);
            this.grpDepartment.TabIndex = 23;
            this.grpDepartment.TabStop = false;
            // 
            // chkShowDepartments
            // 
            this.chkShowDepartments.EditValue = true;
            this.chkShowDepartments.Location = new System.Drawing.Point(6, 4);
            this.chkShowDepartments.MinimumSize = new System.Drawing.Size(100, 18);
            this.chkShowDepartments.Name = "chkShowDepartments";
            this.chkShowDepartments.Properties.Appearance.ForeColor = System.Drawing.Color.Black;
            this.chkShowDepartments.Properties.Appearance.Options.UseForeColor = true;
            this.chkShowDepartments.Properties.Caption = "Show Departments";
            this.chkShowDepartments.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.chkShowDepartments.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.chkShowDepartments.Size = new System.Drawing.Size(117, 22);
            this.chkShowDepartments.TabIndex = 20;
            // 
            // chkShowDepUsers
            // 
            this.chkShowDepUsers.EditValue = true;
            this.chkShowDepUsers.Location = new System.Drawing.Point(6, 22);
            this.chkShowDepUsers.MinimumSize = new System.Drawing.Size(100, 18);
            this.chkShowDepUsers.Name = "chkShowDepUsers";
            this.chkShowDepUsers.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8F);
            this.chkShowDepUsers.Properties.Appearance.ForeColor = System.Drawing.Color.Black;
            this.chkShowDepUsers.Properties.Appearance.Options.UseFont = true;
            this.chkShowDepUsers.Properties.Appearance.Options.UseForeColor = true;
            this.chkShowDepUsers.Properties.Caption = "Show Dept. Users      ";
            this.chkShowDepUsers.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.chkShowDepUsers.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.chkShowDepUsers.Size = new System.Drawing.Size(119, 22);
            this.chkShowDepUsers.TabIndex = 19;
            // 
            // SystemUserTreeFilters
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.gcNodeView);
            this.Name = "SystemUserTreeFilters";
            this.Size = new System.Drawing.Size(405, 102);
            ((System.ComponentModel.ISupportInitialize)(this.gcNodeView)).EndInit();
            this.gcNodeView.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkShowVendUsers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowVendors.Properties)).EndInit();
            this.grpCustomer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkShowCustUsers.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowCustomers.Properties)).EndInit();
            this.grpDepartment.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkShowDepartments.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowDepUsers.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
