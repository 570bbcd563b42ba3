/*
 * A WinForms user control for building a RelativeDate: a reference point picked from a combo, a
 * plus or minus operator, and day, hour and minute counts typed into three digit-only text boxes.
 * The constructor builds the layout and then fills both combos, selecting the first entry of each,
 * so a new control starts at "Today" and "+". GetRelativeDate reads all five editors into a new
 * RelativeDate, and LoadRelativeDate writes one back into them. SetupControl hides the layout
 * items for parts an input method does not use, but GetRelativeDate still reads the hidden
 * editors.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorreRex.Objects;
using NorreRex.UI.Helpers;
using NorreRex.Enums;
using NorreRex.Objects.InputMethods;
using DevExpress.XtraEditors;

namespace NorreRex.UI.InterfaceLayer.DataEntry
{
    public class RelativeDateControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.TextEdit m_txtMinutes;
        private DevExpress.XtraEditors.TextEdit m_txtHours;
        private DevExpress.XtraEditors.TextEdit m_txtDays;
        private DevExpress.XtraEditors.ComboBoxEdit m_cmbOperator;
        private DevExpress.XtraEditors.ComboBoxEdit m_cmbRelativeDate;
        private DevExpress.XtraLayout.LayoutControlItem m_layoutRefDate;
        private DevExpress.XtraLayout.LayoutControlItem m_layoutOperator;
        private DevExpress.XtraLayout.LayoutControlItem m_layoutDays;
        private DevExpress.XtraLayout.LayoutControlItem m_layoutHours;
        private DevExpress.XtraLayout.LayoutControlItem m_layoutMinutes;
        public RelativeDateControl()
        {
            // InitializeComponent must run before the loaders, because they add items to combo
            // editors that it creates.
            this.InitializeComponent();

            // Populate Combobox
            this.LoadRelativeDateCombo();
            this.LoadOperators();
        }

        public void LoadRelativeDateCombo()
        {
            // Each entry pairs display text with the enum value it stands for; the array order
            // fixes the combo indexes, so index 0 is Today.
            NameValueParameter<RelativeDateEnum>[] nvp = new NameValueParameter<RelativeDateEnum>[]{new NameValueParameter<RelativeDateEnum>("Today (at 00:00:00 am)", RelativeDateEnum.Today),
                new NameValueParameter<RelativeDateEnum>("Now (current time)", RelativeDateEnum.Now),
                new NameValueParameter<RelativeDateEnum>("Tomorrow (at 00:00:00 am)", RelativeDateEnum.Tomorrow),
                new NameValueParameter<RelativeDateEnum>("Yesterday (at 00:00:00 am)", RelativeDateEnum.Yesterday)};
            
            this.m_cmbRelativeDate.Properties.Items.AddRange(nvp);
            // Selecting index 0 gives the control a defined reference date before any RelativeDate
            // is loaded.
            this.m_cmbRelativeDate.SelectedIndex = 0;
        }
        public void LoadOperators()
        {
            NameValueParameter<Operators>[] nvp = new NameValueParameter<Operators>[]{new NameValueParameter<Operators>("+", Operators.Plus),
                new NameValueParameter<Operators>("-", Operators.Minus)};

            this.m_cmbOperator.Properties.Items.AddRange(nvp);
            this.m_cmbOperator.SelectedIndex = 0;
        }
        public RelativeDate GetRelativeDate()
        {
            RelativeDate result = new RelativeDate();
            result.ReferenceDate = ComboBoxHelper.GetSelectedNameValueParametersValue<RelativeDateEnum>(this.m_cmbRelativeDate);
            result.Operator = ComboBoxHelper.GetSelectedNameValueParametersValue<Operators>(this.m_cmbOperator);
            // The "\d*" mask lets a box be empty, and an empty box makes Int32.Parse throw
            // FormatException; a digit run above Int32.MaxValue throws OverflowException. The mask
            // admits no sign, so typed values are never negative.
            result.Days = Int32.Parse(this.m_txtDays.Text);
            result.Hours = Int32.Parse(this.m_txtHours.Text);
            result.Minutes = Int32.Parse(this.m_txtMinutes.Text);

            return result;
        }
        public void LoadRelativeDate(RelativeDate _relativeDate)
        {
            // ComboBoxHelper picks the combo entry whose enum value matches the one stored in the
            // RelativeDate.
            ComboBoxHelper.SetSelectedNameValueParamertsValueByValue<RelativeDateEnum>(this.m_cmbRelativeDate, _relativeDate.ReferenceDate);
            ComboBoxHelper.SetSelectedNameValueParamertsValueByValue<Operators>(this.m_cmbOperator, _relativeDate.Operator);
            this.m_txtDays.Text = _relativeDate.Days.ToString();
            this.m_txtHours.Text = _relativeDate.Hours.ToString();
            this.m_txtMinutes.Text = _relativeDate.Minutes.ToString();
        }

        /// <summary>
        /// Each flag shows or hides one labelled editor through LayoutHelper, in the order
        /// reference date, operator, days, hours, minutes.
        /// </summary>
        public void SetupControl(bool _refDate, bool _operator, bool _days, bool _hours, bool _minutes)
        {
            LayoutHelper.SetVisibility(m_layoutRefDate, _refDate);
            LayoutHelper.SetVisibility(m_layoutOperator, _operator);
            LayoutHelper.SetVisibility(m_layoutDays, _days);
            LayoutHelper.SetVisibility(m_layoutHours, _hours);
            LayoutHelper.SetVisibility(m_layoutMinutes, _minutes);
        }

        public void SetupControl(AbstractInputMethod _inputMethod)
        {
            // Time input hides the reference date and days, and date input hides hours and
            // minutes. Any other input method type leaves the current visibility unchanged.
            if (_inputMethod is DateTimeInputMethod)
            {
                this.SetupControl(true, true, true, true, true);
            }
            else if (_inputMethod is TimeInputMethod)
            {
                this.SetupControl(false, true, false, true, true);
            }
            else if (_inputMethod is DateInputMethod)
            {
                this.SetupControl(true, true, true, false, false);
            }
        }

        #region Component Designer generated code
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The container is disposed only on explicit disposal, not when called from a
            // finalizer.
            if( disposing )
            {
                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControl1.AllowCustomizationMenu = false;
            this.m_txtMinutes = new DevExpress.XtraEditors.TextEdit();
            this.m_txtHours = new DevExpress.XtraEditors.TextEdit();
            this.m_txtDays = new DevExpress.XtraEditors.TextEdit();
            this.m_cmbOperator = new DevExpress.XtraEditors.ComboBoxEdit();
            this.m_cmbRelativeDate = new DevExpress.XtraEditors.ComboBoxEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.m_layoutRefDate = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_layoutOperator = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_layoutDays = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_layoutHours = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_layoutMinutes = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtMinutes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtHours.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtDays.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cmbOperator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cmbRelativeDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutRefDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutOperator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutDays)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutHours)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutMinutes)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.m_txtMinutes);
            this.layoutControl1.Controls.Add(this.m_txtHours);
            this.layoutControl1.Controls.Add(this.m_txtDays);
            this.layoutControl1.Controls.Add(this.m_cmbOperator);
            this.layoutControl1.Controls.Add(this.m_cmbRelativeDate);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(564, 45);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // m_txtMinutes
            // 
            this.m_txtMinutes.Location = new System.Drawing.Point(491, 18);
            this.m_txtMinutes.Name = "m_txtMinutes";
            this.m_txtMinutes.Properties.Mask.EditMask = "\\d*";
            this.m_txtMinutes.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.m_txtMinutes.Size = new System.Drawing.Size(71, 20);
            this.m_txtMinutes.StyleController = this.layoutControl1;
            this.m_txtMinutes.TabIndex = 8;
            // 
            // m_txtHours
            // 
            this.m_txtHours.Location = new System.Drawing.Point(415, 18);
            this.m_txtHours.Name = "m_txtHours";
            this.m_txtHours.Properties.Mask.EditMask = "\\d*";
            this.m_txtHours.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.m_txtHours.Size = new System.Drawing.Size(72, 20);
            this.m_txtHours.StyleController = this.layoutControl1;
            this.m_txtHours.TabIndex = 7;
            // 
            // m_txtDays
            // 
            this.m_txtDays.Location = new System.Drawing.Point(337, 18);
            this.m_txtDays.Name = "m_txtDays";
            this.m_txtDays.Properties.Mask.EditMask = "\\d*";
            this.m_txtDays.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.m_txtDays.Size = new System.Drawing.Size(74, 20);
            this.m_txtDays.StyleController = this.layoutControl1;
            this.m_txtDays.TabIndex = 6;
            // 
            // m_cmbOperator
            // 
            this.m_cmbOperator.Location = new System.Drawing.Point(257, 18);
            this.m_cmbOperator.Name = "m_cmbOperator";
            this.m_cmbOperator.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_cmbOperator.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.m_cmbOperator.Size = new System.Drawing.Size(76, 20);
            this.m_cmbOperator.StyleController = this.layoutControl1;
            this.m_cmbOperator.TabIndex = 5;
            // 
            // m_cmbRelativeDate
            // 
            this.m_cmbRelativeDate.Location = new System.Drawing.Point(2, 18);
            this.m_cmbRelativeDate.Name = "m_cmbRelativeDate";
            this.m_cmbRelativeDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_cmbRelativeDate.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.m_cmbRelativeDate.Size = new System.Drawing.Size(251, 20);
            this.m_cmbRelativeDate.StyleController = this.layoutControl1;
            this.m_cmbRelativeDate.TabIndex = 4;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.m_layoutRefDate,
            this.m_layoutOperator,
            this.m_layoutDays,
            this.m_layoutHours,
            this.m_layoutMinutes});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(564, 45);
            this.layoutControlGroup1.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Text = "layoutControlGroup1";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // m_layoutRefDate
            // 
            this.m_layoutRefDate.Control = this.m_cmbRelativeDate;
            this.m_layoutRefDate.CustomizationFormText = "Relative Date:";
            this.m_layoutRefDate.Location = new System.Drawing.Point(0, 0);
            this.m_layoutRefDate.Name = "m_layoutRefDate";
            this.m_layoutRefDate.Size = new System.Drawing.Size(255, 45);
            this.m_layoutRefDate.Text = "Relative Date:";
            this.m_layoutRefDate.TextLocation = DevExpress.Utils.Locations.Top;
            this.m_layoutRefDate.TextSize = new System.Drawing.Size(69, 13);
            // 
            // m_layoutOperator
            // 
            this.m_layoutOperator.Control = this.m_cmbOperator;
            this.m_layoutOperator.CustomizationFormText = "Operator:";
            this.m_layoutOperator.Location = new System.Drawing.Point(255, 0);
            this.m_layoutOperator.Name = "m_layoutOperator";
            this.m_layoutOperator.Size = new System.Drawing.Size(80, 45);
            this.m_layoutOperator.Text = "Operator:";
            this.m_layoutOperator.TextLocation = DevExpress.Utils.Locations.Top;
            this.m_layoutOperator.TextSize = new System.Drawing.Size(69, 13);
            // 
            // m_layoutDays
            // 
            this.m_layoutDays.Control = this.m_txtDays;
            this.m_layoutDays.CustomizationFormText = "Days:";
            this.m_layoutDays.Location = new System.Drawing.Point(335, 0);
            this.m_layoutDays.Name = "m_layoutDays";
            this.m_layoutDays.Size = new System.Drawing.Size(78, 45);
            this.m_layoutDays.Text = "Days:";
            this.m_layoutDays.TextLocation = DevExpress.Utils.Locations.Top;
            this.m_layoutDays.TextSize = new System.Drawing.Size(69, 13);
            // 
            // m_layoutHours
            // 
            this.m_layoutHours.Control = this.m_txtHours;
            this.m_layoutHours.CustomizationFormText = "Hours:";
            this.m_layoutHours.Location = new System.Drawing.Point(413, 0);
            this.m_layoutHours.Name = "m_layoutHours";
            this.m_layoutHours.Size = new System.Drawing.Size(76, 45);
            this.m_layoutHours.Text = "Hours:";
            this.m_layoutHours.TextLocation = DevExpress.Utils.Locations.Top;
            this.m_layoutHours.TextSize = new System.Drawing.Size(69, 13);
            // 
            // m_layoutMinutes
            // 
            this.m_layoutMinutes.Control = this.m_txtMinutes;
            this.m_layoutMinutes.CustomizationFormText = "Minutes:";
            this.m_layoutMinutes.Location = new System.Drawing.Point(489, 0);
            this.m_layoutMinutes.Name = "m_layoutMinutes";
            this.m_layoutMinutes.Size = new System.Drawing.Size(75, 45);
            this.m_layoutMinutes.Text = "Minutes:";
            this.m_layoutMinutes.TextLocation = DevExpress.Utils.Locations.Top;
            this.m_layoutMinutes.TextSize = new System.Drawing.Size(69, 13);
            // 
            // RelativeDateControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.MinimumSize = new System.Drawing.Size(0, 45);
            this.Name = "RelativeDateControl";
            this.Size = new System.Drawing.Size(564, 45);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_txtMinutes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtHours.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtDays.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cmbOperator.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cmbRelativeDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutRefDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutOperator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutDays)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutHours)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutMinutes)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
