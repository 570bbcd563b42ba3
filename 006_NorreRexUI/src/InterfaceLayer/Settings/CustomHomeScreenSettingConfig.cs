/*
 * Shows a modal form where the user picks and orders home-screen entries in a PriorityList, and on
 * OK converts the ordered list into a ScreenEntrySet. The first constructor fills the pool of
 * options from ScreenEntryTypes and attaches per-type add and edit handlers through SetListeners.
 * The second constructor chains to it, then preloads an existing set as the prioritized items.
 * Each handler opens a selection or naming dialog, builds a typed ScreenEntry and stores it in the
 * list item's InternalObject, or sets e.Cancel when a dialog is dismissed. Until a handler runs,
 * an item's InternalObject is just the entry-type string, so the OK handler accepts both shapes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.Objects.ScreenEntries;
using NorreRex.UI.InterfaceLayer.DialogBoxes;
using NorreRex.UI.Objects;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

namespace NorreRex.UI.InterfaceLayer.Settings
{
  public class CustomHomeScreenSettingConfig : System.Windows.Forms.Form
  {
    /// <summary>
    /// Signature for a host-supplied report request picker; this form passes true as the first
    /// argument and itself as owner, and treats a null result as the user backing out.
    /// </summary>
    public delegate ReportRenderRequest ShowReportRequestDialog(bool _incompleteRequest, IWin32Window _owner);

    /// <summary>
    /// Static, so one picker is shared by every instance; while it is null, adding or editing a
    /// RequestSpecificReport entry is always cancelled.
    /// </summary>
    public static ShowReportRequestDialog ReportRequestDialogDelegate;

    /// <summary>
    /// Holds both the pool of available options and the user's ordered selection; the OK handler
    /// reads only PrioritizedListItems.
    /// </summary>
    private PriorityList m_priorityList;
    private Client m_client;

    private IContainer components;
    private LayoutControl layoutControl1;
    private LayoutControlGroup layoutControlGroup1;
    private SimpleButton m_cmdCancel;
    private SimpleButton m_cmdOk;
    private LayoutControlItem layoutControlItem2;
    private LayoutControlItem layoutControlItem3;
    private EmptySpaceItem emptySpaceItem1;
    private PanelControl m_mainPanel;
    private LayoutControlItem layoutControlItem4;

    /// <summary>
    /// Filled only by the OK handler; after Cancel it keeps whatever value it had before, null
    /// unless the caller set it.
    /// </summary>
    public ScreenEntrySet ScreenEntrySet { get; set; }

    public CustomHomeScreenSettingConfig(Client _client, String _settingName)
    {
      InitializeComponent();
      m_client = _client;

      // load the assets for the clients so the dialog boxes are fast.
      MobileCoreController.GetInstance().PartyManager.IndexClientWithAssets(m_client, false);

      var items = new List<PriorityListItem>();
      // Runtime-only types are the default; e.g. "UI_SPD_HOME_ENTRIES" gets the runtime-only list
      // while "UI_SPD_HOME_ENTRIES_AN" or "_IOS" gets every type.
      bool runtimeOnly = true;
      if (_settingName == "UI_SPD_HOME_ENTRIES_AN" || _settingName == "UI_SPD_HOME_ENTRIES_IOS")
      {
        runtimeOnly = false;
      }

      foreach (var entryType in ScreenEntryTypes.GetAll(runtimeOnly))
      {
        // InternalObject starts as the raw entry-type string; a handler later replaces it with a
        // ScreenEntry subclass once the user completes the dialogs.
        PriorityListItem listItem = new PriorityListItem()
        {
          DisplayText = ScreenEntryTypes.GetDisplayName(entryType),
          InternalObject = entryType
        };

        //If the entry type isn't excluded, we can add it to our possible options
        if (!SetListeners(_settingName, entryType, listItem))
        {
          items.Add(listItem);
        }        
      }

      // Built here so the chained constructor can call SetPrioritizedListItems on it afterwards;
      // the list is docked to fill the main panel.
      m_priorityList = new PriorityList(items);

      m_priorityList.Dock = DockStyle.Fill;
      m_mainPanel.Controls.Add(m_priorityList);
    }

    /// <summary>
    /// Runs the first constructor first, so the option pool and client assets are ready before
    /// existing entries are loaded.
    /// </summary>
    public CustomHomeScreenSettingConfig(Client m_client, ScreenEntrySet _entrySet, String _settingName)
      : this(m_client, _settingName)
    {
      var newItems = new List<PriorityListItem>();
      PriorityListItem newListItem;

      foreach (var screenEntry in _entrySet.ScreenEntries)
      {
        // Saved entries already are ScreenEntry objects, so their items show GetDisplayName rather
        // than the type's display name.
        newListItem = getPriorityListItem(screenEntry);

        // The return value is ignored here, so a saved ReportRequestList entry stays in the
        // prioritized list even on the screen that excludes it from the option pool.
        SetListeners(_settingName, screenEntry.EntryType, newListItem);

        newItems.Add(newListItem);
      }

      m_priorityList.SetPrioritizedListItems(newItems);
    }

    /// <summary>
    /// Attaches the add and edit handlers that match entryType and returns true only for
    /// ReportRequestList under "UI_SPD_HOME_ENTRIES", meaning the item should be left out. Spacer
    /// and unmatched types get no handlers and keep their string InternalObject.
    /// </summary>
    private bool SetListeners(String _settingName, String entryType, PriorityListItem listItem)
    {
      if (entryType != "Spacer")
      {
        if (entryType == "RunSavedAssetQuery")
        {
          listItem.ItemAdded += listItem_SavedAssetQueryAdded;
        }
        else if (entryType == "RunSavedInspQuery")
        {
          listItem.ItemAdded += listItem_SavedInspectionQueryAdded;
        }
        else if (entryType == "RunSavedFormQuery")
        {
          listItem.ItemAdded += listItem_SavedFormQueryAdded;
        }
        else if (entryType == "ExecutePath")
        {
          listItem.ItemAdded += listItem_ExecutePathAdded;
          listItem.ItemEdited += listItem_ExecutePathEdited;
        }
        else if (entryType == "CreateAssetSpecific")
        {
          listItem.ItemAdded += listItem_CreateBaseAssetAdded;
          listItem.ItemEdited += listItem_CreateBaseAssetEdited;
        }
        else if (entryType == "RequestSpecificReport")
        {
          listItem.ItemAdded += listItem_RequestSpecificReportAdded;
          listItem.ItemEdited += listItem_RequestSpecificReportEdited;
        }
        else if (entryType == "ReportFilteredRequestList")
        {
          // One handler serves both add and edit; it tells them apart by whether InternalObject is
          // already a ScreenEntryFilteredReport.
          listItem.ItemAdded += listItem_ReportCustomRequestList;
          listItem.ItemEdited += listItem_ReportCustomRequestList;
        }
        else if (entryType == "ReportRequestList")
        {
          if (_settingName == "UI_SPD_HOME_ENTRIES")
          {
            //we do not allow ReportRequestList on the configurable home screen.
            return true;
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Prefills the name from an existing ScreenEntry; otherwise it builds a fresh active entry
    /// from the type string and opens an empty name dialog.
    /// </summary>
    private void listItem_ItemEdited(object sender, UI.ControlLayer.EventArgs.PriorityListItemEventArgs e)
    {
      frmSingleStringDialog stringDialog;
      ScreenEntry entry;

      if (e.ListItem.InternalObject is ScreenEntry)
      {
        entry = e.ListItem.InternalObject as ScreenEntry;
        stringDialog = new frmSingleStringDialog("Enter Name", "Enter Name", entry.Text);
      }
      else
      {
        entry = new ScreenEntry { Active = true, EntryType = e.ListItem.InternalObject as string };
        stringDialog = new frmSingleStringDialog("Enter Name", "Enter Name");
      }
      handleNameUpdate(stringDialog, e, entry);
    }

    /// <summary>
    /// Always starts from a new entry of the item's type, whether the item held a string or a
    /// ScreenEntry.
    /// </summary>
    private void listItem_ItemAdded(object sender, UI.ControlLayer.EventArgs.PriorityListItemEventArgs e)
    {
      String entryType;
      if (e.ListItem.InternalObject is ScreenEntry)
      {
        entryType = (e.ListItem.InternalObject as ScreenEntry).EntryType;
      }
      else
      {
        entryType = e.ListItem.InternalObject as String;
      }

      frmSingleStringDialog singleStringDialog = new frmSingleStringDialog("Enter Name", "Enter Name");
      ScreenEntry _screenEntry = new ScreenEntry { Active = true, EntryType = entryType };

      handleNameUpdate(singleStringDialog, e, _screenEntry);
    }

    /// <summary>
    /// On OK, writes the typed name into the entry, stores the entry on the item and returns true.
    /// On any other result it sets e.Cancel and returns false, so callers can skip their own
    /// updates.
    /// </summary>
    private bool handleNameUpdate(frmSingleStringDialog singleStringDialog, NorreRex.UI.ControlLayer.EventArgs.PriorityListItemEventArgs e, ScreenEntry _screenEntry)
    {
      if (singleStringDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
      {
        _screenEntry.Text = singleStringDialog.Value;

        e.ListItem.InternalObject = _screenEntry;
        e.ListItem.DisplayText = _screenEntry.GetDisplayName();

        return true;
      }
      else
      {
        e.Cancel = true;
        return false;
      }
    }

    private void listItem_SavedAssetQueryAdded(object sender, NorreRex.UI.ControlLayer.EventArgs.PriorityListItemEventArgs e)
    {
      SavedQuery(e, "RunSavedAssetQuery");
    }

    private void listItem_SavedFormQueryAdded(object sender, NorreRex.UI.ControlLayer.EventArgs.PriorityListItemEventArgs e)
    {
      SavedQuery(e, "RunSavedFormQuery");
    }

    /// <summary>
    /// Any type other than the asset or form query types falls through to the inspection filter.
    /// The first selected query's name becomes the default text shown in the name dialog.
    /// Dismissing either dialog cancels the item: this method handles the query picker,
    /// handleNameUpdate handles the name dialog.
    /// </summary>
    private void SavedQuery(NorreRex.UI.ControlLayer.EventArgs.PriorityListItemEventArgs e, String _entryType)
    {
      frmSelectQuery selectQueryform = new frmSelectQuery();

      selectQueryform.LoadClient(m_client);

      //filter the query list down to the queries of the entry type
      if (_entryType == "RunSavedAssetQuery")
      {
        selectQueryform.ViewOnlyAssetQueries();
      }
      else if (_entryType == "RunSavedFormQuery")
      {
        selectQueryform.ViewOnlyFormQueries();
      }
      else
      {
        selectQueryform.ViewOnlyInspectionQueries();
      }

      if (selectQueryform.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
      {
        var _screenEntry = new ScreenEntryQuery
        {
          Active = true,
          EntryType = _entryType,
          Text = selectQueryform.SelectedQueries[0].Name,
          Queries = selectQueryform.SelectedQueries
        };

        //display the name dialog
        frmSingleStringDialog singleStringDialog = new frmSingleStringDialog("Enter Name", "Enter Name", _screenEntry.Text);

        if (handleNameUpdate(singleStringDialog, e, _screenEntry))
        {
          e.ListItem.InternalObject = _screenEntry;
          e.ListItem.DisplayText = _screenEntry.GetDisplayName();
        }
      }
      else
      {
        e.Cancel = true;
      }
    }

    private void listItem_SavedInspectionQueryAdded(object sender, NorreRex.UI.ControlLayer.EventArgs.PriorityListItemEventArgs e)
    {
      SavedQuery(e, "RunSavedInspQuery");
    }

    private void listItem_RequestSpecificReportAdded(object _sender, NorreRex.UI.ControlLayer.EventArgs.PriorityListItemEventArgs _e)
    {
      EditRequestSpecificReport(_e);
    }

    private void listItem_RequestSpecificReportEdited(object _sender, NorreRex.UI.ControlLayer.EventArgs.PriorityListItemEventArgs _e)
    {
      EditRequestSpecificReport(_e);
    }

    /// <summary>
    /// Serves both add and edit and always asks for a new request rather than reading the existing
    /// entry. It cancels when no picker is registered, when the picker returns null, or when the
    /// name dialog is dismissed.
    /// </summary>
    private void EditRequestSpecificReport(NorreRex.UI.ControlLayer.EventArgs.PriorityListItemEventArgs _e)
    {
      if (ReportRequestDialogDelegate != null)
      {
        ReportRenderRequest item = ReportRequestDialogDelegate.Invoke(true, this);

        if (item != null)
        {
          var _screenEntry = new ScreenEntryReportRequest
          {
            Active = true,
            EntryType = "RequestSpecificReport",
            Text = item.ReportName,
            Requests = new List<ReportRenderRequest>() { item }
          };

          //display the name dialog
          frmSingleStringDialog singleStringDialog = new frmSingleStringDialog("Enter Name", "Enter Name", _screenEntry.Text);

          if (handleNameUpdate(singleStringDialog, _e, _screenEntry))
          {
            _e.ListItem.InternalObject = _screenEntry;
            _e.ListItem.DisplayText = _screenEntry.GetDisplayName();
          }
        }
        else
        {
          _e.Cancel = true;
        }
      }
      else
      {
        _e.Cancel = true;
      }
    }

    private void listItem_CreateBaseAssetAdded(object _sender, UI.ControlLayer.EventArgs.PriorityListItemEventArgs _e)
    {
      CreateBaseAsset(_e);
    }

    private void listItem_CreateBaseAssetEdited(object _sender, UI.ControlLayer.EventArgs.PriorityListItemEventArgs _e)
    {
      CreateBaseAsset(_e);
    }

    /// <summary>
    /// Stores the chosen base asset type's Name as the default text and its Guid as GuidValue, then
    /// asks for a display name.
    /// </summary>
    private void CreateBaseAsset(NorreRex.UI.ControlLayer.EventArgs.PriorityListItemEventArgs _e)
    {
      //pick a base asset type here
      frmSelectDocumentTypeOnly baseAssetDialog = new frmSelectDocumentTypeOnly(null, null);

      baseAssetDialog.LoadBaseNodeOnly(m_client);

      if (baseAssetDialog.ShowDialog(this) == DialogResult.OK)
      {
        var _screenEntry = new ScreenEntryCreateAsset
        {
          Active = true,
          EntryType = "CreateAssetSpecific",
          Text = baseAssetDialog.SelectedItemType.Name,
          GuidValue = baseAssetDialog.SelectedItemType.Guid
        };

        //display the name dialog
        frmSingleStringDialog singleStringDialog = new frmSingleStringDialog("Enter Name", "Enter Name", _screenEntry.Text);

        if (handleNameUpdate(singleStringDialog, _e, _screenEntry))
        {
          _e.ListItem.InternalObject = _screenEntry;
          _e.ListItem.DisplayText = _screenEntry.GetDisplayName();
        }
      }
      else
      {
        _e.Cancel = true;
      }
    }

    /// <summary>
    /// A blank two-field dialog collects the display name and the execution path.
    /// </summary>
    private void listItem_ExecutePathAdded(object sender, NorreRex.UI.ControlLayer.EventArgs.PriorityListItemEventArgs e)
    {
      //display the name dialog
      frmDoubleStringDialog doubleStringDialog = new frmDoubleStringDialog("Enter Name", "Enter Execution Path", "Execution Path");

      handleExecutePathUpdate(doubleStringDialog, e);
    }

    private void listItem_ExecutePathEdited(object sender, UI.ControlLayer.EventArgs.PriorityListItemEventArgs e)
    {
      frmDoubleStringDialog doubleStringDialog = new frmDoubleStringDialog("Enter Name", "Enter Execution Path", "Execution Path");
      // The as-cast yields null while the item still holds the type string, in which case the
      // dialog opens empty.
      ScreenEntryExecutable entry = e.ListItem.InternalObject as ScreenEntryExecutable;
      if (entry != null)
      {
        doubleStringDialog.FirstValue = entry.Text;
        doubleStringDialog.SecondValue = entry.Path;
      }

      handleExecutePathUpdate(doubleStringDialog, e);     
    }

    private void listItem_ReportCustomRequestList(object _sender, UI.ControlLayer.EventArgs.PriorityListItemEventArgs _e)
    {
      // The first option, "Picked by the user", maps to MIMETypes.ALL; each supported report
      // output type is added after it.
      List<NameValueParameter<MIMETypes>> customRequestTypes = new List<NameValueParameter<MIMETypes>>();

      //the user could pick to use the standard reporting type
      customRequestTypes.Add(new NameValueParameter<MIMETypes>("Picked by the user", MIMETypes.ALL));

      //add each supported report output type
      foreach (MIMETypes type in MIMETypeHelper.GetSupportedReportOutputMIMETypes())
      {
        customRequestTypes.Add(new NameValueParameter<MIMETypes>(MIMETypeHelper.GetMimeTypeDisplayName(type), type));
      }

      DoubleStringDropDownDialog<MIMETypes> dialog = new DoubleStringDropDownDialog<MIMETypes>("Enter Name", "Enter Report Filter Regular Expression", "Report Output Type", "Filtered Report List", customRequestTypes);

      ScreenEntryFilteredReport _screenEntry = _e.ListItem.InternalObject as ScreenEntryFilteredReport;
      if (_screenEntry != null)
      {
        dialog.FirstValue = _screenEntry.Text;
        dialog.SecondValue = _screenEntry.String;
        dialog.SelectedValue = _screenEntry.MimeType;
      }
      else
      {
        // A new entry takes the dialog's initial selection as its MIME type and is attached to the
        // item before the dialog is shown.
        _screenEntry = new ScreenEntryFilteredReport
          {
            Active = true,
            EntryType = "ReportFilteredRequestList",
            MimeType = dialog.SelectedValue
          };

        _e.ListItem.InternalObject = _screenEntry;
      }

      //display the dialog
      if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
      {
        // Text holds the name, String the filter regular expression, and MimeType the chosen
        // output type.
        _screenEntry.Text = dialog.FirstValue;
        _screenEntry.String = dialog.SecondValue;
        _screenEntry.MimeType = dialog.SelectedValue;

        _e.ListItem.DisplayText = _screenEntry.GetDisplayName();
      }
      else
      {
        _e.Cancel = true;
      }
    }

    /// <summary>
    /// Builds a new ScreenEntryExecutable on OK, replacing whatever the item held; otherwise it
    /// sets e.Cancel.
    /// </summary>
    private void handleExecutePathUpdate(frmDoubleStringDialog doubleStringDialog, NorreRex.UI.ControlLayer.EventArgs.PriorityListItemEventArgs e)
    {
      if (doubleStringDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
      {
        var _screenEntry = new ScreenEntryExecutable
        {
          Active = true,
          EntryType = "ExecutePath",
          Text = doubleStringDialog.FirstValue,
          Path = doubleStringDialog.SecondValue
        };

        e.ListItem.InternalObject = _screenEntry;
        e.ListItem.DisplayText = _screenEntry.GetDisplayName();
      }
      else
      {
        e.Cancel = true;
      }
    }

    /// <summary>
    /// Wraps a saved entry as a list item whose display text comes from the entry itself.
    /// </summary>
    private PriorityListItem getPriorityListItem(ScreenEntry _screenEntry)
    {
      return new PriorityListItem()
      {
        DisplayText = _screenEntry.GetDisplayName(),
        InternalObject = _screenEntry
      };
    }

    /// <summary>
    /// Setting DialogResult closes the modal form. A fresh set is then built in list order, and
    /// string items become plain active ScreenEntry objects. E.g. ["Spacer", a ScreenEntryQuery]
    /// gives two entries, the first with EntryType "Spacer".
    /// </summary>
    private void m_cmdOk_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.OK;
      ScreenEntrySet = new ScreenEntrySet();

      ScreenEntry _screenEntry;
      foreach (PriorityListItem item in m_priorityList.PrioritizedListItems)
      {
        if (item.InternalObject is ScreenEntry)
        {
          _screenEntry = item.InternalObject as ScreenEntry;
        }
        else
        {
          _screenEntry = new ScreenEntry { Active = true, EntryType = item.InternalObject as string };
        }
        ScreenEntrySet.ScreenEntries.Add(_screenEntry);
      }
    }

    /// <summary>
    /// Disposes the designer component container when it exists, then lets the base form release
    /// the rest.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The main panel fills the top 447x366 area, with Cancel on the left and OK on the right
    /// separated by empty space. AcceptButton and CancelButton bind Enter and Esc. Cancel carries
    /// DialogResult.Cancel, so it closes the form without building a ScreenEntrySet.
    /// </summary>
    private void InitializeComponent()
    {
      this.layoutControl1 = new LayoutControl();
      this.m_mainPanel = new PanelControl();
      this.m_cmdCancel = new SimpleButton();
      this.m_cmdOk = new SimpleButton();
      this.layoutControlGroup1 = new LayoutControlGroup();
      this.layoutControlItem2 = new LayoutControlItem();
      this.layoutControlItem3 = new LayoutControlItem();
      this.emptySpaceItem1 = new EmptySpaceItem();
      this.layoutControlItem4 = new LayoutControlItem();
      ((ISupportInitialize)(this.layoutControl1)).BeginInit();
      this.layoutControl1.SuspendLayout();
      ((ISupportInitialize)(this.m_mainPanel)).BeginInit();
      ((ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
      ((ISupportInitialize)(this.layoutControlItem2)).BeginInit();
      ((ISupportInitialize)(this.layoutControlItem3)).BeginInit();
      ((ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
      ((ISupportInitialize)(this.layoutControlItem4)).BeginInit();
      this.SuspendLayout();
      // 
      // layoutControl1
      // 
      this.layoutControl1.AllowCustomizationMenu = false;
      this.layoutControl1.Controls.Add(this.m_mainPanel);
      this.layoutControl1.Controls.Add(this.m_cmdCancel);
      this.layoutControl1.Controls.Add(this.m_cmdOk);
      this.layoutControl1.Dock = DockStyle.Fill;
      this.layoutControl1.Location = new Point(0, 0);
      this.layoutControl1.Name = "layoutControl1";
      this.layoutControl1.Root = this.layoutControlGroup1;
      this.layoutControl1.Size = new Size(471, 416);
      this.layoutControl1.TabIndex = 0;
      this.layoutControl1.Text = "layoutControl1";
      // 
      // m_mainPanel
      // 
      this.m_mainPanel.Location = new Point(12, 12);
      this.m_mainPanel.Name = "m_mainPanel";
      this.m_mainPanel.Size = new Size(447, 366);
      this.m_mainPanel.TabIndex = 6;
      // 
      // m_cmdCancel
      // 
      this.m_cmdCancel.DialogResult = DialogResult.Cancel;
      this.m_cmdCancel.Location = new Point(12, 382);
      this.m_cmdCancel.Name = "m_cmdCancel";
      this.m_cmdCancel.Size = new Size(108, 22);
      this.m_cmdCancel.StyleController = this.layoutControl1;
      this.m_cmdCancel.TabIndex = 5;
      this.m_cmdCancel.Text = "&Cancel";
      // 
      // m_cmdOk
      // 
      this.m_cmdOk.Location = new Point(358, 382);
      this.m_cmdOk.Name = "m_cmdOk";
      this.m_cmdOk.Size = new Size(101, 22);
      this.m_cmdOk.StyleController = this.layoutControl1;
      this.m_cmdOk.TabIndex = 4;
      this.m_cmdOk.Text = "&Ok";
      this.m_cmdOk.Click += new EventHandler(this.m_cmdOk_Click);
      // 
      // layoutControlGroup1
      // 
      this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
      this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      this.layoutControlGroup1.GroupBordersVisible = false;
      this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
        this.layoutControlItem2,
        this.layoutControlItem3,
        this.emptySpaceItem1,
        this.layoutControlItem4});
      this.layoutControlGroup1.Location = new Point(0, 0);
      this.layoutControlGroup1.Name = "layoutControlGroup1";
      this.layoutControlGroup1.Size = new Size(471, 416);
      this.layoutControlGroup1.Text = "layoutControlGroup1";
      this.layoutControlGroup1.TextVisible = false;
      // 
      // layoutControlItem2
      // 
      this.layoutControlItem2.Control = this.m_cmdOk;
      this.layoutControlItem2.CustomizationFormText = "layoutControlItem2";
      this.layoutControlItem2.Location = new Point(346, 370);
      this.layoutControlItem2.Name = "layoutControlItem2";
      this.layoutControlItem2.Size = new Size(105, 26);
      this.layoutControlItem2.Text = "layoutControlItem2";
      this.layoutControlItem2.TextSize = new Size(0, 0);
      this.layoutControlItem2.TextToControlDistance = 0;
      this.layoutControlItem2.TextVisible = false;
      // 
      // layoutControlItem3
      // 
      this.layoutControlItem3.Control = this.m_cmdCancel;
      this.layoutControlItem3.CustomizationFormText = "layoutControlItem3";
      this.layoutControlItem3.Location = new Point(0, 370);
      this.layoutControlItem3.Name = "layoutControlItem3";
      this.layoutControlItem3.Size = new Size(112, 26);
      this.layoutControlItem3.Text = "layoutControlItem3";
      this.layoutControlItem3.TextSize = new Size(0, 0);
      this.layoutControlItem3.TextToControlDistance = 0;
      this.layoutControlItem3.TextVisible = false;
      // 
      // emptySpaceItem1
      // 
      this.emptySpaceItem1.AllowHotTrack = false;
      this.emptySpaceItem1.CustomizationFormText = "emptySpaceItem1";
      this.emptySpaceItem1.Location = new Point(112, 370);
      this.emptySpaceItem1.Name = "emptySpaceItem1";
      this.emptySpaceItem1.Size = new Size(234, 26);
      this.emptySpaceItem1.Text = "emptySpaceItem1";
      this.emptySpaceItem1.TextSize = new Size(0, 0);
      // 
      // layoutControlItem4
      // 
      this.layoutControlItem4.Control = this.m_mainPanel;
      this.layoutControlItem4.CustomizationFormText = "layoutControlItem4";
      this.layoutControlItem4.Location = new Point(0, 0);
      this.layoutControlItem4.Name = "layoutControlItem4";
      this.layoutControlItem4.Size = new Size(451, 370);
      this.layoutControlItem4.Text = "layoutControlItem4";
      this.layoutControlItem4.TextSize = new Size(0, 0);
      this.layoutControlItem4.TextToControlDistance = 0;
      this.layoutControlItem4.TextVisible = false;
      // 
      // CustomHomeScreenSettingConfig
      // 
      this.AcceptButton = this.m_cmdOk;
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.CancelButton = this.m_cmdCancel;
      this.ClientSize = new Size(471, 416);
      this.Controls.Add(this.layoutControl1);
      this.MinimizeBox = false;
      this.Name = "CustomHomeScreenSettingConfig";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = "Custom Home Screen Configuration";
      ((ISupportInitialize)(this.layoutControl1)).EndInit();
      this.layoutControl1.ResumeLayout(false);
      ((ISupportInitialize)(this.m_mainPanel)).EndInit();
      ((ISupportInitialize)(this.layoutControlGroup1)).EndInit();
      ((ISupportInitialize)(this.layoutControlItem2)).EndInit();
      ((ISupportInitialize)(this.layoutControlItem3)).EndInit();
      ((ISupportInitialize)(this.emptySpaceItem1)).EndInit();
      ((ISupportInitialize)(this.layoutControlItem4)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
