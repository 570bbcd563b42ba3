using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace Biome.AIS.CDT.UILayer.CustomControlsAndEditors
{
    /// <summary>
    /// Single-line editor whose full value is mirrored into its tooltip. It rejects blank or
    /// over-long input and, while StrictValidationEnforcement is true (the default), keeps focus
    /// until the input is fixed.
    /// </summary>
    public class CustomNameTextEdit : TextEdit
    {
        //Added a 'tooltip' set each time the value is set, so that viewing truncated text will show the value in the tooltip
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                base.ToolTip = value;
            }
        }

        //Added a 'tooltip' set each time the value is set, so that viewing truncated text will show the value in the tooltip
        public override object EditValue
        {
            get { return base.EditValue; }
            set
            {
                base.EditValue = value;
                // A null value leaves the previous tooltip in place.
                if (value != null)
                {
                    base.ToolTip = value.ToString();
                }
            }
        }

        public bool IsValid { get; set; }

        //Added this as a flag. The name is mandatory in some cases, but not in others. In the query dlg it will be set to false.
        [Category("Misc")]
        public bool StrictValidationEnforcement { get; set; }

        public CustomNameTextEdit()
        {
            this.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.Location = new System.Drawing.Point(284, 120);
            this.MinimumSize = new System.Drawing.Size(298, 20);
            this.Size = new System.Drawing.Size(298, 20);
            this.Properties.MaxLength = 255;

            this.Validating += new CancelEventHandler(CustomNameTextEdit_Validating);
            this.Validated += new EventHandler(CustomNameTextEdit_Validated);

            IsValid = true;
            StrictValidationEnforcement = true;
        }

        private void CustomNameTextEdit_Validated(object sender, EventArgs e)
        {
        }

        private void CustomNameTextEdit_Validating(object sender, CancelEventArgs e)
        {
            // Trimmed first, so whitespace-only input counts as blank, and surrounding spaces do
            // not count toward the 255 limit.
            string text = this.Text.Trim();
            string tip = null;
            bool valid = true;

            if (string.IsNullOrEmpty(text))
            {
                valid = false;
                
                tip = "A blank name is not allowed. Please enter a name.";

                //Added to handle the flag being set to false in the case of the display name in the query dlg
                if (StrictValidationEnforcement)
                {
                 // Cancelling the Validating event keeps focus in this editor.
                 e.Cancel = true;
                }
            }

            // Empty text never exceeds the limit, so at most one of the two checks fails and the
            // tip is never overwritten.
            if (TextExceedsLimit(text))
            {
                valid = false;
                tip = "The name cannot exceed 255 characters.";

                //Added to handle the flag being set to false in the case of the display name in the query dlg
                if (StrictValidationEnforcement)
                {
                    e.Cancel = true;
                }

            }

            // When enforcement is off, the bubble still shows but focus is allowed to leave.
            if (!valid)
            {
                NorreRex.UI.Helpers.BubbleHelper.setShowErrorBubble(this, tip, ToolTipLocation.BottomCenter);
            }
            else
            {
                ClearBubbles();
            }
        }

        /// <summary>
        /// Public so callers can dismiss this editor's bubble outside validation.
        /// </summary>
        public void ClearBubbles()
        {
            NorreRex.UI.Helpers.BubbleHelper.clearTip(this);
            NorreRex.UI.Helpers.BubbleHelper.hideBubbles();
        }

        private bool TextExceedsLimit(string text)
        {
            if(string.IsNullOrEmpty(text))
            {
                return false;
            }
            else
            {
                return text.Length > 255;
            }
        }
    }
}
