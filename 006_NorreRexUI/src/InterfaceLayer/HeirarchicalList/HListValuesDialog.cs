/*
 * Shows a modal picker around a ctrlHListValuesTree. The constructor hands the list type,
 * single-pick flag, root value and stop column to the tree, and callers may pre-select values with
 * SetSelectedValues. On OK the tree's picks are copied into SelectedValues. The buttons carry
 * DialogResult OK and Cancel, so ShowDialog reports which one closed the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using NorreRex.Objects;
using NorreRex.UI.Objects;

namespace NorreRex.UI.InterfaceLayer.HeirarchicalList
{
    public class HListValuesDialog : XtraForm
    {        
        private System.ComponentModel.IContainer components;
        private ctrlHListValuesTree m_ctrlHListValues;
        private SimpleButton m_btnOk;
        private SimpleButton m_btnCancel;

        /// <summary>
        /// Starts empty and is filled only by the OK handler, so it stays empty after Cancel or
        /// after closing the window.
        /// </summary>
        public List<ListValue> SelectedValues { get; set; }       

        public HListValuesDialog(Guid _nListTypeGuid,  bool _bSinglePick, ListValue _rootValue, Guid _stopColumnGuid)
        {
            InitializeComponent();
            // Overrides the designer tab order so Cancel comes before OK.
            m_btnCancel.TabIndex = 0;
            m_btnOk.TabIndex = 1;
            m_ctrlHListValues.ListTypeGuid = _nListTypeGuid;
            this.m_ctrlHListValues.SinglePick = _bSinglePick;
            this.m_ctrlHListValues.RootValue = _rootValue;
            this.m_ctrlHListValues.StopColumn = _stopColumnGuid;

            SelectedValues = new List<ListValue>();
        }

        private void m_btnOk_Click(object sender, EventArgs e)
        {
            // Appends rather than replaces, so the list grows if OK is handled more than once on
            // the same instance.
            SelectedValues.AddRange(m_ctrlHListValues.GetSelectedValues());
            this.Close();
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        public void SetSelectedValues(List<ListValue> _lValues)
        {
            m_ctrlHListValues.SetSelectedValues(_lValues);
        }

        /// <summary>
        /// Unwraps each wrapper to its ListValue and hands the same kind of list to the tree as the
        /// other overload.
        /// </summary>
        public void SetSelectedValues(List<ListValueWrapper> _lValues)
        {
            List<ListValue> values = new List<ListValue>();
            foreach (ListValueWrapper lvw in _lValues)
            {
                values.Add(lvw.ListValue);
            }

            m_ctrlHListValues.SetSelectedValues(values);
        }
        

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        
        #region Windows Form Designer generated code
		private void InitializeComponent()
        {
            this.m_btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.m_ctrlHListValues = new NorreRex.UI.InterfaceLayer.HeirarchicalList.ctrlHListValuesTree();
            this.SuspendLayout();
            // 
            // m_btnOk
            // 
            this.m_btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOk.Location = new System.Drawing.Point(98, 205);
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.Size = new System.Drawing.Size(75, 23);
            this.m_btnOk.TabIndex = 1;
            this.m_btnOk.Text = "OK";
            this.m_btnOk.Click += new System.EventHandler(this.m_btnOk_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_btnCancel.Location = new System.Drawing.Point(202, 205);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btnCancel.TabIndex = 2;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // m_ctrlHListValues
            // 
            this.m_ctrlHListValues.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ctrlHListValues.ListTypeGuid = new System.Guid("00000000-0000-0000-0000-000000000000");
            this.m_ctrlHListValues.Location = new System.Drawing.Point(0, 0);
            this.m_ctrlHListValues.Name = "m_ctrlHListValues";
            this.m_ctrlHListValues.SinglePick = false;
            this.m_ctrlHListValues.Size = new System.Drawing.Size(422, 196);
            this.m_ctrlHListValues.TabIndex = 0;
            // 
            // HListValuesDialog
            // 
            this.AcceptButton = this.m_btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new System.Drawing.Size(422, 237);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOk);
            this.Controls.Add(this.m_ctrlHListValues);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MinimumSize = new System.Drawing.Size(438, 271);
            this.Name = "HListValuesDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Select List Values";
            this.ResumeLayout(false);

        }
		#endregion

    }
}
