/*
 * Hosts a RichTextBox with a floating ListBox that offers BON completion items for the text before
 * the caret. populateListBox asks BONConstants.FindNextAvailableBonConstant for candidates,
 * ShowListBox places the list just under the caret, and selectItem writes the chosen entry back
 * into the text. The key and mouse handlers share the typed and wordMatched fields: typed holds
 * the letters entered while the list is open, and wordMatched tells selectItem to overwrite those
 * letters instead of inserting at the caret. Choosing the DocumentContext item opens a selection
 * dialog and inserts a DT, QT or Q reference in its place.
 */
namespace NorreRex.UI.InterfaceLayer.Bon {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using NorreRex.Constants;
    using NorreRex.Interfaces;
    using NorreRex.UI.InterfaceLayer.DialogBoxes;
    using NorreRex.UI.PresentationLayer;

    public class ctrlBonIntellisense : UserControl
    {
        #region Public Properties

        /// <summary>
        /// Reads and writes the inner RichTextBox, so setting it raises TextChanged and, through
        /// it, EditValueChanged.
        /// </summary>
        public string Text
        {
            get { return this.m_mainTextBox.Text; }
            set { this.m_mainTextBox.Text = value; }
        }

        public int SelectionStart
        {
            get { return this.m_mainTextBox.SelectionStart; }
            set { this.m_mainTextBox.SelectionStart = value; }
        }

        public int SelectionLength 
        {
            get { return this.m_mainTextBox.SelectionLength; }
        }

        #endregion Public Properties
        #region Private Members

        /// <summary>
        /// Letters typed while the list is visible; used as the case-insensitive prefix for
        /// matching and as the length of text selectItem overwrites.
        /// </summary>
        private string typed = "";
        /// <summary>
        /// When true, selectItem replaces the last typed.Length characters before the caret; when
        /// false it inserts at the caret.
        /// </summary>
        private bool wordMatched = false;
        private bool foundNode = false;
        private string currentPath;

        private IContainer components;
        private ListBox m_listBoxAutoComplete;
        private RichTextBox m_mainTextBox;

        #endregion Private Members

        #region Constructors

        public ctrlBonIntellisense() {

            this.InitializeComponent();

            // Loading fills and shows the list for the starting text, so suggestions appear before
            // any key is pressed.
            this.Load += this.ctrlBonIntellisense_Load;

            this.m_listBoxAutoComplete.MouseUp += this.listBoxAutoComplete_MouseUp;
        }

        #endregion Constructors

        private Guid? m_sourceGuid;

        /// <summary>
        /// The stored guid is only passed on to the selection dialog opened for DocumentContext.
        /// </summary>
        public void Initialize(Guid? _sourceGuid = null)
        {
            this.m_sourceGuid = _sourceGuid;
        }

        private void ctrlBonIntellisense_Load(object sender, EventArgs e) {
            this.PopulateAndShowListBox();
        }
        public void Select(int _start, int _length)
        {
            this.m_mainTextBox.Select(_start, _length);
        }
        #region RichTextBox Events

        private void richTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            Int32 intStartIndex = this.m_mainTextBox.SelectionStart;
            string prevChar = "";
            if (intStartIndex > 0)
                prevChar = this.m_mainTextBox.Text.Substring(intStartIndex - 1, 1);

            // Each key press first makes sure the list is showing, even Escape, which then hides
            // it again.
            if (!this.m_listBoxAutoComplete.Visible)
            {
                this.PopulateAndShowListBox();
            }

            if (e.KeyData == Keys.Escape)
            {
                m_listBoxAutoComplete.Hide();
                return;
            }
            
            if (e.KeyData == Keys.ShiftKey)
            {
                return;
            }

