/*
 * Lets the user type a document Guid, looks the document up through the mobile core controller's
 * document instance manager, and passes the found document to listeners through ObjectChanged.
 * Text that does not parse as a Guid, or a Guid that matches no document, stops with a warning
 * box. Subscribers therefore only ever receive a non-null document.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorreRex.Controllers;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.EventArgs;

namespace NorreRex.UI.InterfaceLayer.Bon
{
    /// <summary>
    /// Loads a document by its Guid to test an expression on; ObjectChanged carries the document.
    /// </summary>
    public class ctrlBonDocumentTester : UserControl
    {
        private IContainer components;
        private Label lblDocument;
        private TextBox txtDocumentGuid;
        private Button cmdTest;

        public event EventHandler<BiomeObjectChangedEventArgs> ObjectChanged;

        public ctrlBonDocumentTester()
        {
            InitializeComponent();
        }

        private void cmdTest_Click(object sender, EventArgs e)
        {
            Guid docGuid;
            // Trimming first lets a pasted Guid with surrounding spaces still parse. TryParse
            // accepts the usual Guid forms, with or without braces and hyphens.
            if (!Guid.TryParse(txtDocumentGuid.Text.Trim(), out docGuid))
            {
                meMessageBox.Show("Please enter a document Guid.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            AbstractDocument document = MobileCoreController.GetInstance().DocInstanceManager.GetDocument(docGuid);
            if (document == null)
            {
                meMessageBox.Show("No document has that Guid.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // With no subscriber the button still runs both checks and their warnings, but the
            // document it found goes nowhere.
            if (ObjectChanged != null)
            {
                ObjectChanged(this, new BiomeObjectChangedEventArgs(document));
            }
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
            lblDocument = new Label();
            txtDocumentGuid = new TextBox();
            cmdTest = new Button();
            SuspendLayout();

            // lblDocument
            lblDocument.Location = new Point(8, 11);
            lblDocument.Name = "lblDocument";
            lblDocument.Size = new Size(90, 20);
            lblDocument.TabIndex = 0;
            lblDocument.Text = "Document Guid:";

            // txtDocumentGuid
            txtDocumentGuid.Location = new Point(100, 8);
            txtDocumentGuid.Name = "txtDocumentGuid";
            txtDocumentGuid.Size = new Size(260, 20);
            txtDocumentGuid.TabIndex = 1;

            // cmdTest
            cmdTest.Location = new Point(366, 7);
            cmdTest.Name = "cmdTest";
            cmdTest.Size = new Size(75, 23);
            cmdTest.TabIndex = 2;
            cmdTest.Text = "&Test";
            cmdTest.Click += cmdTest_Click;

            // ctrlBonDocumentTester
            Controls.Add(lblDocument);
            Controls.Add(txtDocumentGuid);
            Controls.Add(cmdTest);
            Name = "ctrlBonDocumentTester";
            Size = new Size(689, 174);
            ResumeLayout(false);
        }
    }
}
