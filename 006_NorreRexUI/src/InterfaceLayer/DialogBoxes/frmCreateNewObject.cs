/*
 * Shows a modal dialog that asks for a name and a description for a new object and only closes
 * with OK once both pass the length rules. The two constructors pick the noun used in the labels
 * and messages, either from the runtime type of an existing object or from an object-type enum
 * plus a title. Each editor's Validating handler shows or clears an error bubble as focus leaves
 * it. The Create handler runs those validators, then repeats the same checks and overrides the
 * button's OK result to keep the dialog open on failure. The caller reads the trimmed name and
 * description back through the public properties.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Biome.AIS.CDT.UILayer.CustomControlsAndEditors;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using NorreRex.UI.Enums;

namespace NorreRex.UI.InterfaceLayer.DialogBoxes
{
    public class frmCreateNewObject : frmAbstractForm
    {
        private const String ASSETTYPE = "Asset Type";
        private const String INSPECTION = "Inspection";
        private const String DRILLDOWN = "Drill-Down";
        private const String FORM = "Form";
        private const String QUESTIONGROUP = "Question Group";

        private AbstractNamedObject mInternalObject;

        /// <summary>
        /// The caller reads this after the dialog returns OK; it is trimmed, so surrounding
        /// whitespace never reaches the new object.
        /// </summary>
        public String InternalObjectName { get { return textEdit_Name.Text.Trim(); } }
        public String InternalObjectDescription { get { return memoEdit_Description.Text.Trim(); } private set { memoEdit_Description.Text = value; } }

        /// <summary>
        /// Noun inserted into the error messages; it stays null when no type matches, and
        /// String.Format then renders it as an empty string.
        /// </summary>
        private String mNodeTypeName;

        private Boolean mIsValid = true;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button cmdCreate;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private CustomNameTextEdit textEdit_Name;
        private CustomDescriptionTextEdit memoEdit_Description;

        /// <summary>
        /// Edit-style constructor: prefills both editors from the given object and takes the window
        /// caption verbatim from buttonName.
        /// </summary>
        public frmCreateNewObject(AbstractNamedObject internalObject, String buttonName)
        {
            InitializeComponent();
            mInternalObject = internalObject;
            textEdit_Name.Text = internalObject.Name;

            // form design
            this.Text = buttonName;
            // Checks run in this order and the first match wins; an object of any other type
            // leaves the labels ending in "the new " with nothing after it.
            if (internalObject is ItemType)
            {
                mNodeTypeName = ASSETTYPE;
            }
            else if (internalObject is DocumentTypeGroup)
            {
                mNodeTypeName = DRILLDOWN;
            }
            else if (internalObject is FormType)
            {
                mNodeTypeName = FORM;
            }
            else if (internalObject is QuestionTypeGroup)
            {
                mNodeTypeName = QUESTIONGROUP;
            }
            else if (internalObject is InspectionType)
            {
                mNodeTypeName = "Inspection Type";
            }
            lblName.Text = String.Format("Enter the name of the new {0}", mNodeTypeName);
            lblDescription.Text = String.Format("Enter the description of the new {0} ", mNodeTypeName);
            memoEdit_Description.Text = internalObject.Description;
        }

        /// <summary>
        /// Insert-style constructor: the caption, default name and labels all come from FormTitle,
        /// and the name is prefilled with a trailing space, for example "New Form ".
        /// </summary>
        public frmCreateNewObject(NodeInsertionTypeEnum insertionTypeEnum, BiomeObjectTypeID objectTypeEnum, String FormTitle) 
        {
            InitializeComponent();
            this.Text = String.Format("Insert {0}", FormTitle);
            
            // Only the error messages use this enum-derived noun, so they can differ from the
            // FormTitle shown in the labels.
            mNodeTypeName = GetObjectTypeConstantString(objectTypeEnum);
            textEdit_Name.Text = String.Format("New {0} ", FormTitle);
            lblName.Text = String.Format("Enter the name of the new {0} ", FormTitle);
            lblDescription.Text = String.Format("Enter the description of the new {0}  ", FormTitle);
        }

        /// <summary>
        /// Maps CHILD and SIBLING to display words; any other value gives null.
        /// </summary>
        private String GetNodeInsertionTypeString(NodeInsertionTypeEnum insertionTypeEnum)
        {
            switch (insertionTypeEnum)
            {
                case NodeInsertionTypeEnum.CHILD:
                {
                    return "Child";
                }
                case NodeInsertionTypeEnum.SIBLING:
                {
                    return "Sibling";
                }
            }
            return null;
        }

        /// <summary>
        /// Returns one of the noun constants for the five handled types and null for any other type
        /// ID.
        /// </summary>
        private String GetObjectTypeConstantString(BiomeObjectTypeID objectTypeEnum)
        {
            switch (objectTypeEnum)
            {
                case BiomeObjectTypeID.ItemType:
                {
                    return ASSETTYPE;
                }
                case BiomeObjectTypeID.InspectionType:
                {
                    return INSPECTION;
                }
                case BiomeObjectTypeID.DocumentTypeGroup:
                {
                    return DRILLDOWN;
                }
                case BiomeObjectTypeID.FormType:
                {
                    return FORM;
                }
                case BiomeObjectTypeID.QuestionTypeGroup:
                {
                    return QUESTIONGROUP;
                }
            }
            return null;
        }

        private void cmdCreate_Click(object sender, EventArgs e)
        {
            // Fires every child's Validating handler so the error bubbles match the checks below.
            ValidateChildren(ValidationConstraints.None);
            
            // trim for validation purposes
            String name = textEdit_Name.Text.Trim();
            String description = memoEdit_Description.Text.Trim();

            // check for empty name
            String errorMessage = null;
            if (String.IsNullOrEmpty(name))
            {
                errorMessage = String.Format("A name is required for the new {0}\n\n", mNodeTypeName);
                // The designer sets cmdCreate.DialogResult to OK; setting None here keeps the
                // modal dialog open so the user can correct the input.
                DialogResult = DialogResult.None;
            }
            else if (TextExceedsLimit(name))
            {
                errorMessage = "The name cannot exceed 255 characters.\n\n";
                DialogResult = DialogResult.None;
            }
            else if (TextExceedsLimit(description))
            {
                errorMessage = "The description cannot exceed 255 characters.";
                DialogResult = DialogResult.None;
            }
            else 
            {
                DialogResult = DialogResult.OK;
            }

            // show message
            if (DialogResult == DialogResult.None)
            {
                // Reached only from the three failure branches, so errorMessage is never null
                // here.
                DevExpress.XtraEditors.XtraMessageBox.Show(errorMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // Cancel closes the dialog and disposes it at once, so the caller should not read the
            // editor-backed properties after a Cancel result.
            DialogResult = DialogResult.Cancel;
            this.Dispose();
        }

        private void textEdit_Name_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            mIsValid = true;
            string nameString = textEdit_Name.Text.Trim();
            string message=null;
            if (string.IsNullOrEmpty(nameString))
            {
                mIsValid = false;
                message = String.Format("A name is required for the new {0}\n\n", mNodeTypeName);
            }

            // Not an else branch, but an empty name can never exceed the limit, so the message is
            // never appended to the empty-name text.
            if (TextExceedsLimit(nameString))
            {
                mIsValid = false;
                message += "The name cannot exceed 255 characters.";
            }

            if (!mIsValid)
            {
                Helpers.BubbleHelper.setShowErrorBubble(
                    textEdit_Name,
                    message,
                    DevExpress.Utils.ToolTipLocation.BottomCenter);
            }
            else
            {
                Helpers.BubbleHelper.clearTip(textEdit_Name);
            }
        }

        private void memoEdit_Description_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            mIsValid = true;
            string descriptionString = memoEdit_Description.Text.Trim();
            string message = null;

            // The description is optional; only its length is checked.
            if (TextExceedsLimit(descriptionString))
            {
                mIsValid = false;
                message = "The description cannot exceed 255 characters.";
            }

            if (!mIsValid)
            {
                Helpers.BubbleHelper.setShowErrorBubble(
                    memoEdit_Description,
                    message,
                    DevExpress.Utils.ToolTipLocation.BottomCenter);
            }
            else
            {
                Helpers.BubbleHelper.clearTip(memoEdit_Description);
            }
        }

        private void frmCreateNewObject_Deactivate(object sender, EventArgs e)
        {
            // Hides any error bubbles when the dialog loses focus so they do not float over other
            // windows.
            Helpers.BubbleHelper.hideBubbles();
        }

        /// <summary>
        /// Null or empty text never exceeds the limit; the boundary is 255, so 255 characters pass
        /// and 256 fail.
        /// </summary>
        protected bool TextExceedsLimit(string text)
        {
            if (String.IsNullOrEmpty(text))
                return false;

            return (text.Length > 255);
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
        /// cmdCreate is also the AcceptButton, so Enter runs the same Create checks, and both
        /// editors cap input at 255 characters through MaxLength.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdCreate = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.lblName = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.textEdit_Name = new CustomNameTextEdit();
            this.panel2 = new System.Windows.Forms.Panel();
            this.memoEdit_Description = new CustomDescriptionTextEdit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_Name.Properties)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit_Description.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cmdCreate
            // 
            this.cmdCreate.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdCreate.Location = new System.Drawing.Point(280, 196);
            this.cmdCreate.Name = "cmdCreate";
            this.cmdCreate.Size = new System.Drawing.Size(75, 23);
            this.cmdCreate.TabIndex = 3;
            this.cmdCreate.Text = "Create";
            this.cmdCreate.UseVisualStyleBackColor = true;
            this.cmdCreate.Click += new System.EventHandler(this.cmdCreate_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(19, 196);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblName.ForeColor = System.Drawing.Color.Red;
            this.lblName.Location = new System.Drawing.Point(6, 6);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(194, 13);
            this.lblName.TabIndex = 2;
            this.lblName.Text = "*Enter the name of the new node";
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription.ForeColor = System.Drawing.Color.Blue;
            this.lblDescription.Location = new System.Drawing.Point(5, 5);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(223, 13);
            this.lblDescription.TabIndex = 3;
            this.lblDescription.Text = "Enter the Description of the new node";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panel1.Controls.Add(this.textEdit_Name);
            this.panel1.Controls.Add(this.lblName);
            this.panel1.Location = new System.Drawing.Point(10, 12);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(2);
            this.panel1.Size = new System.Drawing.Size(350, 54);
            this.panel1.TabIndex = 0;
            // 
            // textEdit_Name
            // 
            this.textEdit_Name.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textEdit_Name.IsValid = true;
            this.textEdit_Name.Location = new System.Drawing.Point(7, 22);
            this.textEdit_Name.MinimumSize = new System.Drawing.Size(298, 20);
            this.textEdit_Name.Name = "textEdit_Name";
            this.textEdit_Name.Properties.MaxLength = 255;
            this.textEdit_Name.Size = new System.Drawing.Size(334, 20);
            this.textEdit_Name.StrictValidationEnforcement = false;
            this.textEdit_Name.TabIndex = 4;
            this.textEdit_Name.ToolTip = "customNameTextEdit1";
            this.textEdit_Name.Validating += new System.ComponentModel.CancelEventHandler(this.textEdit_Name_Validating);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panel2.Controls.Add(this.memoEdit_Description);
            this.panel2.Controls.Add(this.lblDescription);
            this.panel2.Location = new System.Drawing.Point(11, 81);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(2);
            this.panel2.Size = new System.Drawing.Size(349, 109);
            this.panel2.TabIndex = 1;
            // 
            // memoEdit_Description
            // 
            this.memoEdit_Description.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.memoEdit_Description.IsValid = true;
            this.memoEdit_Description.Location = new System.Drawing.Point(6, 22);
            this.memoEdit_Description.MinimumSize = new System.Drawing.Size(334, 72);
            this.memoEdit_Description.Name = "memoEdit_Description";
            this.memoEdit_Description.Properties.MaxLength = 255;
            this.memoEdit_Description.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.memoEdit_Description.Size = new System.Drawing.Size(334, 72);
            this.memoEdit_Description.TabIndex = 5;
            this.memoEdit_Description.ToolTip = "customDescriptionTextEdit1";
            this.memoEdit_Description.Validating += new System.ComponentModel.CancelEventHandler(this.memoEdit_Description_Validating);
            // 
            // frmCreateNewObject
            // 
            this.AcceptButton = this.cmdCreate;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(372, 231);
            this.ControlBox = false;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdCreate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCreateNewObject";
            this.Text = "New Node";
            this.Deactivate += new System.EventHandler(this.frmCreateNewObject_Deactivate);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_Name.Properties)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit_Description.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