            // For this exact KeyData the key press is suppressed and an "@" replaces the current
            // selection in code, then the list is rebuilt for the new caret position.
            if (e.KeyData == (Keys.RButton | Keys.ShiftKey | Keys.Space | Keys.Shift))
            {
                e.Handled = true;
                
                e.SuppressKeyPress = true;

                int selectionstart = this.m_mainTextBox.SelectionStart;
                this.m_mainTextBox.Text = this.m_mainTextBox.Text.Remove(selectionstart, this.m_mainTextBox.SelectionLength);
                this.m_mainTextBox.Text = this.m_mainTextBox.Text.Insert(selectionstart, "@");
                // Assigning Text resets the caret, so it is put back just after the inserted "@".
                this.m_mainTextBox.SelectionStart = selectionstart + 1;

                this.m_listBoxAutoComplete.Hide();
                this.PopulateAndShowListBox();
            }
            else if (e.KeyData == Keys.OemPeriod || e.KeyData == Keys.Return || e.KeyData == Keys.Tab)
            {
                // When the list is hidden these keys fall through unhandled and type normally.
                if (this.m_listBoxAutoComplete.Visible)
                {
                    this.selectItem();
                    this.typed = "";
                    this.wordMatched = false;
                    this.m_listBoxAutoComplete.Hide();
                    // Rebuilding right after the insert offers the next level of items for the
                    // extended text.
                    this.PopulateAndShowListBox();
                    e.Handled = true;

                    if (e.KeyData == Keys.Tab)
                    {
                        // Prevent a tab jump
                        e.SuppressKeyPress = true;
                    }
                }
            }
            //Process backspace
            else if (e.KeyCode == Keys.Back)
            {
                if (this.typed.Length > 0)
                    this.typed = this.typed.Substring(0, this.typed.Length - 1);
                
                // prevChar is the character about to be deleted; removing a "." or "@" leaves no
                // context to complete, so the list is hidden.
                if (prevChar == "." || prevChar == "@")
                {
                    this.m_listBoxAutoComplete.Hide();
                    return;
                }
            }
            else if (e.KeyCode == Keys.Up)
            {
                if (this.m_listBoxAutoComplete.Visible)
                {
                    // Arrow keys choose an item outright, so the typed prefix will be overwritten
                    // when it is accepted.
                    this.wordMatched = true;
                    if (this.m_listBoxAutoComplete.SelectedIndex > 0)
                        this.m_listBoxAutoComplete.SelectedIndex--;
                    e.Handled = true;
                    return;
                }
            }
            else if (e.KeyCode == Keys.Down)
            {
                if (this.m_listBoxAutoComplete.Visible)
                {
                    this.wordMatched = true;
                    if (this.m_listBoxAutoComplete.SelectedIndex < this.m_listBoxAutoComplete.Items.Count - 1)
                        this.m_listBoxAutoComplete.SelectedIndex++;
                    e.Handled = true;
                    return;
                }
            }
            else if (e.KeyCode == Keys.D9 || e.KeyCode == Keys.D8)
            {
                return;
            }
            else if (e.KeyValue >= 48 && e.KeyValue < 58 || e.KeyValue >= 65 && e.KeyValue < 91 || e.KeyValue >= 97 && e.KeyValue <= 122)
            {
                
                if (this.m_listBoxAutoComplete.Visible)
                {
                    char c = (char)e.KeyValue;

                    this.typed += c;
                    this.wordMatched = false;

                    // Selects the first item whose text starts with typed; with "do" typed,
                    // "DocumentContext" matches ahead of later entries in list order.
                    for (int i = 0; i < this.m_listBoxAutoComplete.Items.Count; i++)
                    {
                        if (this.m_listBoxAutoComplete.Items[i].ToString().ToLower().StartsWith(this.typed.ToLower()))
                        {
                            this.wordMatched = true;
                            this.m_listBoxAutoComplete.SelectedIndex = i;
                            break;
                        }
                    }

                    if (!this.wordMatched)
                    {
                        // No match clears the selection, so a later selectItem inserts nothing.
                        this.m_listBoxAutoComplete.SelectedIndex = -1;
                        return;
                    }
                }
                else
                {
                    this.typed = "";
                }

            }
            //looks to see if the key pressed is return/tab or space  and if the listbox is visible to do a insert of the highlighted selection
            else if ((e.KeyValue == 13 || e.KeyValue == 9 || e.KeyValue == 32) && this.m_listBoxAutoComplete.Visible)
            {
                this.selectItem();
                this.typed = "";
                this.wordMatched = false;
                e.Handled = true;
                this.m_listBoxAutoComplete.Hide();
                return;
            }
        }

        private void listBoxAutoComplete_MouseUp(object sender, MouseEventArgs e)
        {
            // Clicking an entry commits it exactly as the keyboard does.
            this.selectItem();

            // Snapshot taken after the insert, so the restore below only undoes the added ".".
            var text = this.m_mainTextBox.Text;
            int selectionStart = this.m_mainTextBox.SelectionStart;

            // If the last character added to the text control when the user selects an item
            // from the list box then we need to add a trailing . incase they wish to extend the item
            // that they have selected
            if (text.Any() && text.Last() != '@') {
                this.m_mainTextBox.Text = this.m_mainTextBox.Text.Insert(this.m_mainTextBox.SelectionStart, ".");
                this.m_mainTextBox.SelectionStart = selectionStart+1;
            }

            // Only show the list box if there is data for us to show
            if (this.populateListBox())
                this.ShowListBox();
            else
            {
                // With nothing further to offer, the dot is removed and the caret returned to just
                // after the inserted item.
                this.m_mainTextBox.Text = text;
                this.m_mainTextBox.SelectionStart = selectionStart;
                this.m_listBoxAutoComplete.Hide();    
            }

            // Focus goes back to the editor so typing continues after a click.
            this.m_mainTextBox.Focus();
        }

