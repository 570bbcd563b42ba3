/*
 * A DevExpress MemoEdit for descriptions that copies each assigned Text or EditValue into its
 * tooltip, so text cut off by the control's size can still be read on hover. When the control
 * validates, it trims the text and checks it against a 255-character limit. It then either shows
 * an error bubble through BubbleHelper or clears this control's tip and hides the bubbles. It
 * never sets e.Cancel, so focus can leave even when the text is too long.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Biome.AIS.CDT.UILayer.CustomControlsAndEditors
{
    public class CustomDescriptionTextEdit : MemoEdit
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
                // A null EditValue leaves the previous tooltip in place rather than clearing it.
                if (value != null)
                {
                    base.ToolTip = value.ToString();
                }
            }
        }

        public bool IsValid { get; set; }

        public CustomDescriptionTextEdit()
        {

            this.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.Location = new System.Drawing.Point(284, 160);
            this.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            // This is the same 255 limit that TextExceedsLimit checks during validation.
            this.Properties.MaxLength = 255;

            this.Validating += new CancelEventHandler(CustomDescriptionTextEdit_Validating);
            this.Validated += new EventHandler(CustomDescriptionTextEdit_Validated);

            IsValid = true;
        }

        private void CustomDescriptionTextEdit_Validated(object sender, EventArgs e)
        {
        }

        private void CustomDescriptionTextEdit_Validating(object sender, CancelEventArgs e)
        {
            // Trimming means surrounding whitespace does not count, so 254 characters plus two
            // trailing spaces passes.
            string text = this.Text.Trim();
            string tip = null;
            bool valid = true;

            if (TextExceedsLimit(text))
            {
                valid = false;
                tip = "The name cannot exceed 255 characters.";
            }

            if (!valid)
            {
                // The bubble appears below the control, and validation still lets focus move on.
                NorreRex.UI.Helpers.BubbleHelper.setShowErrorBubble(this, tip, ToolTipLocation.BottomCenter);
            }
            else
            {
                NorreRex.UI.Helpers.BubbleHelper.clearTip(this);
                NorreRex.UI.Helpers.BubbleHelper.hideBubbles();
            }
        }

        private bool TextExceedsLimit(string text)
        {
            if(string.IsNullOrEmpty(text))
            {
                // A null or empty text counts as within the limit, so a blank description is
                // accepted.
                return false;
            }
            else
            {
                // For example, 255 characters returns false and 256 returns true.
                return text.Length > 255;
            }
        }

    }
}
