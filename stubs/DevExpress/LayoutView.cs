// Stand-in for DevExpress.XtraGrid.Views.Layout: the card (carousel) view, shown by the grid one card per row; the focused card is the visible record.
using System;
using System.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraLayout;

namespace DevExpress.XtraGrid.Views.Layout
{
    public enum LayoutViewMode { SingleRecord, Carousel }

    public class LayoutViewField : LayoutControlItem
    {
        internal LayoutViewColumn Column { get; set; }
        public int EditorPreferredWidth { get; set; }
    }

    public class LayoutViewCard : LayoutControlGroup { }

    public class LayoutViewOptionsCarouselMode
    {
        public float PitchAngle { get; set; }
        public System.Drawing.Drawing2D.InterpolationMode InterpolationMode { get; set; }
        public int CardCount { get; set; } = 10;
    }

    public class LayoutViewOptionsItemText
    {
        public int TextToControlDistance { get; set; }
    }

    /// <summary>Cards of the grid's rows; VisibleRecordIndex is the focused row.</summary>
    public class LayoutView : ColumnView
    {
        private int m_visibleRecord;

        public LayoutView()
        {
            OptionsCarouselMode = new LayoutViewOptionsCarouselMode();
            OptionsItemText = new LayoutViewOptionsItemText();
            HiddenItems = new LayoutGroupItemCollectionHolder();
            OptionsView.ShowColumnHeaders = false;
            OptionsView.ShowIndicator = false;
            FocusedRowChanged += delegate(object s, FocusedRowChangedEventArgs e)
            {
                if (e.FocusedRowHandle < 0 || e.FocusedRowHandle == m_visibleRecord) return;
                int prev = m_visibleRecord;
                m_visibleRecord = e.FocusedRowHandle;
                RaiseVisibleRecordIndexChanged(prev);
            };
        }

        public LayoutViewCard TemplateCard { get; set; }
        public string CardCaptionFormat { get; set; }
        public Size CardMinSize { get; set; }
        public LayoutViewOptionsCarouselMode OptionsCarouselMode { get; private set; }
        public LayoutViewOptionsItemText OptionsItemText { get; private set; }
        public LayoutGroupItemCollectionHolder HiddenItems { get; private set; }
        public event Events.LayoutViewVisibleRecordIndexChangedEventHandler VisibleRecordIndexChanged;

        public int VisibleRecordIndex
        {
            get { return m_visibleRecord; }
            set
            {
                if (value == m_visibleRecord) return;
                int prev = m_visibleRecord;
                m_visibleRecord = value;
                FocusedRowHandle = value;
                RaiseVisibleRecordIndexChanged(prev);
            }
        }

        private void RaiseVisibleRecordIndexChanged(int prev)
        {
            if (VisibleRecordIndexChanged != null) VisibleRecordIndexChanged(this, new Events.LayoutViewVisibleRecordIndexChangedEventArgs(prev, m_visibleRecord));
        }

        protected internal override GridColumn CreateColumn() { return new LayoutViewColumn(); }
    }

    public class LayoutGroupItemCollectionHolder : System.Collections.Generic.List<BaseLayoutItem>
    {
        public void AddRange(BaseLayoutItem[] items) { base.AddRange(items); }
    }
}

namespace DevExpress.XtraGrid.Views.Layout.Events
{
    public class LayoutViewVisibleRecordIndexChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The previous index is dropped in this stub, while the DevExpress arguments also expose
        /// it as PrevVisibleRecordIndex.
        /// </summary>
        internal LayoutViewVisibleRecordIndexChangedEventArgs(int prevVisibleRecordIndex, int visibleRecordIndex) { VisibleRecordIndex = visibleRecordIndex; }
        public int VisibleRecordIndex { get; private set; }
    }
    public delegate void LayoutViewVisibleRecordIndexChangedEventHandler(object sender, LayoutViewVisibleRecordIndexChangedEventArgs e);
}
