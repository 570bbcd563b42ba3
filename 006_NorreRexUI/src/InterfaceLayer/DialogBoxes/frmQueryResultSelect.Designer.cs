using DevExpress.XtraGrid.Columns;

namespace NorreRex.UI.InterfaceLayer.DialogBoxes
{
    partial class frmQueryResultSelect
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmQueryResultSelect));
            this.m_grid = new DevExpress.XtraGrid.GridControl();
            this.m_gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.m_cmdCancel = new DevExpress.XtraEditors.SimpleButton();
            this.m_cmdSelect = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.queryResultBindingSource = new System.Windows.Forms.BindingSource();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colParentGuid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDistance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInternalObjectTypeName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInternalObjectTypeGuid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAltitude = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLatitude = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLongitude = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDateTimeStamp = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInternalObjectGuid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDataObjectType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colObjectInstance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPrimarySortValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreatedDateTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastModifiedDateTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreatedBySystemUserGuid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastModifiedBySystemUserGuid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colImageGuid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSecondaryImageGuid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colObjectDescriptor1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colObjectDescriptor2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colObjectDescriptor3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colObjectDescriptor4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colObjectDescriptor5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colObjectDescriptor6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colObjectDescriptor7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colObjectDescriptor8 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTileID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSequenceNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAggregateCount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAggregateStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAggregateCreatedByDeviceId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAggregateCreatedBySystemUserGuid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAggregateCreatedDateTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAggregateLastModifiedByDeviceId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAggregateLastModifiedBySystemUserGuid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAggregateLastModifiedDateTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInternalDocumentBytes = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInternalDocument = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIndexedParamsLong = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIndexedParamsString = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIndexedParamsStringMulti = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIndexedParamsDouble = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIndexedParamsDateTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colQOVersion = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colActive = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colGuid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRowVersion = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastCacheIdentifier = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colModifyState = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIncrementalPerist = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colQueuePriority = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIntegrationInfo = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.queryResultBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // m_grid
            // 
            this.m_grid.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_grid.DataSource = this.queryResultBindingSource;
            this.m_grid.Location = new System.Drawing.Point(12, 12);
            this.m_grid.MainView = this.m_gridView;
            this.m_grid.Name = "m_grid";
            this.m_grid.Size = new System.Drawing.Size(692, 438);
            this.m_grid.TabIndex = 0;
            this.m_grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridView});
            // 
            // m_gridView
            // 
            this.m_gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colName,
            this.colDescription,
            this.colParentGuid,
            this.colDistance,
            this.colInternalObjectTypeName,
            this.colInternalObjectTypeGuid,
            this.colAltitude,
            this.colLatitude,
            this.colLongitude,
            this.colDateTimeStamp,
            this.colInternalObjectGuid,
            this.colDataObjectType,
            this.colObjectInstance,
            this.colPrimarySortValue,
            this.colCreatedDateTime,
            this.colLastModifiedDateTime,
            this.colCreatedBySystemUserGuid,
            this.colLastModifiedBySystemUserGuid,
            this.colImageGuid,
            this.colSecondaryImageGuid,
            this.colObjectDescriptor1,
            this.colObjectDescriptor2,
            this.colObjectDescriptor3,
            this.colObjectDescriptor4,
            this.colObjectDescriptor5,
            this.colObjectDescriptor6,
            this.colObjectDescriptor7,
            this.colObjectDescriptor8,
            this.colTileID,
            this.colSequenceNumber,
            this.colStatus,
            this.colAggregateCount,
            this.colAggregateStatus,
            this.colAggregateCreatedByDeviceId,
            this.colAggregateCreatedBySystemUserGuid,
            this.colAggregateCreatedDateTime,
            this.colAggregateLastModifiedByDeviceId,
            this.colAggregateLastModifiedBySystemUserGuid,
            this.colAggregateLastModifiedDateTime,
            this.colInternalDocumentBytes,
            this.colInternalDocument,
            this.colIndexedParamsLong,
            this.colIndexedParamsString,
            this.colIndexedParamsStringMulti,
            this.colIndexedParamsDouble,
            this.colIndexedParamsDateTime,
            this.colQOVersion,
            this.colID,
            this.colActive,
            this.colGuid,
            this.colRowVersion,
            this.colLastCacheIdentifier,
            this.colModifyState,
            this.colIncrementalPerist,
            this.colQueuePriority,
            this.colIntegrationInfo});
            this.m_gridView.GridControl = this.m_grid;
            this.m_gridView.Name = "m_gridView";
            this.m_gridView.OptionsBehavior.Editable = false;
            this.m_gridView.OptionsView.ColumnAutoWidth = false;
            this.m_gridView.OptionsView.ShowGroupPanel = false;
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.m_cmdCancel);
            this.layoutControl1.Controls.Add(this.m_cmdSelect);
            this.layoutControl1.Controls.Add(this.m_grid);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(520, 290, 250, 350);
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(716, 488);
            this.layoutControl1.TabIndex = 1;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // m_cmdCancel
            // 
            this.m_cmdCancel.Location = new System.Drawing.Point(12, 454);
            this.m_cmdCancel.Name = "m_cmdCancel";
            this.m_cmdCancel.Size = new System.Drawing.Size(183, 22);
            this.m_cmdCancel.StyleController = this.layoutControl1;
            this.m_cmdCancel.TabIndex = 5;
            this.m_cmdCancel.Text = "&Cancel";
            this.m_cmdCancel.Click += new System.EventHandler(this.m_cmdCancel_Click);
            // 
            // m_cmdSelect
            // 
            this.m_cmdSelect.Location = new System.Drawing.Point(541, 454);
            this.m_cmdSelect.Name = "m_cmdSelect";
            this.m_cmdSelect.Size = new System.Drawing.Size(163, 22);
            this.m_cmdSelect.StyleController = this.layoutControl1;
            this.m_cmdSelect.TabIndex = 4;
            this.m_cmdSelect.Text = "&Select";
            this.m_cmdSelect.Click += new System.EventHandler(this.m_cmdSelect_Click);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "Root";
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(716, 488);
            this.layoutControlGroup1.Text = "Root";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.m_grid;
            this.layoutControlItem1.CustomizationFormText = "layoutControlItem1";
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(696, 442);
            this.layoutControlItem1.Text = "layoutControlItem1";
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextToControlDistance = 0;
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.m_cmdSelect;
            this.layoutControlItem2.CustomizationFormText = "layoutControlItem2";
            this.layoutControlItem2.Location = new System.Drawing.Point(529, 442);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(167, 26);
            this.layoutControlItem2.Text = "layoutControlItem2";
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextToControlDistance = 0;
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.m_cmdCancel;
            this.layoutControlItem3.CustomizationFormText = "layoutControlItem3";
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 442);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(187, 26);
            this.layoutControlItem3.Text = "layoutControlItem3";
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextToControlDistance = 0;
            this.layoutControlItem3.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.CustomizationFormText = "emptySpaceItem1";
            this.emptySpaceItem1.Location = new System.Drawing.Point(187, 442);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(342, 26);
            this.emptySpaceItem1.Text = "emptySpaceItem1";
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // queryResultBindingSource
            // 
            this.queryResultBindingSource.DataSource = typeof(NorreRex.QueryResult);
            // 
            // colName
            // 
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            // 
            // colDescription
            // 
            this.colDescription.FieldName = "Description";
            this.colDescription.Name = "colDescription";
            // 
            // colParentGuid
            // 
            this.colParentGuid.FieldName = "ParentGuid";
            this.colParentGuid.Name = "colParentGuid";
            // 
            // colDistance
            // 
            this.colDistance.FieldName = "Distance";
            this.colDistance.Name = "colDistance";
            // 
            // colInternalObjectTypeName
            // 
            this.colInternalObjectTypeName.Caption = "Type Name";
            this.colInternalObjectTypeName.FieldName = "InternalObjectTypeName";
            this.colInternalObjectTypeName.Name = "colInternalObjectTypeName";
            this.colInternalObjectTypeName.Visible = true;
            this.colInternalObjectTypeName.VisibleIndex = 0;
            // 
            // colInternalObjectTypeGuid
            // 
            this.colInternalObjectTypeGuid.FieldName = "InternalObjectTypeGuid";
            this.colInternalObjectTypeGuid.Name = "colInternalObjectTypeGuid";
            // 
            // colAltitude
            // 
            this.colAltitude.FieldName = "Altitude";
            this.colAltitude.Name = "colAltitude";
            // 
            // colLatitude
            // 
            this.colLatitude.FieldName = "Latitude";
            this.colLatitude.Name = "colLatitude";
            // 
            // colLongitude
            // 
            this.colLongitude.FieldName = "Longitude";
            this.colLongitude.Name = "colLongitude";
            // 
            // colDateTimeStamp
            // 
            this.colDateTimeStamp.FieldName = "DateTimeStamp";
            this.colDateTimeStamp.Name = "colDateTimeStamp";
            this.colDateTimeStamp.Visible = true;
            this.colDateTimeStamp.VisibleIndex = 1;
            // 
            // colInternalObjectGuid
            // 
            this.colInternalObjectGuid.FieldName = "InternalObjectGuid";
            this.colInternalObjectGuid.Name = "colInternalObjectGuid";
            this.colInternalObjectGuid.Visible = true;
            this.colInternalObjectGuid.VisibleIndex = 2;
            // 
            // colDataObjectType
            // 
            this.colDataObjectType.FieldName = "DataObjectType";
            this.colDataObjectType.Name = "colDataObjectType";
            // 
            // colObjectInstance
            // 
            this.colObjectInstance.FieldName = "ObjectInstance";
            this.colObjectInstance.Name = "colObjectInstance";
            // 
            // colPrimarySortValue
            // 
            this.colPrimarySortValue.FieldName = "PrimarySortValue";
            this.colPrimarySortValue.Name = "colPrimarySortValue";
            // 
            // colCreatedDateTime
            // 
            this.colCreatedDateTime.FieldName = "CreatedDateTime";
            this.colCreatedDateTime.Name = "colCreatedDateTime";
            // 
            // colLastModifiedDateTime
            // 
            this.colLastModifiedDateTime.FieldName = "LastModifiedDateTime";
            this.colLastModifiedDateTime.Name = "colLastModifiedDateTime";
            this.colLastModifiedDateTime.Visible = true;
            this.colLastModifiedDateTime.VisibleIndex = 3;
            // 
            // colCreatedBySystemUserGuid
            // 
            this.colCreatedBySystemUserGuid.FieldName = "CreatedBySystemUserGuid";
            this.colCreatedBySystemUserGuid.Name = "colCreatedBySystemUserGuid";
            // 
            // colLastModifiedBySystemUserGuid
            // 
            this.colLastModifiedBySystemUserGuid.FieldName = "LastModifiedBySystemUserGuid";
            this.colLastModifiedBySystemUserGuid.Name = "colLastModifiedBySystemUserGuid";
            // 
            // colImageGuid
            // 
            this.colImageGuid.FieldName = "ImageGuid";
            this.colImageGuid.Name = "colImageGuid";
            // 
            // colSecondaryImageGuid
            // 
            this.colSecondaryImageGuid.FieldName = "SecondaryImageGuid";
            this.colSecondaryImageGuid.Name = "colSecondaryImageGuid";
            // 
            // colObjectDescriptor1
            // 
            this.colObjectDescriptor1.FieldName = "ObjectDescriptor1";
            this.colObjectDescriptor1.Name = "colObjectDescriptor1";
            this.colObjectDescriptor1.Visible = true;
            this.colObjectDescriptor1.VisibleIndex = 4;
            // 
            // colObjectDescriptor2
            // 
            this.colObjectDescriptor2.FieldName = "ObjectDescriptor2";
            this.colObjectDescriptor2.Name = "colObjectDescriptor2";
            this.colObjectDescriptor2.Visible = true;
            this.colObjectDescriptor2.VisibleIndex = 5;
            // 
            // colObjectDescriptor3
            // 
            this.colObjectDescriptor3.FieldName = "ObjectDescriptor3";
            this.colObjectDescriptor3.Name = "colObjectDescriptor3";
            this.colObjectDescriptor3.Visible = true;
            this.colObjectDescriptor3.VisibleIndex = 6;
            // 
            // colObjectDescriptor4
            // 
            this.colObjectDescriptor4.FieldName = "ObjectDescriptor4";
            this.colObjectDescriptor4.Name = "colObjectDescriptor4";
            this.colObjectDescriptor4.Visible = true;
            this.colObjectDescriptor4.VisibleIndex = 7;
            // 
            // colObjectDescriptor5
            // 
            this.colObjectDescriptor5.FieldName = "ObjectDescriptor5";
            this.colObjectDescriptor5.Name = "colObjectDescriptor5";
            this.colObjectDescriptor5.Visible = true;
            this.colObjectDescriptor5.VisibleIndex = 8;
            // 
            // colObjectDescriptor6
            // 
            this.colObjectDescriptor6.FieldName = "ObjectDescriptor6";
            this.colObjectDescriptor6.Name = "colObjectDescriptor6";
            this.colObjectDescriptor6.Visible = true;
            this.colObjectDescriptor6.VisibleIndex = 9;
            // 
            // colObjectDescriptor7
            // 
            this.colObjectDescriptor7.FieldName = "ObjectDescriptor7";
            this.colObjectDescriptor7.Name = "colObjectDescriptor7";
            this.colObjectDescriptor7.Visible = true;
            this.colObjectDescriptor7.VisibleIndex = 10;
            // 
            // colObjectDescriptor8
            // 
            this.colObjectDescriptor8.FieldName = "ObjectDescriptor8";
            this.colObjectDescriptor8.Name = "colObjectDescriptor8";
            this.colObjectDescriptor8.Visible = true;
            this.colObjectDescriptor8.VisibleIndex = 11;
            // 
            // colTileID
            // 
            this.colTileID.FieldName = "TileID";
            this.colTileID.Name = "colTileID";
            // 
            // colSequenceNumber
            // 
            this.colSequenceNumber.FieldName = "SequenceNumber";
            this.colSequenceNumber.Name = "colSequenceNumber";
            // 
            // colStatus
            // 
            this.colStatus.FieldName = "Status";
            this.colStatus.Name = "colStatus";
            this.colStatus.Visible = true;
            this.colStatus.VisibleIndex = 12;
            // 
            // colAggregateCount
            // 
            this.colAggregateCount.FieldName = "AggregateCount";
            this.colAggregateCount.Name = "colAggregateCount";
            // 
            // colAggregateStatus
            // 
            this.colAggregateStatus.FieldName = "AggregateStatus";
            this.colAggregateStatus.Name = "colAggregateStatus";
            // 
            // colAggregateCreatedByDeviceId
            // 
            this.colAggregateCreatedByDeviceId.FieldName = "AggregateCreatedByDeviceId";
            this.colAggregateCreatedByDeviceId.Name = "colAggregateCreatedByDeviceId";
            // 
            // colAggregateCreatedBySystemUserGuid
            // 
            this.colAggregateCreatedBySystemUserGuid.FieldName = "AggregateCreatedBySystemUserGuid";
            this.colAggregateCreatedBySystemUserGuid.Name = "colAggregateCreatedBySystemUserGuid";
            // 
            // colAggregateCreatedDateTime
            // 
            this.colAggregateCreatedDateTime.FieldName = "AggregateCreatedDateTime";
            this.colAggregateCreatedDateTime.Name = "colAggregateCreatedDateTime";
            // 
            // colAggregateLastModifiedByDeviceId
            // 
            this.colAggregateLastModifiedByDeviceId.FieldName = "AggregateLastModifiedByDeviceId";
            this.colAggregateLastModifiedByDeviceId.Name = "colAggregateLastModifiedByDeviceId";
            // 
            // colAggregateLastModifiedBySystemUserGuid
            // 
            this.colAggregateLastModifiedBySystemUserGuid.FieldName = "AggregateLastModifiedBySystemUserGuid";
            this.colAggregateLastModifiedBySystemUserGuid.Name = "colAggregateLastModifiedBySystemUserGuid";
            // 
            // colAggregateLastModifiedDateTime
            // 
            this.colAggregateLastModifiedDateTime.FieldName = "AggregateLastModifiedDateTime";
            this.colAggregateLastModifiedDateTime.Name = "colAggregateLastModifiedDateTime";
            // 
            // colInternalDocumentBytes
            // 
            this.colInternalDocumentBytes.FieldName = "InternalDocumentBytes";
            this.colInternalDocumentBytes.Name = "colInternalDocumentBytes";
            // 
            // colInternalDocument
            // 
            this.colInternalDocument.FieldName = "InternalDocument";
            this.colInternalDocument.Name = "colInternalDocument";
            // 
            // colIndexedParamsLong
            // 
            this.colIndexedParamsLong.FieldName = "IndexedParamsLong";
            this.colIndexedParamsLong.Name = "colIndexedParamsLong";
            // 
            // colIndexedParamsString
            // 
            this.colIndexedParamsString.FieldName = "IndexedParamsString";
            this.colIndexedParamsString.Name = "colIndexedParamsString";
            // 
            // colIndexedParamsStringMulti
            // 
            this.colIndexedParamsStringMulti.FieldName = "IndexedParamsStringMulti";
            this.colIndexedParamsStringMulti.Name = "colIndexedParamsStringMulti";
            // 
            // colIndexedParamsDouble
            // 
            this.colIndexedParamsDouble.FieldName = "IndexedParamsDouble";
            this.colIndexedParamsDouble.Name = "colIndexedParamsDouble";
            // 
            // colIndexedParamsDateTime
            // 
            this.colIndexedParamsDateTime.FieldName = "IndexedParamsDateTime";
            this.colIndexedParamsDateTime.Name = "colIndexedParamsDateTime";
            // 
            // colQOVersion
            // 
            this.colQOVersion.FieldName = "QOVersion";
            this.colQOVersion.Name = "colQOVersion";
            // 
            // colID
            // 
            this.colID.FieldName = "ID";
            this.colID.Name = "colID";
            // 
            // colActive
            // 
            this.colActive.FieldName = "Active";
            this.colActive.Name = "colActive";
            // 
            // colGuid
            // 
            this.colGuid.FieldName = "Guid";
            this.colGuid.Name = "colGuid";
            this.colGuid.Visible = true;
            this.colGuid.VisibleIndex = 13;
            // 
            // colRowVersion
            // 
            this.colRowVersion.FieldName = "RowVersion";
            this.colRowVersion.Name = "colRowVersion";
            // 
            // colLastCacheIdentifier
            // 
            this.colLastCacheIdentifier.FieldName = "LastCacheIdentifier";
            this.colLastCacheIdentifier.Name = "colLastCacheIdentifier";
            // 
            // colModifyState
            // 
            this.colModifyState.FieldName = "ModifyState";
            this.colModifyState.Name = "colModifyState";
            // 
            // colIncrementalPerist
            // 
            this.colIncrementalPerist.FieldName = "IncrementalPerist";
            this.colIncrementalPerist.Name = "colIncrementalPerist";
            // 
            // colQueuePriority
            // 
            this.colQueuePriority.FieldName = "QueuePriority";
            this.colQueuePriority.Name = "colQueuePriority";
            // 
            // colIntegrationInfo
            // 
            this.colIntegrationInfo.FieldName = "IntegrationInfo";
            this.colIntegrationInfo.Name = "colIntegrationInfo";
            // 
            // frmQueryResultSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(716, 488);
            this.Controls.Add(this.layoutControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmQueryResultSelect";
            this.Text = "Results";
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.queryResultBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl m_grid;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridView;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.SimpleButton m_cmdCancel;
        private DevExpress.XtraEditors.SimpleButton m_cmdSelect;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private System.Windows.Forms.BindingSource queryResultBindingSource;
        private GridColumn colName;
        private GridColumn colDescription;
        private GridColumn colParentGuid;
        private GridColumn colDistance;
        private GridColumn colInternalObjectTypeName;
        private GridColumn colInternalObjectTypeGuid;
        private GridColumn colAltitude;
        private GridColumn colLatitude;
        private GridColumn colLongitude;
        private GridColumn colDateTimeStamp;
        private GridColumn colInternalObjectGuid;
        private GridColumn colDataObjectType;
        private GridColumn colObjectInstance;
        private GridColumn colPrimarySortValue;
        private GridColumn colCreatedDateTime;
        private GridColumn colLastModifiedDateTime;
        private GridColumn colCreatedBySystemUserGuid;
        private GridColumn colLastModifiedBySystemUserGuid;
        private GridColumn colImageGuid;
        private GridColumn colSecondaryImageGuid;
        private GridColumn colObjectDescriptor1;
        private GridColumn colObjectDescriptor2;
        private GridColumn colObjectDescriptor3;
        private GridColumn colObjectDescriptor4;
        private GridColumn colObjectDescriptor5;
        private GridColumn colObjectDescriptor6;
        private GridColumn colObjectDescriptor7;
        private GridColumn colObjectDescriptor8;
        private GridColumn colTileID;
        private GridColumn colSequenceNumber;
        private GridColumn colStatus;
        private GridColumn colAggregateCount;
        private GridColumn colAggregateStatus;
        private GridColumn colAggregateCreatedByDeviceId;
        private GridColumn colAggregateCreatedBySystemUserGuid;
        private GridColumn colAggregateCreatedDateTime;
        private GridColumn colAggregateLastModifiedByDeviceId;
        private GridColumn colAggregateLastModifiedBySystemUserGuid;
        private GridColumn colAggregateLastModifiedDateTime;
        private GridColumn colInternalDocumentBytes;
        private GridColumn colInternalDocument;
        private GridColumn colIndexedParamsLong;
        private GridColumn colIndexedParamsString;
        private GridColumn colIndexedParamsStringMulti;
        private GridColumn colIndexedParamsDouble;
        private GridColumn colIndexedParamsDateTime;
        private GridColumn colQOVersion;
        private GridColumn colID;
        private GridColumn colActive;
        private GridColumn colGuid;
        private GridColumn colRowVersion;
        private GridColumn colLastCacheIdentifier;
        private GridColumn colModifyState;
        private GridColumn colIncrementalPerist;
        private GridColumn colQueuePriority;
        private GridColumn colIntegrationInfo;
    }
}
