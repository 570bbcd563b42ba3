namespace NorreRex.UI.InterfaceLayer.MediaManager
{
    partial class MediaManager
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MediaManager));
            this.m_lcLayout = new DevExpress.XtraLayout.LayoutControl();
            this.m_lcLayout.AllowCustomizationMenu = false;
            this.m_btnRemoveMedia = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnZoomOrig = new DevExpress.XtraEditors.SimpleButton();
            this.m_btnZoomDrawing = new DevExpress.XtraEditors.SimpleButton();
            this.m_gcMedia = new DevExpress.XtraGrid.GridControl();
            this.m_lvView = new DevExpress.XtraGrid.Views.Layout.LayoutView();
            this.m_gcName = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.layoutViewField_layoutViewColumn1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.m_gcImage = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
            this.m_editPicture = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.layoutViewField_m_gcImage = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
            this.layoutViewCard1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewCard();
            this.m_picOrig = new DevExpress.XtraEditors.PictureEdit();
            this.m_picDrawing = new DevExpress.XtraEditors.PictureEdit();
            this.m_btnAddMedia = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.m_lciDrawing = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_lciOriginal = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_lciMedia = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_lciZoomDrawing = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.m_lciZoomOrig = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.m_lcLayout)).BeginInit();
            this.m_lcLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_gcMedia)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lvView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_m_gcImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewCard1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picOrig.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picDrawing.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lciDrawing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lciOriginal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lciMedia)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lciZoomDrawing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lciZoomOrig)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // m_lcLayout
            // 
            this.m_lcLayout.Controls.Add(this.m_btnRemoveMedia);
            this.m_lcLayout.Controls.Add(this.m_btnZoomOrig);
            this.m_lcLayout.Controls.Add(this.m_btnZoomDrawing);
            this.m_lcLayout.Controls.Add(this.m_gcMedia);
            this.m_lcLayout.Controls.Add(this.m_picOrig);
            this.m_lcLayout.Controls.Add(this.m_picDrawing);
            this.m_lcLayout.Controls.Add(this.m_btnAddMedia);
            this.m_lcLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lcLayout.Location = new System.Drawing.Point(0, 0);
            this.m_lcLayout.Name = "m_lcLayout";
            this.m_lcLayout.Root = this.layoutControlGroup1;
            this.m_lcLayout.Size = new System.Drawing.Size(628, 302);
            this.m_lcLayout.TabIndex = 0;
            this.m_lcLayout.Text = "layoutControl1";
            // 
            // m_btnRemoveMedia
            // 
            this.m_btnRemoveMedia.Location = new System.Drawing.Point(525, 80);
            this.m_btnRemoveMedia.Name = "m_btnRemoveMedia";
            this.m_btnRemoveMedia.Size = new System.Drawing.Size(50, 22);
            this.m_btnRemoveMedia.StyleController = this.m_lcLayout;
            this.m_btnRemoveMedia.TabIndex = 10;
            this.m_btnRemoveMedia.Text = "Remove";
            this.m_btnRemoveMedia.ToolTip = "Removes selected media.";
            this.m_btnRemoveMedia.Click += new System.EventHandler(this.m_btnRemoveMedia_Click);
            // 
            // m_btnZoomOrig
            // 
            this.m_btnZoomOrig.Image = ((System.Drawing.Image)(resources.GetObject("m_btnZoomOrig.Image")));
            this.m_btnZoomOrig.Location = new System.Drawing.Point(463, 26);
            this.m_btnZoomOrig.MaximumSize = new System.Drawing.Size(20, 20);
            this.m_btnZoomOrig.Name = "m_btnZoomOrig";
            this.m_btnZoomOrig.Size = new System.Drawing.Size(20, 20);
            this.m_btnZoomOrig.StyleController = this.m_lcLayout;
            this.m_btnZoomOrig.TabIndex = 9;
            this.m_btnZoomOrig.ToolTip = "Zoom/Pan Image";
            this.m_btnZoomOrig.Click += new System.EventHandler(this.m_btnZoomOrig_Click);
            // 
            // m_btnZoomDrawing
            // 
            this.m_btnZoomDrawing.Image = ((System.Drawing.Image)(resources.GetObject("m_btnZoomDrawing.Image")));
            this.m_btnZoomDrawing.Location = new System.Drawing.Point(282, 26);
            this.m_btnZoomDrawing.MaximumSize = new System.Drawing.Size(20, 20);
            this.m_btnZoomDrawing.Name = "m_btnZoomDrawing";
            this.m_btnZoomDrawing.Size = new System.Drawing.Size(20, 20);
            this.m_btnZoomDrawing.StyleController = this.m_lcLayout;
            this.m_btnZoomDrawing.TabIndex = 8;
            this.m_btnZoomDrawing.ToolTip = "Zoom/Pan Image";
            this.m_btnZoomDrawing.Click += new System.EventHandler(this.m_btnZoomDrawing_Click);
            // 
            // m_gcMedia
            // 
            this.m_gcMedia.Location = new System.Drawing.Point(7, 106);
            this.m_gcMedia.MainView = this.m_lvView;
            this.m_gcMedia.Name = "m_gcMedia";
            this.m_gcMedia.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_editPicture});
            this.m_gcMedia.Size = new System.Drawing.Size(614, 189);
            this.m_gcMedia.TabIndex = 7;
            this.m_gcMedia.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_lvView});
            // 
            // m_lvView
            // 
            this.m_lvView.CardCaptionFormat = "{2}";
            this.m_lvView.CardMinSize = new System.Drawing.Size(140, 159);
            this.m_lvView.Columns.AddRange(new DevExpress.XtraGrid.Columns.LayoutViewColumn[] {
            this.m_gcName,
            this.m_gcImage});
            this.m_lvView.GridControl = this.m_gcMedia;
            this.m_lvView.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutViewField_layoutViewColumn1});
            this.m_lvView.Name = "m_lvView";
            this.m_lvView.OptionsCarouselMode.CardCount = 8;
            this.m_lvView.OptionsCarouselMode.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Low;
            this.m_lvView.OptionsCarouselMode.PitchAngle = 1.4F;
            this.m_lvView.OptionsCustomization.AllowFilter = false;
            this.m_lvView.OptionsCustomization.AllowSort = false;
            this.m_lvView.OptionsFilter.AllowColumnMRUFilterList = false;
            this.m_lvView.OptionsFilter.AllowFilterEditor = false;
            this.m_lvView.OptionsFilter.AllowMRUFilterList = false;
            this.m_lvView.OptionsItemText.TextToControlDistance = 0;
            this.m_lvView.OptionsView.AllowHotTrackFields = false;
            this.m_lvView.OptionsView.AnimationType = DevExpress.XtraGrid.Views.Base.GridAnimationType.AnimateAllContent;
            this.m_lvView.OptionsView.ShowCardExpandButton = false;
            this.m_lvView.OptionsView.ShowCardLines = false;
            this.m_lvView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.m_lvView.OptionsView.ShowHeaderPanel = false;
            this.m_lvView.OptionsView.ViewMode = DevExpress.XtraGrid.Views.Layout.LayoutViewMode.Carousel;
            this.m_lvView.TemplateCard = this.layoutViewCard1;
            this.m_lvView.CustomDrawEmptyForeground += new DevExpress.XtraGrid.Views.Base.CustomDrawEventHandler(this.m_lvView_CustomDrawEmptyForeground);
            this.m_lvView.VisibleRecordIndexChanged += new DevExpress.XtraGrid.Views.Layout.Events.LayoutViewVisibleRecordIndexChangedEventHandler(this.m_lvView_VisibleRecordIndexChanged);
            // 
            // m_gcName
            // 
            this.m_gcName.Caption = "Name";
            this.m_gcName.FieldName = "Name";
            this.m_gcName.LayoutViewField = this.layoutViewField_layoutViewColumn1;
            this.m_gcName.Name = "m_gcName";
            // 
            // layoutViewField_layoutViewColumn1
            // 
            this.layoutViewField_layoutViewColumn1.EditorPreferredWidth = 10;
            this.layoutViewField_layoutViewColumn1.Location = new System.Drawing.Point(0, 0);
            this.layoutViewField_layoutViewColumn1.Name = "layoutViewField_layoutViewColumn1";
            this.layoutViewField_layoutViewColumn1.Size = new System.Drawing.Size(138, 153);
            this.layoutViewField_layoutViewColumn1.TextSize = new System.Drawing.Size(34, 20);
            this.layoutViewField_layoutViewColumn1.TextToControlDistance = 0;
            // 
            // m_gcImage
            // 
            this.m_gcImage.Caption = "Image";
            this.m_gcImage.ColumnEdit = this.m_editPicture;
            this.m_gcImage.FieldName = "Image";
            this.m_gcImage.LayoutViewField = this.layoutViewField_m_gcImage;
            this.m_gcImage.Name = "m_gcImage";
            // 
            // m_editPicture
            // 
            this.m_editPicture.Name = "m_editPicture";
            // 
            // layoutViewField_m_gcImage
            // 
            this.layoutViewField_m_gcImage.EditorPreferredWidth = 132;
            this.layoutViewField_m_gcImage.Location = new System.Drawing.Point(0, 0);
            this.layoutViewField_m_gcImage.Name = "layoutViewField_m_gcImage";
            this.layoutViewField_m_gcImage.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutViewField_m_gcImage.Size = new System.Drawing.Size(163, 235);
            this.layoutViewField_m_gcImage.Spacing = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            this.layoutViewField_m_gcImage.TextLocation = DevExpress.Utils.Locations.Bottom;
            this.layoutViewField_m_gcImage.TextSize = new System.Drawing.Size(0, 0);
            this.layoutViewField_m_gcImage.TextToControlDistance = 0;
            this.layoutViewField_m_gcImage.TextVisible = false;
            // 
            // layoutViewCard1
            // 
            this.layoutViewCard1.CustomizationFormText = "TemplateCard";
            this.layoutViewCard1.ExpandButtonLocation = DevExpress.Utils.GroupElementLocation.AfterText;
            this.layoutViewCard1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutViewField_m_gcImage});
            this.layoutViewCard1.Name = "layoutViewCard1";
            this.layoutViewCard1.OptionsItemText.TextToControlDistance = 0;
            this.layoutViewCard1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutViewCard1.Text = "TemplateCard";
            // 
            // m_picOrig
            // 
            this.m_picOrig.Location = new System.Drawing.Point(306, 23);
            this.m_picOrig.Name = "m_picOrig";
            this.m_picOrig.Properties.ShowMenu = false;
            this.m_picOrig.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.m_picOrig.Size = new System.Drawing.Size(153, 79);
            this.m_picOrig.StyleController = this.m_lcLayout;
            this.m_picOrig.TabIndex = 5;
            this.m_picOrig.ToolTip = "To save bandwith, sometimes the original version will not be locally downloaded.";
            this.m_picOrig.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Information;
            // 
            // m_picDrawing
            // 
            this.m_picDrawing.Location = new System.Drawing.Point(107, 23);
            this.m_picDrawing.Name = "m_picDrawing";
            this.m_picDrawing.Properties.ShowMenu = false;
            this.m_picDrawing.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.m_picDrawing.Size = new System.Drawing.Size(171, 79);
            this.m_picDrawing.StyleController = this.m_lcLayout;
            this.m_picDrawing.TabIndex = 4;
            this.m_picDrawing.ToolTip = "This is the version seen on all client devices.";
            this.m_picDrawing.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Information;
            // 
            // m_btnAddMedia
            // 
            this.m_btnAddMedia.Location = new System.Drawing.Point(579, 80);
            this.m_btnAddMedia.Name = "m_btnAddMedia";
            this.m_btnAddMedia.Size = new System.Drawing.Size(42, 22);
            this.m_btnAddMedia.StyleController = this.m_lcLayout;
            this.m_btnAddMedia.TabIndex = 6;
            this.m_btnAddMedia.Text = "Add...";
            this.m_btnAddMedia.ToolTip = "Adds new media.";
            this.m_btnAddMedia.Click += new System.EventHandler(this.m_btnAddMedia_Click);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.m_lciDrawing,
            this.m_lciOriginal,
            this.m_lciMedia,
            this.emptySpaceItem3,
            this.emptySpaceItem4,
            this.layoutControlItem3,
            this.m_lciZoomDrawing,
            this.emptySpaceItem2,
            this.emptySpaceItem6,
            this.emptySpaceItem5,
            this.emptySpaceItem7,
            this.m_lciZoomOrig,
            this.layoutControlItem4,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
            this.layoutControlGroup1.Size = new System.Drawing.Size(628, 302);
            this.layoutControlGroup1.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Text = "layoutControlGroup1";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // m_lciDrawing
            // 
            this.m_lciDrawing.Control = this.m_picDrawing;
            this.m_lciDrawing.CustomizationFormText = "Working Media";
            this.m_lciDrawing.Location = new System.Drawing.Point(100, 0);
            this.m_lciDrawing.Name = "m_lciDrawing";
            this.m_lciDrawing.Size = new System.Drawing.Size(175, 99);
            this.m_lciDrawing.Text = "Working Version";
            this.m_lciDrawing.TextLocation = DevExpress.Utils.Locations.Top;
            this.m_lciDrawing.TextSize = new System.Drawing.Size(77, 13);
            // 
            // m_lciOriginal
            // 
            this.m_lciOriginal.Control = this.m_picOrig;
            this.m_lciOriginal.CustomizationFormText = "Original Media";
            this.m_lciOriginal.Location = new System.Drawing.Point(299, 0);
            this.m_lciOriginal.Name = "m_lciOriginal";
            this.m_lciOriginal.Size = new System.Drawing.Size(157, 99);
            this.m_lciOriginal.Text = "Original Version";
            this.m_lciOriginal.TextLocation = DevExpress.Utils.Locations.Top;
            this.m_lciOriginal.TextSize = new System.Drawing.Size(77, 13);
            // 
            // m_lciMedia
            // 
            this.m_lciMedia.Control = this.m_gcMedia;
            this.m_lciMedia.CustomizationFormText = "All Media";
            this.m_lciMedia.Location = new System.Drawing.Point(0, 99);
            this.m_lciMedia.Name = "m_lciMedia";
            this.m_lciMedia.Size = new System.Drawing.Size(618, 193);
            this.m_lciMedia.Text = "All Media";
            this.m_lciMedia.TextLocation = DevExpress.Utils.Locations.Top;
            this.m_lciMedia.TextSize = new System.Drawing.Size(0, 0);
            this.m_lciMedia.TextToControlDistance = 0;
            this.m_lciMedia.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.CustomizationFormText = "emptySpaceItem3";
            this.emptySpaceItem3.Location = new System.Drawing.Point(480, 0);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(138, 73);
            this.emptySpaceItem3.Text = "emptySpaceItem3";
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.CustomizationFormText = "emptySpaceItem4";
            this.emptySpaceItem4.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(100, 99);
            this.emptySpaceItem4.Text = "emptySpaceItem4";
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.m_btnAddMedia;
            this.layoutControlItem3.CustomizationFormText = "layoutControlItem3";
            this.layoutControlItem3.Location = new System.Drawing.Point(572, 73);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(46, 26);
            this.layoutControlItem3.Text = "layoutControlItem3";
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextToControlDistance = 0;
            this.layoutControlItem3.TextVisible = false;
            // 
            // m_lciZoomDrawing
            // 
            this.m_lciZoomDrawing.Control = this.m_btnZoomDrawing;
            this.m_lciZoomDrawing.CustomizationFormText = "layoutControlItem1";
            this.m_lciZoomDrawing.FillControlToClientArea = false;
            this.m_lciZoomDrawing.Location = new System.Drawing.Point(275, 19);
            this.m_lciZoomDrawing.Name = "m_lciZoomDrawing";
            this.m_lciZoomDrawing.Size = new System.Drawing.Size(24, 24);
            this.m_lciZoomDrawing.Text = "m_lciZoomDrawing";
            this.m_lciZoomDrawing.TextSize = new System.Drawing.Size(0, 0);
            this.m_lciZoomDrawing.TextToControlDistance = 0;
            this.m_lciZoomDrawing.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.CustomizationFormText = "emptySpaceItem2";
            this.emptySpaceItem2.Location = new System.Drawing.Point(275, 0);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(24, 19);
            this.emptySpaceItem2.Text = "emptySpaceItem2";
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem6
            // 
            this.emptySpaceItem6.CustomizationFormText = "emptySpaceItem6";
            this.emptySpaceItem6.Location = new System.Drawing.Point(275, 43);
            this.emptySpaceItem6.Name = "emptySpaceItem6";
            this.emptySpaceItem6.Size = new System.Drawing.Size(24, 56);
            this.emptySpaceItem6.Text = "emptySpaceItem6";
            this.emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.CustomizationFormText = "emptySpaceItem5";
            this.emptySpaceItem5.Location = new System.Drawing.Point(456, 0);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new System.Drawing.Size(24, 19);
            this.emptySpaceItem5.Text = "emptySpaceItem5";
            this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem7
            // 
            this.emptySpaceItem7.CustomizationFormText = "emptySpaceItem7";
            this.emptySpaceItem7.Location = new System.Drawing.Point(456, 43);
            this.emptySpaceItem7.Name = "emptySpaceItem7";
            this.emptySpaceItem7.Size = new System.Drawing.Size(24, 56);
            this.emptySpaceItem7.Text = "emptySpaceItem7";
            this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
            // 
            // m_lciZoomOrig
            // 
            this.m_lciZoomOrig.Control = this.m_btnZoomOrig;
            this.m_lciZoomOrig.CustomizationFormText = "layoutControlItem2";
            this.m_lciZoomOrig.FillControlToClientArea = false;
            this.m_lciZoomOrig.Location = new System.Drawing.Point(456, 19);
            this.m_lciZoomOrig.Name = "m_lciZoomOrig";
            this.m_lciZoomOrig.Size = new System.Drawing.Size(24, 24);
            this.m_lciZoomOrig.Text = "m_lciZoomOrig";
            this.m_lciZoomOrig.TextSize = new System.Drawing.Size(0, 0);
            this.m_lciZoomOrig.TextToControlDistance = 0;
            this.m_lciZoomOrig.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.m_btnRemoveMedia;
            this.layoutControlItem4.CustomizationFormText = "layoutControlItem4";
            this.layoutControlItem4.Location = new System.Drawing.Point(518, 73);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(54, 26);
            this.layoutControlItem4.Text = "layoutControlItem4";
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextToControlDistance = 0;
            this.layoutControlItem4.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.CustomizationFormText = "emptySpaceItem1";
            this.emptySpaceItem1.Location = new System.Drawing.Point(480, 73);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(38, 26);
            this.emptySpaceItem1.Text = "emptySpaceItem1";
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // MediaManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.m_lcLayout);
            this.Name = "MediaManager";
            this.Size = new System.Drawing.Size(628, 302);
            ((System.ComponentModel.ISupportInitialize)(this.m_lcLayout)).EndInit();
            this.m_lcLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_gcMedia)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lvView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_layoutViewColumn1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_m_gcImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutViewCard1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picOrig.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picDrawing.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lciDrawing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lciOriginal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lciMedia)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lciZoomDrawing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_lciZoomOrig)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl m_lcLayout;
        private DevExpress.XtraGrid.GridControl m_gcMedia;
        private DevExpress.XtraEditors.SimpleButton m_btnAddMedia;
        private DevExpress.XtraEditors.PictureEdit m_picOrig;
        private DevExpress.XtraEditors.PictureEdit m_picDrawing;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem m_lciDrawing;
        private DevExpress.XtraLayout.LayoutControlItem m_lciOriginal;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem m_lciMedia;
        private DevExpress.XtraGrid.Views.Layout.LayoutView m_lvView;
        private DevExpress.XtraGrid.Columns.LayoutViewColumn m_gcImage;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;

        System.Collections.Generic.List<NorreRex.UI.Objects.BlobWrapper> m_lBlobs;
        NorreRex.Objects.BiomeDictionary<NorreRex.Objects.BlobPointer> m_dicOrigBlobs;
        DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit m_editPicture;
        DevExpress.XtraGrid.Columns.LayoutViewColumn m_gcName;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_layoutViewColumn1;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_m_gcImage;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewCard layoutViewCard1;
        private DevExpress.XtraEditors.SimpleButton m_btnZoomDrawing;
        private DevExpress.XtraLayout.LayoutControlItem m_lciZoomDrawing;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraEditors.SimpleButton m_btnZoomOrig;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
        private DevExpress.XtraLayout.LayoutControlItem m_lciZoomOrig;
        private DevExpress.XtraEditors.SimpleButton m_btnRemoveMedia;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
    }
}
