using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorreRex.Interfaces;
using NorreRex.UI.InterfaceLayer.ConditionControls;

namespace NorreRex.UI.InterfaceLayer.DialogBoxes
{
    /// <summary>
    /// Hosts the BON builder for one expression. On OK the expression given to SetExpression takes
    /// the built text; on Cancel it is left as it was.
    /// </summary>
    public class frmBONBuilder : System.Windows.Forms.Form
    {
        private IContainer components;
        private ctrlBONBuilder m_ctrlBONBuilder;
        private Panel m_panelButtons;
        private Button cmdOk;
        private Button cmdCancel;

        private readonly string m_groupText;
        private IExpression m_expression;

        /// <param name="_caption">The window title.</param>
        /// <param name="_sourceGuid">The type whose properties the builder offers; null for none.</param>
        /// <param name="_groupText">The caption of the expression box; null for the builder's own.</param>
        public frmBONBuilder(string _caption, Guid? _sourceGuid, string _groupText)
        {
            m_ctrlBONBuilder = new ctrlBONBuilder(_sourceGuid);
            InitializeComponent();
            Text = _caption;
            m_groupText = _groupText;
        }

        /// <param name="_groupText">The caption of the expression box; null keeps the one given to the constructor.</param>
        public void SetExpression(IExpression _expression, string _groupText)
        {
            m_expression = _expression;
            m_ctrlBONBuilder.SetExpression(_expression, false, _groupText ?? m_groupText ?? "Expression");
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            if (m_expression != null)
            {
                m_expression.Expression = m_ctrlBONBuilder.Equation;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            m_panelButtons = new Panel();
            cmdCancel = new Button();
            cmdOk = new Button();
            m_panelButtons.SuspendLayout();
            SuspendLayout();

            // m_ctrlBONBuilder
            m_ctrlBONBuilder.Dock = DockStyle.Fill;
            m_ctrlBONBuilder.Name = "m_ctrlBONBuilder";
            m_ctrlBONBuilder.TabIndex = 0;

            // m_panelButtons
            m_panelButtons.Controls.Add(cmdCancel);
            m_panelButtons.Controls.Add(cmdOk);
            m_panelButtons.Dock = DockStyle.Bottom;
            m_panelButtons.Name = "m_panelButtons";
            m_panelButtons.Size = new Size(720, 40);
            m_panelButtons.TabIndex = 1;

            // cmdCancel
            cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmdCancel.DialogResult = DialogResult.Cancel;
            cmdCancel.Location = new Point(552, 9);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Size = new Size(75, 23);
            cmdCancel.TabIndex = 2;
            cmdCancel.Text = "&Cancel";

            // cmdOk
            cmdOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmdOk.Location = new Point(633, 9);
            cmdOk.Name = "cmdOk";
            cmdOk.Size = new Size(75, 23);
            cmdOk.TabIndex = 3;
            cmdOk.Text = "&OK";
            cmdOk.Click += cmdOk_Click;

            // frmBONBuilder
            CancelButton = cmdCancel;
            ClientSize = new Size(720, 560);
            Controls.Add(m_ctrlBONBuilder);
            Controls.Add(m_panelButtons);
            Name = "frmBONBuilder";
            StartPosition = FormStartPosition.CenterParent;
            m_panelButtons.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
