/*
 * A WinForms user control that runs a filter/sort query through a supplied runner and shows each
 * result as a row in a DevExpress grid with checkbox row selection. Callers read or set the
 * selection either as query results or as Answer objects keyed by each row's object Guid. RunQuery
 * replaces the bound list, decides whether preview bands show, and queues the rows that have image
 * Guids for a BackgroundWorker. That worker loads one row's images per run, and its completion
 * handler refreshes that row and starts the worker again. Grid selection changes are forwarded
 * through SelectionChanged, and RunQuery needs SetQueryRunner to have been called first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using NorreRex.Handlers;
using NorreRex.Helpers;
using NorreRex.LocalStorage.Helpers;
using NorreRex.LocalStorage.Query;
using NorreRex.Objects;
using NorreRex.UI.Objects;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace NorreRex.UI.InterfaceLayer.GridView
{
    /// <summary>
    /// This user control is a helper object that presents a document query selection in a simple manner to be present this grid. However, this control is different from the other table control in it does not directly represent a query but instead just uses a query.
    /// </summary>
    public partial class ctrlDocQuerySelection : System.Windows.Forms.UserControl
    {
        #region Constructors and attached helpers

        /// <summary>
        /// Binds an empty list at once so the grid has a data source before any query runs;
        /// RunQuery later swaps in a new list.
        /// </summary>
        public ctrlDocQuerySelection() {
            InitializeComponent();

            m_dataSource = new BindingList<QueryResultRow>();
            m_gridControl.DataSource = m_dataSource;
        }

        void m_gridRadioHelper_SelectedRowChanged(object _sender, EventArgs _e)
        {

        }
        #endregion

        #region Member Variables

        /// <summary>
        /// Background worker to simply load images.
        /// </summary>
        private BackgroundWorker m_bgWorker;

        /// <summary>
        /// The binding list to the table control.
        /// </summary>
        BindingList<QueryResultRow> m_dataSource;

        /// <summary>
        /// A queue to handle image loads.
        /// </summary>
        Queue<QueryResultRow> m_imageHandlingQueue;
        #endregion

        #region Event Handling

        /// <summary>
        /// Attach to selection changed to identify when the selection was altered inside this control.
        /// </summary>
        public event EventHandler<DocQuerySelectionChangedEventArgs> SelectionChanged;
        #endregion

        #region Properties


        /// <summary>
        /// The runner/engine that executes the query.
        /// </summary>
        private FilterSortQueryRunner m_filterSortQueryRunner;

        /// <summary>
        /// Gets or sets whether this control is in single selection mode. Single selection mode means that only one value can be selected <em>at a time</em>. This is useful to increase the performance of the PictureEdit controls and to avoid user confusion.
        /// </summary>
        public Boolean SingleSelectMode
        {
            get
            {
                return m_singleSelectionMode;
            }
            set
            {
                // Only stores the flag, so any current multi-selection is left as it is; the
                // trimming in m_gridView_SelectionChanged applies from the next grid selection
                // change.
                m_singleSelectionMode = value;
            }
        }
        private Boolean m_singleSelectionMode = false;

        #endregion

        #region Methods

        /// <summary>
        /// Set the query runner/engine that will handling running the queries for this control.
        /// </summary>
        /// <param name="_queryRunner">The query runner object.</param>
        public void SetQueryRunner(FilterSortQueryRunner _queryRunner)
        {
            // Only stores the runner and runs nothing; RunQuery executes it and SetBonHandler
            // pushes a handler into its queries.
            m_filterSortQueryRunner = _queryRunner;
        }

        /// <summary>
        /// Clear the selection of the rows in the data grid.
        /// </summary>
        public void ClearSelection()
        {
            m_gridView.ClearSelection();
        }

        /// <summary>
        /// Invert the selection of the rows in the data grid.
        /// </summary>
        public void InvertSelection()
        {
            // Flips every row handle from 0 to RowCount - 1; with three rows where 0 and 2 are
            // selected, only row 1 ends up selected.
            for (Int32 i = 0; i < m_gridView.RowCount; i++)
            {
                m_gridView.InvertRowSelection(i);
            }
        }

        /// <summary>
        /// Selects all the rows in the grid.
        /// </summary>
        public void SelectAll()
        {
            m_gridView.SelectAll();
        }

        /// <summary>
        /// Retrieves an <see cref="IEnumerable{QueryResult}"/>, which retrieves the selected rows in the query result grid of this control.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<QueryResult> GetSelectedValues()
        {
            // GetSelectedRows returns view row handles, whose order follows the grid's sorting,
            // not positions in m_dataSource. Because this is an iterator, the selection is read
            // when enumeration starts, not when the method is called.
            Int32[] selectedRows = m_gridView.GetSelectedRows();
            Int32 rowHandle;

            foreach (var _selectedRow in selectedRows)
            {
                rowHandle = _selectedRow;
                // Maps the handle back to a list index before indexing, so the right row is
                // returned even when the grid is sorted.
                QueryResult d = m_dataSource[m_gridView.GetDataSourceRowIndex(rowHandle)].Result;
                yield return d;
            }
        }

        /// <summary>
        /// Retrieves an <see cref="IEnumerable{QueryResultRow}"/>, which retrieves the selected rows in the query result grid of this control. It converts the values into <see cref="Answer"/> objects..
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Answer> GetSelectedValuesAsAnswers()
        {
            foreach (var _dr in GetSelectedValues())
            {
                // Stores the row's InternalObjectGuid, which is the value
                // SetSelection(IEnumerable<Answer>) reads back, so the two methods round-trip.
                var result = new Answer {Value = _dr.InternalObjectGuid};
                yield return result;
            }
        }

        /// <summary>
        /// Set the selected rows based on the collection of <see cref="Answer"/> objects that are passed in.
        /// </summary>
        /// <param name="_answers">The enumeration of <see cref="Answer"/> objects to select in the grid</param>
        public void SetSelection(IEnumerable<Answer> _answers)
        {
            // Answers whose Value is not a Guid are dropped, and duplicate Guids collapse in the
            // set; an empty input selects nothing.
            SetSelection(new HashSet<Guid>(_answers.Where(s => s.Value is Guid).Select(s => (Guid) s.Value)));
        }


        /// <summary>
        /// Set the selected rows based on the <see cref="HashSet{T}"/> of <see cref="Guid"/> objects that are passed in.
        /// </summary>
        /// <param name="hash">The hash of <see cref="Guid"/> objects to select in the grid</param>

        public void SetSelection(HashSet<Guid> hash)
        {
            // Walks list indexes and converts each one to a row handle for SelectRow. The existing
            // selection is not cleared first, so matches are added to whatever is already
            // selected.
            for (Int32 i = 0; i < m_dataSource.Count; i++)
            {
                QueryResultRow flr = m_dataSource[i];
                if (hash.Contains(flr.InternalObjectGuid))
                {
                    m_gridView.SelectRow(m_gridView.GetRowHandle(i));
                }
            }
        }

        /// <summary>
        /// Run the query that has been loaded into this object.
        /// </summary>
        /// <returns>the <see cref="List{T}"/> of query results that is returned from the query.</returns>
        public List<QueryResult> RunQuery()
        {
            if (m_bgWorker != null)
            {
                m_bgWorker.CancelAsync();

            }

            Boolean hadAnImage = false;
            // A fresh queue means rows from an earlier run are no longer handed to the worker.
            m_imageHandlingQueue = new Queue<QueryResultRow>();

            // Next run the actual query in the query runner:
            List<QueryResult> results = m_filterSortQueryRunner.Run();

            // Inject the results from the database into the grid:
            m_dataSource = new BindingList<QueryResultRow>();
            foreach (QueryResult result in results)
            {
                QueryResultRow row = new QueryResultRow(result);
                m_dataSource.Add(row);
                // Only ImageGuid turns preview bands on, while the queue below also accepts
                // SecondaryImageGuid. A row with only a secondary image is queued for loading but
                // does not by itself make previews visible.
                hadAnImage |= ( !GuidHelper.IsNullOrEmpty(result.ImageGuid) );

                if (!GuidHelper.IsNullOrEmpty(result.ImageGuid) || !GuidHelper.IsNullOrEmpty(result.SecondaryImageGuid))
                {
                    m_imageHandlingQueue.Enqueue(row);
                }
            }
            // Rebinds the grid to the new list; GetSelectedValues, SetSelection and the preview
            // painter all index this same list.
            m_gridControl.DataSource = m_dataSource;

            // having an image in here
            if (hadAnImage)
            {
                // The preview band is the area painted by m_gridView_CustomDrawRowPreview, with
                // its height set by m_gridView_MeasurePreviewHeight.
                m_gridView.OptionsView.ShowPreview = true;
            }
            else
            {
                m_gridView.OptionsView.ShowPreview = false;
            }

            m_gridControl.RefreshDataSource();

            //initialize the background worker:

            m_bgWorker = new BackgroundWorker();
            m_bgWorker.WorkerSupportsCancellation = true;
            m_bgWorker.DoWork += BgWorkerOnDoWork;
            m_bgWorker.RunWorkerCompleted += BgWorkerOnRunWorkerCompleted;
            // The worker starts even when the queue is empty; DoWork then leaves Result null and
            // the completion handler ends the chain.
            m_bgWorker.RunWorkerAsync();
            return results;
        }

        private void BgWorkerOnRunWorkerCompleted(object _sender, RunWorkerCompletedEventArgs _runWorkerCompletedEventArgs)
        {
            // Only a QueryResultRow result continues the chain; a null Result, from an empty
            // queue, stops it.
            if (_runWorkerCompletedEventArgs.Result is QueryResultRow)
            {
                var queryResultRow = _runWorkerCompletedEventArgs.Result as QueryResultRow;

                Int32 rowHandle = m_gridView.GetRowHandle(m_dataSource.IndexOf(queryResultRow));
                // Repaints the row so its preview band picks up the images that were just loaded.
                m_gridView.RefreshRow(rowHandle);

                // Starts the next run, which takes the next row from the queue; one row is loaded
                // per run until the queue is empty.
                if (!m_bgWorker.IsBusy)
                {
                    m_bgWorker.RunWorkerAsync();
                }
            }
        }

        private void BgWorkerOnDoWork(object _sender, DoWorkEventArgs _doWorkEventArgs)
        {
            // Takes a single row per run. Control returns to the completion handler after each
            // row, so the grid can refresh rows one at a time.
            if (m_imageHandlingQueue.Count > 0 && !_doWorkEventArgs.Cancel)
            {
                QueryResultRow flr = m_imageHandlingQueue.Dequeue();
                // Image loading runs on the worker thread, off the UI thread.
                flr.LoadImages();
                _doWorkEventArgs.Result = flr;
            }
        }
        #endregion



        private void m_gridView_CustomDrawRowPreview(object sender, RowObjectCustomDrawEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView gridView = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            if (gridView == null)
            {
                return;
            }

            Int32 spacing = 5;
            Rectangle rec = e.Bounds;
            rec.X = rec.X + ( e.Bounds.Height + spacing*2 );
            rec.Width = rec.Width - ( e.Bounds.Height + (spacing*3));

            // Get the QueryResultRow from the db object
            QueryResultRow r = m_dataSource[m_gridView.GetDataSourceRowIndex(e.RowHandle)];
            // Image stays null until the worker has loaded this row, so the band is painted empty
            // until then.
            byte[] image = r.Image;
            if (image != null)
            {
                Image dbImage = Image.FromStream(new System.IO.MemoryStream(image));
                int width, height;
                // Fits the image into the preview bounds; the resulting width and height are drawn
                // 5 pixels in from the left edge.
                ImageHelper.GetImageBestFit(dbImage.Width, dbImage.Height, e.Bounds.Width, e.Bounds.Height, out width,
                                            out height);

                e.Graphics.DrawImage(dbImage, e.Bounds.X + spacing, e.Bounds.Y, width, height);
            }
            // Marking the event handled stops the grid's default preview drawing, including for
            // rows without an image.
            e.Handled = true;
        }

        private void m_gridView_MeasurePreviewHeight(object sender, RowHeightEventArgs e)
        {
            // Every preview band is a fixed 100 pixels high, which bounds the image fit done when
            // the preview is painted.
            e.RowHeight = 100;
        }

        private void m_gridView_RowClick(object sender, RowClickEventArgs e)
        {
            // A click outside any column captioned "Selection" toggles the row, so the whole row
            // works like its checkbox. Clicks on such a column are left to the grid's own
            // handling.
            GridHitInfo hi = m_gridView.CalcHitInfo(e.Location);
            if (hi.Column == null || hi.Column.Caption != "Selection")
            {
                // The clicked row is the checked row - uncheck it.
                if (m_gridView.IsRowSelected(e.RowHandle))
                    m_gridView.UnselectRow(e.RowHandle);
                else
                    // The clicked row is not the checked row - check it.
                    m_gridView.SelectRow(e.RowHandle);
            }
        }

        private void m_gridView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The handler is detached while it clears and reselects, so its own changes do not
            // re-enter it; ControllerRow is the row whose change raised the event.
            if (m_singleSelectionMode)
            {
                m_gridView.SelectionChanged -= m_gridView_SelectionChanged;
                m_gridView.ClearSelection();
                m_gridView.SelectRow(e.ControllerRow);
                m_gridView.SelectionChanged += m_gridView_SelectionChanged;
            }

            if (SelectionChanged != null)
            {
                // ToList hands subscribers a snapshot of the selection rather than a lazy iterator
                // over the live grid.
                SelectionChanged(this, new DocQuerySelectionChangedEventArgs() { Selected = GetSelectedValues().ToList() });
            }
        }

        /// <summary>
        /// Set all of the queries in this control to use the passed in <see cref="BONHandler"/>. It does this by passing it to all of the <see cref="Query.QueryBonHandler"/> properties in the queries contained in this <see cref="m_filterSortQueryRunner"/> object's <see cref="FilterSortQueryRunner.Queries"/> list.
        /// </summary>
        /// <param name="_bonHandler">The bon handler to assign to all queries used.</param>
        public void SetBonHandler(BONHandler _bonHandler)
        {
            // Does nothing until SetQueryRunner has been called, and reaches only the queries in
            // the runner's Queries list at the time of the call.
            if (m_filterSortQueryRunner != null)
            {
                m_filterSortQueryRunner.Queries.ForEach(q => q.QueryBonHandler = _bonHandler);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer
        /// <summary>
        /// All columns are read-only and the view is not editable, so selection is the only user
        /// interaction. Columns without Visible set, such as Name, Description and Image, stay
        /// hidden. The grid event handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_gridControl = new DevExpress.XtraGrid.GridControl();
            this.m_gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colInternalObjectTypeName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colParentGuid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInternalObjectTypeGuid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDateTimeStamp = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInternalObjectGuid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastModifiedDateTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreatedDateTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreatedBySystemUser = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastModifiedBySystemUserGuid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colImage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_imageRepository = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.colSecondaryImage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colObjectDescriptor1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colObjectDescriptor2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colObjectDescriptor3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colObjectDescriptor4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colObjectDescriptor5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colObjectDescriptor6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colObjectDescriptor7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colObjectDescriptor8 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSequenceNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_imageRepository)).BeginInit();
            this.SuspendLayout();
            // 
            // m_gridControl
            // 
            this.m_gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_gridControl.Location = new System.Drawing.Point(0, 0);
            this.m_gridControl.MainView = this.m_gridView;
            this.m_gridControl.Name = "m_gridControl";
            this.m_gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_imageRepository});
            this.m_gridControl.Size = new System.Drawing.Size(735, 536);
            this.m_gridControl.TabIndex = 19;
            this.m_gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridView});
            // 
            // m_gridView
            // 
            this.m_gridView.AppearancePrint.OddRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.m_gridView.AppearancePrint.OddRow.Options.UseBackColor = true;
            this.m_gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colInternalObjectTypeName,
            this.colName,
            this.colDescription,
            this.colParentGuid,
            this.colInternalObjectTypeGuid,
            this.colDateTimeStamp,
            this.colInternalObjectGuid,
            this.colLastModifiedDateTime,
            this.colCreatedDateTime,
            this.colCreatedBySystemUser,
            this.colLastModifiedBySystemUserGuid,
            this.colImage,
            this.colSecondaryImage,
            this.colObjectDescriptor1,
            this.colObjectDescriptor2,
            this.colObjectDescriptor3,
            this.colObjectDescriptor4,
            this.colObjectDescriptor5,
            this.colObjectDescriptor6,
            this.colObjectDescriptor7,
            this.colObjectDescriptor8,
            this.colSequenceNumber});
            this.m_gridView.GridControl = this.m_gridControl;
            this.m_gridView.Name = "m_gridView";
            this.m_gridView.OptionsBehavior.Editable = false;
            this.m_gridView.OptionsCustomization.AllowFilter = false;
            this.m_gridView.OptionsCustomization.AllowGroup = false;
            this.m_gridView.OptionsPrint.EnableAppearanceOddRow = true;
            this.m_gridView.OptionsSelection.MultiSelect = true;
            this.m_gridView.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.m_gridView.OptionsView.ColumnAutoWidth = false;
            this.m_gridView.OptionsView.ShowGroupPanel = false;
            this.m_gridView.OptionsView.ShowPreview = true;
            this.m_gridView.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.m_gridView_RowClick);
            this.m_gridView.CustomDrawRowPreview += new DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler(this.m_gridView_CustomDrawRowPreview);
            this.m_gridView.MeasurePreviewHeight += new DevExpress.XtraGrid.Views.Grid.RowHeightEventHandler(this.m_gridView_MeasurePreviewHeight);
            this.m_gridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.m_gridView_SelectionChanged);
            // 
            // colInternalObjectTypeName
            // 
            this.colInternalObjectTypeName.Caption = "Type Name";
            this.colInternalObjectTypeName.FieldName = "InternalObjectTypeName";
            this.colInternalObjectTypeName.Name = "colInternalObjectTypeName";
            this.colInternalObjectTypeName.OptionsColumn.ReadOnly = true;
            this.colInternalObjectTypeName.Visible = true;
            this.colInternalObjectTypeName.VisibleIndex = 1;
            // 
            // colName
            // 
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.OptionsColumn.ReadOnly = true;
            // 
            // colDescription
            // 
            this.colDescription.FieldName = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.OptionsColumn.ReadOnly = true;
            // 
            // colParentGuid
            // 
            this.colParentGuid.FieldName = "ParentGuid";
            this.colParentGuid.Name = "colParentGuid";
            this.colParentGuid.OptionsColumn.ReadOnly = true;
            // 
            // colInternalObjectTypeGuid
            // 
            this.colInternalObjectTypeGuid.FieldName = "InternalObjectTypeGuid";
            this.colInternalObjectTypeGuid.Name = "colInternalObjectTypeGuid";
            this.colInternalObjectTypeGuid.OptionsColumn.ReadOnly = true;
            // 
            // colDateTimeStamp
            // 
            this.colDateTimeStamp.FieldName = "DateTimeStamp";
            this.colDateTimeStamp.Name = "colDateTimeStamp";
            this.colDateTimeStamp.OptionsColumn.ReadOnly = true;
            // 
            // colInternalObjectGuid
            // 
            this.colInternalObjectGuid.FieldName = "InternalObjectGuid";
            this.colInternalObjectGuid.Name = "colInternalObjectGuid";
            this.colInternalObjectGuid.OptionsColumn.ReadOnly = true;
            // 
            // colLastModifiedDateTime
            // 
            this.colLastModifiedDateTime.FieldName = "LastModifiedDateTime";
            this.colLastModifiedDateTime.Name = "colLastModifiedDateTime";
            this.colLastModifiedDateTime.OptionsColumn.ReadOnly = true;
            this.colLastModifiedDateTime.Visible = true;
            this.colLastModifiedDateTime.VisibleIndex = 10;
            // 
            // colCreatedDateTime
            // 
            this.colCreatedDateTime.FieldName = "CreatedDateTime";
            this.colCreatedDateTime.Name = "colCreatedDateTime";
            this.colCreatedDateTime.OptionsColumn.ReadOnly = true;
            this.colCreatedDateTime.Visible = true;
            this.colCreatedDateTime.VisibleIndex = 9;
            // 
            // colCreatedBySystemUser
            // 
            this.colCreatedBySystemUser.FieldName = "CreatedBySystemUser";
            this.colCreatedBySystemUser.Name = "colCreatedBySystemUser";
            this.colCreatedBySystemUser.OptionsColumn.ReadOnly = true;
            this.colCreatedBySystemUser.Visible = true;
            this.colCreatedBySystemUser.VisibleIndex = 12;
            // 
            // colLastModifiedBySystemUserGuid
            // 
            this.colLastModifiedBySystemUserGuid.FieldName = "LastModifiedBySystemUserGuid";
            this.colLastModifiedBySystemUserGuid.Name = "colLastModifiedBySystemUserGuid";
            this.colLastModifiedBySystemUserGuid.OptionsColumn.ReadOnly = true;
            this.colLastModifiedBySystemUserGuid.Visible = true;
            this.colLastModifiedBySystemUserGuid.VisibleIndex = 13;
            // 
            // colImage
            // 
            this.colImage.ColumnEdit = this.m_imageRepository;
            this.colImage.FieldName = "Image";
            this.colImage.Name = "colImage";
            this.colImage.OptionsColumn.ReadOnly = true;
            // 
            // m_imageRepository
            // 
            this.m_imageRepository.Name = "repositoryItemPictureEdit1";
            this.m_imageRepository.NullText = "No Image";
            this.m_imageRepository.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            // 
            // colSecondaryImage
            // 
            this.colSecondaryImage.ColumnEdit = this.m_imageRepository;
            this.colSecondaryImage.FieldName = "SecondaryImage";
            this.colSecondaryImage.Name = "colSecondaryImage";
            this.colSecondaryImage.OptionsColumn.ReadOnly = true;
            this.colSecondaryImage.Visible = true;
            this.colSecondaryImage.VisibleIndex = 14;
            // 
            // colObjectDescriptor1
            // 
            this.colObjectDescriptor1.Caption = "Value 1";
            this.colObjectDescriptor1.FieldName = "ObjectDescriptor1";
            this.colObjectDescriptor1.Name = "colObjectDescriptor1";
            this.colObjectDescriptor1.OptionsColumn.ReadOnly = true;
            this.colObjectDescriptor1.Visible = true;
            this.colObjectDescriptor1.VisibleIndex = 2;
            // 
            // colObjectDescriptor2
            // 
            this.colObjectDescriptor2.Caption = "Value 2";
            this.colObjectDescriptor2.FieldName = "ObjectDescriptor2";
            this.colObjectDescriptor2.Name = "colObjectDescriptor2";
            this.colObjectDescriptor2.OptionsColumn.ReadOnly = true;
            this.colObjectDescriptor2.Visible = true;
            this.colObjectDescriptor2.VisibleIndex = 3;
            // 
            // colObjectDescriptor3
            // 
            this.colObjectDescriptor3.Caption = "Value 3";
            this.colObjectDescriptor3.FieldName = "ObjectDescriptor3";
            this.colObjectDescriptor3.Name = "colObjectDescriptor3";
            this.colObjectDescriptor3.OptionsColumn.ReadOnly = true;
            this.colObjectDescriptor3.Visible = true;
            this.colObjectDescriptor3.VisibleIndex = 4;
            // 
            // colObjectDescriptor4
            // 
            this.colObjectDescriptor4.Caption = "Value 4";
            this.colObjectDescriptor4.FieldName = "ObjectDescriptor4";
            this.colObjectDescriptor4.Name = "colObjectDescriptor4";
            this.colObjectDescriptor4.OptionsColumn.ReadOnly = true;
            this.colObjectDescriptor4.Visible = true;
            this.colObjectDescriptor4.VisibleIndex = 5;
            // 
            // colObjectDescriptor5
            // 
            this.colObjectDescriptor5.Caption = "Value 5";
            this.colObjectDescriptor5.FieldName = "ObjectDescriptor5";
            this.colObjectDescriptor5.Name = "colObjectDescriptor5";
            this.colObjectDescriptor5.OptionsColumn.ReadOnly = true;
            this.colObjectDescriptor5.Visible = true;
            this.colObjectDescriptor5.VisibleIndex = 6;
            // 
            // colObjectDescriptor6
            // 
            this.colObjectDescriptor6.Caption = "Value 6";
            this.colObjectDescriptor6.FieldName = "ObjectDescriptor6";
            this.colObjectDescriptor6.Name = "colObjectDescriptor6";
            this.colObjectDescriptor6.OptionsColumn.ReadOnly = true;
            this.colObjectDescriptor6.Visible = true;
            this.colObjectDescriptor6.VisibleIndex = 7;
            // 
            // colObjectDescriptor7
            // 
            this.colObjectDescriptor7.Caption = "Value 7";
            this.colObjectDescriptor7.FieldName = "ObjectDescriptor7";
            this.colObjectDescriptor7.Name = "colObjectDescriptor7";
            this.colObjectDescriptor7.OptionsColumn.ReadOnly = true;
            this.colObjectDescriptor7.Visible = true;
            this.colObjectDescriptor7.VisibleIndex = 8;
            // 
            // colObjectDescriptor8
            // 
            this.colObjectDescriptor8.Caption = "Value 8";
            this.colObjectDescriptor8.FieldName = "ObjectDescriptor8";
            this.colObjectDescriptor8.Name = "colObjectDescriptor8";
            this.colObjectDescriptor8.OptionsColumn.ReadOnly = true;
            this.colObjectDescriptor8.Visible = true;
            this.colObjectDescriptor8.VisibleIndex = 11;
            // 
            // colSequenceNumber
            // 
            this.colSequenceNumber.FieldName = "SequenceNumber";
            this.colSequenceNumber.Name = "colSequenceNumber";
            this.colSequenceNumber.OptionsColumn.ReadOnly = true;
            // 
            // ctrlDocQuerySelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_gridControl);
            this.Name = "ctrlDocQuerySelection";
            this.Size = new System.Drawing.Size(735, 536);
            ((System.ComponentModel.ISupportInitialize)(this.m_gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_imageRepository)).EndInit();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraGrid.GridControl m_gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridView;
        private GridColumn colInternalObjectTypeName;
        private GridColumn colName;
        private GridColumn colDescription;
        private GridColumn colParentGuid;
        private GridColumn colInternalObjectTypeGuid;
        private GridColumn colDateTimeStamp;
        private GridColumn colInternalObjectGuid;
        private GridColumn colLastModifiedDateTime;
        private GridColumn colCreatedDateTime;
        private GridColumn colCreatedBySystemUser;
        private GridColumn colLastModifiedBySystemUserGuid;
        private GridColumn colImage;
        /// <summary>
        /// A single picture editor is shared by both image columns; it squeezes images to fit and
        /// shows "No Image" when the value is null.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit m_imageRepository;
        private GridColumn colSecondaryImage;
        private GridColumn colObjectDescriptor1;
        private GridColumn colObjectDescriptor2;
        private GridColumn colObjectDescriptor3;
        private GridColumn colObjectDescriptor4;
        private GridColumn colObjectDescriptor5;
        private GridColumn colObjectDescriptor6;
        private GridColumn colObjectDescriptor7;
        private GridColumn colObjectDescriptor8;
        private GridColumn colSequenceNumber;
        #endregion
    }
}
