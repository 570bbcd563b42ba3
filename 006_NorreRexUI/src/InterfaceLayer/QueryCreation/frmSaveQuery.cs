/*
 * The constructor copies the query's name and description into the boxes. Save trims the name,
 * refuses an empty one, and optionally checks it against the queries the party manager returns. It
 * then writes both fields back and closes with OK. Cancel closes with Cancel and leaves the query
 * as it was.
 */
using System;
using System.Windows.Forms;
using NorreRex.Controllers;

namespace NorreRex.UI.InterfaceLayer.QueryCreation
{
	/// <summary>
	/// Asks for the name and description a query is saved under. With CheckExisting on, a name
	/// another of the user's queries already has is refused.
	/// </summary>
	public class frmSaveQuery : Form
	{
		#region Variable Declarations

		private System.ComponentModel.Container components;
		private Label m_lblName;
		private Label m_lblDescription;
		private TextBox m_txtName;
		private TextBox m_txtDescription;
		private Button m_cancelButton;
		private Button m_acceptButton;
		private readonly NorreRex.Objects.Query m_query;

		#endregion Variable Declarations

		#region Accessors

		public bool CheckExisting { get; set; }

		#endregion Accessors

		#region Constructor

		/// <summary>
		/// _query must not be null, because its Name and Description are read here.
		/// </summary>
		public frmSaveQuery(NorreRex.Objects.Query _query)
		{
			this.InitializeComponent();
			m_query = _query;
			m_txtName.Text = _query.Name;
			m_txtDescription.Text = _query.Description;
		}

		#endregion Constructor

		#region Methods

		/// <summary>
		/// The query being saved is skipped by Guid, so saving it under its own name passes. Names
		/// compare case-insensitively, so "Wells" and "wells" clash.
		/// </summary>
		private bool NameInUse(string _name)
		{
			foreach (NorreRex.Objects.Query query in MobileCoreController.GetInstance().PartyManager.GetQueries().Values)
			{
				if (query.Guid != m_query.Guid && string.Equals(query.Name, _name, StringComparison.OrdinalIgnoreCase))
					return true;
			}
			return false;
		}

		private void cmdAccept_Click(object sender, System.EventArgs e)
		{
			// The trimmed name is both checked and stored, so " Wells " is saved as "Wells".
			string name = m_txtName.Text.Trim();
			if (name.Length == 0)
			{
				MessageBox.Show(this, "Please enter a name for the query.", "Save Query", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (CheckExisting && NameInUse(name))
			{
				MessageBox.Show(this, "A query with this name already exists. Please enter another name.", "Save Query", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// The query takes the name only on accept.
			m_query.Name = name;
			// The description is stored as typed, without trimming.
			m_query.Description = m_txtDescription.Text;
			this.DialogResult = DialogResult.OK;
			this.Close();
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
			this.m_lblName = new System.Windows.Forms.Label();
			this.m_txtName = new System.Windows.Forms.TextBox();
			this.m_lblDescription = new System.Windows.Forms.Label();
			this.m_txtDescription = new System.Windows.Forms.TextBox();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.m_acceptButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_lblName
			// 
			this.m_lblName.AutoSize = true;
			this.m_lblName.Location = new System.Drawing.Point(12, 12);
			this.m_lblName.Name = "m_lblName";
			this.m_lblName.TabIndex = 0;
			this.m_lblName.Text = "Query Name:";
			// 
			// m_txtName
			// 
			this.m_txtName.Location = new System.Drawing.Point(12, 30);
			this.m_txtName.Name = "m_txtName";
			this.m_txtName.Size = new System.Drawing.Size(350, 20);
			this.m_txtName.TabIndex = 1;
			// 
			// m_lblDescription
			// 
			this.m_lblDescription.AutoSize = true;
			this.m_lblDescription.Location = new System.Drawing.Point(12, 58);
			this.m_lblDescription.Name = "m_lblDescription";
			this.m_lblDescription.TabIndex = 2;
			this.m_lblDescription.Text = "Description:";
			// 
			// m_txtDescription
			// 
			this.m_txtDescription.Location = new System.Drawing.Point(12, 76);
			this.m_txtDescription.Multiline = true;
			this.m_txtDescription.Name = "m_txtDescription";
			this.m_txtDescription.Size = new System.Drawing.Size(350, 60);
			this.m_txtDescription.TabIndex = 3;
			// 
			// m_cancelButton
			// 
			this.m_cancelButton.CausesValidation = false;
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.Location = new System.Drawing.Point(12, 148);
			this.m_cancelButton.Name = "cmdCancel";
			this.m_cancelButton.Size = new System.Drawing.Size(75, 23);
			this.m_cancelButton.TabIndex = 5;
			this.m_cancelButton.Text = "&Cancel";
			this.m_cancelButton.UseVisualStyleBackColor = true;
			// 
			// m_acceptButton
			// 
			this.m_acceptButton.Location = new System.Drawing.Point(287, 148);
			this.m_acceptButton.Name = "cmdAccept";
			this.m_acceptButton.Size = new System.Drawing.Size(75, 23);
			this.m_acceptButton.TabIndex = 4;
			this.m_acceptButton.Text = "&Save";
			this.m_acceptButton.UseVisualStyleBackColor = true;
			this.m_acceptButton.Click += new System.EventHandler(this.cmdAccept_Click);
			// 
			// frmSaveQuery
			// 
			this.AcceptButton = this.m_acceptButton;
			this.CancelButton = this.m_cancelButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(376, 183);
			this.Controls.Add(this.m_lblName);
			this.Controls.Add(this.m_txtName);
			this.Controls.Add(this.m_lblDescription);
			this.Controls.Add(this.m_txtDescription);
			this.Controls.Add(this.m_cancelButton);
			this.Controls.Add(this.m_acceptButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmSaveQuery";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Save Query";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion Dispose
	}
}
