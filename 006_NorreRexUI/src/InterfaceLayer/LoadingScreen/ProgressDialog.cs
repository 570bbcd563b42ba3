/*
 * Shows a modeless DevExpress progress window with two text labels, a progress bar and a Cancel
 * button that starts hidden. SetupDialog builds a fresh dialog for the caller, after closing and
 * disposing any dialog the caller's variable already holds, then configures and shows it. The
 * title, label and button setters check InvokeRequired. From another thread they queue the change
 * plus a Refresh onto the UI thread with BeginInvoke. The progress-bar members pass straight
 * through to the inner bar. Done closes the dialog with OK, and the Cancel button closes it with
 * Cancel.
 */
#region using

using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using NorreRex.UI.InterfaceLayer.ProgressBar;

#endregion

namespace NorreRex.UI.InterfaceLayer.LoadingScreen
{
    public class ProgressDialog : Form
    {
        #region private variable declarations

        private System.ComponentModel.IContainer components;
        private LayoutControl m_layControlMain;
        private SimpleButton m_cmdCancel;
        private LabelControl m_lblMessage;
        private LabelControl m_lblMessage1;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem m_layItemMessage2;
        private LayoutControlItem m_layItemMessage1;
        private LayoutControlItem m_layItemCancel;
        private EmptySpaceItem m_laySpace;
        private BiomeProgressBar m_biomeProgressBar;
        private LayoutControlItem m_layItemProgress;

        #endregion

        #region ShowCancel Property

        /// <summary>
        /// Toggles the layout item's content visibility, not the button itself. The designer starts
        /// it hidden, and SetupDialog sets it to false again.
        /// </summary>
        public bool ShowCancel
        {
            get { return m_layItemCancel.ContentVisible; }
            set { m_layItemCancel.ContentVisible = value; }
        }

        #endregion 

        #region Forwarded Properties

        /// <summary>
        /// These pass values straight to the inner bar with no InvokeRequired check, unlike the
        /// message and button setters, so they run on whichever thread calls them.
        /// </summary>
        public string CompleteMessage
        {
            get { return m_biomeProgressBar.CompleteMessage; }
            set { m_biomeProgressBar.CompleteMessage = value; }
        }

        public string OverrideDisplayText
        {
            get { return m_biomeProgressBar.OverrideDisplayText; }
            set { m_biomeProgressBar.OverrideDisplayText = value; }
        }

        public bool OverrideDisplay
        {
            get { return m_biomeProgressBar.OverrideDisplay; }
            set { m_biomeProgressBar.OverrideDisplay = value; }
        }

        #endregion

        #region Message Properties

        public void SetDialogTitle(string _strName)
        {
            // this is a work around to the InvalidOperationException "Cross-thread operation in not valid"

            // This property needs to be implemented this way because it can be accessed from differing threads during run execution,
            // which will cause a fatal exception
            if (InvokeRequired)
            {
                // The two BeginInvoke calls are queued in order, so the text is set before the
                // Refresh runs. Both run later on the UI thread, so this method returns before the
                // title changes.
                BeginInvoke(new Action(() => { this.Text = _strName; }));
                BeginInvoke(new Action(() => { this.Refresh(); }));
                return;
            }
            this.Text = _strName;
        }

        public void SetMessage1(string _strMessage1)
        {
            if (InvokeRequired)
            {
                // m_lblMessage1 is the bold top label.
                BeginInvoke(new Action(() => { m_lblMessage1.Text = _strMessage1; }));
                BeginInvoke(new Action(() => { this.Refresh(); }));
                return;
            }
            m_lblMessage1.Text = _strMessage1;
        }

        public void SetMessage2(string _strMessage2)
        {
            if (InvokeRequired)
            {
                // SetMessage2 writes m_lblMessage, the second, smaller label.
                BeginInvoke(new Action(() => { m_lblMessage.Text = _strMessage2; }));
                BeginInvoke(new Action(() => { this.Refresh(); }));
                return;
            }
            m_lblMessage.Text = _strMessage2;
        }

        #endregion

        #region Button Properties

        public string ButtonText
        {
            // The getter reads the button directly without marshalling; only the setter goes
            // through SetButtonText.
            get { return m_cmdCancel.Text; }
            set { SetButtonText(value); }
        }

