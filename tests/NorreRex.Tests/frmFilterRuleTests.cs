/*
 * Opens the filter rule dialog on a data row shaped like a row of the query dialog's filter grid,
 * with the Filter stored in TAG. It types 42 for an integer question, picks an operator, presses
 * OK, and checks that the filter and the row were both updated. Controls are found by walking the
 * whole control tree and matching on type, name or parent name, not through the form's fields.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using NorreRex.Enums;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;
using NorreRex.UI.InterfaceLayer.QueryCreation;
using Xunit;

namespace NorreRex.Tests
{
    /// <summary>The query dialog's filter rule: the editor it builds for a property and what OK writes back.</summary>
    public class frmFilterRuleTests
    {
        /// <summary>
        /// Depth first: each control is yielded before its own descendants, at every level of
        /// nesting.
        /// </summary>
        private static IEnumerable<Control> All(Control _parent)
        {
            foreach (Control child in _parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child))
                    yield return grandChild;
            }
        }

        private static DataRow FilterRow(Filter _filter)
        {
            // The columns of the query dialog's filter grid (plQueryInfo.PopulateFilterGrid).
            DataTable table = new DataTable("Query Filter");
            // These four columns take the default string type; TAG holds the Filter object itself
            // and INHERITED holds a bool.
            foreach (string column in new[] { "Question Name", "Operator", "Value", "VALUE_OBJECT" })
                table.Columns.Add(column);
            table.Columns.Add("TAG", typeof(object));
            table.Columns.Add("INHERITED", typeof(bool));
            DataRow row = table.NewRow();
            // Only TAG is set, so every other column starts as DBNull until the dialog writes to
            // it.
            row["TAG"] = _filter;
            return row;
        }

        [Fact]
        public void AnIntegerRuleTakesTheOperatorAndTheNumberEntered()
        {
            var filter = new Filter { FilterOn = new QuestionType { Name = "Height", BiomeDataType = new BiomeDataType(new IntegerInputMethod()) } };
            DataRow row = FilterRow(filter);

            using (var form = new frmFilterRule(row, false))
            {
                // The form is shown before its controls are looked up and clicked.
                form.Show();
                // In DevExpress, ComboBoxEdit derives from TextEdit, so combos are excluded to
                // single out the number box inside PnlEnterControl.
                All(form).OfType<TextEdit>().Single(t => !(t is ComboBoxEdit) && t.Parent.Name == "PnlEnterControl").Text = "42";
                ComboBoxEdit operators = All(form).OfType<ComboBoxEdit>().Single(c => c.Name == "cbOperator");
                operators.SelectedIndex = 3; // "GREATER THAN" in the numeric list
                // PerformClick runs the OK handler, which writes the operator, the value and the
                // question name back.
                All(form).OfType<SimpleButton>().Single(b => b.Name == "m_btnOk").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }

            // These checks run after the form is disposed; OK had already written the changes into
            // the filter and the row.
            Assert.Equal(FilterOperator.GreaterThan, filter.Operator);
            // The value comes back as the number 42, not the text "42" that was typed.
            Assert.Equal(42, filter.Values.Single().Value);
            Assert.Equal("Height", row["Question Name"]);
        }
    }
}
