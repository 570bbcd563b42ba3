/*
 * A modal message box that builds its buttons and icon at run time. Each static Show overload
 * creates the dialog inside a using block, fills text and caption, adds buttons through
 * ChooseButtons and, in the longer overloads, an icon through ChooseIcon, then returns what
 * ShowDialog yields; the form is disposed when the block ends. The fullest overload can also start
 * a one-second timer whose ticks count disposeFormTimer down in lblTimer and dispose the form once
 * the count drops below zero.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Resco.Controls.AdvancedTree;

namespace NorreRex.UI.InterfaceLayer
{
    public class meMessageBox : XtraForm
    {
        /// <summary>
        /// Button slots from right to left: the first at x=300 ends at 380 inside the 388-pixel
        /// client width, and each slot sits 86 pixels left of the previous one, the 80-pixel button
        /// width plus a 6-pixel gap.
        /// </summary>
        private System.Drawing.Point firstButtonLocation = new Point(300,90);
        private System.Drawing.Point secondButtonLocation = new Point(214,90);
        private System.Drawing.Point thirdButtonLocation = new Point(128,90);
        private const int btnWidth = 80;
        private const int btnHeight = 29;
        //timer dispose form
        private int disposeFormTimer;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblTimer;
        private System.Windows.Forms.Label lblText;
        public meMessageBox()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Simplest form: hidden timer label, a single OK button and no icon.
        /// </summary>
        public static DialogResult Show(string text, string caption)
        {
            using (meMessageBox meDlg = new meMessageBox())
            {
                meDlg.lblText.Text = text;
                meDlg.Text = caption;
                // The timer label is hidden because this overload never starts a countdown.
                meDlg.lblTimer.Visible = false;
                meDlg.ChooseButtons(MessageBoxButtons.OK);
                DialogResult rDialogResult = meDlg.ShowDialog();
                return rDialogResult;
            }
        }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttonType, MessageBoxIcon iconType)
        {
            using (meMessageBox meDlg = new meMessageBox())
            {
                meDlg.lblTimer.Visible = false;
                meDlg.lblText.Text = text;
                meDlg.Text = caption;
                meDlg.ChooseButtons(buttonType);
                meDlg.ChooseIcon(iconType);
                DialogResult retDialogResult = meDlg.ShowDialog();
                return retDialogResult;
            }
        }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttonType, MessageBoxIcon iconType,bool showTimer,int disposeTime)
        {
            using (meMessageBox meDlg = new meMessageBox())
            {
                // The timer is created before ShowDialog; its ticks are handled by the dialog's
                // modal message loop and call timer_tick on this dialog instance, while lblTimer
                // stays visible here to show the countdown.
                if (showTimer == true)
                {
                    meDlg.disposeFormTimer = disposeTime;
                    System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                    timer.Interval = 1000;
                    timer.Enabled = true;
                    timer.Start();
                    timer.Tick += new EventHandler(meDlg.timer_tick);
                }
                meDlg.lblText.Text = text;
                meDlg.Text = caption;
                meDlg.ChooseButtons(buttonType);
                meDlg.ChooseIcon(iconType);
                DialogResult retDialogResult = meDlg.ShowDialog();
                return retDialogResult;
            }
        }
        public void ChooseButtons(MessageBoxButtons buttonType)
        {
            // Each supported value maps to a builder; any other value, such as RetryCancel, falls
            // back to a single OK button.
            switch (buttonType)
            {
                case MessageBoxButtons.OK:
                    AddOKButton();
                    break;
                case MessageBoxButtons.YesNo:
                    AddYesNoButtons();
                    break;
                case MessageBoxButtons.OKCancel:
                    AddOkCancelButtons();
                    break;
                case MessageBoxButtons.YesNoCancel:
                    AddYesNoCancelButtons();
                    break;
                case MessageBoxButtons.AbortRetryIgnore:
                    AbortRetryIgnore();
                    break;
                default:
                    AddOKButton();
                    break;
            }
        }
        public void ChooseIcon(MessageBoxIcon iconType)
        {
            // The picture box is added even when no image is set. Error and Stop share Hand's enum
            // value, Warning shares Exclamation's and Information shares Asterisk's, so they get
            // those images; Question and None leave the box empty.
            PictureBox icon = new PictureBox();
            icon.Location = new Point(8, 16);
            icon.Size = new System.Drawing.Size(60, 60);
            icon.BackColor = System.Drawing.Color.Transparent;
            switch (iconType)
            {
                case MessageBoxIcon.Hand:
                    icon.Image = (System.Drawing.Image)Images.messageIcon_stop_error_hand;
                    break;

                case MessageBoxIcon.Exclamation:
                    icon.Image = (System.Drawing.Image)Images.messageIcon_warning_exclamation;
                    break;

                case MessageBoxIcon.Asterisk:
                    icon.Image = (System.Drawing.Image)Images.messageIcon_info_asterisk;
                    break;
            }
            this.Controls.Add(icon);
        }
        /// <summary>
        /// Setting a button's DialogResult makes a click close the modal dialog with that value;
        /// AcceptButton makes the Enter key press it.
        /// </summary>
        public void AddOKButton()
        {
            Button btnOk = new Button();
            this.Controls.Add(btnOk);
            btnOk.Location = firstButtonLocation;
            btnOk.Size = new System.Drawing.Size(btnWidth, btnHeight);
            Bitmap buttonImage = new Bitmap((System.Drawing.Image)Images.button_ok);
            btnOk.Image = (System.Drawing.Image)buttonImage;
            btnOk.DialogResult = DialogResult.OK;
            this.AcceptButton = btnOk;
        }
        /// <summary>
        /// Yes takes the second slot and answers Enter; No takes the rightmost slot and answers Esc
        /// through CancelButton.
        /// </summary>
        public void AddYesNoButtons()
        {
            Button btnYes = new Button();
            this.Controls.Add(btnYes);
            btnYes.Location = secondButtonLocation;
            btnYes.Size = new System.Drawing.Size(btnWidth, btnHeight);
            btnYes.Image = (System.Drawing.Image)Images.button_yes;
            btnYes.DialogResult = DialogResult.Yes;
            this.AcceptButton = btnYes;
            Button btnNo = new Button();
            this.Controls.Add(btnNo);
            btnNo.Location = firstButtonLocation;
            btnNo.Size = new System.Drawing.Size(btnWidth, btnHeight);
            btnNo.Image = (System.Drawing.Image)Images.button_no;
            btnNo.DialogResult = DialogResult.No;
            this.CancelButton = btnNo;
        }
        /// <summary>
        /// Same pattern as Yes/No: OK answers Enter from the second slot, Cancel answers Esc from
        /// the rightmost slot.
        /// </summary>
        public void AddOkCancelButtons()
        {
            Button btnOk = new Button();
            this.Controls.Add(btnOk);
            btnOk.Location = secondButtonLocation;
            btnOk.Size = new System.Drawing.Size(btnWidth, btnHeight);
            btnOk.Image = (System.Drawing.Image)Images.button_ok;
            btnOk.DialogResult = DialogResult.OK;
            this.AcceptButton = btnOk;
            Button btnCancel = new Button();
            this.Controls.Add(btnCancel);
            btnCancel.Location = firstButtonLocation;
            btnCancel.Size = new System.Drawing.Size(btnWidth, btnHeight);
            btnCancel.Image = (System.Drawing.Image)Images.button_cancel;
            btnCancel.DialogResult = DialogResult.Cancel;
            this.CancelButton = btnCancel;
        }
        /// <summary>
        /// All three slots are used; Yes answers Enter, Cancel answers Esc and No is tied to
        /// neither key.
        /// </summary>
        public void AddYesNoCancelButtons()
        {
            Button btnYes = new Button();
            this.Controls.Add(btnYes);
            btnYes.Location = thirdButtonLocation;
            btnYes.Size = new System.Drawing.Size(btnWidth, btnHeight);
            btnYes.Image = (System.Drawing.Image)Images.button_yes;
            btnYes.DialogResult = DialogResult.Yes;
            this.AcceptButton = btnYes;
            Button btnNo = new Button();
            this.Controls.Add(btnNo);
            btnNo.Location = secondButtonLocation;
            btnNo.Size = new System.Drawing.Size(btnWidth, btnHeight);
            btnNo.Image = (System.Drawing.Image)Images.button_no;
            btnNo.DialogResult = DialogResult.No;
            Button btnCancel = new Button();
            this.Controls.Add(btnCancel);
            btnCancel.Location = firstButtonLocation;
            btnCancel.Size = new System.Drawing.Size(btnWidth, btnHeight);
            btnCancel.Image = (System.Drawing.Image)Images.button_cancel;
            btnCancel.DialogResult = DialogResult.Cancel;
            this.CancelButton = btnCancel;
        }

        /// <summary>
        /// No button is tied to Enter or Esc through AcceptButton or CancelButton, so a result
        /// comes only from pressing one of the three buttons.
        /// </summary>
        public void AbortRetryIgnore()
        {
            Button btnAbort = new Button();
            this.Controls.Add(btnAbort);
            btnAbort.Location = thirdButtonLocation;
            btnAbort.Size = new System.Drawing.Size(btnWidth, btnHeight);
            btnAbort.Image = (System.Drawing.Image)Images.button_abort;
            btnAbort.DialogResult = DialogResult.Abort;
            Button btnRetry = new Button();
            this.Controls.Add(btnRetry);
            btnRetry.Location = secondButtonLocation;
            btnRetry.Size = new System.Drawing.Size(btnWidth, btnHeight);
            btnRetry.Image = (System.Drawing.Image)Images.button_retry;
            btnRetry.DialogResult = DialogResult.Retry;
            Button btnIgnore = new Button();
            this.Controls.Add(btnIgnore);
            btnIgnore.Location = firstButtonLocation;
            btnIgnore.Size = new System.Drawing.Size(btnWidth, btnHeight);
            btnIgnore.Image = (System.Drawing.Image)Images.button_ignore;
            btnIgnore.DialogResult = DialogResult.Ignore;
        }
        private void timer_tick(object sender, EventArgs e)
        {
            // Decrements first, then shows the remaining count, using the singular word only at 1.
            // Example: disposeTime 3 shows 2, 1 and 0 on the first three ticks; the fourth tick
            // reaches -1, stops and disposes the timer and then the form, about four seconds after
            // it opened.
            this.disposeFormTimer--;
            if (this.disposeFormTimer >= 0)
            {
                if (this.disposeFormTimer == 1)
                {
                    this.lblTimer.Text = this.disposeFormTimer.ToString() + "  second";
                }
                else
                {
                    this.lblTimer.Text = this.disposeFormTimer.ToString() + "  seconds";
                }
            }
            else
            {
                // The timer is reached through the sender, since no other reference to it is kept.
                System.Windows.Forms.Timer timer = sender as System.Windows.Forms.Timer;
                if (timer != null)
                {
                    timer.Stop();
                    timer.Dispose();
                }
                this.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a 388x124 fixed tool window centered on screen, the message label at
        /// (109,18) to the right of the 60-pixel icon placed at (8,16), over a tiled background
        /// image.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTimer = new System.Windows.Forms.Label();
            this.lblText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblTimer
            // 
            this.lblTimer.BackColor = System.Drawing.Color.Transparent;
            this.lblTimer.Location = new System.Drawing.Point(12, 82);
            this.lblTimer.Name = "lblTimer";
            this.lblTimer.Size = new System.Drawing.Size(37, 32);
            this.lblTimer.TabIndex = 0;
            // 
            // lblText
            // 
            this.lblText.BackColor = System.Drawing.Color.Transparent;
            this.lblText.Font = new System.Drawing.Font("Tahoma", 11F);
            this.lblText.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.lblText.Location = new System.Drawing.Point(109, 18);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(276, 49);
            this.lblText.TabIndex = 1;
            this.lblText.Text = "label2";
            this.lblText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // meMessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayoutStore = System.Windows.Forms.ImageLayout.Tile;
            this.BackgroundImageStore = (System.Drawing.Image)Images.messageBox_bg;
            this.ClientSize = new System.Drawing.Size(388, 124);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.lblTimer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "meMessageBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Message Box";
            this.ResumeLayout(false);
        }

    }
}
