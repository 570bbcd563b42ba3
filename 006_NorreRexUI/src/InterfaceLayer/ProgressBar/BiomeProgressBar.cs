/*
 * Wraps a DevExpress progress bar, a spinner panel docked to its left and a hidden picture box in
 * one control that other threads can drive. Each public setter and action forwards to the inner
 * bar and posts the work with BeginInvoke when called off the UI thread; most then call Update to
 * repaint. The bar's CustomDisplayText handler picks the caption from the override text, the
 * starting or complete message, or a "position of maximum" count. PositionChanged hides the
 * spinner once the bar reaches a non-zero Maximum and shows it again when the position returns to
 * zero.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace NorreRex.UI.InterfaceLayer.ProgressBar
{
    public partial class BiomeProgressBar : UserControl
    {
        /// <summary>
        /// When true, the caption is always OverrideDisplayText, and the starting, complete and
        /// count texts are ignored.
        /// </summary>
        public bool OverrideDisplay { get; set; }

        public string OverrideDisplayText { get; set; }

        public BiomeProgressBar()
        {
            InitializeComponent();
            // Both handlers are attached after InitializeComponent, so the caption and spinner
            // logic apply to every later change of position.
            m_progressBar.CustomDisplayText += m_progressBar_CustomDisplayText;
            m_progressBar.PositionChanged += m_progressBar_PositionChanged;
            this.Disposed += new EventHandler(BiomeProgressBar_Disposed);
        }

        /// <summary>
        /// Runs once the control is disposed: it disposes the picture box's image, then each child
        /// control, and nulls each field, so the null checks turn a repeated call into a no-op.
        /// </summary>
        void BiomeProgressBar_Disposed(object sender, EventArgs e)
        {
            if (m_picEditStopSpinner != null)
            {
                if (m_picEditStopSpinner.Image != null)
                {
                    m_picEditStopSpinner.Image.Dispose();
                }
                m_picEditStopSpinner.Dispose();
                m_picEditStopSpinner = null;
            }

            if (m_progressBar != null)
            {
                m_progressBar.Dispose();
                m_progressBar = null;
            }

            if (m_progressSpinner != null)
            {
                m_progressSpinner.Dispose();
                m_progressSpinner = null;
            }
        }

        void m_progressBar_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            // The raw value is cast to int and used only to choose a branch; the count text below
            // reads Position instead.
            int value = (int)e.Value;
            if (!OverrideDisplay)
            {
                // With Maximum 10, value 0 shows StartingMessage or "Starting...", value 4 shows
                // "4 of 10", and value 10 or more shows CompleteMessage or "10 of 10". With
                // Maximum 0, value 0 fails this test and falls into the complete branch.
                if (value == 0 && m_progressBar.Properties.Maximum != 0)
                {
                    if (!string.IsNullOrEmpty(StartingMessage))
                    {
                        e.DisplayText = StartingMessage;
                    }
                    else
                    {
                        e.DisplayText = "Starting...";
                    }
                }
                else if (value >= m_progressBar.Properties.Maximum)
                {
                    if (!string.IsNullOrEmpty(CompleteMessage))
                    {
                        e.DisplayText = CompleteMessage;
                    }
                    else
                    {
                        e.DisplayText = string.Format("{0} of {1}", m_progressBar.Position, m_progressBar.Properties.Maximum);
                    }
                }
                else
                {
                    e.DisplayText = string.Format("{0} of {1}", m_progressBar.Position, m_progressBar.Properties.Maximum);
                }
            }
            else
            {
                e.DisplayText = OverrideDisplayText;
            }
        }

        /// <summary>
        /// What text to display once progress bar is complete
        /// </summary>
        public string CompleteMessage { get; set; }

        /// <summary>
        /// What text to display when the progress bar is just starting out.
        /// </summary>
        public string StartingMessage { get; set; }

        public void SetDialogTitle(string _strName)
        {
            if (InvokeRequired)
            {
                // BeginInvoke returns at once, so the title changes later on the UI thread, not
                // before this method returns.
                BeginInvoke(new Action(() => { this.Text = _strName; }));
                return;
            }

            this.Text = _strName;

        }

        public bool ShowMessage
        {
            // Maps straight to the inner bar's ShowTitle, which the designer sets to true.
            get { return m_progressBar.Properties.ShowTitle; }
            set { SetShowMessage(value); }
        }
        private void SetShowMessage(bool _bShowMessage)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => { m_progressBar.Properties.ShowTitle = _bShowMessage; }));
                return;
            }

            m_progressBar.Properties.ShowTitle = _bShowMessage;
        }

        public int Position
        {
            get { return m_progressBar.Position; }
            set { SetPosition(value); }
        }

        private void SetPosition(int _iPosition)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => { m_progressBar.Position = _iPosition; }));
            }
            else
            {
                m_progressBar.Position = _iPosition;
            }

            // Update runs on both paths; off the UI thread it posts its own refresh, which is
            // queued behind the position change posted above.
            Update();
        }

        public bool PercentView
        {
            get { return m_progressBar.Properties.PercentView; }
            set { SetPercentView(value); }
        }
        private void SetPercentView(bool _bPercent)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => { m_progressBar.Properties.PercentView = _bPercent; }));
            }
            else
            {
                m_progressBar.Properties.PercentView = _bPercent;
            }

            Update();
        }

        public int Maximum
        {
            get { return m_progressBar.Properties.Maximum; }
            set { SetMaximum(value); }
        }
        /// <summary>
        /// Changing Maximum also changes which caption CustomDisplayText picks on the next repaint,
        /// e.g. lowering it to the current position turns the count into the complete message.
        /// </summary>
        private void SetMaximum(int _maximum)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => { m_progressBar.Properties.Maximum = _maximum; }));
                return;
            }

            m_progressBar.Properties.Maximum = _maximum;
        }

        public int Minimum
        {
            get { return m_progressBar.Properties.Minimum; }
            set { SetMinimum(value); }
        }
        /// <summary>
        /// Unlike SetPosition, the range setters return right after posting and do not call Update.
        /// </summary>
        private void SetMinimum(int _minimum)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => { m_progressBar.Properties.Minimum = _minimum; }));
                return;
            }
            m_progressBar.Properties.Minimum = _minimum;
        }

        public int Step
        {
            get { return m_progressBar.Properties.Step; }
            set { SetStep(value); }

        }
        private void SetStep(int _step)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => { m_progressBar.Properties.Step = _step; }));
                return;
            }
            m_progressBar.Properties.Step = _step;
        }

        /// <summary>
        /// Advances the inner bar by its Step amount, marshalled like the other actions, then
        /// repaints.
        /// </summary>
        public void PerformStep()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => { m_progressBar.PerformStep(); }));
            }
            else
            {
                m_progressBar.PerformStep();
            }

            Update();
        }

        /// <summary>
        /// The new modifier hides Control.Update, so a call through a Control or UserControl
        /// reference runs the base method instead; this one refreshes only the inner bar.
        /// </summary>
        public new void Update()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => { m_progressBar.Refresh(); }));
                return;
            }

            m_progressBar.Refresh();
        }

        /// <summary>
        /// Moves the position up by the given amount through the inner bar, marshalled like
        /// PerformStep, then repaints.
        /// </summary>
        public void Increment(int _increment)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => { m_progressBar.Increment(_increment); }));
            }
            else
            {
                m_progressBar.Increment(_increment);
            }

            Update();
        }

        /// <summary>
        /// Mirror of Increment, moving the position down by the given amount.
        /// </summary>
        public void Decrement(int _decrement)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => { m_progressBar.Decrement(_decrement); }));
            }
            else
            {
                m_progressBar.Decrement(_decrement);
            }

            Update();
        }

        public new void Reset()
        {
            if (InvokeRequired)
            {
                // ResetProgressBar runs entirely on the UI thread here, so its own Update call
                // takes the direct path.
                BeginInvoke(new Action(() => { ResetProgressBar(); }));
                return;
            }
            ResetProgressBar();

        }
        private void ResetProgressBar()
        {
            // When this actually changes the position, PositionChanged fires and ResetSpinner
            // shows the spinner again.
            m_progressBar.Position = 0;
            Update();
        }

        private void ResetSpinner()
        {
            m_progressSpinner.Visible = true;
        }

        private void DisplayDone()
        {
            m_progressSpinner.Visible = false;
        }

        void m_progressBar_PositionChanged(object sender, EventArgs e)
        {
            // The non-zero test keeps a bar with Position 0 and Maximum 0 out of the done branch;
            // it goes to the zero branch and shows the spinner.
            if (m_progressBar.Position != 0 && 
                m_progressBar.Position == m_progressBar.Properties.Maximum)
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action(() => { DisplayDone(); }));
                    return;
                }

                DisplayDone();
            }
            else
            {
                if (m_progressBar.Position == 0)
                {
                    if (InvokeRequired)
                    {
                        BeginInvoke(new Action(() => { ResetSpinner(); }));
                        return;
                    }
                    ResetSpinner();
                }
            }

        }
    }
}
