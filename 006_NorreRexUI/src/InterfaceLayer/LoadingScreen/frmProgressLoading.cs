/*
 * Shows a fixed progress window whose labels and progress bar can be driven from a worker thread.
 * Each setter builds a MethodInvoker. When InvokeRequired is true it posts that delegate with
 * BeginInvoke and returns at once; otherwise it runs it inline on the UI thread. Getters read the
 * controls directly with no marshaling, so a value read right after a posted set may still be the
 * old one. Labels start hidden, and each becomes visible the first time its text is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using NorreRex.UI.Properties;

namespace NorreRex.UI.InterfaceLayer.LoadingScreen
{
    public class frmProgressLoading : XtraForm
    {      

        #region Controls

        private System.ComponentModel.IContainer components;
        private LabelControl m_largeLabel;
        private DevExpress.XtraEditors.ProgressBarControl m_progressBar;
        private LabelControl m_smallLabel;
        private LabelControl m_counter;
        private LabelControl m_timeLeft;
        private LabelControl m_elapsed;
        /// <summary>
        /// Format for the counter label: the first slot is Position and the second is Maximum, so 3
        /// of 10 gives "3/10".
        /// </summary>
        private string m_counterText = "{0}/{1}";
        #endregion

        #region properties

        public int StepSize
        {
            get
            {
                return m_progressBar.Properties.Step;
            }
            set
            {
                MethodInvoker mi = new MethodInvoker(() => { m_progressBar.Properties.Step = value; });
                if (InvokeRequired)
                {
                    BeginInvoke(mi);
                }
                else
                {
                    mi();
                }
                m_progressBar.Properties.Step = value;
            }
        }

        public int Maximum
        {

            get
            {
                return m_progressBar.Properties.Maximum;
            }
            set
            {
                // When called off the UI thread, the new Maximum takes effect only after the
                // posted message is processed.
                MethodInvoker mi = new MethodInvoker(() => { m_progressBar.Properties.Maximum = value; });
                if (InvokeRequired)
                {
                    BeginInvoke(mi);
                    return;
                }
                mi();
            }
        }

        private void setMaximum(int _max)
        {
            m_progressBar.Properties.Maximum = _max;

        }

        public int Position
        {
            get
            {
                return m_progressBar.Position;
            }
            set
            {
                MethodInvoker mi = new MethodInvoker(() => { m_progressBar.Position = value; });
                if (InvokeRequired)
                {
                    BeginInvoke(mi);
                    return;
                }
                mi();
            }
        }
    
        #endregion

        #region Constructor
        public frmProgressLoading()
        {
            InitializeComponent();
            // Sets Step to one so each PerformStep advances Position by one unless a caller
            // changes it.
            StepSize = 1;
        }

        /// <summary>
        /// Shows both labels at construction and replaces the designer's Maximum of 200 with the
        /// caller's value.
        /// </summary>
        public frmProgressLoading(string _largeLabel, string _smallLabel, int _stepSize, int _maximum)
            :this()
        {
            this.SetLargeLabel(_largeLabel);
            this.SetSmallLabel(_smallLabel);
            Maximum = _maximum;
            StepSize = _stepSize;
        }
        
        #endregion

        #region late binding
        /// <summary>
        /// The text is captured by the closure, so a posted call still shows this value even if
        /// another call follows before it runs.
        /// </summary>
        public void SetLargeLabel(string _labelText)
        {
            MethodInvoker mi = new MethodInvoker(() => {
                m_largeLabel.Visible = true; 
                m_largeLabel.Text = _labelText; 
            });
            if (InvokeRequired)
            {
                BeginInvoke(mi);
                return;
            }
            mi();
        }

        public void SetSmallLabel(string _labelText)
        {
            MethodInvoker mi = new MethodInvoker(() => {
                m_smallLabel.Visible = true; 
                m_smallLabel.Text = _labelText;
            });
            if (InvokeRequired)
            {
                BeginInvoke(mi);
                return;
            }
            mi();
        }

        public void SetTimeLeft(string _labelText)
        {
            MethodInvoker mi = new MethodInvoker(() => { 
                m_timeLeft.Visible = true;
                m_timeLeft.Text = _labelText; });
            if (InvokeRequired)
            {
                BeginInvoke(mi);
                return;
            }
            mi();
        }

        public void SetTimeElapsed(string _labelText)
        {
            MethodInvoker mi = new MethodInvoker(() => { 
            m_elapsed.Visible = true; 
            m_elapsed.Text = _labelText; });
            if (InvokeRequired)
            {
                BeginInvoke(mi);
                return;
            }
            mi();
        }

        /// <summary>
        /// Advances the bar by StepSize on the caller's thread, then refreshes the counter label,
        /// marshaling only that update. It returns Position as read straight after the step. For
        /// example, at Position 4 with StepSize 2 it returns 6, and the counter shows "6/" followed
        /// by Maximum.
        /// </summary>
        public int Step()
        {
            m_progressBar.PerformStep();
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(updateCounterText));
            }
            else
            {
                updateCounterText();
            }
            return m_progressBar.Position;
        }

        /// <summary>
        /// Reads Position and Maximum when it runs, so a posted update shows the values current at
        /// that moment, not those at the Step call.
        /// </summary>
        private void updateCounterText()
        {
            m_counter.Visible = true;
            m_counter.Text = String.Format(m_counterText, m_progressBar.Position, m_progressBar.Properties.Maximum);
        }

        #endregion

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmProgressLoading));
            this.m_largeLabel = new DevExpress.XtraEditors.LabelControl();
            this.m_progressBar = new DevExpress.XtraEditors.ProgressBarControl();
            this.m_smallLabel = new DevExpress.XtraEditors.LabelControl();
            this.m_counter = new DevExpress.XtraEditors.LabelControl();
            this.m_timeLeft = new DevExpress.XtraEditors.LabelControl();
            this.m_elapsed = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.m_progressBar.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_largeLabel
            // 
            this.m_largeLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_largeLabel.Appearance.ForeColor = System.Drawing.Color.White;
            this.m_largeLabel.Appearance.Options.UseFont = true;
            this.m_largeLabel.Appearance.Options.UseForeColor = true;
            this.m_largeLabel.AutoEllipsis = true;
            this.m_largeLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.m_largeLabel.Location = new System.Drawing.Point(12, 12);
            this.m_largeLabel.Name = "m_largeLabel";
            this.m_largeLabel.Size = new System.Drawing.Size(388, 19);
            this.m_largeLabel.TabIndex = 0;
            this.m_largeLabel.Text = "Loading...";
            this.m_largeLabel.Visible = false;
            // 
            // m_progressBar
            // 
            this.m_progressBar.EditValue = "0";
            this.m_progressBar.Location = new System.Drawing.Point(13, 130);
            this.m_progressBar.Name = "m_progressBar";
            this.m_progressBar.Properties.EndColor = System.Drawing.Color.Lime;
            this.m_progressBar.Properties.LookAndFeel.SkinName = "The Asphalt World";
            this.m_progressBar.Properties.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.m_progressBar.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.m_progressBar.Properties.Maximum = 200;
            this.m_progressBar.Properties.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Broken;
            this.m_progressBar.Properties.ShowTitle = true;
            this.m_progressBar.Properties.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.m_progressBar.Size = new System.Drawing.Size(387, 18);
            this.m_progressBar.TabIndex = 1;
            // 
            // m_smallLabel
            // 
            this.m_smallLabel.Appearance.ForeColor = System.Drawing.Color.White;
            this.m_smallLabel.Appearance.Options.UseForeColor = true;
            this.m_smallLabel.Appearance.Options.UseTextOptions = true;
            this.m_smallLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.m_smallLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.m_smallLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.m_smallLabel.AutoEllipsis = true;
            this.m_smallLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.m_smallLabel.Location = new System.Drawing.Point(13, 37);
            this.m_smallLabel.Name = "m_smallLabel";
            this.m_smallLabel.Size = new System.Drawing.Size(387, 56);
            this.m_smallLabel.TabIndex = 2;
            this.m_smallLabel.Text = "Process.";
            this.m_smallLabel.Visible = false;
            // 
            // m_counter
            // 
            this.m_counter.Appearance.ForeColor = System.Drawing.Color.White;
            this.m_counter.Appearance.Options.UseForeColor = true;
            this.m_counter.Appearance.Options.UseTextOptions = true;
            this.m_counter.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.m_counter.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.m_counter.Location = new System.Drawing.Point(207, 111);
            this.m_counter.Name = "m_counter";
            this.m_counter.Size = new System.Drawing.Size(193, 13);
            this.m_counter.TabIndex = 3;
            this.m_counter.Text = "0/0";
            this.m_counter.Visible = false;
            // 
            // m_timeLeft
            // 
            this.m_timeLeft.Appearance.ForeColor = System.Drawing.Color.White;
            this.m_timeLeft.Appearance.Options.UseForeColor = true;
            this.m_timeLeft.Appearance.Options.UseTextOptions = true;
            this.m_timeLeft.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.m_timeLeft.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.m_timeLeft.Location = new System.Drawing.Point(13, 111);
            this.m_timeLeft.Name = "m_timeLeft";
            this.m_timeLeft.Size = new System.Drawing.Size(193, 13);
            this.m_timeLeft.TabIndex = 4;
            this.m_timeLeft.Text = "0/0";
            this.m_timeLeft.Visible = false;
            // 
            // m_elapsed
            // 
            this.m_elapsed.Appearance.ForeColor = System.Drawing.Color.White;
            this.m_elapsed.Appearance.Options.UseForeColor = true;
            this.m_elapsed.Appearance.Options.UseTextOptions = true;
            this.m_elapsed.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.m_elapsed.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.m_elapsed.Location = new System.Drawing.Point(13, 99);
            this.m_elapsed.Name = "m_elapsed";
            this.m_elapsed.Size = new System.Drawing.Size(387, 13);
            this.m_elapsed.TabIndex = 5;
            this.m_elapsed.Text = "0/0";
            this.m_elapsed.Visible = false;
            // 
            // frmProgressLoading
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayoutStore = System.Windows.Forms.ImageLayout.Stretch;
            this.BackgroundImageStore = global::NorreRex.UI.Properties.Resources.infoPane_bg;
            this.ClientSize = new System.Drawing.Size(412, 162);
            this.ControlBox = false;
            this.Controls.Add(this.m_elapsed);
            this.Controls.Add(this.m_timeLeft);
            this.Controls.Add(this.m_counter);
            this.Controls.Add(this.m_smallLabel);
            this.Controls.Add(this.m_progressBar);
            this.Controls.Add(this.m_largeLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmProgressLoading";
            this.Text = "Loading";
            ((System.ComponentModel.ISupportInitialize)(this.m_progressBar.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
