using System;

namespace dalnoNia.InterfaceLayer
{
	partial class frmSearch
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		#region InitializeComponent
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_cmdFind = new System.Windows.Forms.Button();
            this.m_cmdFindNext = new System.Windows.Forms.Button();
            this.m_cmdCancel = new System.Windows.Forms.Button();
            this.m_lblFind = new System.Windows.Forms.Label();
            this.m_tbFind = new System.Windows.Forms.TextBox();
            this.m_tbSearchResult = new System.Windows.Forms.TextBox();
            this.m_ckbCaseSensitive = new System.Windows.Forms.CheckBox();
            this.m_ckbReplace = new System.Windows.Forms.CheckBox();
            this.m_tbReplaceWith = new System.Windows.Forms.TextBox();
            this.m_lblReplaceWith = new System.Windows.Forms.Label();
            this.m_radReplaceOne = new System.Windows.Forms.RadioButton();
            this.m_radReplaceAll = new System.Windows.Forms.RadioButton();
            this.m_lblReplaced = new System.Windows.Forms.Label();
            this.m_lblCounted = new System.Windows.Forms.Label();
            this.m_ckbSmartReplace = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // m_cmdFind
            // 
            this.m_cmdFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_cmdFind.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.m_cmdFind.Location = new System.Drawing.Point(93, 161);
            this.m_cmdFind.Name = "m_cmdFind";
            this.m_cmdFind.Size = new System.Drawing.Size(75, 23);
            this.m_cmdFind.TabIndex = 0;
            this.m_cmdFind.Text = "&Find";
            this.m_cmdFind.UseVisualStyleBackColor = true;
            this.m_cmdFind.Click += new System.EventHandler(this.m_cmdFind_Click);
            // 
            // m_cmdFindNext
            // 
            this.m_cmdFindNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_cmdFindNext.DialogResult = System.Windows.Forms.DialogResult.No;
            this.m_cmdFindNext.Location = new System.Drawing.Point(12, 161);
            this.m_cmdFindNext.Name = "m_cmdFindNext";
            this.m_cmdFindNext.Size = new System.Drawing.Size(75, 23);
            this.m_cmdFindNext.TabIndex = 1;
            this.m_cmdFindNext.Text = "Find &Next";
            this.m_cmdFindNext.UseVisualStyleBackColor = true;
            this.m_cmdFindNext.Click += new System.EventHandler(this.m_cmdFindNext_Click);
            // 
            // m_cmdCancel
            // 
            this.m_cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cmdCancel.Location = new System.Drawing.Point(174, 161);
            this.m_cmdCancel.Name = "m_cmdCancel";
            this.m_cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.m_cmdCancel.TabIndex = 2;
            this.m_cmdCancel.Text = "&Cancel";
            this.m_cmdCancel.UseVisualStyleBackColor = true;
            this.m_cmdCancel.Click += new System.EventHandler(this.m_cmdCancel_Click);
            // 
            // m_lblFind
            // 
            this.m_lblFind.AutoSize = true;
            this.m_lblFind.Location = new System.Drawing.Point(9, 34);
            this.m_lblFind.Name = "m_lblFind";
            this.m_lblFind.Size = new System.Drawing.Size(33, 13);
            this.m_lblFind.TabIndex = 3;
            this.m_lblFind.Text = "Find :";
            // 
            // m_tbFind
            // 
            this.m_tbFind.Location = new System.Drawing.Point(45, 31);
            this.m_tbFind.Name = "m_tbFind";
            this.m_tbFind.Size = new System.Drawing.Size(207, 20);
            this.m_tbFind.TabIndex = 4;
            this.m_tbFind.TextChanged += new System.EventHandler(this.m_tbFind_TextChanged);
            // 
            // m_tbSearchResult
            // 
            this.m_tbSearchResult.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_tbSearchResult.Location = new System.Drawing.Point(45, 12);
            this.m_tbSearchResult.Name = "m_tbSearchResult";
            this.m_tbSearchResult.ReadOnly = true;
            this.m_tbSearchResult.Size = new System.Drawing.Size(123, 13);
            this.m_tbSearchResult.TabIndex = 6;
            this.m_tbSearchResult.TabStop = false;
            // 
            // m_ckbCaseSensitive
            // 
            this.m_ckbCaseSensitive.AutoSize = true;
            this.m_ckbCaseSensitive.Location = new System.Drawing.Point(24, 57);
            this.m_ckbCaseSensitive.Name = "m_ckbCaseSensitive";
            this.m_ckbCaseSensitive.Size = new System.Drawing.Size(96, 17);
            this.m_ckbCaseSensitive.TabIndex = 7;
            this.m_ckbCaseSensitive.Text = "Case Sensitive";
            this.m_ckbCaseSensitive.UseVisualStyleBackColor = true;
            // 
            // m_ckbReplace
            // 
            this.m_ckbReplace.AutoSize = true;
            this.m_ckbReplace.Location = new System.Drawing.Point(118, 57);
            this.m_ckbReplace.Name = "m_ckbReplace";
            this.m_ckbReplace.Size = new System.Drawing.Size(66, 17);
            this.m_ckbReplace.TabIndex = 8;
            this.m_ckbReplace.Text = "Replace";
            this.m_ckbReplace.UseVisualStyleBackColor = true;
            this.m_ckbReplace.CheckedChanged += new System.EventHandler(this.m_ckbReplace_CheckedChanged);
            // 
            // m_tbReplaceWith
            // 
            this.m_tbReplaceWith.Enabled = false;
            this.m_tbReplaceWith.Location = new System.Drawing.Point(93, 80);
            this.m_tbReplaceWith.Name = "m_tbReplaceWith";
            this.m_tbReplaceWith.Size = new System.Drawing.Size(159, 20);
            this.m_tbReplaceWith.TabIndex = 9;
            // 
            // m_lblReplaceWith
            // 
            this.m_lblReplaceWith.AutoSize = true;
            this.m_lblReplaceWith.Enabled = false;
            this.m_lblReplaceWith.Location = new System.Drawing.Point(9, 83);
            this.m_lblReplaceWith.Name = "m_lblReplaceWith";
            this.m_lblReplaceWith.Size = new System.Drawing.Size(78, 13);
            this.m_lblReplaceWith.TabIndex = 10;
            this.m_lblReplaceWith.Text = "Replace with : ";
            // 
            // m_radReplaceOne
            // 
            this.m_radReplaceOne.AutoSize = true;
            this.m_radReplaceOne.Checked = true;
            this.m_radReplaceOne.Enabled = false;
            this.m_radReplaceOne.Location = new System.Drawing.Point(24, 106);
            this.m_radReplaceOne.Name = "m_radReplaceOne";
            this.m_radReplaceOne.Size = new System.Drawing.Size(88, 17);
            this.m_radReplaceOne.TabIndex = 11;
            this.m_radReplaceOne.TabStop = true;
            this.m_radReplaceOne.Text = "Replace One";
            this.m_radReplaceOne.UseVisualStyleBackColor = true;
            // 
            // m_radReplaceAll
            // 
            this.m_radReplaceAll.AutoSize = true;
            this.m_radReplaceAll.Enabled = false;
            this.m_radReplaceAll.Location = new System.Drawing.Point(118, 106);
            this.m_radReplaceAll.Name = "m_radReplaceAll";
            this.m_radReplaceAll.Size = new System.Drawing.Size(79, 17);
            this.m_radReplaceAll.TabIndex = 12;
            this.m_radReplaceAll.Text = "Replace All";
            this.m_radReplaceAll.UseVisualStyleBackColor = true;
            this.m_radReplaceAll.CheckedChanged += new System.EventHandler(this.m_radReplaceAll_CheckedChanged);
            // 
            // m_lblReplaced
            // 
            this.m_lblReplaced.AutoSize = true;
            this.m_lblReplaced.Enabled = false;
            this.m_lblReplaced.Location = new System.Drawing.Point(9, 135);
            this.m_lblReplaced.Name = "m_lblReplaced";
            this.m_lblReplaced.Size = new System.Drawing.Size(62, 13);
            this.m_lblReplaced.TabIndex = 13;
            this.m_lblReplaced.Text = "Replaced : ";
            // 
            // m_lblCounted
            // 
            this.m_lblCounted.AutoSize = true;
            this.m_lblCounted.Enabled = false;
            this.m_lblCounted.Location = new System.Drawing.Point(80, 135);
            this.m_lblCounted.Name = "m_lblCounted";
            this.m_lblCounted.Size = new System.Drawing.Size(13, 13);
            this.m_lblCounted.TabIndex = 14;
            this.m_lblCounted.Text = "0";
            // 
            // m_ckbSmartReplace
            // 
            this.m_ckbSmartReplace.AutoSize = true;
            this.m_ckbSmartReplace.Location = new System.Drawing.Point(199, 106);
            this.m_ckbSmartReplace.Name = "m_ckbSmartReplace";
            this.m_ckbSmartReplace.Size = new System.Drawing.Size(53, 17);
            this.m_ckbSmartReplace.TabIndex = 15;
            this.m_ckbSmartReplace.Text = "Smart";
            this.m_ckbSmartReplace.UseVisualStyleBackColor = true;
            // 
            // frmSearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cmdCancel;
            this.ClientSize = new System.Drawing.Size(265, 196);
            this.ControlBox = false;
            this.Controls.Add(this.m_ckbSmartReplace);
            this.Controls.Add(this.m_lblCounted);
            this.Controls.Add(this.m_lblReplaced);
            this.Controls.Add(this.m_radReplaceAll);
            this.Controls.Add(this.m_radReplaceOne);
            this.Controls.Add(this.m_lblReplaceWith);
            this.Controls.Add(this.m_tbReplaceWith);
            this.Controls.Add(this.m_ckbReplace);
            this.Controls.Add(this.m_ckbCaseSensitive);
            this.Controls.Add(this.m_tbSearchResult);
            this.Controls.Add(this.m_tbFind);
            this.Controls.Add(this.m_lblFind);
            this.Controls.Add(this.m_cmdCancel);
            this.Controls.Add(this.m_cmdFindNext);
            this.Controls.Add(this.m_cmdFind);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSearch";
            this.ShowIcon = false;
            this.Text = "Search";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSearch_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        #endregion
		#endregion

		private System.Windows.Forms.Button m_cmdFind;
		private System.Windows.Forms.Button m_cmdFindNext;
		private System.Windows.Forms.Button m_cmdCancel;
		private System.Windows.Forms.Label m_lblFind;
		private System.Windows.Forms.TextBox m_tbFind;
		private System.Windows.Forms.TextBox m_tbSearchResult;
		private System.Windows.Forms.CheckBox m_ckbCaseSensitive;
		private System.Windows.Forms.CheckBox m_ckbReplace;
		private System.Windows.Forms.TextBox m_tbReplaceWith;
		private System.Windows.Forms.Label m_lblReplaceWith;
		private System.Windows.Forms.RadioButton m_radReplaceOne;
		private System.Windows.Forms.RadioButton m_radReplaceAll;
		private System.Windows.Forms.Label m_lblReplaced;
		private System.Windows.Forms.Label m_lblCounted;
        private System.Windows.Forms.CheckBox m_ckbSmartReplace;
	}
}