        #endregion RichTextBox Events

        #region Private Methods

        /// <summary>
        /// Returns "DT[id]" for a document type; for a question type returns "QT[id]" when the
        /// source text already holds a DT[...] reference or "DocType", otherwise "Q[id]"; an empty
        /// string when the dialog is cancelled or another object is chosen.
        /// </summary>
        private String GetDocumentContext(String _sourceText)
        {
            frmSelectDocumentOrQuestionTypeOnly frmAssetSelect = this.m_sourceGuid != null ? new frmSelectDocumentOrQuestionTypeOnly(this.m_sourceGuid, null) : new frmSelectDocumentOrQuestionTypeOnly(default(Guid?), null);
            frmAssetSelect.LoadClient(plBaseClientUI.SharedIndexedClient);

          

            if (frmAssetSelect.ShowDialog(this) == DialogResult.OK)
            {
                IBiomeObject biO = frmAssetSelect.SelectedBiomeObject;
                if (biO is IDocumentType)
                {
                    IDocumentType dt = (IDocumentType)biO;
                    // With BonIdentifier "X1" this yields "DT[X1]".
                    return "DT[]".Replace("[]", "[" + dt.BonIdentifier + "]");
                }
                else if (biO is IQuestionType)
                {
                    IQuestionType qt = (IQuestionType)biO;

                    // The pattern matches "DT[" followed by any characters other than "]" and a
                    // closing "]".
                    if (System.Text.RegularExpressions.Regex.IsMatch(_sourceText, "DT\\[[^\\]]*\\]") || _sourceText.Contains("DocType"))
                        return "QT[]".Replace("[]", "[" + qt.BonIdentifier + "]");
                    else
                        return "Q[]".Replace("[]", "[" + qt.BonIdentifier + "]");
                }
            }

            return String.Empty;
        }

        private void PopulateAndShowListBox()
        {
            if (this.populateListBox())
            {
                this.ShowListBox();
            }
        }

        private void ShowListBox()
        {
            // Places the list two pixels right of the caret and one rounded-up line height plus
            // two pixels below it; a 13.2-pixel font puts it 16 pixels down.
            var caretPos = this.m_mainTextBox.GetPositionFromCharIndex(this.m_mainTextBox.SelectionStart);
            caretPos.Y += (int)Math.Ceiling(this.m_mainTextBox.Font.GetHeight()) + 2;
            caretPos.X += 2;
            this.m_listBoxAutoComplete.Location = caretPos;
            // The list is added after the text box, so it is raised here to stay above it.
            this.m_listBoxAutoComplete.BringToFront();
            this.m_listBoxAutoComplete.Show();
        }
        /// <summary>
        /// Writes the selected item into the text and always clears typed, even when nothing is
        /// selected.
        /// </summary>
        private void selectItem()
        {
            if (this.m_listBoxAutoComplete.SelectedIndex > -1)
            {
                // Default to ToString()
                string currentSelection = this.m_listBoxAutoComplete.SelectedItem.ToString();

                // if we have a BonInterfaceItem then perform the default action for it
                var bii = this.m_listBoxAutoComplete.SelectedItem as BONConstants.BonInterfaceItem;
                if(bii != null)
                    currentSelection = bii.Name;

                Int32 pos1 = this.m_mainTextBox.SelectionStart;

                if (currentSelection == "DocumentContext")
                {
                    // Only the text before the caret is used to pick between QT and Q.
                    currentSelection = this.GetDocumentContext(BONConstants.TrimSearchText(this.m_mainTextBox.Text.Substring(0, pos1)));
                    
                }

                if (this.wordMatched)
                {
                    // With text "@Doc", caret at 4 and typed "Doc", the start is 1, so "@" is kept
                    // and "Doc" is replaced by the selected name.
                    int m_selStart = this.m_mainTextBox.SelectionStart - this.typed.Length;

                    int endIndex = m_selStart + this.typed.Length;
                    // Clamps the end so the tail Substring stays within the text.
                    if (endIndex >= this.m_mainTextBox.Text.Length)
                        endIndex = this.m_mainTextBox.Text.Length;

                    string text1 = this.m_mainTextBox.Text.Substring(0, m_selStart);
                    string text2 = this.m_mainTextBox.Text.Substring(endIndex, this.m_mainTextBox.Text.Length - endIndex);

                    this.m_mainTextBox.Text = text1 + currentSelection + text2;
                    // Caret lands right after the inserted name, ahead of any trailing text.
                    this.m_mainTextBox.SelectionStart = text1.Length + currentSelection.Length;

                }
                else
                {
                    int pos = this.m_mainTextBox.SelectionStart;
                    this.m_mainTextBox.Text = this.m_mainTextBox.Text.Insert(this.m_mainTextBox.SelectionStart, currentSelection);
                    this.m_mainTextBox.SelectionStart = pos + currentSelection.Length;
                }
            }

            this.typed = string.Empty;
        }

