/*
 * A modal Windows Forms dialog that gathers two free-text strings and one choice from a drop-down
 * of NameValueParameter<T> items. Its constructors chain, each adding one step: labels, caption
 * and list items, then the first text, then the second text, then a preselected value. Accept
 * copies both text boxes into the stored strings only after child validation passes, then closes
 * with OK. Cancel closes without copying, so callers read FirstValue, SecondValue and
 * SelectedValue after the dialog returns.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using NorreRex.Objects;

namespace NorreRex.UI.InterfaceLayer.DialogBoxes
{
	public class DoubleStringDropDownDialog<T> : System.Windows.Forms.Form
	{
		#region Variable Declarations

		private System.ComponentModel.Container components;
		/// <summary>
		/// This panel holds the second-value text box and its label, and sits below the panel named
		/// for the second value.
		/// </summary>
		private System.Windows.Forms.Panel m_panelFirstValue;
		private System.Windows.Forms.Label m_lblSecond;
		/// <summary>
		/// Holds only what was last assigned through FirstValue, not live text box contents, so it
		/// stays null until a constructor or Accept sets it.
		/// </summary>
		private string m_firstValue;
		private string m_secondValue;
		private System.Windows.Forms.Panel m_panelSecondValue;
		private System.Windows.Forms.Label m_lblMainText;
		private Button m_cancelButton;
		private Button m_acceptButton;
		private Panel m_panelComboDrop;
		private Label m_lblThird;
		private TextBox m_secondValueTextBox;
		private TextBox m_firstValueTextBox;
		private ComboBox m_comboBox;

		#endregion Variable Declarations

		#region Accessors

		public string FirstValue
		{
			get { return m_firstValue; }
			set
			{
				m_firstValueTextBox.Text = value;
				m_firstValue = value;
			}
		}
		public string SecondValue
		{
			get { return m_secondValue; }
			set
			{
				m_secondValueTextBox.Text = value;
				m_secondValue = value;
			}
		}

		public T SelectedValue
		{
			// Returns default(T) when nothing is selected or the selected item is not a
			// NameValueParameter<T>.
			get
			{
				NameValueParameter<T> item = (m_comboBox.SelectedItem as NameValueParameter<T>);
				if (item != null)
				{
					return item.Value;
				}
				return default(T);
			}
			set
			{
				// Selects the first item whose Value equals the given value; with no match the
				// current selection is kept.
				for (int i = 0; i < m_comboBox.Items.Count; i++)
				{
					NameValueParameter<T> item = (m_comboBox.Items[i] as NameValueParameter<T>);
					if (item != null)
					{
						if (item.Value.Equals(value))
						{
							m_comboBox.SelectedIndex = i;
							break;
						}
					}
				}
			}
		}

		#endregion Accessors

		#region Constructor

		public DoubleStringDropDownDialog()
		{
			this.InitializeComponent();
			// Clears the placeholder text that InitializeComponent puts in both boxes.
			m_firstValueTextBox.Text = string.Empty;
			m_secondValueTextBox.Text = string.Empty;
		}

		public DoubleStringDropDownDialog(string _mainString, string _secondString, string _comboDesc, string _caption,
			List<NameValueParameter<T>> _values)
			: this()
		{
			this.Text = _caption;
			m_lblMainText.Text = _mainString;
			m_lblSecond.Text = _secondString;
			m_lblThird.Text = _comboDesc;
			foreach (NameValueParameter<T> value in _values)
			{
				m_comboBox.Items.Add(value);
			}
			// Preselects the first item so SelectedValue has a real value; an empty list leaves no
			// selection.
			if (_values.Count > 0)
			{
				m_comboBox.SelectedIndex = 0;
			}
		}

		public DoubleStringDropDownDialog(string _mainString, string _secondString, string _comboDesc, string _caption,
			List<NameValueParameter<T>> _values, string _firstValue)
			: this(_mainString, _secondString, _comboDesc, _caption, _values)
		{
			m_firstValueTextBox.Text = _firstValue;
			this.FirstValue = _firstValue;
		}

		public DoubleStringDropDownDialog(string _mainString, string _secondString, string _comboDesc, string _caption,
			List<NameValueParameter<T>> _values, string _firstValue, string _secondValue)
			: this(_mainString, _secondString, _comboDesc, _caption, _values, _firstValue)
		{
			m_secondValueTextBox.Text = _secondValue;
			this.SecondValue = _secondValue;
		}
		
		public DoubleStringDropDownDialog(string _mainString, string _secondString, string _comboDesc, string _caption,
			List<NameValueParameter<T>> _values, string _firstValue, string _secondValue, T _selectedValue)
			: this(_mainString, _secondString, _comboDesc, _caption, _values, _firstValue, _secondValue)
		{
			// Works only because the chained constructor has already filled the combo box.
			this.SelectedValue = _selectedValue;
		}

		#endregion Constructor

		#region Methods

		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.CausesValidation = false;
			this.Close();
		}

		private void cmdCreate_Click(object sender, System.EventArgs e)
		{
			// If any child cancels validation, the dialog stays open and the stored strings keep
			// their old values.
			if (this.ValidateChildren())
			{
				FirstValue = m_firstValueTextBox.Text;
				SecondValue = m_secondValueTextBox.Text;
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		#endregion Methods

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				components?.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
        {
            this.m_panelFirstValue = new System.Windows.Forms.Panel();
            this.m_secondValueTextBox = new System.Windows.Forms.TextBox();
            this.m_lblSecond = new System.Windows.Forms.Label();
            this.m_panelSecondValue = new System.Windows.Forms.Panel();
            this.m_firstValueTextBox = new System.Windows.Forms.TextBox();
            this.m_lblMainText = new System.Windows.Forms.Label();
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.m_acceptButton = new System.Windows.Forms.Button();
            this.m_panelComboDrop = new System.Windows.Forms.Panel();
            this.m_comboBox = new System.Windows.Forms.ComboBox();
            this.m_lblThird = new System.Windows.Forms.Label();
            this.m_panelFirstValue.SuspendLayout();
            this.m_panelSecondValue.SuspendLayout();
            this.m_panelComboDrop.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelFirstValue
            // 
            this.m_panelFirstValue.BackColor = System.Drawing.SystemColors.ControlLight;
            this.m_panelFirstValue.Controls.Add(this.m_secondValueTextBox);
            this.m_panelFirstValue.Controls.Add(this.m_lblSecond);
            this.m_panelFirstValue.Location = new System.Drawing.Point(12, 102);
            this.m_panelFirstValue.Name = "panel2";
            this.m_panelFirstValue.Padding = new System.Windows.Forms.Padding(2);
            this.m_panelFirstValue.Size = new System.Drawing.Size(350, 78);
            this.m_panelFirstValue.TabIndex = 5;
            // 
            // m_secondValueTextBox
            // 
            this.m_secondValueTextBox.Location = new System.Drawing.Point(5, 22);
            this.m_secondValueTextBox.Multiline = true;
            this.m_secondValueTextBox.Name = "m_txtSecondValue";
            this.m_secondValueTextBox.Size = new System.Drawing.Size(340, 50);
            this.m_secondValueTextBox.TabIndex = 4;
            this.m_secondValueTextBox.Text = "Line1\r\nLine2\r\nLine3\r\n";
            // 
            // m_lblSecond
            // 
            this.m_lblSecond.AutoSize = true;
            this.m_lblSecond.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblSecond.ForeColor = System.Drawing.Color.Red;
            this.m_lblSecond.Location = new System.Drawing.Point(5, 6);
            this.m_lblSecond.Name = "m_lblSecond";
            this.m_lblSecond.Size = new System.Drawing.Size(194, 13);
            this.m_lblSecond.TabIndex = 2;
            this.m_lblSecond.Text = "*Enter the name of the new node";
            // 
            // m_panelSecondValue
            // 
            this.m_panelSecondValue.BackColor = System.Drawing.SystemColors.ControlLight;
            this.m_panelSecondValue.Controls.Add(this.m_firstValueTextBox);
            this.m_panelSecondValue.Controls.Add(this.m_lblMainText);
            this.m_panelSecondValue.Location = new System.Drawing.Point(12, 12);
            this.m_panelSecondValue.Name = "panel1";
            this.m_panelSecondValue.Padding = new System.Windows.Forms.Padding(2);
            this.m_panelSecondValue.Size = new System.Drawing.Size(350, 84);
            this.m_panelSecondValue.TabIndex = 4;
            // 
            // m_firstValueTextBox
            // 
            this.m_firstValueTextBox.Location = new System.Drawing.Point(5, 29);
            this.m_firstValueTextBox.Multiline = true;
            this.m_firstValueTextBox.Name = "m_txtFirstValue";
            this.m_firstValueTextBox.Size = new System.Drawing.Size(340, 50);
            this.m_firstValueTextBox.TabIndex = 3;
            this.m_firstValueTextBox.Text = "Line1\r\nLine2\r\nLine3\r\n";
            // 
            // m_lblMainText
            // 
            this.m_lblMainText.AutoSize = true;
            this.m_lblMainText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblMainText.ForeColor = System.Drawing.Color.Red;
            this.m_lblMainText.Location = new System.Drawing.Point(6, 6);
            this.m_lblMainText.Name = "m_lblMainText";
            this.m_lblMainText.Size = new System.Drawing.Size(194, 13);
            this.m_lblMainText.TabIndex = 2;
            this.m_lblMainText.Text = "*Enter the name of the new node";
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_cancelButton.CausesValidation = false;
            this.m_cancelButton.Location = new System.Drawing.Point(21, 248);
            this.m_cancelButton.Name = "cmdCancel";
            this.m_cancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_cancelButton.TabIndex = 7;
            this.m_cancelButton.Text = "&Cancel";
            this.m_cancelButton.UseVisualStyleBackColor = true;
            this.m_cancelButton.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // m_acceptButton
            // 
            this.m_acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_acceptButton.Location = new System.Drawing.Point(289, 248);
            this.m_acceptButton.Name = "cmdCreate";
            this.m_acceptButton.Size = new System.Drawing.Size(75, 23);
            this.m_acceptButton.TabIndex = 6;
            this.m_acceptButton.Text = "&Accept";
            this.m_acceptButton.UseVisualStyleBackColor = true;
            this.m_acceptButton.Click += new System.EventHandler(this.cmdCreate_Click);
            // 
            // m_panelComboDrop
            // 
            this.m_panelComboDrop.BackColor = System.Drawing.SystemColors.ControlLight;
            this.m_panelComboDrop.Controls.Add(this.m_comboBox);
            this.m_panelComboDrop.Controls.Add(this.m_lblThird);
            this.m_panelComboDrop.Location = new System.Drawing.Point(12, 186);
            this.m_panelComboDrop.Name = "panel3";
            this.m_panelComboDrop.Padding = new System.Windows.Forms.Padding(2);
            this.m_panelComboDrop.Size = new System.Drawing.Size(350, 54);
            this.m_panelComboDrop.TabIndex = 6;
            // 
            // m_comboBox
            // 
            this.m_comboBox.FormattingEnabled = true;
            this.m_comboBox.Location = new System.Drawing.Point(5, 22);
            this.m_comboBox.Name = "m_cmbValue";
            this.m_comboBox.Size = new System.Drawing.Size(340, 21);
            this.m_comboBox.TabIndex = 3;
            // 
            // m_lblThird
            // 
            this.m_lblThird.AutoSize = true;
            this.m_lblThird.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblThird.ForeColor = System.Drawing.Color.Red;
            this.m_lblThird.Location = new System.Drawing.Point(5, 6);
            this.m_lblThird.Name = "m_lblThird";
            this.m_lblThird.Size = new System.Drawing.Size(64, 13);
            this.m_lblThird.TabIndex = 2;
            this.m_lblThird.Text = "MimeType";
            // 
            // DoubleStringDropDownDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(376, 283);
            this.Controls.Add(this.m_panelComboDrop);
            this.Controls.Add(this.m_panelFirstValue);
            this.Controls.Add(this.m_panelSecondValue);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_acceptButton);
            this.Name = "DoubleStringDropDownDialog";
            this.Text = "FilteredReportDialog";
            this.m_panelFirstValue.ResumeLayout(false);
            this.m_panelFirstValue.PerformLayout();
            this.m_panelSecondValue.ResumeLayout(false);
            this.m_panelSecondValue.PerformLayout();
            this.m_panelComboDrop.ResumeLayout(false);
            this.m_panelComboDrop.PerformLayout();
            this.ResumeLayout(false);

        }

		#endregion Dispose
	}
}
