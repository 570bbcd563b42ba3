/*
 * Builds two data rows whose text cell holds a skin path, attaches a
 * BiomeListAdapter<brvButtonList> to a BiomeListView on a host with the shipped skin, and checks
 * that each row view's button shows the skin text for that path, also when a view is reused for
 * another row.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.BiomeListViews.Adapters;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews;
using Xunit;

namespace NorreRex.Tests
{
    public class BiomeListAdapterTests
    {
        [Fact]
        public void RowViewsAreBuiltAndRecycledFromTheDataRows()
        {
            Activity host = BiomeMessageDialogTests.StartWithShippedSkin();
            const string DETAILS = "Dialog\\DocumentAction\\Button\\btn_Details";
            const string CANCEL = "Dialog\\DocumentAction\\Button\\btn_Cancel";
            List<BiomeDataRow> rows = new List<BiomeDataRow>();
            foreach (string path in new[] { DETAILS, CANCEL })
            {
                BiomeDataRow row = new BiomeDataRow();
                // The cell holds a skin path, not display text; the assertions expect the button
                // to show SkinManager.Instance[path + "\\txt_ButtonText"].
                row.Cells.Add(brvButtonList.COL_STANDARD_TEXT_1, path);
                rows.Add(row);
            }

            BiomeListView list = new BiomeListView(host, host);
            new BiomeListAdapter<brvButtonList>(rows) { DisableImageThreading = true }.Attach(list);
            Assert.Equal(2, list.Adapter.Count);

            View second = list.Adapter.GetView(1, null, list);
            Assert.Equal(SkinManager.Instance[CANCEL + "\\txt_ButtonText"], ButtonText(second));
            // A recycled view shows the row it is handed next.
            View recycled = list.Adapter.GetView(0, second, list);
            // Handing the second row's view back as convertView for position 0 must return that
            // same instance, refilled with the first row's text.
            Assert.Same(second, recycled);
            Assert.Equal(SkinManager.Instance[DETAILS + "\\txt_ButtonText"], ButtonText(recycled));
        }

        private static string ButtonText(View _row)
        {
            List<BiomeButtonBase> buttons = new List<BiomeButtonBase>();
            BiomeMessageDialogTests.Collect(_row, buttons);
            // Takes the first button in depth-first order and throws if the row holds none.
            return buttons[0].Text;
        }
    }
}