        /// <summary>
        /// Returns true only when candidates were found for the text before the caret; with none,
        /// the old entries stay in the list and its width drops to 10.
        /// </summary>
        private bool  populateListBox()
        {
            bool hasItems = false;
            // get the current caret position


            int selPos = this.m_mainTextBox.SelectionStart;

            var textBeforeCursor = this.m_mainTextBox.Text.Substring(0, selPos);

            List<BONConstants.BonInterfaceItem> items = BONConstants.FindNextAvailableBonConstant(textBeforeCursor);

            
            int maxLength = 0;
            Graphics gh = this.m_listBoxAutoComplete.CreateGraphics();


            if (items != null && items.Count > 0)
            { 
                this.m_listBoxAutoComplete.Items.Clear();
                hasItems = true;
                // Higher Priority comes first, ties sorted by Name; the wrappers' ToString text is
                // what is shown and measured.
                foreach(var item in items.OrderByDescending(s=>s.Priority).ThenBy(s=>s.Name)) {
                    var sbii = new BONConstants.ShortBonInterfaceItem(item);
                    this.m_listBoxAutoComplete.Items.Add(sbii);
                    SizeF measureString = gh.MeasureString(sbii.ToString(), this.m_listBoxAutoComplete.Font);
                    if (maxLength < measureString.Width)
                    {
                        maxLength = (int)measureString.Width;
                    }
                }

                
            }

            // Widens the list to the longest measured entry plus 10 pixels of padding.
            this.m_listBoxAutoComplete.Width = maxLength + 10;

            return hasItems;
        }

        public event EventHandler EditValueChanged;
        #endregion

        /// <summary>
        /// Raised for every text change, including those made in code by selectItem and the "@"
        /// insertion.
        /// </summary>
        private void richTextBox1_TextChanged(object sender, EventArgs e) {
            if (this.EditValueChanged != null) {
                this.EditValueChanged(this, e);
            }

        }

        private void m_mainTextBox_Enter(object sender, EventArgs e) {
            this.PopulateAndShowListBox();
        }

        private void m_mainTextBox_SelectionChanged(object sender, EventArgs e) {
        }

        /// <summary>
        /// A click can move the caret anywhere, so the typed prefix is dropped and the list rebuilt
        /// for the new position.
        /// </summary>
        private void m_mainTextBox_MouseUp(object sender, MouseEventArgs e) {
            this.typed = string.Empty;
            this.m_listBoxAutoComplete.Hide();
            this.PopulateAndShowListBox();

        }

        private void m_mainTextBox_KeyPress(object sender, KeyPressEventArgs e) {
        }

        private void m_mainTextBox_KeyUp(object sender, KeyEventArgs e) {
        }

        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.m_listBoxAutoComplete = new ListBox();
            this.m_mainTextBox = new RichTextBox();
            this.SuspendLayout();
            // 
            // m_listBoxAutoComplete
            // 
            this.m_listBoxAutoComplete.Location = new Point(333, 117);
            this.m_listBoxAutoComplete.Name = "m_listBoxAutoComplete";
            this.m_listBoxAutoComplete.Size = new Size(120, 95);
            this.m_listBoxAutoComplete.TabIndex = 1;
            // 
            // m_mainTextBox
            // 
            this.m_mainTextBox.AcceptsTab = true;
            this.m_mainTextBox.Dock = DockStyle.Fill;
            this.m_mainTextBox.Location = new Point(0, 0);
            this.m_mainTextBox.Name = "m_mainTextBox";
            this.m_mainTextBox.Size = new Size(570, 470);
            this.m_mainTextBox.TabIndex = 2;
            this.m_mainTextBox.Text = "";
            this.m_mainTextBox.SelectionChanged += this.m_mainTextBox_SelectionChanged;
            this.m_mainTextBox.TextChanged += this.richTextBox1_TextChanged;
            this.m_mainTextBox.Enter += this.m_mainTextBox_Enter;
            this.m_mainTextBox.KeyDown += this.richTextBox1_KeyDown;
            this.m_mainTextBox.KeyPress += this.m_mainTextBox_KeyPress;
            this.m_mainTextBox.KeyUp += this.m_mainTextBox_KeyUp;
            this.m_mainTextBox.MouseUp += this.m_mainTextBox_MouseUp;
            // 
            // ctrlBonIntellisense
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_mainTextBox);
            this.Controls.Add(this.m_listBoxAutoComplete);
            this.Name = "ctrlBonIntellisense";
            this.Size = new Size(570, 470);
            this.ResumeLayout(false);
        }
    }
}
