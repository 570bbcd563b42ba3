/*
 * Builds a BON expression as text in an intellisense editor and lets the user test it. Picking an
 * entry in the functions, constants or contexts combo inserts text at the caret, or opens a picker
 * dialog whose result is inserted. Every edit is copied into m_expression.Expression and raised
 * through OnValueChanged. The two tester controls report a chosen object, and the current
 * expression is evaluated against it with the result shown in a message box. When the editor loses
 * focus, a regex check rejects document contexts that were typed by hand, and the insert button
 * toggles a $[...]$ placeholder mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using NorreRex.Interfaces;

using NorreRex.Objects;
using NorreRex.Objects.Constants;

using NorreRex.UI.PresentationLayer;

using NorreRex.UI.InterfaceLayer.DialogBoxes;
using NorreRex.Constants;

using NorreRex.Handlers;
using NorreRex.Helpers;
using NorreRex.Query;
using NorreRex.Controllers;

using NorreRex.UI.ControlLayer.EventArgs;

using NorreRex.UI.InterfaceLayer.Bon;

namespace NorreRex.UI.InterfaceLayer.ConditionControls
{
    public partial class ctrlBONBuilder : UserControl
    {
        #region Private Members

        /// <summary>
        /// Names of three action entries placed at the top of the contexts combo;
        /// cmbBox_Contexts_SelectedIndexChanged compares the selected item's Name against them to
        /// open a picker dialog instead of inserting the name as text.
        /// </summary>
        private const string ADD_DOC_CONTEXT = "Add Document Context";
        private const string ADD_LIST_CONTEXT = "Add List Context";
        private const string ADD_DATETIME_CONTEXT = "Add DateTime Context";
        /// <summary>
        /// Placeholder word that m_btnInsert_Click wraps as $[NewExpression]$ and selects right
        /// after inserting it, so typing replaces it.
        /// </summary>
        private const string NEW_EXPRESSION = "NewExpression";

        /// <summary>
        /// Expression whose Expression string follows the editor text through
        /// m_txtEquation_EditValueChanged; its PropertyUsage is created on demand by
        /// AddDocumentVariable and read by ValidateResolvedDocContexts.
        /// </summary>
        private IExpression m_expression;
        private bool m_isLeftSide;
        /// <summary>
        /// Read by SetTextMode: true collapses the parts group, false hides the insert button item
        /// and expands the parts group.
        /// </summary>
        private bool m_textMode;
        /// <summary>
        /// Two-state toggle for m_btnInsert: false means the next click inserts the placeholder,
        /// true means the next click removes it and leaves the mode.
        /// </summary>
        private bool m_bInsertingExpression;
        private BONHandler m_bonHandler;
        /// <summary>
        /// Compared with a tested document's TypeGuid; on a match it is passed to evaluation
        /// instead of a group fetched from the DocTypeManager.
        /// </summary>
        private IDocumentType m_docType;
        /// <summary>
        /// Passed to the document picker in AddDocumentVariable; set by the constructor and by the
        /// SourceGuid setter.
        /// </summary>
        private Guid? m_sourceGuid = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor, use only by Designer
        /// </summary>
        private ctrlBONBuilder()
        {
            // The public constructors chain here, so all designer components exist before any
            // events are wired.
            InitializeComponent();
        }

        /// <summary>
        /// Standard constructor with no parameters
        /// </summary>
        /// <param name="_textMode"></param>
        public ctrlBONBuilder(bool _textMode = false)
            : this(null, _textMode)
        {
        }

        /// <summary>
        /// Constructor with source guid
        /// </summary>
        /// <param name="_sourceGuid"></param>
        public ctrlBONBuilder(Guid? _sourceGuid, bool _textMode = false)
            : this()
        {
            m_textMode = _textMode;
            // Both tester controls send the chosen object to the same handler, which evaluates the
            // current expression against it.
            m_equationTesting.ObjectChanged += new EventHandler<BiomeObjectChangedEventArgs>(m_equationTesting_ObjectChanged);
            m_ctrlBonDocumentTester.ObjectChanged += new EventHandler<BiomeObjectChangedEventArgs>(m_equationTesting_ObjectChanged);

            m_expression = new BonExpression();
            // Handler used both to list math functions for the combo and to evaluate expressions
            // during testing.
            m_bonHandler = new BONHandler(new LocalClientDataProvider(MobileCoreController.GetInstance()));
            // Runs after InitializeComponent because it expands, collapses or hides designer
            // layout items.
            SetTextMode();
            SetupComboBoxes();
            SetupIntellisense(_sourceGuid);

            
            // Stored after the editor is initialized; SetupIntellisense receives the guid as a
            // parameter instead of reading this field.
            m_sourceGuid = _sourceGuid;

            // Validation of manually typed document contexts runs each time the editor loses
            // focus.
            m_txtEquation.LostFocus += new EventHandler(m_txtEquation_LostFocus);
        }
        #endregion 

        #region Private Methods
        private void SetupIntellisense(Guid? _sourceGuid)
        {
            // Hands the source guid to the intellisense editor so its suggestions can depend on
            // it.
            m_txtEquation.Initialize(_sourceGuid);

        }

        private void SetTextMode()
        {
            if (m_textMode)
            {
                m_topLayoutGroup.Expanded = false;
            }
            else
            {
                // The insert button item is hidden only when not in text mode; in text mode it
                // stays visible and the parts group starts collapsed until the button expands it.
                this.insertSection.HideToCustomization();
                m_topLayoutGroup.Expanded = true;
            }
        }


        private void SetupComboBoxes()
        {

            // Add Math Functions
            List<NameValueParameter<string>> functionValues = new List<NameValueParameter<string>>();
            functionValues.AddRange(m_bonHandler.GetMathFunctions());
            // Functions are sorted by display name before being added, so combo order does not
            // depend on the order GetMathFunctions returns.
            functionValues.Sort(SortCombo);
            this.cmbBox_Functions.Properties.Items.AddRange(functionValues);


            // Add Context Strings
            BONConstants.BonInterfaceItem AddDocContext = new BONConstants.BonInterfaceItem()
            {
                Name = ADD_DOC_CONTEXT
            };

            BONConstants.BonInterfaceItem AddListContext = new BONConstants.BonInterfaceItem()
            {
                Name = ADD_LIST_CONTEXT
            };

            BONConstants.BonInterfaceItem AddDatetimeContext = new BONConstants.BonInterfaceItem()
            {
                Name = ADD_DATETIME_CONTEXT
            };

            // The three action entries come first, followed by the property items from
            // BONConstants; items flagged Heading are drawn bold and ignored when selected.
            List<BONConstants.BonInterfaceItem> contextValues = new List<BONConstants.BonInterfaceItem>();

            contextValues.Add(AddDocContext);
            contextValues.Add(AddListContext);
            contextValues.Add(AddDatetimeContext);

            contextValues.AddRange(BONConstants.GetProperties2());

            this.cmbBox_Contexts.Properties.Items.AddRange(contextValues);

            //Add Constants
            List<NameValueParameter<string>> constantValues = new List<NameValueParameter<string>>();

            // Add Biome Object Types
            NameValueParameter<string> objectTypeValue = new NameValueParameter<string>("ObjectTypeIds", "");
            // Group header whose Value is empty; the empty Value makes cmbBox_DrawItem draw it
            // bold and makes the selection handler ignore it.
            this.cmbBox_Constants.Properties.Items.Add(objectTypeValue);

            foreach (var boVal in Enum.GetValues(typeof(BiomeObjectTypeID)))
            {
                string objTypeIds = BONHandler.GetBiomeObjectTypIDString((BiomeObjectTypeID)boVal);
                // The tab in Name indents the entry under its header, while Value holds the bare
                // text that is inserted; for example a type string "X" is shown as tab+"X" and
                // inserts "X".
                constantValues.Add(new NameValueParameter<string>("\t" + objTypeIds, objTypeIds));
            }

            // Each group is sorted on its own and added after its header, so the header stays
            // above its entries instead of being mixed in by one combined sort.
            constantValues.Sort(SortCombo);
            this.cmbBox_Constants.Properties.Items.AddRange(constantValues);

            //add statuses
            constantValues = new List<NameValueParameter<string>>();
            // Add Statuses header
            NameValueParameter<string> statusValue = new NameValueParameter<string>("Statuses", "");
            // A fresh list is used for statuses so the object type entries added above are not
            // added a second time.
            this.cmbBox_Constants.Properties.Items.Add(statusValue);

            foreach (string sVal in Enum.GetNames(typeof(Status)))
            {
                constantValues.Add(new NameValueParameter<string>("\t" + sVal, sVal));
            }

            constantValues.Sort(SortCombo);
            this.cmbBox_Constants.Properties.Items.AddRange(constantValues);
        }

        int SortCombo(NameValueParameter<string> _a, NameValueParameter<string> _b)
        {
            // Culture-sensitive comparison of display names; since every entry in a group shares
            // the same tab prefix, order within a group follows the remaining text.
            return _a.Name.CompareTo(_b.Name);
        }

        #endregion 

        #region Public Methods

        #endregion 

        #region Public Properties

        /// <summary>
        /// Value changed event handler
        /// </summary>
        public event EventHandler<ValueChangedEventArgs> OnValueChanged;

        /// <summary>
        /// Equation text
        /// </summary>
        public string Equation
        {
            get
            {
                // Raw editor text, which may differ from Expression.Expression if the text was set
                // before the change handler ran.
                return m_txtEquation.Text;
            }
        }

        public IExpression Expression
        {
            get
            {
                return m_expression;
            }
        }

        public Guid? SourceGuid
        {
            set
            {
                // Write-only; affects only the next document picker opened from the contexts
                // combo.
                m_sourceGuid = value;
            }
        }
        #endregion 


        #region Public Methods
        public void SetExpression(IExpression _expression, bool _isLeftSide, string _overrideGroupText = null)
        {
            // The given expression is adopted only when the current one already has text;
            // otherwise m_expression is left unchanged and the editor shows the current
            // expression's text.
            if (m_expression.Expression != null)
            {
                // Replacements are derived from the new expression's PropertyUsage and the shared
                // indexed client; each key found in the text is replaced by its value.
                Dictionary<string, string> occurances = BONHelper.GetTextReplacements(_expression.PropertyUsage, plBaseClientUI.SharedIndexedClient);

                m_expression = _expression;

                foreach (var occ in occurances)
                {
                    if (m_expression.Expression == null)
                    {
                        // Guards Replace against a null string when the adopted expression has no
                        // text.
                        m_expression.Expression = String.Empty;
                    }
                    m_expression.Expression = m_expression.Expression.Replace(occ.Key, occ.Value);
                }
            }

            m_isLeftSide = _isLeftSide;

            // Caption precedence: an explicit override wins, otherwise the side decides between
            // Left and Right.
            if (_overrideGroupText != null)
            {
                ExpressionGroup.Text = _overrideGroupText;
            }
            else if (_isLeftSide)
            {
                ExpressionGroup.Text = "Left Expression";
            }
            else
            {
                ExpressionGroup.Text = "Right Expression";
            }

            this.Enabled = true;
            m_txtEquation.Text = m_expression.Expression;
            // Places the caret at the end of the loaded text with nothing selected before giving
            // the editor focus.
            m_txtEquation.Select(m_txtEquation.Text.Length, 0);
            m_txtEquation.Focus();

        }
        #endregion 


        /// <summary>
        /// Evaluates a fresh BonExpression that copies the current text and PropertyUsage, expects
        /// a string result and carries in-memory references, so the builder's own expression is not
        /// changed by testing.
        /// </summary>
        void m_equationTesting_ObjectChanged(object _sender, BiomeObjectChangedEventArgs _e)
        {

            try
            {
                BonExpression expression = new BonExpression()
                {
                    ExpectedDataType = typeof(string),
                    Expression = m_expression.Expression,
                    InMemoryReferences = new Dictionary<string, IBiomeObject>(),
                    PropertyUsage = m_expression.PropertyUsage
                };

                // "Primer" is always bound to the chosen object; "Doc" and "DocType" are added
                // only when it is a document.
                expression.InMemoryReferences.Add("Primer", _e.BiomeObject);

                if (_e.BiomeObject is AbstractDocument)
                {
                    AbstractDocument document = _e.BiomeObject as AbstractDocument;
                    expression.InMemoryReferences.Add("Doc", _e.BiomeObject);

                    // Reuses the held document type when its guid matches the document's type,
                    // avoiding a lookup.
                    if (m_docType != null && m_docType.Guid == document.TypeGuid)
                    {
                        expression.InMemoryReferences.Add("DocType", m_docType);
                    }
                    else
                    {
                        // Otherwise the type group is fetched; if none is found, the expression is
                        // evaluated without a "DocType" reference.
                        IDocumentTypeGroup docType = MobileCoreController.GetInstance().DocTypeManager.GetDocTypeGroup(document.TypeGuid, false);

                        if (docType != null)
                        {
                            expression.InMemoryReferences.Add("DocType", docType);
                        }
                    }

                }

                object result = m_bonHandler.Evaluate(expression, false);

                if (result != null)
                {
                    MessageBox.Show(string.Format("Value: {0}", result));
                }
                else
                {
                    MessageBox.Show("Value null");
                }
            }
            catch (Exception e)
            {
                // Any failure during building or evaluation is reported in a message box instead
                // of propagating to the tester control.
                MessageBox.Show(string.Format("Exception: {0}", e.Message));
            }
        }


        /// <summary>
        /// Replaces the current selection with the given text and puts the caret just after it; for
        /// example text "a+b" with selection start 2 and length 1 plus "X" gives "a+X" with the
        /// caret at 3.
        /// </summary>
        void InsertVariableText(string questionVariable, int _offset = 0)
        {

            int iSelectionStart = m_txtEquation.SelectionStart;

            string txtLhs = m_txtEquation.Text.Remove(m_txtEquation.SelectionStart, m_txtEquation.SelectionLength);

            // SelectionStart is still the original position here because the editor text has not
            // been changed yet.
            m_txtEquation.Text = txtLhs.Insert(m_txtEquation.SelectionStart, questionVariable);

            // Uses the saved start because assigning Text can move the caret.
            m_txtEquation.SelectionStart = iSelectionStart+questionVariable.Length;
            m_txtEquation.Focus();
        }
        #region Control Event Handlers
        private void cmbBox_Functions_SelectedIndexChanged(object sender, EventArgs e)
        {
            NameValueParameter<string> selectedValue = cmbBox_Functions.SelectedItem as NameValueParameter<string>;

            if (selectedValue != null)
            {
                // Inserts "name()" at the caret without removing any selected text.
                m_txtEquation.Text = m_txtEquation.Text.Insert(m_txtEquation.SelectionStart, string.Format("{0}()", selectedValue.Value));

                m_txtEquation.SelectionStart += selectedValue.Value.Length-1;
                
                m_txtEquation.Focus();

                // Clearing the selection lets the same function be picked again; the resulting
                // SelectedIndexChanged sees a null SelectedItem and does nothing.
                cmbBox_Functions.SelectedIndex = -1;

            }
        }

        void AddDateTimeVariable()
        {

            frmSelectDateTime dtpick = new frmSelectDateTime();

            if (dtpick.ShowDialog(this) == DialogResult.OK)
            {
                if (dtpick.Value != null)
                {
                    // The chosen date is written with ToString under the current culture and
                    // wrapped as DATEPARSE("...").
                    InsertVariableText(string.Format(@"DATEPARSE(""{0}"")", dtpick.Value.Value.ToString()));
                }

            }
        }
        void AddListVariable()
        {
            frmSelectListValues form = new frmSelectListValues();

            // Several values may be picked; the form's BonExpression is inserted only when it is
            // not empty.
            form.SinglePick = false;

            if (form.ShowDialog(this) == DialogResult.OK)
            {
                string result = form.BonExpression;
                if (!string.IsNullOrEmpty(result))
                {
                    InsertVariableText(result);
                }

            }

        }

        void AddDocumentVariable()
        {
            frmSelectAssetType form;

            // The picker receives the source guid when one is set, otherwise it is built without
            // one.
            if (m_sourceGuid.HasValue)
            {
                form = new frmSelectDocumentOrQuestionTypeOnly(m_sourceGuid);
            }
            else
            {
                form = new frmSelectDocumentOrQuestionTypeOnly();
            }

            form.LoadClient(plBaseClientUI.SharedIndexedClient);
            
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                IBiomeObject boFoo = form.SelectedBiomeObject;


                if (m_expression.PropertyUsage == null)
                {
                    // PropertyUsage is created if missing so later validation has a token set to
                    // check against.
                    m_expression.PropertyUsage = new PropertyUsage();
                }

                string result;
                if (boFoo is IDocumentType)
                {
                    // A document type becomes DT[identifier]; for identifier X this gives "DT[X]"
                    // before the context symbol is added.
                    result = "DT[]".Replace("[]", "[" + ((IBonIdentified)((IDocumentType)boFoo)).BonIdentifier + "]");
                    InsertVariableText(AddContextSymbol(result));

                }
                else if (boFoo is IQuestionType)
                {
                    string trimmedText = BONConstants.TrimSearchText(m_txtEquation.Text);
                    // Uses the type form QT[...] when the text already holds a DT[...] or
                    // "DocType" reference, otherwise the plain Q[...] form.
                    if (Regex.IsMatch(trimmedText, @"DT\[[^\]]*\]") || trimmedText.Contains("DocType"))
                    {
                        result = "QT[]";
                    }
                    else
                    {
                        result = "Q[]";
                    }

                    result = result.Replace("[]", "[" + ((IBonIdentified)((IQuestionType)boFoo)).BonIdentifier + "]");



                    // Only when the whole text is empty or ends in whitespace is the question
                    // wrapped as Doc.Q[id].AV; this checks the end of the text, not the caret
                    // position.
                    if (m_txtEquation.Text.Length == 0 || char.IsWhiteSpace(m_txtEquation.Text.Last()))
                    {
                        result = "Doc." + result + ".AV";
                    }

                    InsertVariableText(AddContextSymbol(result));

                }

            }

        }

        private void m_txtEquation_EditValueChanged(object sender, EventArgs e)
        {
            if (m_expression != null)
            {
                // Keeps the expression in step with every edit before listeners are told.
                m_expression.Expression = m_txtEquation.Text;
                if (this.OnValueChanged != null)
                {
                    // The editor is passed as sender and the event args carry the current text.
                    this.OnValueChanged(m_txtEquation, new ValueChangedEventArgs() { ExpressionText = m_txtEquation.Text });
                }
            }
        }

        private void cmbBox_Constants_SelectedIndexChanged(object sender, EventArgs e)
        {
            NameValueParameter<string> selectedValue = cmbBox_Constants.SelectedItem as NameValueParameter<string>;

            // Header entries have an empty Value, so picking them inserts nothing and leaves the
            // selection in place.
            if ((selectedValue != null) && (!string.IsNullOrEmpty(selectedValue.Value)))
            {
                InsertVariableText(selectedValue.Value);
                cmbBox_Constants.SelectedIndex = -1;

            }
        }

        private void cmbBox_Contexts_SelectedIndexChanged(object sender, EventArgs e)
        {
            BONConstants.BonInterfaceItem selectedValue = cmbBox_Contexts.SelectedItem as BONConstants.BonInterfaceItem;

            // Heading items are skipped entirely; every other pick ends with the selection cleared
            // so the same entry can be chosen again.
            if ((selectedValue != null) && (!selectedValue.Heading))
            {
                if (selectedValue.Name == ADD_DOC_CONTEXT)
                {
                    AddDocumentVariable();
                    cmbBox_Contexts.SelectedIndex = -1;
                }
                else if (selectedValue.Name == ADD_LIST_CONTEXT)
                {
                    AddListVariable();
                }
                else if (selectedValue.Name == ADD_DATETIME_CONTEXT)
                {
                    AddDateTimeVariable();
                }
                else if (selectedValue.Name == "Q[]" || selectedValue.Name == "QT[]" || selectedValue.Name == "DT[]" || selectedValue.Name == "ID[]")
                {
                    // The bracket templates Q[], QT[], DT[] and ID[] are inserted literally with
                    // the context symbol added.
                    InsertVariableText(AddContextSymbol(selectedValue.Name), -1);
                }
                else
                {
                    InsertVariableText(AddContextSymbol(selectedValue.Name));
                }

                cmbBox_Contexts.SelectedIndex = -1;


            }
        }

        private string AddContextSymbol(string _contextString)
        {
            String previousCharacter = null;

            if (m_txtEquation.SelectionStart != 0)
            {
                // Reads only the single character just before the caret, when there is one.
                previousCharacter = m_txtEquation.Text.Substring(m_txtEquation.SelectionStart - 1, 1);
            }

            // A selection that starts at the inner text of a $[...]$ block counts as the start of
            // an expression, so it gets "@".
            if (IsSelectionFirstInEquationSeparator(m_txtEquation.SelectionStart, m_txtEquation.SelectionLength))
            {

                // The "@" entry itself is never doubled: comparing it to "@" yields an empty
                // prefix.
                return ((string.Compare("@", _contextString, StringComparison.CurrentCultureIgnoreCase) == 0) ? "" : "@") + _contextString;


            }
            else if (string.IsNullOrEmpty(previousCharacter) || previousCharacter == " " || previousCharacter == "(")
            {
                return ((string.Compare("@", _contextString, StringComparison.CurrentCultureIgnoreCase) == 0) ? "" : "@") + _contextString;
            }
            else if (previousCharacter == "." || previousCharacter == "@")
            {
                return _contextString;
            }
            else
            {
                return "." + _contextString;
            }
        }

        /// <summary>
        /// Returns true when the selection starts exactly at the inner text of some $[...]$ block
        /// and ends within it; for "$[NewExpression]$" the inner text runs from 2 to 15, so a
        /// selection of start 2 and length 13 matches.
        /// </summary>
        private bool IsSelectionFirstInEquationSeparator(int _selStart , int _selLength)
        {

            int iStart = _selStart;
            int iEnd = _selStart + _selLength;

            // The var group holds everything between "$[" and the first following "]$".
            MatchCollection matches = Regex.Matches(m_txtEquation.Text, @"\$\[(?<var>((?!\]\$).)*)\]\$");

            foreach (Match mat in matches)
            {
                int iEqSepStart = mat.Groups["var"].Index;
                int iEqSepEnd = mat.Groups["var"].Index + mat.Groups["var"].Length;

                if ((iStart == iEqSepStart) &&
                    (iEnd <= iEqSepEnd))
                {
                    return true;
                }
            }


            return false;
        }
        #endregion

        public void ShowTestSection()
        {
            // Brings the testing group back from the layout customization list.
            testSection.RestoreFromCustomization();
        }

        public void HideTestSection()
        {
            // Moves the testing group into the layout customization list so it is not shown.
            testSection.HideToCustomization();
        }

        private void m_btnInsert_Click(object sender, EventArgs e)
        {
            string expressionText = string.Format(@"$[{0}]$", NEW_EXPRESSION);
            String txtExpression;
            if (!m_bInsertingExpression)
            {
                int iSelectionStart = m_txtEquation.SelectionStart;
                int iSelectionLength = m_txtEquation.SelectionLength;

                string txtLhs = m_txtEquation.Text.Remove(iSelectionStart, iSelectionLength);

                txtExpression = txtLhs.Insert(iSelectionStart, expressionText);


                // "{0}" sits at index 2 of the template, so with the caret at 5 the placeholder
                // word is selected from 7 for 13 characters.
                int iPackToSelect = iSelectionStart + "$[{0}]$".IndexOf("{0}");

                m_txtEquation.Text = txtExpression;
                m_txtEquation.Select(iPackToSelect, NEW_EXPRESSION.Length);

                m_bInsertingExpression = true;
                m_btnInsert.Text = "Done";

                // Expands the parts group so functions, constants and contexts can be picked while
                // the placeholder is active.
                m_topLayoutGroup.Expanded = true;

            }
            else
            {

                // Removes the placeholder only if it is still present unchanged, then moves the
                // caret to the end.
                if (m_txtEquation.Text.Contains(expressionText))
                {
                    m_txtEquation.Text = m_txtEquation.Text.Replace(expressionText, "");
                }

                m_txtEquation.Select(m_txtEquation.Text.Length, 0);

                m_bInsertingExpression = false;
                m_btnInsert.Text = "Insert Expression...";

                // Collapses the parts group again when the insert mode ends.
                m_topLayoutGroup.Expanded = false;
                m_txtEquation.Focus();
            }
        }


        private void cmbBox_DrawItem(object sender, DevExpress.XtraEditors.ListBoxDrawItemEventArgs e)
        {
            // Bolds header entries, recognized by their empty Value.
            if (string.IsNullOrEmpty(((NameValueParameter<string>)e.Item).Value))
            {
                e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
            }
        }

        /// <summary>
        /// Ensures that none of the resolved document contexts, have been typed manually
        /// for example: .d<595ebec75df64cc2b09a24bc7f09d411>.Q5
        /// </summary>
        /// <returns></returns>
        private bool ValidateResolvedDocContexts()
        {
            // Group 1 captures d<...> (or D<...>) and group 2 captures Q plus digits; group 0, the
            // whole match, is skipped by the comparison below.
            Regex rgx = new Regex(@"\.([dD]<.*>)\.(Q\d+)");

            MatchCollection mc = rgx.Matches(m_txtEquation.Text);
            if (mc.Count > 0)
            {
                List<string> matchedGuids = new List<string>();

                bool hasDoc = false;

                foreach (Match match in mc)
                {
                    foreach (System.Text.RegularExpressions.Group g in match.Groups)
                    {
                        if (g.Value != match.Value)
                        {
                            bool foundIt = false;

                            if (m_expression.PropertyUsage != null)
                            {
                                // A token counts as resolved only if the expression's
                                // PropertyUsage contains it; without a PropertyUsage every token
                                // is unresolved.
                                foundIt = m_expression.PropertyUsage.ContainsToken(g.Value);
                            }

                            if (match.Value.Contains("d", StringComparison.CurrentCultureIgnoreCase))
                            {

                                if (!foundIt)
                                {
                                    hasDoc = true;
                                }

                            }
                            else
                            {

                                if (!foundIt)
                                {
                                    matchedGuids.Add(g.Value);
                                }
                            }

                        }
                    }
                }

                // Any unresolved token makes the text invalid; text with no match is always valid.
                if (hasDoc || (matchedGuids.Count > 0))
                {
                    return false;
                }

            }
            return true;
        }

        /// <summary>
        /// Set while validation runs, so a LostFocus raised during validation does not start a
        /// second check.
        /// </summary>
        private bool m_bDoingValidation = false;

        void m_txtEquation_LostFocus(object sender, EventArgs e)
        {
            if (!m_bDoingValidation)
            {
                m_bDoingValidation = true;
                try
                {
                    if (!ValidateResolvedDocContexts())
                    {
                        DevExpress.XtraEditors.XtraMessageBox.Show(this, "Document contexts must be selected via the drop down. They can not be typed in or pasted manually.\nPlease re-select the document context for this expression.", "Invalid Document Contexts", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
                finally
                {
                    // Resets in finally so validation can run again even after an exception.
                    m_bDoingValidation = false;
                }
            }

        }

        private void cmbBox_Contexts_DrawItem(object sender, DevExpress.XtraEditors.ListBoxDrawItemEventArgs e)
        {
            if (((BONConstants.BonInterfaceItem)e.Item).Heading)
            {
                // Heading items in the contexts combo are drawn bold, matching the selection
                // handler, which ignores them.
                e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
            }
        }


        #region Object Properties

        #endregion

        /// <summary>
        /// Event arguments carrying the changed expression text
        /// </summary>
        public class ValueChangedEventArgs : EventArgs
        {
            /// <summary>
            /// Editor text at the moment of the change.
            /// </summary>
            public string ExpressionText { get; set; }

            public ValueChangedEventArgs()
            {
            }
        }
    }
}