        private void SetButtonText(string _text)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => { m_cmdCancel.Text = _text; }));
                BeginInvoke(new Action(() => { this.Refresh(); }));
                return;
            }
            m_cmdCancel.Text = _text;
        }

        public bool EnableButton
        {
            get { return m_cmdCancel.Enabled; }
            set { SetEnableButton(value); }
        }

        private void SetEnableButton(bool _enable)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action( () => { m_cmdCancel.Enabled = _enable; }) );
                BeginInvoke(new Action( () => { this.Refresh();}) ); 
                return;
            }
            m_cmdCancel.Enabled = _enable;
        }

        #endregion

        #region ProgressBar Properties

        /// <summary>
        /// The designer sets Maximum to 100 and Step to 10. SetupDialog sets Step to 1 and Minimum
        /// and Position to 0, and leaves Maximum at 100 unless the caller changes it.
        /// </summary>
        public int Position { get { return m_biomeProgressBar.Position; } set { m_biomeProgressBar.Position = value; } }
        public int Maximum { get { return m_biomeProgressBar.Maximum; } set { m_biomeProgressBar.Maximum = value; } }
        public int Minimum { get { return m_biomeProgressBar.Minimum; } set { m_biomeProgressBar.Minimum = value; } }
        public int Step { get { return m_biomeProgressBar.Step; } set { m_biomeProgressBar.Step = value; } }
        public void PerformStep()
        {
            m_biomeProgressBar.PerformStep();
        }

        public void Increment(int _increment)
        {
            m_biomeProgressBar.Increment(_increment);
        }

        public void Decrement(int _decrement)
        {
            m_biomeProgressBar.Decrement(_decrement);
        }

        public void Reset()
        {
            m_biomeProgressBar.Reset();
        }

        #endregion

        #region Constructor

        public ProgressDialog()
        {
            InitializeComponent();

            // Wire up event for disposal
            Disposed += ProgressDialog_Disposed;
        }

        #endregion

        #region Events

        void ProgressDialog_Disposed(object sender, EventArgs e)
        {
            // The field is set to null after disposing, so a second pass skips it. After that, any
            // forwarding member would throw NullReferenceException.
            if (m_biomeProgressBar != null)
            {
                m_biomeProgressBar.Dispose();
                m_biomeProgressBar = null;
            }
        }

        #endregion

        #region Functions

        public void Done()
        {
            // From a non-UI thread this only queues Finished and returns, so the dialog can still
            // be open when Done returns.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => { Finished(); }));
                return;
            }

            Finished();
        }

        private void Finished()
        {
            // DialogResult is set before Close so that a caller using ShowDialog reads OK. A form
            // shown with Show is disposed by Close.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void m_cmdCancel_Click(object sender, EventArgs e)
        {
            // The button is also the form's CancelButton, so pressing Escape reaches the same
            // Click path.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        public static void SetupDialog(ref ProgressDialog _dialog, string _title, string _message1, string _message2)
        {
            // Because the dialog is passed by ref, the caller's variable is replaced. A previous
            // dialog is closed through Done and then disposed; with null, only a new dialog is
            // made.
            if (_dialog != null)
            {
                _dialog.Done();
                _dialog.Dispose();
            }

            _dialog = new ProgressDialog();

            _dialog.ShowCancel = false;

            _dialog.SetDialogTitle(_title);
            _dialog.SetMessage1(_message1);
            _dialog.SetMessage2(_message2);

            _dialog.CompleteMessage = "Complete";
            _dialog.Step = 1;
            _dialog.Minimum = 0;
            _dialog.Position = 0;
            // This overrides the designer's CenterParent. Show is modeless, so control returns to
            // the caller at once.
            _dialog.StartPosition = FormStartPosition.CenterScreen;
            _dialog.Show();
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is released only on an explicit dispose. The hosted
            // controls are released by base.Dispose through the Controls collection.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_layControlMain = new DevExpress.XtraLayout.LayoutControl();
            this.m_biomeProgressBar = new BiomeProgressBar();
            this.m_cmdCancel = new DevExpress.XtraEditors.SimpleButton();
            this.m_lblMessage = new DevExpress.XtraEditors.LabelControl();
            this.m_lblMessage1 = new DevExpress.XtraEditors.LabelControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.m_layItemMessage2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_layItemMessage1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_layItemCancel = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_laySpace = new DevExpress.XtraLayout.EmptySpaceItem();
            this.m_layItemProgress = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.m_layControlMain)).BeginInit();
            this.m_layControlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layItemMessage2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layItemMessage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layItemCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_laySpace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layItemProgress)).BeginInit();
            this.SuspendLayout();
            // 
            // m_layControlMain
            // 
            this.m_layControlMain.AllowCustomizationMenu = false;
            this.m_layControlMain.Controls.Add(this.m_biomeProgressBar);
            this.m_layControlMain.Controls.Add(this.m_cmdCancel);
            this.m_layControlMain.Controls.Add(this.m_lblMessage);
            this.m_layControlMain.Controls.Add(this.m_lblMessage1);
            this.m_layControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layControlMain.Location = new System.Drawing.Point(0, 0);
            this.m_layControlMain.Name = "m_layControlMain";
            this.m_layControlMain.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(354, 152, 250, 350);
            this.m_layControlMain.Root = this.layoutControlGroup1;
            this.m_layControlMain.Size = new System.Drawing.Size(484, 194);
            this.m_layControlMain.TabIndex = 0;
            this.m_layControlMain.Text = "layoutControl1";
            // 
            // m_biomeProgressBar
            // 
            this.m_biomeProgressBar.CompleteMessage = null;
            this.m_biomeProgressBar.Location = new System.Drawing.Point(12, 116);
            this.m_biomeProgressBar.Maximum = 100;
            this.m_biomeProgressBar.Minimum = 0;
            this.m_biomeProgressBar.MinimumSize = new System.Drawing.Size(0, 24);
            this.m_biomeProgressBar.Name = "m_biomeProgressBar";
            this.m_biomeProgressBar.OverrideDisplay = false;
            this.m_biomeProgressBar.OverrideDisplayText = null;
            this.m_biomeProgressBar.PercentView = false;
            this.m_biomeProgressBar.Position = 0;
            this.m_biomeProgressBar.ShowMessage = true;
            this.m_biomeProgressBar.Size = new System.Drawing.Size(460, 28);
            this.m_biomeProgressBar.StartingMessage = null;
            this.m_biomeProgressBar.Step = 10;
            this.m_biomeProgressBar.TabIndex = 9;
            // 
            // m_cmdCancel
            // 
            this.m_cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmdCancel.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.m_cmdCancel.Appearance.Options.UseFont = true;
            this.m_cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cmdCancel.Location = new System.Drawing.Point(192, 158);
            this.m_cmdCancel.MaximumSize = new System.Drawing.Size(100, 24);
            this.m_cmdCancel.MinimumSize = new System.Drawing.Size(100, 24);
            this.m_cmdCancel.Name = "m_cmdCancel";
            this.m_cmdCancel.Size = new System.Drawing.Size(100, 24);
            this.m_cmdCancel.StyleController = this.m_layControlMain;
            this.m_cmdCancel.TabIndex = 8;
            this.m_cmdCancel.Text = "Cancel";
            this.m_cmdCancel.Click += new System.EventHandler(this.m_cmdCancel_Click);
            // 
            // m_lblMessage
            // 
            this.m_lblMessage.Appearance.Font = new System.Drawing.Font("Tahoma", 11F);
            this.m_lblMessage.Location = new System.Drawing.Point(220, 43);
            this.m_lblMessage.Name = "m_lblMessage";
            this.m_lblMessage.Size = new System.Drawing.Size(44, 18);
            this.m_lblMessage.StyleController = this.m_layControlMain;
            this.m_lblMessage.TabIndex = 6;
            this.m_lblMessage.Text = "Text 2";
            // 
            // m_lblMessage1
            // 
            this.m_lblMessage1.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.m_lblMessage1.Location = new System.Drawing.Point(180, 12);
            this.m_lblMessage1.Name = "m_lblMessage1";
            this.m_lblMessage1.Size = new System.Drawing.Size(124, 19);
            this.m_lblMessage1.StyleController = this.m_layControlMain;
            this.m_lblMessage1.TabIndex = 4;
            this.m_lblMessage1.Text = "Arbritrary Title";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "Root";
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.m_layItemMessage2,
            this.m_layItemMessage1,
            this.m_layItemCancel,
            this.m_laySpace,
            this.m_layItemProgress});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(484, 194);
            this.layoutControlGroup1.Text = "Root";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // m_layItemMessage2
            // 
            this.m_layItemMessage2.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 11F);
            this.m_layItemMessage2.AppearanceItemCaption.Options.UseFont = true;
            this.m_layItemMessage2.Control = this.m_lblMessage;
            this.m_layItemMessage2.ControlAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.m_layItemMessage2.CustomizationFormText = "layoutControlItem3";
            this.m_layItemMessage2.Location = new System.Drawing.Point(0, 23);
            this.m_layItemMessage2.Name = "m_layItemMessage2";
            this.m_layItemMessage2.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 10, 10, 10);
            this.m_layItemMessage2.Size = new System.Drawing.Size(464, 38);
            this.m_layItemMessage2.Text = "m_layItemMessage2";
            this.m_layItemMessage2.TextSize = new System.Drawing.Size(0, 0);
            this.m_layItemMessage2.TextToControlDistance = 0;
            this.m_layItemMessage2.TextVisible = false;
            // 
            // m_layItemMessage1
            // 
            this.m_layItemMessage1.Control = this.m_lblMessage1;
            this.m_layItemMessage1.ControlAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.m_layItemMessage1.CustomizationFormText = "layoutControlItem1";
            this.m_layItemMessage1.Location = new System.Drawing.Point(0, 0);
            this.m_layItemMessage1.Name = "m_layItemMessage1";
            this.m_layItemMessage1.Size = new System.Drawing.Size(464, 23);
            this.m_layItemMessage1.Text = "m_layItemMessage1";
            this.m_layItemMessage1.TextSize = new System.Drawing.Size(0, 0);
            this.m_layItemMessage1.TextToControlDistance = 0;
            this.m_layItemMessage1.TextVisible = false;
            // 
            // m_layItemCancel
            // 
            this.m_layItemCancel.ContentVisible = false;
            this.m_layItemCancel.Control = this.m_cmdCancel;
            this.m_layItemCancel.ControlAlignment = System.Drawing.ContentAlignment.BottomCenter;
            this.m_layItemCancel.CustomizationFormText = "layoutControlItem5";
            this.m_layItemCancel.Location = new System.Drawing.Point(0, 136);
            this.m_layItemCancel.Name = "m_layItemCancel";
            this.m_layItemCancel.Size = new System.Drawing.Size(464, 38);
            this.m_layItemCancel.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 10, 0);
            this.m_layItemCancel.Text = "m_layItemCancel";
            this.m_layItemCancel.TextSize = new System.Drawing.Size(0, 0);
            this.m_layItemCancel.TextToControlDistance = 0;
            this.m_layItemCancel.TextVisible = false;
            // 
            // m_laySpace
            // 
            this.m_laySpace.AllowHotTrack = false;
            this.m_laySpace.CustomizationFormText = "emptySpaceItem1";
            this.m_laySpace.Location = new System.Drawing.Point(0, 61);
            this.m_laySpace.Name = "m_laySpace";
            this.m_laySpace.Size = new System.Drawing.Size(464, 43);
            this.m_laySpace.Text = "m_laySpace";
            this.m_laySpace.TextSize = new System.Drawing.Size(0, 0);
            // 
            // m_layItemProgress
            // 
            this.m_layItemProgress.Control = this.m_biomeProgressBar;
            this.m_layItemProgress.CustomizationFormText = "layoutControlItem1";
            this.m_layItemProgress.Location = new System.Drawing.Point(0, 104);
            this.m_layItemProgress.Name = "m_layItemProgress";
            this.m_layItemProgress.Size = new System.Drawing.Size(464, 32);
            this.m_layItemProgress.Text = "m_layItemProgress";
            this.m_layItemProgress.TextSize = new System.Drawing.Size(0, 0);
            this.m_layItemProgress.TextToControlDistance = 0;
            this.m_layItemProgress.TextVisible = false;
            // 
            // ProgressDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cmdCancel;
            this.ClientSize = new System.Drawing.Size(484, 194);
            this.ControlBox = false;
            this.Controls.Add(this.m_layControlMain);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "ProgressDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.m_layControlMain)).EndInit();
            this.m_layControlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layItemMessage2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layItemMessage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layItemCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_laySpace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layItemProgress)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}
