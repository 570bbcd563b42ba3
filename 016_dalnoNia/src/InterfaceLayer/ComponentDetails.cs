/*
 * Edits one skin component's name, kind and value and hands the edits back to the caller.
 * SetComponent and ResetControls fill the fields and controls while m_bLoading is true, so their
 * own TextChanged events raise nothing. ShowValueControls then shows the one value editor that
 * fits the selected kind. The browse button replaces the colour or the file bytes and raises
 * OnComponentValueChange. GetComponent, GetComponentPreviewValue and GetComponentRealValue read
 * the panel back: a display form of the value for the tree, and a stored form for SkinManager.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NorreRex.UI.ControlLayer.Skinning;

namespace dalnoNia.InterfaceLayer {

   /// <summary>
   /// Editor panel for one skin component: its name, kind and value. Form1 shows the selected
   /// component here; ComponentSettingsDialog uses it to make a new one.
   /// </summary>
   public class ComponentDetails : UserControl {

      public delegate void ComponentValueChangeDelegate();
      /// <summary>
      /// Raised when the user edits the name or the value (not when the panel is filled).
      /// </summary>
      public event ComponentValueChangeDelegate OnComponentValueChange;

      /// <summary>
      /// A null here means nothing is being edited: the name box and kind list are disabled and
      /// every Get method returns null.
      /// </summary>
      private SkinComponent m_scComponent;
      /// <summary>
      /// Shown in the picture box; it comes from SetComponent or is built from newly chosen file
      /// bytes.
      /// </summary>
      private Image m_imgValue;
      /// <summary>
      /// Bytes of a file chosen since the last SetComponent or ResetControls; both clear it, so
      /// null means no new file was picked.
      /// </summary>
      private byte[] m_aryFileData;
      private Color m_cColor = Color.White;
      /// <summary>
      /// True while code fills the controls; ValueChanged and the kind handler check it so filling
      /// looks like no user edit.
      /// </summary>
      private bool m_bLoading;

      public TextBox m_tbName;
      private Label m_lblName;
      private Label m_lblKind;
      private Label m_lblValue;
      private ComboBox m_cbKind;
      private TextBox m_tbText;
      private Panel m_pnlColor;
      private PictureBox m_pbImage;
      private Button m_btnBrowse;

      public ComponentDetails() {
         InitializeComponent();
         // The items are the enum values themselves, so SelectedItem casts straight back to
         // SkinComponentType and SetComponent can select by the component's Kind.
         m_cbKind.Items.AddRange(new object[] { SkinComponentType.Image, SkinComponentType.Color, SkinComponentType.Text, SkinComponentType.GenericFile });
      }

      /// <summary>
      /// Empties the panel; nothing is edited until SetComponent.
      /// </summary>
      public void ResetControls() {
         m_bLoading = true;
         m_scComponent = null;
         m_imgValue = null;
         m_aryFileData = null;
         m_cColor = Color.White;
         m_tbName.Text = "";
         m_tbText.Text = "";
         // With no kind selected, ShowValueControls hides the text box, colour panel, picture box
         // and browse button.
         m_cbKind.SelectedIndex = -1;
         ShowValueControls();
         m_bLoading = false;
      }

      /// <summary>
      /// Shows a component and its value (Image for images, Color for colours, string for texts).
      /// The kind can be chosen only for a component that has no name yet, i.e. a new one.
      /// </summary>
      public void SetComponent(SkinComponent _scComponent, object _value) {
         m_bLoading = true;
         m_scComponent = _scComponent;
         m_aryFileData = null;
         m_imgValue = _value as Image;
         // A value that is not a Color leaves the swatch white.
         m_cColor = _value is Color ? (Color)_value : Color.White;
         m_tbName.Text = _scComponent.Name ?? "";
         m_tbText.Text = _value as string ?? "";
         // This fires SelectedIndexChanged, but the handler skips while m_bLoading is set;
         // ShowValueControls runs once below, after every field is set.
         m_cbKind.SelectedItem = _scComponent.Kind;
         // A null or empty name enables the list (a new component); any other name locks the kind.
         m_cbKind.Enabled = string.IsNullOrEmpty(_scComponent.Name);
         ShowValueControls();
         m_bLoading = false;
      }

      /// <summary>
      /// The shown component with the name and kind from the panel written into it.
      /// </summary>
      public SkinComponent GetComponent() {
         if (m_scComponent == null) {
            return null;
         }

         m_scComponent.Name = m_tbName.Text;
         // With no kind selected, the component keeps the Kind it already had.
         if (m_cbKind.SelectedItem != null) {
            m_scComponent.Kind = (SkinComponentType)m_cbKind.SelectedItem;
         }
         return m_scComponent;
      }

      /// <summary>
      /// The value as the tree shows it: Image, Color or string.
      /// </summary>
      public object GetComponentPreviewValue() {
         if (m_scComponent == null || m_cbKind.SelectedItem == null) {
            return null;
         }

         switch ((SkinComponentType)m_cbKind.SelectedItem) {
            case SkinComponentType.Image:
               return m_imgValue;
            case SkinComponentType.Color:
               return m_cColor;
            case SkinComponentType.Text:
               return m_tbText.Text;
            default:
               // A generic file previews as a fixed label, not as its contents.
               return "Generic File";
         }
      }

      /// <summary>
      /// The value as SkinManager stores it: file bytes for images and generic files (null while no
      /// new file was chosen, so the stored one stays), Color for colours, string for texts.
      /// </summary>
      public object GetComponentRealValue() {
         if (m_scComponent == null || m_cbKind.SelectedItem == null) {
            return null;
         }

         switch ((SkinComponentType)m_cbKind.SelectedItem) {
            case SkinComponentType.Color:
               return m_cColor;
            case SkinComponentType.Text:
               return m_tbText.Text;
            default:
               // Image and GenericFile both land here and return the same chosen bytes.
               return m_aryFileData;
         }
      }

      /// <summary>
      /// Puts a new text value into the panel without raising OnComponentValueChange; the caller
      /// commits it.
      /// </summary>
      public void ReplaceText(string _value) {
         m_bLoading = true;
         m_tbText.Text = _value;
         m_bLoading = false;
      }

      private void ShowValueControls() {
         bool bHasKind = m_scComponent != null && m_cbKind.SelectedItem != null;
         // The Text fallback only sets the button caption when there is no kind; every visibility
         // flag below is then false.
         SkinComponentType sctKind = bHasKind ? (SkinComponentType)m_cbKind.SelectedItem : SkinComponentType.Text;

         m_tbName.Enabled = m_scComponent != null;
         // Enabling is left to SetComponent, which enables the list only for an unnamed component.
         if (m_scComponent == null) {
            m_cbKind.Enabled = false;
         }
         // The text box, colour panel and picture box share one position, and at most one of them
         // is visible.
         m_tbText.Visible = bHasKind && sctKind == SkinComponentType.Text;
         m_pnlColor.Visible = bHasKind && sctKind == SkinComponentType.Color;
         m_pnlColor.BackColor = m_cColor;
         m_pbImage.Visible = bHasKind && sctKind == SkinComponentType.Image;
         m_pbImage.Image = m_imgValue;
         // Browse appears for Image, Color and GenericFile, and opens a colour dialog or a file
         // dialog by kind.
         m_btnBrowse.Visible = bHasKind && sctKind != SkinComponentType.Text;
         m_btnBrowse.Text = sctKind == SkinComponentType.Color ? "Color..." : "File...";
      }

      private void ValueChanged() {
         if (!m_bLoading && OnComponentValueChange != null) {
            OnComponentValueChange();
         }
      }

      /// <summary>
      /// A kind change by the user only swaps the value editor; it does not raise
      /// OnComponentValueChange.
      /// </summary>
      private void m_cbKind_SelectedIndexChanged(object sender, EventArgs e) {
         if (!m_bLoading) {
            ShowValueControls();
         }
      }

      /// <summary>
      /// Shared by the name box and the text value box, so either edit raises the change event.
      /// </summary>
      private void m_tb_TextChanged(object sender, EventArgs e) {
         ValueChanged();
      }

      private void m_btnBrowse_Click(object sender, EventArgs e) {
         // The button is visible only with a kind selected, so SelectedItem is set here.
         if ((SkinComponentType)m_cbKind.SelectedItem == SkinComponentType.Color) {
            ColorDialog dlgColor = new ColorDialog();
            dlgColor.Color = m_cColor;
            if (dlgColor.ShowDialog(this) == DialogResult.OK) {
               m_cColor = dlgColor.Color;
               ShowValueControls();
               ValueChanged();
            }
            dlgColor.Dispose();
         }
         else {
            OpenFileDialog dlgOpen = new OpenFileDialog();
            if (dlgOpen.ShowDialog(this) == DialogResult.OK) {
               // The whole file is read into memory; for GenericFile only these bytes are kept and
               // no picture is built.
               m_aryFileData = File.ReadAllBytes(dlgOpen.FileName);
               if ((SkinComponentType)m_cbKind.SelectedItem == SkinComponentType.Image) {
                  // The preview bitmap is decoded from the same bytes that GetComponentRealValue
                  // returns.
                  m_imgValue = new Bitmap(new MemoryStream(m_aryFileData));
               }
               ShowValueControls();
               ValueChanged();
            }
            dlgOpen.Dispose();
         }
      }

      private void InitializeComponent() {
         this.m_lblName = new Label();
         this.m_tbName = new TextBox();
         this.m_lblKind = new Label();
         this.m_cbKind = new ComboBox();
         this.m_lblValue = new Label();
         this.m_tbText = new TextBox();
         this.m_pnlColor = new Panel();
         this.m_pbImage = new PictureBox();
         this.m_btnBrowse = new Button();
         this.SuspendLayout();
         // 
         // m_lblName
         // 
         this.m_lblName.Location = new Point(5, 5);
         this.m_lblName.Size = new Size(200, 15);
         this.m_lblName.Text = "Name:";
         // 
         // m_tbName
         // 
         this.m_tbName.Location = new Point(5, 22);
         this.m_tbName.Name = "m_tbName";
         this.m_tbName.Size = new Size(200, 20);
         this.m_tbName.TextChanged += new EventHandler(this.m_tb_TextChanged);
         // 
         // m_lblKind
         // 
         this.m_lblKind.Location = new Point(5, 48);
         this.m_lblKind.Size = new Size(200, 15);
         this.m_lblKind.Text = "Kind:";
         // 
         // m_cbKind
         // 
         this.m_cbKind.DropDownStyle = ComboBoxStyle.DropDownList;
         this.m_cbKind.Location = new Point(5, 65);
         this.m_cbKind.Name = "m_cbKind";
         this.m_cbKind.Size = new Size(200, 21);
         this.m_cbKind.SelectedIndexChanged += new EventHandler(this.m_cbKind_SelectedIndexChanged);
         // 
         // m_lblValue
         // 
         this.m_lblValue.Location = new Point(5, 92);
         this.m_lblValue.Size = new Size(200, 15);
         this.m_lblValue.Text = "Value:";
         // 
         // m_tbText
         // 
         this.m_tbText.Location = new Point(5, 109);
         this.m_tbText.Multiline = true;
         this.m_tbText.Name = "m_tbText";
         this.m_tbText.ScrollBars = ScrollBars.Vertical;
         this.m_tbText.Size = new Size(200, 120);
         this.m_tbText.TextChanged += new EventHandler(this.m_tb_TextChanged);
         // 
         // m_pnlColor
         // 
         this.m_pnlColor.BorderStyle = BorderStyle.FixedSingle;
         this.m_pnlColor.Location = new Point(5, 109);
         this.m_pnlColor.Name = "m_pnlColor";
         this.m_pnlColor.Size = new Size(60, 60);
         // 
         // m_pbImage
         // 
         this.m_pbImage.Location = new Point(5, 109);
         this.m_pbImage.Name = "m_pbImage";
         this.m_pbImage.Size = new Size(200, 200);
         this.m_pbImage.SizeMode = PictureBoxSizeMode.Zoom;
         // 
         // m_btnBrowse
         // 
         this.m_btnBrowse.Location = new Point(5, 315);
         this.m_btnBrowse.Name = "m_btnBrowse";
         this.m_btnBrowse.Size = new Size(75, 23);
         this.m_btnBrowse.Text = "File...";
         this.m_btnBrowse.Click += new EventHandler(this.m_btnBrowse_Click);
         // 
         // ComponentDetails
         // 
         this.Controls.Add(this.m_lblName);
         this.Controls.Add(this.m_tbName);
         this.Controls.Add(this.m_lblKind);
         this.Controls.Add(this.m_cbKind);
         this.Controls.Add(this.m_lblValue);
         this.Controls.Add(this.m_tbText);
         this.Controls.Add(this.m_pnlColor);
         this.Controls.Add(this.m_pbImage);
         this.Controls.Add(this.m_btnBrowse);
         this.Name = "ComponentDetails";
         this.Size = new Size(216, 354);
         this.ResumeLayout(false);
         this.PerformLayout();
      }
   }
}
