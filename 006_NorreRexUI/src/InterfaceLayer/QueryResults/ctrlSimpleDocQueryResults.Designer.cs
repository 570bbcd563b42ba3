namespace NorreRex.UI.InterfaceLayer.QueryResults
{
   partial class ctrlSimpleDocQueryResults
   {
      private System.ComponentModel.IContainer components = null;

      protected override void Dispose(bool disposing)
      {
         if (disposing && (this.components != null))
         {
            this.components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Component Designer generated code

      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         this.m_gcResults = new DevExpress.XtraGrid.GridControl();
         this.queryResultBindingSource1 = new System.Windows.Forms.BindingSource(this.components);
         this.m_gridview = new DevExpress.XtraGrid.Views.Grid.GridView();
         this.colSelected = new DevExpress.XtraGrid.Columns.GridColumn();
         this.colRemoteResult = new DevExpress.XtraGrid.Columns.GridColumn();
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
         this.colFromLibrary = new DevExpress.XtraGrid.Columns.GridColumn();
         this.colIntegrationInfo = new DevExpress.XtraGrid.Columns.GridColumn();
         ((System.ComponentModel.ISupportInitialize)(this.m_gcResults)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.queryResultBindingSource1)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_gridview)).BeginInit();
         this.SuspendLayout();
         // 
         // m_gcResults
         // 
         this.m_gcResults.Cursor = System.Windows.Forms.Cursors.Default;
         this.m_gcResults.DataSource = this.queryResultBindingSource1;
         this.m_gcResults.Dock = System.Windows.Forms.DockStyle.Fill;
         this.m_gcResults.Location = new System.Drawing.Point(0, 0);
         this.m_gcResults.MainView = this.m_gridview;
         this.m_gcResults.Name = "m_gcResults";
         this.m_gcResults.Size = new System.Drawing.Size(1266, 500);
         this.m_gcResults.TabIndex = 0;
         this.m_gcResults.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridview});
         // 
         // queryResultBindingSource1
         // 
         this.queryResultBindingSource1.DataSource = typeof(QueryResult);
         // 
         // m_gridview
         // 
         this.m_gridview.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colSelected,
            this.colRemoteResult,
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
            this.colFromLibrary,
            this.colIntegrationInfo});
         this.m_gridview.GridControl = this.m_gcResults;
         this.m_gridview.Name = "m_gridview";
         // 
         // colSelected
         // 
         this.colSelected.FieldName = "Selected";
         this.colSelected.Name = "colSelected";
         this.colSelected.Visible = true;
         this.colSelected.VisibleIndex = 0;
         // 
         // colRemoteResult
         // 
         this.colRemoteResult.FieldName = "RemoteResult";
         this.colRemoteResult.Name = "colRemoteResult";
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
         this.colInternalObjectTypeName.FieldName = "InternalObjectTypeName";
         this.colInternalObjectTypeName.Name = "colInternalObjectTypeName";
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
         // 
         // colInternalObjectGuid
         // 
         this.colInternalObjectGuid.FieldName = "InternalObjectGuid";
         this.colInternalObjectGuid.Name = "colInternalObjectGuid";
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
         this.colCreatedDateTime.Visible = true;
         this.colCreatedDateTime.VisibleIndex = 5;
         // 
         // colLastModifiedDateTime
         // 
         this.colLastModifiedDateTime.FieldName = "LastModifiedDateTime";
         this.colLastModifiedDateTime.Name = "colLastModifiedDateTime";
         this.colLastModifiedDateTime.Visible = true;
         this.colLastModifiedDateTime.VisibleIndex = 6;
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
         this.colObjectDescriptor1.VisibleIndex = 1;
         // 
         // colObjectDescriptor2
         // 
         this.colObjectDescriptor2.FieldName = "ObjectDescriptor2";
         this.colObjectDescriptor2.Name = "colObjectDescriptor2";
         this.colObjectDescriptor2.Visible = true;
         this.colObjectDescriptor2.VisibleIndex = 2;
         // 
         // colObjectDescriptor3
         // 
         this.colObjectDescriptor3.FieldName = "ObjectDescriptor3";
         this.colObjectDescriptor3.Name = "colObjectDescriptor3";
         this.colObjectDescriptor3.Visible = true;
         this.colObjectDescriptor3.VisibleIndex = 3;
         // 
         // colObjectDescriptor4
         // 
         this.colObjectDescriptor4.FieldName = "ObjectDescriptor4";
         this.colObjectDescriptor4.Name = "colObjectDescriptor4";
         this.colObjectDescriptor4.Visible = true;
         this.colObjectDescriptor4.VisibleIndex = 4;
         // 
         // colObjectDescriptor5
         // 
         this.colObjectDescriptor5.FieldName = "ObjectDescriptor5";
         this.colObjectDescriptor5.Name = "colObjectDescriptor5";
         // 
         // colObjectDescriptor6
         // 
         this.colObjectDescriptor6.FieldName = "ObjectDescriptor6";
         this.colObjectDescriptor6.Name = "colObjectDescriptor6";
         // 
         // colObjectDescriptor7
         // 
         this.colObjectDescriptor7.FieldName = "ObjectDescriptor7";
         this.colObjectDescriptor7.Name = "colObjectDescriptor7";
         // 
         // colObjectDescriptor8
         // 
         this.colObjectDescriptor8.FieldName = "ObjectDescriptor8";
         this.colObjectDescriptor8.Name = "colObjectDescriptor8";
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
         // colFromLibrary
         // 
         this.colFromLibrary.FieldName = "FromLibrary";
         this.colFromLibrary.Name = "colFromLibrary";
         // 
         // colIntegrationInfo
         // 
         this.colIntegrationInfo.FieldName = "IntegrationInfo";
         this.colIntegrationInfo.Name = "colIntegrationInfo";
         // 
         // ctrlSimpleDocQueryResults
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.m_gcResults);
         this.Name = "ctrlSimpleDocQueryResults";
         this.Size = new System.Drawing.Size(1266, 500);
         ((System.ComponentModel.ISupportInitialize)(this.m_gcResults)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.queryResultBindingSource1)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_gridview)).EndInit();
         this.ResumeLayout(false);
      }

      #endregion

      private DevExpress.XtraGrid.GridControl m_gcResults;
      private DevExpress.XtraGrid.Views.Grid.GridView m_gridview;
      private System.Windows.Forms.BindingSource queryResultBindingSource1;
      private DevExpress.XtraGrid.Columns.GridColumn colSelected;
      private DevExpress.XtraGrid.Columns.GridColumn colRemoteResult;
      private DevExpress.XtraGrid.Columns.GridColumn colName;
      private DevExpress.XtraGrid.Columns.GridColumn colDescription;
      private DevExpress.XtraGrid.Columns.GridColumn colParentGuid;
      private DevExpress.XtraGrid.Columns.GridColumn colDistance;
      private DevExpress.XtraGrid.Columns.GridColumn colInternalObjectTypeName;
      private DevExpress.XtraGrid.Columns.GridColumn colInternalObjectTypeGuid;
      private DevExpress.XtraGrid.Columns.GridColumn colAltitude;
      private DevExpress.XtraGrid.Columns.GridColumn colLatitude;
      private DevExpress.XtraGrid.Columns.GridColumn colLongitude;
      private DevExpress.XtraGrid.Columns.GridColumn colDateTimeStamp;
      private DevExpress.XtraGrid.Columns.GridColumn colInternalObjectGuid;
      private DevExpress.XtraGrid.Columns.GridColumn colDataObjectType;
      private DevExpress.XtraGrid.Columns.GridColumn colObjectInstance;
      private DevExpress.XtraGrid.Columns.GridColumn colPrimarySortValue;
      private DevExpress.XtraGrid.Columns.GridColumn colCreatedDateTime;
      private DevExpress.XtraGrid.Columns.GridColumn colLastModifiedDateTime;
      private DevExpress.XtraGrid.Columns.GridColumn colCreatedBySystemUserGuid;
      private DevExpress.XtraGrid.Columns.GridColumn colLastModifiedBySystemUserGuid;
      private DevExpress.XtraGrid.Columns.GridColumn colImageGuid;
      private DevExpress.XtraGrid.Columns.GridColumn colSecondaryImageGuid;
      private DevExpress.XtraGrid.Columns.GridColumn colObjectDescriptor1;
      private DevExpress.XtraGrid.Columns.GridColumn colObjectDescriptor2;
      private DevExpress.XtraGrid.Columns.GridColumn colObjectDescriptor3;
      private DevExpress.XtraGrid.Columns.GridColumn colObjectDescriptor4;
      private DevExpress.XtraGrid.Columns.GridColumn colObjectDescriptor5;
      private DevExpress.XtraGrid.Columns.GridColumn colObjectDescriptor6;
      private DevExpress.XtraGrid.Columns.GridColumn colObjectDescriptor7;
      private DevExpress.XtraGrid.Columns.GridColumn colObjectDescriptor8;
      private DevExpress.XtraGrid.Columns.GridColumn colTileID;
      private DevExpress.XtraGrid.Columns.GridColumn colSequenceNumber;
      private DevExpress.XtraGrid.Columns.GridColumn colStatus;
      private DevExpress.XtraGrid.Columns.GridColumn colAggregateCount;
      private DevExpress.XtraGrid.Columns.GridColumn colAggregateStatus;
      private DevExpress.XtraGrid.Columns.GridColumn colAggregateCreatedByDeviceId;
      private DevExpress.XtraGrid.Columns.GridColumn colAggregateCreatedBySystemUserGuid;
      private DevExpress.XtraGrid.Columns.GridColumn colAggregateCreatedDateTime;
      private DevExpress.XtraGrid.Columns.GridColumn colAggregateLastModifiedByDeviceId;
      private DevExpress.XtraGrid.Columns.GridColumn colAggregateLastModifiedBySystemUserGuid;
      private DevExpress.XtraGrid.Columns.GridColumn colAggregateLastModifiedDateTime;
      private DevExpress.XtraGrid.Columns.GridColumn colInternalDocumentBytes;
      private DevExpress.XtraGrid.Columns.GridColumn colInternalDocument;
      private DevExpress.XtraGrid.Columns.GridColumn colIndexedParamsLong;
      private DevExpress.XtraGrid.Columns.GridColumn colIndexedParamsString;
      private DevExpress.XtraGrid.Columns.GridColumn colIndexedParamsStringMulti;
      private DevExpress.XtraGrid.Columns.GridColumn colIndexedParamsDouble;
      private DevExpress.XtraGrid.Columns.GridColumn colIndexedParamsDateTime;
      private DevExpress.XtraGrid.Columns.GridColumn colQOVersion;
      private DevExpress.XtraGrid.Columns.GridColumn colID;
      private DevExpress.XtraGrid.Columns.GridColumn colActive;
      private DevExpress.XtraGrid.Columns.GridColumn colGuid;
      private DevExpress.XtraGrid.Columns.GridColumn colRowVersion;
      private DevExpress.XtraGrid.Columns.GridColumn colLastCacheIdentifier;
      private DevExpress.XtraGrid.Columns.GridColumn colModifyState;
      private DevExpress.XtraGrid.Columns.GridColumn colIncrementalPerist;
      private DevExpress.XtraGrid.Columns.GridColumn colQueuePriority;
      private DevExpress.XtraGrid.Columns.GridColumn colFromLibrary;
      private DevExpress.XtraGrid.Columns.GridColumn colIntegrationInfo;
   }
}
