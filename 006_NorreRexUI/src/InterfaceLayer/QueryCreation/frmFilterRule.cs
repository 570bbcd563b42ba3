/*
 * A modal dialog that edits one query filter rule, stored as a Filter object in the "TAG" column
 * of the DataRow it receives. On construction it reads that Filter and fills the operator combo
 * with the operators allowed for the question's answer type. It then builds one answer editor
 * inside PnlEnterControl, chosen by answer type or by BON mode, and keeps it in m_answerControl.
 * On OK, GetAnswers reads values back from that editor according to its runtime type, and the
 * handler validates them. It then writes the operator and values into the Filter and calls
 * plQueryInfo.PopulateFilterRow to refresh the row. Ticking the BON checkbox after setup rebuilds
 * the editor in place.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;
using NorreRex.UI.PresentationLayer.Queries;
using System.Drawing;
using NorreRex.UI.Objects;
using NorreRex.Enums;
using System.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using NorreRex.Controllers;
using NorreRex.Managers;
using NorreRex.UI.PresentationLayer;
using Biome.meDataManager.PresentationLayer;
using NorreRex.Helpers;
using NorreRex.Query;

namespace NorreRex.UI.InterfaceLayer.QueryCreation
{
    /// <summary>
    /// Form for adding a filter rule
    /// </summary>
    public partial class frmFilterRule : frmAbstractForm
    {
        /// <summary>
        /// Text box made by CreateDefaultTextControl or BuildTextControl; each build assigns a new
        /// instance.
        /// </summary>
        private TextBox txtInput;
        /// <summary>
        /// BON expression editor made by BuildBonControl; btxtInput_ButtonClick reads its text and
        /// writes it back.
        /// </summary>
        private ButtonEdit btxtInput;
       
        /// <summary>
        /// Starts true so the CheckedChanged event raised while SetControls sets m_chkUseBon does
        /// not rebuild the editor; SetControls clears it after the first build.
        /// </summary>
        private bool m_bPopulating = true;
        /// <summary>
        /// The Filter taken from the row's TAG; it is edited in place, since Operator, Values and
        /// EvaluateBon are assigned directly on it.
        /// </summary>
        private Filter m_filter;
        private NorreRex.Objects.Query m_query;
        /// <summary>
        /// Whichever editor the last Build call made; GetAnswers dispatches on its runtime type,
        /// and btnSetPosition_Click casts it to TextBox.
        /// </summary>
        private Control m_answerControl;
        /// <summary>
        /// AnswerType string of the question being filtered, refreshed on every CreateAnswerControl
        /// call.
        /// </summary>
        private string m_inputType;
        /// <summary>
        /// Row passed in by the caller; on OK, PopulateFilterRow rewrites it from the edited
        /// filter.
        /// </summary>
        private DataRow m_drRow;
        /// <summary>
        /// When true, the user list has no current-user entry and the date editor shows only the
        /// picker, with no named dates or hour modifier.
        /// </summary>
        private bool m_bA2EMode;
        /// <summary>
        /// Initializes a new instance of the <see cref="frmFilterRule"/> class.
        /// </summary>
        /// <param name="_drRow">The _drRow.</param>
        /// <param name="_bA2EMode">if set to <c>true</c> [_b a2 E mode].</param>
        public frmFilterRule(DataRow _drRow, bool _bA2EMode)
        {
            // Must run first so the designer controls exist before SetControls writes to them.
            InitializeComponent();
            m_bA2EMode = _bA2EMode;
            m_drRow = _drRow;
            // The TAG column must hold a Filter; the cast throws if it holds any other type.
            m_filter = (Filter)_drRow["TAG"];
            SetControls();
        }

        /// <summary>
        /// Sets the controls.
        /// </summary>
        private void SetControls()
        {
            // Replaces the designer's placeholder caption with the name of the question the rule
            // filters on.
            lcProperty.Text = m_filter.FilterOn.Name;
            // Operators are filled from the saved filter's operator, because returnIndex reads
            // m_filter.Operator.
            SetOperators(m_filter.FilterOn.BiomeDataType);
            // Setting Checked raises CheckedChanged, but m_bPopulating is still true, so the
            // handler does nothing and the editor is built only once, on the next line.
            m_chkUseBon.Checked = m_filter.EvaluateBon;
            CreateAnswerControl(m_filter.FilterOn);
            // From here on, toggling the BON checkbox rebuilds the answer editor.
            m_bPopulating = false;
        }

        /// <summary>
        /// Sets the operators.
        /// </summary>
        /// <param name="_bdtInputType">Type of the bdt input.</param>
        private void SetOperators(BiomeDataType _bdtInputType)
        {
            // Removes the designer's default symbol items so only the operators for this answer
            // type remain.
            cbOperator.Properties.Items.Clear();
            // Each item's Tag holds its FilterOperator; m_btnOk_Click casts that tag back when OK
            // is pressed.
            switch (_bdtInputType.InputMethod.AnswerType)
            {
                case "Single Pick List":
                    //we only want the includes operator
                    cbOperator.Properties.Items.Add(new ComboBoxItem("Includes (Any)", FilterOperator.IncludesAny));
                    // returnIndex has no case for IncludesAny, so it returns 0 and the single item
                    // is selected.
                    cbOperator.SelectedIndex = returnIndex();
                    break;
                case "Multi-Pick List":
                    // Includes (All) sits at index 0 and Includes (Any) at index 1; returnIndex
                    // has a case for neither, so it returns 0 and Includes (All) is selected.
                    cbOperator.Properties.Items.Add(new ComboBoxItem("Includes (All)", FilterOperator.IncludesAll));
                    cbOperator.Properties.Items.Add(new ComboBoxItem("Includes (Any)", FilterOperator.IncludesAny));
                    cbOperator.SelectedIndex = returnIndex();
                    break;
                case "Boolean":
                    // Equals at 0 and NotEquals at 1 match the positions returnIndex gives for
                    // those operators.
                    cbOperator.Properties.Items.Add(new ComboBoxItem("EQUAL TO", FilterOperator.Equals));
                    cbOperator.Properties.Items.Add(new ComboBoxItem("NOT EQUAL TO", FilterOperator.NotEquals));
                    cbOperator.SelectedIndex = returnIndex();
                    break;
                case "Boolean_NA":
                    cbOperator.Properties.Items.Add(new ComboBoxItem("EQUAL TO", FilterOperator.Equals));
                    cbOperator.Properties.Items.Add(new ComboBoxItem("NOT EQUAL TO", FilterOperator.NotEquals));
                    cbOperator.SelectedIndex = returnIndex();
                    break;
                case "User":
                    cbOperator.Properties.Items.Add(new ComboBoxItem("EQUAL TO", FilterOperator.Equals));
                    cbOperator.Properties.Items.Add(new ComboBoxItem("NOT EQUAL TO", FilterOperator.NotEquals));
                    cbOperator.SelectedIndex = returnIndex();
                    break;
                case "GPS Location":
                    // returnIndex has no case for In, so it returns 0 and selects this only item.
                    cbOperator.Properties.Items.Add(new ComboBoxItem("IN", FilterOperator.In));
                    cbOperator.SelectedIndex = returnIndex();
                    break;
                case "Summary":
                // Summary and Informational share the Equals and NotEquals pair used by the Viewed
                // / Not Viewed editor.
                case "Informational":
                    cbOperator.Properties.Items.Add(new ComboBoxItem("EQUAL TO", FilterOperator.Equals));
                    cbOperator.Properties.Items.Add(new ComboBoxItem("NOT EQUAL TO", FilterOperator.NotEquals));
                    cbOperator.SelectedIndex = returnIndex();
                    break;
                case "Text Entry" :
                    // Text entry gets the six comparisons plus LIKE and NOT LIKE at positions 6
                    // and 7, which are the indices returnIndex returns for Like and NotLike.
                    cbOperator.Properties.Items.Add(new ComboBoxItem("EQUAL TO", FilterOperator.Equals));
                    cbOperator.Properties.Items.Add(new ComboBoxItem("NOT EQUAL TO", FilterOperator.NotEquals));
                    cbOperator.Properties.Items.Add(new ComboBoxItem("LESS THAN", FilterOperator.LessThan));
                    cbOperator.Properties.Items.Add(new ComboBoxItem("GREATER THAN", FilterOperator.GreaterThan));
                    cbOperator.Properties.Items.Add(new ComboBoxItem("LESS THAN OR EQUAL TO", FilterOperator.LessThanOrEqual));
                    cbOperator.Properties.Items.Add(new ComboBoxItem("GREATER THAN OR EQUAL TO", FilterOperator.GreaterThanOrEqual));
                    cbOperator.Properties.Items.Add(new ComboBoxItem("LIKE", FilterOperator.Like));
                    cbOperator.Properties.Items.Add(new ComboBoxItem("NOT LIKE", FilterOperator.NotLike));
                    cbOperator.SelectedIndex = returnIndex();
                    break;
                    case "Related Document by Query":
                    // This branch sets no SelectedIndex; if no operator ends up selected,
                    // m_btnOk_Click shows a warning instead of saving.
                    cbOperator.Properties.Items.Add(new ComboBoxItem("EQUAL TO", FilterOperator.Equals));
                    cbOperator.Properties.Items.Add(new ComboBoxItem("IN", FilterOperator.In));
                    break;
                default:
                    // Default order 0 to 5 matches returnIndex for Equals through
                    // GreaterThanOrEqual.
                    cbOperator.Properties.Items.Add(new ComboBoxItem("EQUAL TO", FilterOperator.Equals));
                    cbOperator.Properties.Items.Add(new ComboBoxItem("NOT EQUAL TO", FilterOperator.NotEquals));
                    cbOperator.Properties.Items.Add(new ComboBoxItem("LESS THAN", FilterOperator.LessThan));
                    cbOperator.Properties.Items.Add(new ComboBoxItem("GREATER THAN", FilterOperator.GreaterThan));
                    cbOperator.Properties.Items.Add(new ComboBoxItem("LESS THAN OR EQUAL TO", FilterOperator.LessThanOrEqual));
                    cbOperator.Properties.Items.Add(new ComboBoxItem("GREATER THAN OR EQUAL TO", FilterOperator.GreaterThanOrEqual));
                    cbOperator.SelectedIndex = returnIndex();
                    break;
            }
        }
        /// <summary>
        /// Creates the answer control.
        /// </summary>
        /// <param name="_questionType">Type of the _question.</param>
        private void CreateAnswerControl(QuestionType _questionType)
        {
            // The AnswerType string drives both the editor chosen here and the operator list built
            // in SetOperators.
            m_inputType = _questionType.BiomeDataType.InputMethod.AnswerType;
            // Removes the previous editor so the panel holds only the new one; the lookups by name
            // for "StaticDatePicker" and "HourModifier" rely on this.
            PnlEnterControl.Controls.Clear();

            // BON mode overrides the answer type: any question gets the expression editor, and the
            // switch is skipped.
            if (m_filter.EvaluateBon)
            {
                BuildBonControl(_questionType);
                return;
            }
            // Answer types not matched below fall to a plain text box.
            switch (m_inputType)
            {
                case "Numerical Value Entry":
                    BuildNumericControl(_questionType);
                    break;
                case "GPS Location":
                    BuildGPSControl();
                    break;
                case "Text Entry":
                    BuildTextControl(_questionType);
                    break;
                case "Single Pick List":
                case "Multi-Pick List":
                    BuildPickListControl(_questionType);
                    break;
                case "Summary":
                case "Informational":
                    BuildInformationalControl();
                    break;
                case "Boolean":
                    BuildBooleanControl(_questionType);
                    break;
                case "Boolean_NA":
                    BuildBooleanNAControl(_questionType);
                    break;
                // The C# literal contains one backslash, so this matches the AnswerType text
                // Date\Time.
                case "Date\\Time":
                    BuildDateTimeControl(_questionType);
                    break;
                case "User":
                    BuildUserControl();
                    break;
                case "Math":
                    // Math questions with a date or time subtype get the date editor; any other
                    // subtype gets a plain text box.
                    switch (_questionType.BiomeDataType.InputMethod.AnswerSubType)
                    {
                        case "Date and Time":
                        case "Date only":
                        case "Time only":
                            BuildDateTimeControl(_questionType);
                            break;
                        default:
                            CreateDefaultTextControl();
                            break;
                    }//Inner Switch
                    break;
                case "Related Document by Query":
                    BuildRelatedQueryControl(_questionType);
                    break;
                default:
                    CreateDefaultTextControl();
                    break;
            }//Outer Switch
        }

        /// <summary>
        /// Plain text editor used for unrecognised types. It expects the saved first value to be a
        /// string or null, because the cast on the next lines fails for any other type.
        /// </summary>
        private void CreateDefaultTextControl()
        {
            txtInput = new TextBox();
            txtInput.Location = new Point(5, 5);
            txtInput.Width = 212;
            if (m_filter.Values.Count > 0)
            {
                txtInput.Text = (string)m_filter.Values[0].Value;
            }
            else
            {
                txtInput.Text = "";
            }
            PnlEnterControl.Controls.Add(txtInput);
            // GetAnswers reads this through its TextBox branch, where empty text becomes a null
            // value.
            m_answerControl = txtInput;
            
        }
        /// <summary>
        /// Builds the user control.
        /// </summary>
        private void BuildUserControl()
        {
            // The user list comes from the PartyManager of the shared MobileCoreController
            // instance.
            PartyManager pm = MobileCoreController.GetInstance().PartyManager;
            ComboBox cbUsers = new ComboBox();
            cbUsers.Location = new Point(5, 5);
            cbUsers.Width = 212;
            // DropDownList limits the choice to the listed entries, so the value is always one of
            // the item tags.
            cbUsers.DropDownStyle = ComboBoxStyle.DropDownList;
            
            // Outside A2E mode the list starts with a current-user entry tagged
            // NamedPropertyValues.Myself, so a saved rule can hold either that value or a
            // user Guid.
            if (!m_bA2EMode)
            {
                // This entry's tag is NamedPropertyValues.Myself, so the saved value is either
                // that enum member or a user Guid.
                ComboBoxItem itmCurrentUser = new ComboBoxItem(QuestionAnswerHelper.NamedPropertyValueToString(NamedPropertyValues.Myself), NamedPropertyValues.Myself);
                cbUsers.Items.Add(itmCurrentUser);
            }

            // Counts only users actually added, not the current-user entry, so the list holds at
            // most 500 users plus that entry.
            int iTotalNumberOfUsers = 0;
            foreach (SystemUser objSystemUser in pm.GetAllSystemUsers().Values)
            {
                // Assigns the full name to the SystemUser's Name before the empty-name check, so
                // users whose full name resolves empty are skipped.
                objSystemUser.Name = plUsers.GetUserFullName(objSystemUser);
                if (objSystemUser.Active && !string.IsNullOrEmpty(objSystemUser.Name))
                {
                    ComboBoxItem cbiUser = new ComboBoxItem(objSystemUser.Name, objSystemUser.Guid);
                    cbUsers.Items.Add(cbiUser);
                    iTotalNumberOfUsers++;
                    if (iTotalNumberOfUsers >= 500)
                        break;
                }
            }

            // Restores the saved choice by type. If the saved user is not listed, for example
            // because they are inactive or past the 500 cap, nothing is selected, and OK then
            // warns about a missing value.
            if (m_filter.Values.Count > 0)
            {
                if (m_filter.Values[0].Value is Guid)
                {
                    this.SelectedComboItem(cbUsers, (Guid)m_filter.Values[0].Value);
                }
                else if (m_filter.Values[0].Value is NamedPropertyValues)
                {
                    this.SelectedComboItem(cbUsers, (NamedPropertyValues)m_filter.Values[0].Value);
                }
            }
            PnlEnterControl.Controls.Add(cbUsers);
            m_answerControl = cbUsers;
        }

        /// <summary>
        /// Builds the date time control.
        /// </summary>
        /// <param name="_questionType">Type of the _question.</param>
        private void BuildDateTimeControl(QuestionType _questionType)
        {
            // All three controls are always created, but the combo and spin edit join the panel
            // only outside A2E mode. They are still used when restoring saved values below.
            DateTimePicker dpDateTime = new DateTimePicker();
            ComboBox cbStaticDates = new ComboBox();
            SpinEdit seHourModifier = new SpinEdit();

            dpDateTime.Location = new Point(5, 5);
            dpDateTime.Width = 212;

            if (_questionType.BiomeDataType.InputMethod is TimeInputMethod)
            {
                //this allows the user to slect ANY time.  The actual min date is Midnight and the actual max date is very nearly midnight
                //the minimum day in Windows is MIN_DATE (1/1/100).  So the time is added to that date.
                DateTime MinDateTimeValid = DateTimeHelper.GetTimeOnlyFormatted(new DateTime(100, 1, 1));
                // Max is Min plus one day minus 1 ms, so the picker accepts every time of day
                // within that single day, up to 23:59:59.999.
                TimeSpan MsToSubtract = new TimeSpan(0, 0, 0, 0, 1);
                TimeSpan AddDay = new TimeSpan(1, 0, 0, 0, 0);
                DateTime MaxDateTimeValid = MinDateTimeValid.Add(AddDay);
                MaxDateTimeValid = MaxDateTimeValid.Subtract(MsToSubtract);

                dpDateTime.MaxDate = MaxDateTimeValid;
                dpDateTime.MinDate = MinDateTimeValid;

                //this sets the control to the current time EXCEPT it sets the date to Jan 1, 100
                //which results in ONLY the time portion (Hours, Minutes, Seconds, AM/PM portion) showing
                dpDateTime.Value = DateTimeHelper.GetTimeOnlyFormatted(DateTimeHelper.GetTimeOnlyFormatted(DateTime.Now));

                // "hh" is the 12-hour clock and "tt" adds AM/PM; ShowUpDown replaces the calendar
                // drop-down with a spinner, since only the time matters here.
                dpDateTime.CustomFormat = "hh:mm:ss tt";
                dpDateTime.ShowUpDown = true;

            }
            else if (_questionType.BiomeDataType.InputMethod is DateInputMethod)
            {
                // Keeps the picker's initial date but drops its time of day, so the value starts
                // at midnight.
                DateTime dt = dpDateTime.Value;
                dpDateTime.Value = new DateTime(dt.Year, dt.Month, dt.Day);
                dpDateTime.CustomFormat = "MM/dd/yyyy";
            }
            else
            {
                // Date-and-time questions show both parts in one custom format.
                dpDateTime.CustomFormat = "MM/dd/yyyy - hh:mm:ss tt";
            }


            // DateTimePicker uses CustomFormat only when Format is Custom, so this applies
            // whichever format string was set above.
            dpDateTime.Format = DateTimePickerFormat.Custom;
            // This name is the key that cbStaticDates_SelectedIndexChanged and GetAnswers use to
            // find the picker in the panel.
            dpDateTime.Name = "StaticDatePicker";
            PnlEnterControl.Controls.Add(dpDateTime);

            //For A2 we only want to show the static dates feature. So if not in A2 mode, we add 
            //the named dates combo, the hour modifier and its label
            if (!m_bA2EMode)
            {
                Label lblHourModifier = new Label();
                seHourModifier.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                // Three sections cover positive, negative and zero values: 3 shows as "+3", -2 as
                // "-2", and 0 as "+0".
                seHourModifier.Properties.EditFormat.FormatString = "+#;-#;+0";
                seHourModifier.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                seHourModifier.Properties.DisplayFormat.FormatString = "+#;-#;+0";
                // Starts disabled because item 0, "Static DateTime", is selected first; a named
                // date enables it.
                seHourModifier.Enabled = false;
                // Stacks the editors: combo at y=5, label and spin edit below it, then the picker
                // below those, at 10 + combo height + 10 + spin height.
                dpDateTime.Location = new Point(5, 10 + cbStaticDates.Height + 10 + seHourModifier.Height);
                cbStaticDates.Location = new Point(5, 5);
                seHourModifier.Location = new Point(80, cbStaticDates.Bottom + 5);
                seHourModifier.Size = new Size(137, seHourModifier.Height);
                // Key used by the selection handler to find and toggle the spin edit.
                seHourModifier.Name = "HourModifier";
                lblHourModifier.Location = new Point(5, cbStaticDates.Bottom + 5);
                lblHourModifier.Size = new Size(75, lblHourModifier.Height);
                lblHourModifier.Text = "Hour Modifier:";
                lblHourModifier.TextAlign = ContentAlignment.MiddleLeft;
                cbStaticDates.Width = 212;
                cbStaticDates.DropDownStyle = ComboBoxStyle.DropDownList;
                // Hooked before SelectedIndex is set. The handler's null check on "HourModifier"
                // covers a call made before the spin edit is added to the panel.
                cbStaticDates.SelectedIndexChanged += new System.EventHandler(cbStaticDates_SelectedIndexChanged);
                // The null tag marks "use the picker's fixed date"; GetAnswers reads the picker
                // when it sees a null tag on a combo whose Tag is a SpinEdit.
                cbStaticDates.Items.Add(new ComboBoxItem("Static DateTime", null));
                cbStaticDates.Items.Add(new ComboBoxItem(QuestionAnswerHelper.NamedPropertyValueToString(NamedPropertyValues.AnswerDateTime), NamedPropertyValues.AnswerDateTime));
                cbStaticDates.Items.Add(new ComboBoxItem(QuestionAnswerHelper.NamedPropertyValueToString(NamedPropertyValues.DocumentCreatedDateTime), NamedPropertyValues.DocumentCreatedDateTime));
                cbStaticDates.Items.Add(new ComboBoxItem(QuestionAnswerHelper.NamedPropertyValueToString(NamedPropertyValues.DocumentCompletedDateTime), NamedPropertyValues.DocumentCompletedDateTime));
                cbStaticDates.Items.Add(new ComboBoxItem(QuestionAnswerHelper.NamedPropertyValueToString(NamedPropertyValues.DocumentUploadedDateTime), NamedPropertyValues.DocumentUploadedDateTime));
                cbStaticDates.Items.Add(new ComboBoxItem(QuestionAnswerHelper.NamedPropertyValueToString(NamedPropertyValues.Now), NamedPropertyValues.Now));
                cbStaticDates.Items.Add(new ComboBoxItem(QuestionAnswerHelper.NamedPropertyValueToString(NamedPropertyValues.PlannedDateTime), NamedPropertyValues.PlannedDateTime));
                cbStaticDates.Items.Add(new ComboBoxItem(QuestionAnswerHelper.NamedPropertyValueToString(NamedPropertyValues.DueDateTime), NamedPropertyValues.DueDateTime));
                cbStaticDates.SelectedIndex = 0;
                // Storing the spin edit in the combo's Tag lets GetAnswers reach it from the combo
                // alone, and marks this combo as the date combo.
                cbStaticDates.Tag = seHourModifier;
                PnlEnterControl.Controls.Add(lblHourModifier);
                PnlEnterControl.Controls.Add(seHourModifier);
                PnlEnterControl.Controls.Add(cbStaticDates);
                // Here the answer control is the combo, not the picker; GetAnswers reads the
                // picker through the panel by name.
                m_answerControl = cbStaticDates;
            }
            else
            {
                // In A2E mode the picker itself is the answer control, so GetAnswers takes its
                // DateTimePicker branch.
                m_answerControl = dpDateTime;
            }

            //If this is a saved filter, then let's populate the controls.
            if (m_filter.Values.Count > 0)
            {
                // A saved named date selects its combo entry and restores the hour offset from
                // ExtendedValue; a saved DateTime goes into the picker. In A2E mode the combo is
                // never shown, so only the DateTime case has a visible effect.
                if (m_filter.Values[0].Value is NamedPropertyValues)
                {
                    SelectedComboItem(cbStaticDates, (NamedPropertyValues)m_filter.Values[0].Value);
                    if (m_filter.Values[0].ExtendedValue != null)
                        seHourModifier.EditValue = m_filter.Values[0].ExtendedValue;
                }
                else if (m_filter.Values[0].Value is DateTime)
                {
                    // For a time-only question the saved value must fall inside the single-day
                    // MinDate–MaxDate range set above; DateTimePicker rejects values outside its
                    // range.
                    dpDateTime.Value = (DateTime)m_filter.Values[0].Value;
                }
            }
        }

        /// <summary>
        /// Builds the control for entering BON expression
        /// </summary>
        /// <param name="_questionType"></param>
        private void BuildBonControl(QuestionType _questionType)
        {
            // Clicking the editor's button opens the BON builder through btxtInput_ButtonClick.
            btxtInput = new ButtonEdit();
            btxtInput.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(btxtInput_ButtonClick);
            btxtInput.Location = new Point(5, 5);
            btxtInput.Width = 212;
            if (m_filter.Values.Count > 0)
            {
                // A saved BonExpression shows its expression text. Any other value shows its
                // ToString, so switching a plain filter to BON starts from the old value as text.
                if (m_filter.Values[0].Value is BonExpression)
                {
                    btxtInput.Text = (m_filter.Values[0].Value as BonExpression).Expression;
                }
                else
                {
                    btxtInput.Text = m_filter.Values[0].Value.ToString();
                }
            }
            else
            {
                btxtInput.Text = "";
            }
            PnlEnterControl.Controls.Add(btxtInput);
            m_answerControl = btxtInput;
        }
        private void btxtInput_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            DialogBoxes.frmBONBuilder frmBon = new DialogBoxes.frmBONBuilder("Query BON", null, null);
            // Seeds the builder with the current text, a string result type and an empty
            // PropertyUsage, the same shape GetAnswers builds on OK.
            BonExpression bon = new BonExpression();
            bon.Expression = btxtInput.Text;
            bon.ExpectedDataType = typeof(string);
            bon.PropertyUsage = new PropertyUsage();
            frmBon.SetExpression(bon, null);
            // The text is read back from bon after OK, so the builder's edits must land in that
            // same object; Cancel leaves the text unchanged.
            if (frmBon.ShowDialog(this) == DialogResult.OK)
            {
                btxtInput.Text = bon.Expression;
            }
        }
        /// <summary>
        /// Builds the boolean na control.
        /// </summary>
        /// <param name="_questionType">Type of the _question.</param>
        private void BuildBooleanNAControl(QuestionType _questionType)
        {
            ComboBox cbBooleanNAAnswers = new ComboBox();
            cbBooleanNAAnswers.Location = new Point(5, 5);
            cbBooleanNAAnswers.Width = 212;
            cbBooleanNAAnswers.DropDownStyle = ComboBoxStyle.DropDownList;

            // Subtypes other than these two leave the list empty; nothing can be selected, and OK
            // then warns that the value is missing.
            if (_questionType.BiomeDataType.InputMethod.AnswerSubType == "Yes/No/NA")
            {
                cbBooleanNAAnswers.Items.Add(new ComboBoxItem("YES", Tristate.True));
                cbBooleanNAAnswers.Items.Add(new ComboBoxItem("NO", Tristate.False));
                cbBooleanNAAnswers.Items.Add(new ComboBoxItem("N/A", Tristate.NA));
            }
            else if (_questionType.BiomeDataType.InputMethod.AnswerSubType == "True/False/NA")
            {
                cbBooleanNAAnswers.Items.Add(new ComboBoxItem("TRUE", Tristate.True));
                cbBooleanNAAnswers.Items.Add(new ComboBoxItem("FALSE", Tristate.False));
                cbBooleanNAAnswers.Items.Add(new ComboBoxItem("N/A", Tristate.NA));
            }

            if (m_filter.Values.Count > 0)
            {
                // Only a Tristate saved value is restored, matched against item tags by
                // SelectedComboItem.
                if (m_filter.Values[0].Value is Tristate)
                {
                    SelectedComboItem(cbBooleanNAAnswers, (Tristate)m_filter.Values[0].Value);
                }
            }
            PnlEnterControl.Controls.Add(cbBooleanNAAnswers);
            m_answerControl = cbBooleanNAAnswers;
        }

        /// <summary>
        /// Builds the boolean control.
        /// </summary>
        /// <param name="_questionType">Type of the _question.</param>
        private void BuildBooleanControl(QuestionType _questionType)
        {
            ComboBox cbBooleanAnswers = new ComboBox();
            cbBooleanAnswers.Location = new Point(5, 5);
            cbBooleanAnswers.Width = 212;
            cbBooleanAnswers.DropDownStyle = ComboBoxStyle.DropDownList;

            // As in the N/A variant, any other subtype gives an empty list, and OK reports a
            // missing value.
            if (_questionType.BiomeDataType.InputMethod.AnswerSubType == "Yes/No")
            {
                cbBooleanAnswers.Items.Add(new ComboBoxItem("YES", Tristate.True));
                cbBooleanAnswers.Items.Add(new ComboBoxItem("NO", Tristate.False));
            }
            else if (_questionType.BiomeDataType.InputMethod.AnswerSubType == "True/False")
            {
                cbBooleanAnswers.Items.Add(new ComboBoxItem("TRUE", Tristate.True));
                cbBooleanAnswers.Items.Add(new ComboBoxItem("FALSE", Tristate.False));
            }

            if (m_filter.Values.Count > 0)
            {
                if (m_filter.Values[0].Value is Tristate)
                {
                    SelectedComboItem(cbBooleanAnswers, (Tristate)m_filter.Values[0].Value);
                }
            }
            PnlEnterControl.Controls.Add(cbBooleanAnswers);
            m_answerControl = cbBooleanAnswers;
        }

        /// <summary>
        /// Builds the informational control.
        /// </summary>
        private void BuildInformationalControl()
        {
            ComboBox cbInformationalAnswers = new ComboBox();
            cbInformationalAnswers.Location = new Point(5, 5);
            cbInformationalAnswers.Width = 212;
            cbInformationalAnswers.DropDownStyle = ComboBoxStyle.DropDownList;
            // Viewed maps to Tristate.True and Not Viewed to Tristate.False; these tags become the
            // filter values.
            cbInformationalAnswers.Items.Add(new ComboBoxItem("Viewed", Tristate.True));
            cbInformationalAnswers.Items.Add(new ComboBoxItem("Not Viewed", Tristate.False));

            if (m_filter.Values.Count > 0)
            {
                if (m_filter.Values[0].Value is Tristate)
                {
                    SelectedComboItem(cbInformationalAnswers, (Tristate)m_filter.Values[0].Value);
                }
            }
            PnlEnterControl.Controls.Add(cbInformationalAnswers);
            m_answerControl = cbInformationalAnswers;
        }

        /// <summary>
        /// Builds the pick list control.
        /// </summary>
        /// <param name="_questionType">Type of the _question.</param>
        private void BuildPickListControl(QuestionType _questionType)
        {
            // Widens the form for the tree; PnlEnterControl is anchored on all four sides, so it
            // grows with the form.
            this.Size = new Size(725, 600);
            HeirarchicalList.ctrlHListValuesTree ctrlHListValuesTree1 = new HeirarchicalList.ctrlHListValuesTree();

            ctrlHListValuesTree1.AddCurrentUserToList = true;
            LocalClientDataProvider dataProvider = new LocalClientDataProvider(MobileCoreController.GetInstance());
            // The tree is always configured with FilterOperator.In, whichever operator is picked
            // in the combo.
            ctrlHListValuesTree1.ConfigureForQuestionType(_questionType, dataProvider, FilterOperator.In);
            ctrlHListValuesTree1.Dock = System.Windows.Forms.DockStyle.Fill;



            // Only saved values that are ListValue instances are preselected; other Answer kinds
            // in Values are ignored.
            List<ListValue> SelectedListValues = new List<ListValue>();
            foreach (Answer objAnswer in m_filter.Values)
            {
                if (objAnswer is ListValue)
                    SelectedListValues.Add(objAnswer as ListValue);
            }
            ctrlHListValuesTree1.SetSelectedValues(SelectedListValues);
            PnlEnterControl.Controls.Add(ctrlHListValuesTree1);
            m_answerControl = ctrlHListValuesTree1;
        }
        /// <summary>
        /// Builds the related query control.
        /// </summary>
        /// <param name="_questionType">Type of the _question.</param>
        private void BuildRelatedQueryControl(QuestionType _questionType)
        {
            // Widens the form for the grid, as in BuildPickListControl.
            this.Size = new Size(725, 600);
            GridView.ctrlDocQuerySelection relatedDocQueryCtrl = new GridView.ctrlDocQuerySelection();
            relatedDocQueryCtrl.Dock = System.Windows.Forms.DockStyle.Fill;

            //run the related query and set the selections
            AbstractRelatedDocumentQueryInputMethod relQuery = _questionType.BiomeDataType.InputMethod as AbstractRelatedDocumentQueryInputMethod;
            // Only input methods of this abstract type carry a query; for others the grid is added
            // without a runner or selection.
            if (relQuery != null)
            {
                // The runner is set before RunQuery, and the selection is applied afterwards, so
                // the saved values are matched against rows the query has loaded.
                relatedDocQueryCtrl.SetQueryRunner(plQueryRunnerCreator.GenerateCustom(relQuery.Query));
                relatedDocQueryCtrl.RunQuery();
                relatedDocQueryCtrl.SetSelection(m_filter.Values);
            }
            PnlEnterControl.Controls.Add(relatedDocQueryCtrl);
            m_answerControl = relatedDocQueryCtrl;
        }
        
        /// <summary>
        /// Builds the text control.
        /// </summary>
        /// <param name="_questionType">Type of the _question.</param>
        private void BuildTextControl(QuestionType _questionType)
        {
            // Status questions, matched by name or by the status list type Guid, get a fixed
            // two-entry combo instead of free text.
            if (_questionType.Name == "Inspection Status" || _questionType.Name == "Document Status" ||
                _questionType.ListTypeGuid == GuidConstants.DOC_SP_STATUS)
            {
                //this is inspection status or document status.  Return string values
                ComboBox cbStatus = new ComboBox();
                cbStatus.Location = new Point(5, 5);
                cbStatus.Width = 212;
                cbStatus.DropDownStyle = ComboBoxStyle.DropDownList;
                // The tags are strings, so GetAnswers stores "2" or "1" as the filter value rather
                // than a number.
                cbStatus.Items.Add(new ComboBoxItem("Complete", "2"));
                cbStatus.Items.Add(new ComboBoxItem("Incomplete", "1"));
                PnlEnterControl.Controls.Add(cbStatus);
                m_answerControl = cbStatus;

                if (m_filter.Values.Count > 0)
                {
                    // Only a string saved value is restored, since SelectedComboItem matches only
                    // tags of the same type.
                    if (m_filter.Values[0].Value is String)
                    {
                        SelectedComboItem(cbStatus, (String)m_filter.Values[0].Value);
                    }
                }
            }
            else
            {
                //normal text field  Return the value in a textbox.
                txtInput = new TextBox();
                txtInput.Location = new Point(5, 5);
                txtInput.Width = 212;
                if (m_filter.Values.Count > 0)
                {
                    // The saved value is shown through ToString; GetAnswers returns it as text, so
                    // a non-string value comes back as a string.
                    txtInput.Text = m_filter.Values[0].Value.ToString();
                }
                else
                {
                    txtInput.Text = "";
                }

                PnlEnterControl.Controls.Add(txtInput);
                m_answerControl = txtInput;
            }
            
        }

        /// <summary>
        /// Read-only box showing the selected area, plus a button that opens a map to choose it. A
        /// saved first value must be a GeoBox for the cast.
        /// </summary>
        private void BuildGPSControl()
        {
            TextBox txt = new TextBox();
            txt.Location = new Point(5, 5);
            txt.Width = 212;
            txt.ReadOnly = true;
            if (m_filter.Values.Count > 0)
            {
                txt.Text = ((GeoBox)m_filter.Values[0].Value).ToString();
            }
            else
            {
                txt.Text = "";
            }
            // Overrides the 212 set earlier, giving the box the full 550 width.
            txt.Width = 550;

            PnlEnterControl.Controls.Add(txt);
            m_answerControl = txt;

            SimpleButton btn = new SimpleButton();
            btn.Text = "Set Position...";
            btn.Click += new EventHandler(btnSetPosition_Click);
            // Places the button 13 px below the text box; its Left keeps the default.
            btn.Top = txt.Bottom + 13;
            PnlEnterControl.Controls.Add(btn);
        }

        /// <summary>
        /// Numeric editor: Decimal gets a numeric mask, Integer adds the "d0" whole-number mask,
        /// and other subtypes get no mask. GetAnswers checks for "d0" to choose between int and
        /// double.
        /// </summary>
        private void BuildNumericControl(QuestionType _questionType)
        {
            TextEdit txtNumericInput = new TextEdit();
            txtNumericInput.Location = new Point(5, 5);
            txtNumericInput.Width = 212;

            switch (_questionType.BiomeDataType.InputMethod.AnswerSubType)
            {
                case "Decimal":
                    txtNumericInput.Properties.Mask.MaskType = MaskType.Numeric;
                    break;
                case "Integer":

                    txtNumericInput.Properties.Mask.MaskType = MaskType.Numeric;
                    txtNumericInput.Properties.Mask.EditMask = "d0";


                    break;
            }
            // The null check keeps ToString from running on a saved answer that has no value.
            if (m_filter.Values.Count > 0 && m_filter.Values[0].Value != null)
            {
                txtNumericInput.Text = m_filter.Values[0].Value.ToString();
            }
            PnlEnterControl.Controls.Add(txtNumericInput);
            m_answerControl = txtNumericInput;
        }

        /// <summary>
        /// Selects the first item whose Tag has the same runtime type as the value and compares
        /// equal. Items with null tags are skipped, so a Guid never matches Myself. With no match,
        /// the selection is left as it was.
        /// </summary>
        private void SelectedComboItem(ComboBox _combo, IComparable _value)
        {
            foreach (ComboBoxItem item in _combo.Items)
            {
                if (item.Tag != null)
                {
                    if (_value.GetType() == item.Tag.GetType() && _value.CompareTo(item.Tag) == 0)
                    {
                        _combo.SelectedItem = item;
                        break;
                    }
                }

            }

        }

        /// <summary>
        /// Index 0, "Static DateTime", enables the picker and disables the spin edit; any named
        /// date does the opposite.
        /// </summary>
        private void cbStaticDates_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ComboBox senderComboBox = (ComboBox)sender;

            bool bUseStaticDate = senderComboBox.SelectedIndex == 0;
            // Returns when the spin edit is not yet in the panel, so the lookups below never
            // dereference a missing control.
            if (this.PnlEnterControl.Controls["HourModifier"] == null)
                return;
            if (bUseStaticDate)
            {

                PnlEnterControl.Controls["StaticDatePicker"].Enabled = true;
                PnlEnterControl.Controls["HourModifier"].Enabled = false;
            }
            else
            {
                PnlEnterControl.Controls["StaticDatePicker"].Enabled = false;
                PnlEnterControl.Controls["HourModifier"].Enabled = true;
            }
        }

        /// <summary>
        /// Stores the chosen GeoBox in the text box's Tag and shows it as text; GetAnswers prefers
        /// the Tag.
        /// </summary>
        private void btnSetPosition_Click(object sender, EventArgs e)
        {
            // The cast holds because this button exists only alongside the GPS text box, which is
            // then the answer control.
            UI.InterfaceLayer.SlippyMap.MapAreaSelectorDialog mapDialog = new NorreRex.UI.InterfaceLayer.SlippyMap.MapAreaSelectorDialog();
            if (mapDialog.ShowDialog(this) == DialogResult.OK)
            {
                ((TextBox)m_answerControl).Tag = mapDialog.Box;
                ((TextBox)m_answerControl).Text = mapDialog.Box.ToString();
            }
        }

        /// <summary>
        /// Leaves Operator and Values untouched, but an EvaluateBon change made with the checkbox
        /// is already on the Filter object.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void m_btnOk_Click(object sender, EventArgs e)
        {
            // An operator must be selected before any value is read.
            if (cbOperator.SelectedIndex >= 0)
            {
                // The operator is written to the filter before values are validated, so a failed
                // validation still leaves the new Operator set.
                m_filter.Operator = (FilterOperator)((ComboBoxItem)cbOperator.SelectedItem).Tag;

                List<Answer> values = new List<Answer>();
                values = GetAnswers(m_answerControl);

                //validate that there is an answer in the answer control
                if (values.Count == 0 || values[0].Value == null)
                {
                    MessageBox.Show(this, "Please select a value for this filter.", "Filter Value Missing", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Replaces the filter's values wholesale with what the editor returned.
                m_filter.Values = values;
                // Writes the updated filter back into the caller's DataRow before the dialog
                // closes with OK.
                plQueryInfo.PopulateFilterRow(m_filter, m_drRow, false);
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                if (cbOperator.SelectedIndex < 0)
                {
                    MessageBox.Show(this, "Please select an operator for this filter.", "Operator Missing", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return;
            }
        }
        /// <summary>
        /// Reads the filter values from the editor the Build* methods made: the picked combo
        /// item's tag (a named date also carries the hour modifier as ExtendedValue, "Static
        /// DateTime" takes the picker's date), the list or document selections, the map box, a
        /// BON expression, a number from a numeric box or the plain text. No value gives an
        /// empty list or an answer with a null value.
        /// </summary>
        private List<Answer> GetAnswers(Control _control)
        {
            List<Answer> answers = new List<Answer>();

            // Order matters: ButtonEdit derives from DevExpress TextEdit, so the BON check must
            // come before the TextEdit check. TextEdit is not a WinForms TextBox, so the last
            // branch sees only plain text boxes.
            if (_control is HeirarchicalList.ctrlHListValuesTree)
            {
                foreach (ListValue value in ((HeirarchicalList.ctrlHListValuesTree)_control).GetSelectedValues())
                {
                    answers.Add(value);
                }
            }
            else if (_control is GridView.ctrlDocQuerySelection)
            {
                answers.AddRange(((GridView.ctrlDocQuerySelection)_control).GetSelectedValuesAsAnswers());
            }
            else if (_control is ComboBox)
            {
                ComboBox cb = (ComboBox)_control;
                Answer answer = new Answer();
                ComboBoxItem item = cb.SelectedItem as ComboBoxItem;
                if (item != null)
                {
                    // The tag is a Tristate, Guid, NamedPropertyValues or status string, or null
                    // for the "Static DateTime" entry.
                    answer.Value = item.Tag;
                    SpinEdit seHourModifier = cb.Tag as SpinEdit;
                    // Only the date combo carries a SpinEdit in its Tag; there, a null item tag
                    // means the picker's fixed date is the value.
                    if (item.Tag == null && seHourModifier != null)
                    {
                        answer.Value = ((DateTimePicker)PnlEnterControl.Controls["StaticDatePicker"]).Value;
                    }
                    else if (item.Tag is NamedPropertyValues && seHourModifier != null && seHourModifier.Enabled)
                    {
                        // The offset is stored only while the spin edit is enabled, that is, when
                        // a named date is chosen. Convert turns the spin value into an int, so -3
                        // becomes -3.
                        answer.ExtendedValue = Convert.ToInt32(seHourModifier.EditValue);
                    }
                }
                // A combo with nothing selected still yields one answer with a null value, which
                // the OK handler rejects.
                answers.Add(answer);
            }
            else if (_control is DateTimePicker)
            {
                // A2E date mode: the picker's value is the answer.
                answers.Add(new Answer { Value = ((DateTimePicker)_control).Value });
            }
            else if (_control is ButtonEdit)
            {
                // Even empty BON text yields a non-null BonExpression value, so it passes the OK
                // handler's null check.
                answers.Add(new Answer
                {
                    Value = new BonExpression
                    {
                        Expression = ((ButtonEdit)_control).Text,
                        ExpectedDataType = typeof(string),
                        PropertyUsage = new PropertyUsage()
                    }
                });
            }
            else if (_control is TextEdit)
            {
                TextEdit txt = (TextEdit)_control;
                Answer answer = new Answer();
                double number;
                // Unparsable or empty text leaves Value null, which triggers the missing-value
                // warning. Under the "d0" mask the double is cast to int, so "42" is stored as 42
                // (int); a Decimal field stores "3.5" as 3.5 (double).
                if (double.TryParse(txt.Text, out number))
                {
                    if (txt.Properties.Mask.EditMask == "d0")
                        answer.Value = (int)number;
                    else
                        answer.Value = number;
                }
                answers.Add(answer);
            }
            else if (_control is TextBox)
            {
                TextBox txt = (TextBox)_control;
                // The GPS box holds the GeoBox picked in Tag, or shows the saved one unchanged;
                // other boxes give their text.
                if (txt.Tag is GeoBox)
                    answers.Add(new Answer { Value = txt.Tag });
                else if (txt.ReadOnly && m_filter.Values.Count > 0 && m_filter.Values[0].Value is GeoBox)
                    answers.Add(new Answer { Value = m_filter.Values[0].Value });
                else
                    answers.Add(new Answer { Value = string.IsNullOrEmpty(txt.Text) ? null : txt.Text });
            }

            return answers;
        }

        /// <summary>
        /// Maps the saved operator to its position in the default and text-entry lists. NotIn
        /// shares index 1 with NotEquals, and any operator without a case, such as In or the
        /// Includes ones, gives 0.
        /// </summary>
        private int returnIndex()
        {
            switch (m_filter.Operator)
            {
                case FilterOperator.Equals:
                    return 0;
                case FilterOperator.NotEquals:
                    return 1;
                case FilterOperator.LessThan:
                    return 2;
                case FilterOperator.GreaterThan:
                    return 3;
                case FilterOperator.LessThanOrEqual:
                    return 4;
                case FilterOperator.GreaterThanOrEqual:
                    return 5;
                case FilterOperator.NotIn:
                    return 1;
                case FilterOperator.Like:
                    return 6;
                case FilterOperator.NotLike:
                    return 7;
            }
            return 0;
        }
        /// <summary>
        /// Ignored during setup. Afterwards it writes EvaluateBon straight into the filter and
        /// rebuilds the editor from the filter's current Values.
        /// </summary>
        private void m_chkUseBon_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_bPopulating)
            {
                m_filter.EvaluateBon  = m_chkUseBon.Checked;
                // The new editor is filled from m_filter.Values, not from the old editor; anything
                // typed but not yet confirmed with OK is lost.
                CreateAnswerControl(m_filter.FilterOn);
            }
        }
    }
}
