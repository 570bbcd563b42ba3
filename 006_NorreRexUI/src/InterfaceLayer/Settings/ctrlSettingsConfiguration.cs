/*
 * Shows a tree of settings for either a party or a system user, with a detail panel beside it that
 * mirrors the focused node and lets its value or its inherit flag be edited. PopulateTree fills
 * the tree through plSettingsTree, and focusing a node fills the panel. Edits made in grid cells
 * or in panel editors are copied to the other side, to the node's SettingsTreeItem and to node
 * columns 1 (value) and 2 (Direct). The shared m_block flag keeps these echo events from
 * re-entering each other. partyObject must be set before PopulateTree, AssignSettings or
 * UndoAssignment.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorreRex.Objects;
using NorreRex.Objects.ScreenEntries;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.StyleFormatConditions;
using NorreRex.UI.Objects;
using NorreRex.Interfaces;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.UI.Helpers;
using NorreRex.UI.PresentationLayer.EDST;
using NorreRex.Controllers;
using NorreRex.Managers;
using NorreRex.UI.InterfaceLayer.HideButtons;

namespace NorreRex.UI.InterfaceLayer.Settings
{
	public class ctrlSettingsConfiguration : XtraUserControl
	{
		/// <summary>
		/// Only one of these two is used as the settings owner; when both are set, m_PartyObject
		/// wins in PopulateTree, UpdateToParentSettingValue and AssignSettings.
		/// </summary>
		private NorreRex.Objects.SystemUser m_SystemUser;
		private NorreRex.Objects.Party m_PartyObject;
		/// <summary>
		/// Set by every edit path and cleared by AssignSettings and UndoAssignment, so callers can
		/// tell whether there are unsaved changes.
		/// </summary>
		public bool m_bNodeIsDirty;
		/// <summary>
		/// Re-entrancy guard: each handler checks it is false, inverts it while it writes to the
		/// other editors, then inverts it back, so the events those writes raise do nothing.
		/// </summary>
		private bool m_block;
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraTreeList.TreeList m_tlSettingsConfig;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit m_riTextEditor;
		/// <summary>
		/// Editor with no buttons and no text entry, given to the value and Direct cells of rows
		/// that have no setting type, so those cells show nothing editable.
		/// </summary>
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit m_EmptyEditor = new RepositoryItemButtonEdit();
		private DevExpress.XtraEditors.SplitContainerControl m_splitContainer;
		private DevExpress.XtraEditors.LabelControl m_lbSettingName;
		private DevExpress.XtraEditors.LabelControl m_lbSettingType;
		private DevExpress.XtraEditors.LabelControl m_lbSettingValue;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit m_riCheckEdit;
		private System.Windows.Forms.GroupBox m_gbSettingDetail;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit m_riNumericDecimalEdit;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox m_riBoolComboEdit;
		private DevExpress.XtraEditors.CheckEdit m_cbValue;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colValue;
		private DevExpress.XtraTreeList.Columns.TreeListColumn colDirect;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit m_riTextEditReadOnly;
		private DevExpress.XtraEditors.CheckEdit m_cbDirect;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit m_riNumericIntEdit;
		private System.Windows.Forms.Label m_lblDynamicSettingType;
		private System.Windows.Forms.Label m_lblDynamicSettingName;
		private DevExpress.XtraEditors.SimpleButton m_cmdEditSetting;
		private DevExpress.XtraEditors.MemoEdit m_txtValue;
		private DevExpress.XtraEditors.LabelControl m_lbInherit;

		/// <summary>
		/// A Party goes to m_PartyObject; any other value is cast to SystemUser, so a type that is
		/// neither throws InvalidCastException, and null clears m_SystemUser.
		/// </summary>
		public NorreRex.Objects.AbstractNamedObject partyObject
		{
			set
			{
				if (value is Party)
				{
					m_PartyObject = (Party)value;
				}
				else
				{
					m_SystemUser = (SystemUser)value;
				}
			}
		}

		public ctrlSettingsConfiguration()
		{
			// m_EmptyEditor is created by its field initializer, so it can be configured before
			// InitializeComponent builds the other controls.
			m_EmptyEditor.Buttons.Clear();
			m_EmptyEditor.TextEditStyle = TextEditStyles.DisableTextEditor;
			InitializeComponent();
		}

		public void PopulateTree()
		{
            IDirectSettings hierarchyNode = null;
            if (m_PartyObject != null)
                hierarchyNode = m_PartyObject;
            else
                hierarchyNode = m_SystemUser;

            // Filled with one SettingContext.Setting entry per matching cached setting type; it
            // stays empty when no type has that context.
            List<SettingContext> contextSettings = new List<SettingContext>();
            SetContextSettings(contextSettings);

            plSettingsTree.PopulateSettingsTree(m_tlSettingsConfig, hierarchyNode, contextSettings);
            // No node is focused yet after a reload, so the panel is hidden and cleared.
            RightPanelEnabled(false);
		}

		private void SetContextSettings(List<SettingContext> _lSettingContext)
		{
			// Setting types come from the in-memory cache on the MobileCoreController singleton,
			// not from the owner.
			BiomeDictionary<SettingType> settings = MobileCoreController.GetInstance().MemoryCachedObjects.SettingTypes;
			foreach (SettingType setting in settings.Values)
			{
				// Setting is added once per matching setting type, so the list can hold the
				// same value many times.
				if (setting.SettingContext == SettingContext.Setting)
					_lSettingContext.Add(setting.SettingContext);
			}
		}

		/// <summary>
		/// Picks the in-place editor for each cell. Rows without a setting type get a read-only
		/// name and m_EmptyEditor elsewhere. For typed rows the value column is chosen by data
		/// type: Tristate uses a checkbox, long and double use the "N" numeric mask, and int uses
		/// the "D" mask. For example, an int setting's value cell gets m_riNumericIntEdit, while a
		/// string setting's value cell falls through to m_riTextEditor. Rows with a null Name get
		/// no custom editor.
		/// </summary>
		private void m_tlSettingsConfig_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
		{
			if (e.Node != null)
			{
				SettingsTreeItem _sti = m_tlSettingsConfig.GetDataRecordByNode(e.Node) as SettingsTreeItem;
				if (_sti.Name != null)
				{
					if (_sti.TypeTag == null)
					{
						if (e.Column == colName)
							e.RepositoryItem = m_riTextEditReadOnly;
						else
							e.RepositoryItem = m_EmptyEditor;
					}
					else
					{
						SettingType settingType = _sti.TypeTag as SettingType;
						Type valueType = settingType.BiomeDataType.DataType.Type;
						if ((valueType == typeof(Tristate)) && (e.Column == colValue))
						{
							e.RepositoryItem = m_riCheckEdit;
							return;
						}
						if (((valueType == typeof(long)) || (valueType == typeof(double))) && (e.Column == colValue))
						{
							e.RepositoryItem = m_riNumericDecimalEdit;
							return;
						}
						if ((valueType == typeof(int)) && (e.Column == colValue))
						{
							e.RepositoryItem = m_riNumericIntEdit;
							return;
						}
						// This test comes before the Direct and name checks, so for these settings
						// it applies to every column that is not already handled above.
						if (settingType.BiomeDataType.InputMethod is NorreRex.Objects.InputMethods.SerializedQueuedObjectInputMethod)
						{
							e.RepositoryItem = null;
							return;
						}
						if (e.Column == colDirect)
                        {
                            e.RepositoryItem = m_riCheckEdit;
                            return;
                        }
                        else if(e.Column == colName)
						{
							e.RepositoryItem = m_riTextEditReadOnly;
							return;
						}
						e.RepositoryItem = m_riTextEditor;
					}
				}
			}
		}

		private void m_tlSettingsConfig_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
		{
			if (e.Node != null)
			{
				// Inverted around the panel fill so that setting text, Checked and Direct on the
				// panel does not run the edit handlers, which would mark the tree dirty and
				// rewrite the node.
				m_block = !m_block;
				SettingsTreeItem _sti = m_tlSettingsConfig.GetDataRecordByNode(e.Node) as SettingsTreeItem;
				PopulateSettingsDetail(_sti);
				m_block = !m_block;
			}
		}

		/// <summary>
		/// Rebuilds the panel for one item. It first resets to the text layout, then swaps in the
		/// checkbox for Tristate or the Edit button for queued objects and PASSWORD_CONSTRAINT.
		/// RightPanelEnabled(true) must run first because it makes all three editors visible before
		/// the branches hide the unused ones.
		/// </summary>
		private void PopulateSettingsDetail(SettingsTreeItem _stItem)
		{
			SettingsTreeItem _sti = _stItem;

			if (_sti.TypeTag != null)
			{
				RightPanelEnabled(true);
				SettingType settingType = _sti.TypeTag as SettingType;
				Type valueType = settingType.BiomeDataType.DataType.Type;

				m_lblDynamicSettingName.Text = _stItem.Name;
				m_cbValue.Visible = false;
				m_cbValue.Enabled = false;
				m_txtValue.Visible = true;
				m_cmdEditSetting.Visible = false;

				if (valueType == typeof(Tristate))
				{
					m_txtValue.Visible = false;
					m_cmdEditSetting.Visible = false;
					m_cbValue.Visible = true;
					m_cbValue.Enabled = true;
					// The unboxing cast needs a bool in Value for Tristate settings.
					m_cbValue.Checked = (bool)_sti.Value;
				}
				else if (TypeHelper.IsNumericType(valueType))
				{
					m_txtValue.Properties.Mask.MaskType = MaskType.Numeric;
					m_txtValue.Text = (string)TypeHelper.ConvertToType(_sti.Value, typeof(string), null);
				}
				else if (valueType == typeof(QueuedObject))
				{
					m_cmdEditSetting.Visible = true;
					// The button's Tag carries the item to m_cmdEditSetting_Click, which has no
					// other way to find it.
					m_cmdEditSetting.Tag = _sti;
					m_txtValue.Visible = false;
					m_cbValue.Visible = false;
				}
                else if (settingType.Name == "PASSWORD_CONSTRAINT")
                {
                    m_cmdEditSetting.Visible = true;
                    m_cmdEditSetting.Tag = _sti;
                    m_txtValue.Visible = false;
                    m_cbValue.Visible = false;
                }
				else
				{
					m_txtValue.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
					if (_sti.Value != null)
						m_txtValue.Text = _sti.Value.ToString();
					else
						m_txtValue.Text = "";
				}
				// The type label shows the runtime type of the stored value, not the declared
				// type; a null value or any error from TypeNameHelper leaves it blank.
				try
				{
					if (_sti.Value != null)
					{
						m_lblDynamicSettingType.Text = TypeNameHelper.TypeToString(_sti.Value.GetType());
					}
					else
					{
						m_lblDynamicSettingType.Text = null;
					}
				}
				catch
				{
					m_lblDynamicSettingType.Text = null;
				}

				m_cbDirect.Checked = _sti.Direct;
			}
			else
			{
				RightPanelEnabled(false);
			}
		}

		/// <summary>
		/// Shows or hides every panel editor and label together; on disable it also clears their
		/// contents so the next setting starts blank.
		/// </summary>
		private void RightPanelEnabled(bool _enabled)
		{
			m_lblDynamicSettingName.Enabled = _enabled;
			m_lblDynamicSettingType.Enabled = _enabled;
			m_cbDirect.Enabled = _enabled;
			m_txtValue.Enabled = _enabled;
			m_cbValue.Enabled = _enabled;
			m_lblDynamicSettingName.Visible = _enabled;
			m_lblDynamicSettingType.Visible = _enabled;
			m_cbDirect.Visible = _enabled;
			m_txtValue.Visible = _enabled;
			m_cbValue.Visible = _enabled;
			m_cmdEditSetting.Visible = _enabled;
			m_lbSettingName.Visible = _enabled;
			m_lbSettingType.Visible = _enabled;
			m_lbSettingValue.Visible = _enabled;
			m_lbInherit.Visible = _enabled;

			if (!_enabled)
			{
				m_lblDynamicSettingName.Text = "";
				m_txtValue.Text = "";
				m_lblDynamicSettingType.Text = "";
				m_cbDirect.Checked = false;
				m_cbValue.Checked = false;
			}
		}

		/// <summary>
		/// Fires while a grid cell is being edited and copies the new value into the panel. A value
		/// edit makes the setting direct again by clearing the inherit flag on the panel, the item
		/// and node column 2. Ticking the Direct cell pulls the parent's value instead. The tree is
		/// marked dirty for any typed row, whatever the column.
		/// </summary>
		private void m_tlSettingsConfig_CellValueChanging(object sender, CellValueChangedEventArgs e)
		{
			if (!m_block)
			{
				m_block = !m_block;
				TreeListNode _node = e.Node;
				if (_node != null)
				{
					// update right panel and node item
					SettingsTreeItem _sti = m_tlSettingsConfig.GetDataRecordByNode(_node) as SettingsTreeItem;
					if (_sti.TypeTag != null)
					{
						m_bNodeIsDirty = true;
						SettingType settingType = _sti.TypeTag as SettingType;
						Type valueType = settingType.BiomeDataType.DataType.Type;
						if (e.Column == colValue)
						{
							if (valueType == typeof(Tristate))
								m_cbValue.Checked = (bool)e.Value;
							else if (TypeHelper.IsNumericType(valueType))
							{
								// An empty numeric entry is not copied, so the panel keeps its
								// last number while the cell is blank.
								if (!String.IsNullOrEmpty(e.Value.ToString()))
								{
									m_txtValue.Text = e.Value.ToString();
								}
							}
							else
								m_txtValue.Text = e.Value.ToString();

							m_cbDirect.Checked = false;
							_sti.Direct = false;									
							_node[2] = false;
						}
						else if (e.Column == colDirect)
						{
							if ((bool)e.Value)
								UpdateToParentSettingValue(_node);							
							else
							{
								m_cbDirect.Checked = false;
								// Node column 2 is not written here because it is the cell being
								// edited and receives the value from the grid.
								_sti.Direct = false;								
							}
						}
					}
				}
				m_block = !m_block;
			}			
		}

		/// <summary>
		/// Copies the inherited value for one node and sets its Direct flag. A party inherits from
		/// its parent party, or from the client when there is no parent or the parent is the root.
		/// A system user inherits from its own party, or from the client when it has none or
		/// belongs to the root. For example, a user whose PartyGuid equals RootPartyGuid reads the
		/// client's effective settings. Group rows, which have no SettingType, are left unchanged.
		/// </summary>
		private void UpdateToParentSettingValue(TreeListNode _node)
		{
			SettingsTreeItem _sti = m_tlSettingsConfig.GetDataRecordByNode(_node) as SettingsTreeItem;

			SettingType settingType = _sti.TypeTag as SettingType;
			if (settingType != null)
			{
				PartyManager partyManager = MobileCoreController.GetInstance().PartyManager;
				SettingManager settingManager = MobileCoreController.GetInstance().SettingManager;				
				Party parent = null;
				if (m_PartyObject != null)
				{
					if (!GuidHelper.IsNullOrEmpty(m_PartyObject.ParentPartyGuid) && m_PartyObject.ParentPartyGuid != m_PartyObject.RootPartyGuid)
						parent = partyManager.GetParty(m_PartyObject.ParentPartyGuid.Value);
					else
						parent = partyManager.GetClientLite();					
				}
				else
				{
					if (GuidHelper.IsNullOrEmpty(m_SystemUser.PartyGuid) || m_SystemUser.PartyGuid == m_SystemUser.RootPartyGuid)
						parent = partyManager.GetClientLite();					
					else
						parent = partyManager.GetParty(m_SystemUser.PartyGuid);
				}
				BiomeDictionary<Setting> settings = settingManager.GetEffectiveSettings(parent);
				// The lookup by SettingTypeGuid needs an alternative index, which is built only
				// when the returned dictionary lacks one.
				if (settings.AlternativeGuidIndexProperty == null)
					settings.SetAlternativeKeyIndex("SettingTypeGuid", false);

				Setting setting = settings.GetByAlternativeKey(settingType.Guid);
				plSettingsTree.SetSettingsTreeItemValue(setting, _sti);

				// An open in-place editor on the selected node would write its old text back over
				// the new cell value, so it is closed first and reopened afterwards.
				if(_node.Selected)
					m_tlSettingsConfig.HideEditor();

				_node[1] = _sti.Value;
				_sti.Direct = true;
				m_cbDirect.Checked = true;
				_node[2] = true;

				if (_node.Selected)
				{
					SetRightPanelValues(_sti);
					m_tlSettingsConfig.ShowEditor();
				}
			}
		}

		/// <summary>
		/// Loads only the value editors from an item, using the same type rules as
		/// CellValueChanging; the caller sets the inherit checkbox.
		/// </summary>
		private void SetRightPanelValues(SettingsTreeItem _item)
		{
			SettingType settingType = _item.TypeTag as SettingType;
			Type valueType = settingType.BiomeDataType.DataType.Type;

                if (valueType == typeof(Tristate))
                    m_cbValue.Checked = (bool)_item.Value;
                else if (TypeHelper.IsNumericType(valueType))
				{
					if (!String.IsNullOrEmpty(_item.Value.ToString()))
						m_txtValue.Text = _item.Value.ToString();
				}
                else if (_item.Value != null)               
					m_txtValue.Text = _item.Value.ToString();				
		}

		/// <summary>
		/// Copies panel text into the focused item and node. Empty text stores null. Numeric text
		/// is converted to the setting's type, and a null result leaves the previous value. Any
		/// other text is stored as is. The edit always clears the inherit flag.
		/// </summary>
		private void m_tbValue_TextChanged(object sender, EventArgs e)
		{
			try
			{
				if (!m_block)
				{
					m_block = !m_block;
					TreeListNode _node = m_tlSettingsConfig.FocusedNode;
					if (_node != null)
					{
						SettingsTreeItem _sti = m_tlSettingsConfig.GetDataRecordByNode(_node) as SettingsTreeItem;
						if (_sti.TypeTag != null)
						{
							SettingType settingType = _sti.TypeTag as SettingType;
							Type valueType = settingType.BiomeDataType.DataType.Type;

							if (String.IsNullOrEmpty(m_txtValue.Text))
							{
								_sti.Value = null;
							}
							else if (TypeHelper.IsNumericType(valueType))
							{
								object val = TypeHelper.ConvertToType(m_txtValue.Text, valueType, null);
								if(val != null)
									_sti.Value = val;
							}
							else
								_sti.Value = m_txtValue.Text;

							m_cbDirect.Checked = false;							
							_sti.Direct = false;							
							_node[2] = false;
							_node[1] = _sti.Value;
						}
					}
					m_bNodeIsDirty = true;
					m_block = !m_block;
				}
			}
			catch (Exception)
			{
				// Without this reset, an exception thrown while the guard is raised would leave
				// m_block true and silence every handler from then on.
				m_block = false;
			}
		}

		/// <summary>
		/// Ticking the panel checkbox pulls the parent value into the focused node; unticking only
		/// clears the flag and keeps the current value.
		/// </summary>
		private void m_cbDirect_EditValueChanged(object sender, EventArgs e)
		{
			if (!m_block)
			{
				m_block = !m_block;
				TreeListNode _node = m_tlSettingsConfig.FocusedNode;
				if (_node != null)
				{
					// update right panel and node item
					SettingsTreeItem _sti = m_tlSettingsConfig.GetDataRecordByNode(_node) as SettingsTreeItem;

					if (m_cbDirect.Checked)
						UpdateToParentSettingValue(_node);
					else
					{
						_node[2] = false;
						_sti.Direct = false;
					}
				}
				m_bNodeIsDirty = true;
				m_block = !m_block;
			}
		}

		/// <summary>
		/// Writes the checkbox state to the focused item and node column 1, and sets the Direct
		/// flag to true on the panel, the item and node column 2.
		/// </summary>
		private void m_cbValue_CheckedChanged(object sender, EventArgs e)
		{
			if (!m_block)
			{
				m_block = !m_block;
				TreeListNode _node = m_tlSettingsConfig.FocusedNode;
				if (_node != null)
				{
                    SettingsTreeItem _sti = m_tlSettingsConfig.GetDataRecordByNode(_node) as SettingsTreeItem;
					_sti.Value = m_cbValue.Checked;					
					m_cbDirect.Checked = true;
					_sti.Direct = true;
					_node[1] = _sti.Value;
					_node[2] = true;
				}
				m_bNodeIsDirty = true;
				m_block = !m_block;
			}
		}

		/// <summary>
		/// Walks the tree depth-first, children before parents. Only leaf nodes whose column 2
		/// holds a false bool are reloaded from the parent. Rows with a non-bool column 2 and
		/// leaves already flagged are left unchanged.
		/// </summary>
		private void ResetInherited(TreeListNodes _nodes)
		{
			foreach (TreeListNode node in _nodes)
			{
				//keep going
				ResetInherited(node.Nodes);

				if ((node[2] is bool) && (!(bool)node[2]) && (node.Nodes.Count == 0))
				{
					UpdateToParentSettingValue(node);
				}
			}
		}

		public void ExpandTree()
		{
			m_tlSettingsConfig.ExpandAll();
		}

		public void CollapseTree()
		{
			m_tlSettingsConfig.CollapseAll();
		}

		/// <summary>
		/// Invalidating the focused node and pumping messages with DoEvents lets pending grid work
		/// finish before the tree is read for saving. The save then goes to the party if one is
		/// set, otherwise to the system user.
		/// </summary>
		public void AssignSettings()
		{
			m_tlSettingsConfig.InvalidateNode(m_tlSettingsConfig.FocusedNode);
			System.Windows.Forms.Application.DoEvents();
			// apply settings here
			if (m_PartyObject != null)
				plSettingsTree.SaveChanges(m_tlSettingsConfig, m_PartyObject);
			else
				plSettingsTree.SaveChanges(m_tlSettingsConfig, m_SystemUser);

			m_bNodeIsDirty = false;
		}

		/// <summary>
		/// Reloads the tree from the owner, dropping the unsaved edits held in the tree items.
		/// </summary>
		public void UndoAssignment()
		{
			PopulateTree();
			m_bNodeIsDirty = false;
		}

		public void ResetToParentSettings()
		{
			ResetInherited(m_tlSettingsConfig.Nodes);
		}

		/// <summary>
		/// Makes the tree re-read its bound data after the items were changed outside the grid.
		/// </summary>
		public void UpdateDataSource()
		{
			m_tlSettingsConfig.RefreshDataSource();
		}

		/// <summary>
		/// Opens a dialog chosen in this order: the home-screen editor when the value is a
		/// ScreenEntrySet, the password constraint dialog, the hide-buttons editor for the two
		/// UI_SPD_HIDE_BUTTON names, and otherwise a home-screen editor with no existing set. On OK
		/// the item receives the result, and unticking m_cbDirect without the guard raises
		/// m_cbDirect_EditValueChanged when the box was ticked, which clears the node's flag and
		/// marks the tree dirty.
		/// </summary>
		private void m_cmdEditSetting_Click(object sender, EventArgs e)
		{
            if (m_cmdEditSetting.Tag is SettingsTreeItem)
            {
                SettingsTreeItem sti = m_cmdEditSetting.Tag as SettingsTreeItem;
                Client client = MobileCoreController.GetInstance().PartyManager.GetClientLite();
                SettingType settingType = sti.TypeTag as SettingType;
                if (sti.Value is ScreenEntrySet)
                {
                    ScreenEntrySet ses = sti.Value as ScreenEntrySet;
                    CustomHomeScreenSettingConfig dlg = new CustomHomeScreenSettingConfig(client, ses, sti.InternalName);

                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        sti.Value = dlg.ScreenEntrySet;
                        m_cbDirect.Checked = false;
                    }
                }
            
                else if (settingType.Name == "PASSWORD_CONSTRAINT")
                {
                    PasswordConstraintDialog pcD = new PasswordConstraintDialog();
                    // A non-string value is not passed on, so the dialog opens with its own
                    // default expression.
                    if (sti.Value != null && sti.Value is string)
                    {
                        pcD.Expression = sti.Value as string;
                    }
                    if (pcD.ShowDialog(this) == DialogResult.OK)
                    {
                        if (!m_block)
                        {
                            m_block = !m_block;
                            TreeListNode _node = m_tlSettingsConfig.FocusedNode;
                            // Only the password path writes the node cells directly; the guard
                            // keeps these writes from echoing into the panel handlers.
                            _node[2] = false;
                            _node[1] = pcD.Expression;
                            m_block = !m_block;
                        }
                       
                        sti.Value = pcD.Expression;
                        m_cbDirect.Checked = false;
                    }
   
                }

                else if ((settingType.Name == "UI_SPD_HIDE_BUTTON_AN") || (settingType.Name == "UI_SPD_HIDE_BUTTON_IOS"))
                {
                    // A value that is not a HideButtonSet is passed as null to the dialog.
                    NorreRex.UI.InterfaceLayer.HideButtons.frmEditHideButtons editHideButtonDialog = new NorreRex.UI.InterfaceLayer.HideButtons.frmEditHideButtons(sti.Value as HideButtonSet);

                    if (editHideButtonDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        sti.Value = editHideButtonDialog.HideButtons;
                        m_cbDirect.Checked = false;
                    }
                }
                else
                {
                    CustomHomeScreenSettingConfig dlg = new CustomHomeScreenSettingConfig(client, sti.InternalName);

                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        sti.Value = dlg.ScreenEntrySet;
                        m_cbDirect.Checked = false;
                    }
                }

            }			
		}
        
		/// <summary>
		/// Releases the designer's component container along with the control.
		/// </summary>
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
		/// Erforderliche Methode fr die Designeruntersttzung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor gendert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_tlSettingsConfig = new DevExpress.XtraTreeList.TreeList();
            this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_riTextEditor = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colValue = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colDirect = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.m_riCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.m_riNumericDecimalEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.m_riBoolComboEdit = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.m_riTextEditReadOnly = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.m_riNumericIntEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.m_splitContainer = new DevExpress.XtraEditors.SplitContainerControl();
            this.m_gbSettingDetail = new System.Windows.Forms.GroupBox();
            this.m_cmdEditSetting = new DevExpress.XtraEditors.SimpleButton();
            this.m_lblDynamicSettingType = new System.Windows.Forms.Label();
            this.m_lblDynamicSettingName = new System.Windows.Forms.Label();
            this.m_cbDirect = new DevExpress.XtraEditors.CheckEdit();
            this.m_lbSettingName = new DevExpress.XtraEditors.LabelControl();
            this.m_lbSettingValue = new DevExpress.XtraEditors.LabelControl();
            this.m_lbSettingType = new DevExpress.XtraEditors.LabelControl();
            this.m_cbValue = new DevExpress.XtraEditors.CheckEdit();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.m_txtValue = new DevExpress.XtraEditors.MemoEdit();
            this.m_lbInherit = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.m_tlSettingsConfig)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_riTextEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_riCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_riNumericDecimalEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_riBoolComboEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_riTextEditReadOnly)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_riNumericIntEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).BeginInit();
            this.m_splitContainer.SuspendLayout();
            this.m_gbSettingDetail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_cbDirect.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cbValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtValue.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_tlSettingsConfig
            // 
            this.m_tlSettingsConfig.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(244)))), ((int)(((byte)(232)))));
            this.m_tlSettingsConfig.Appearance.Empty.BackColor2 = System.Drawing.Color.White;
            this.m_tlSettingsConfig.Appearance.Empty.Options.UseBackColor = true;
            this.m_tlSettingsConfig.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(248)))), ((int)(((byte)(236)))));
            this.m_tlSettingsConfig.Appearance.EvenRow.ForeColor = System.Drawing.Color.Black;
            this.m_tlSettingsConfig.Appearance.EvenRow.Options.UseBackColor = true;
            this.m_tlSettingsConfig.Appearance.EvenRow.Options.UseForeColor = true;
            this.m_tlSettingsConfig.Appearance.FocusedCell.BackColor = System.Drawing.Color.White;
            this.m_tlSettingsConfig.Appearance.FocusedCell.ForeColor = System.Drawing.Color.Black;
            this.m_tlSettingsConfig.Appearance.FocusedCell.Options.UseBackColor = true;
            this.m_tlSettingsConfig.Appearance.FocusedCell.Options.UseForeColor = true;
            this.m_tlSettingsConfig.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(154)))), ((int)(((byte)(91)))));
            this.m_tlSettingsConfig.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.m_tlSettingsConfig.Appearance.FocusedRow.Options.UseBackColor = true;
            this.m_tlSettingsConfig.Appearance.FocusedRow.Options.UseForeColor = true;
            this.m_tlSettingsConfig.Appearance.FooterPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(177)))), ((int)(((byte)(94)))));
            this.m_tlSettingsConfig.Appearance.FooterPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(177)))), ((int)(((byte)(94)))));
            this.m_tlSettingsConfig.Appearance.FooterPanel.ForeColor = System.Drawing.Color.Black;
            this.m_tlSettingsConfig.Appearance.FooterPanel.Options.UseBackColor = true;
            this.m_tlSettingsConfig.Appearance.FooterPanel.Options.UseBorderColor = true;
            this.m_tlSettingsConfig.Appearance.FooterPanel.Options.UseForeColor = true;
            this.m_tlSettingsConfig.Appearance.GroupButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(204)))), ((int)(((byte)(124)))));
            this.m_tlSettingsConfig.Appearance.GroupButton.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(204)))), ((int)(((byte)(124)))));
            this.m_tlSettingsConfig.Appearance.GroupButton.Options.UseBackColor = true;
            this.m_tlSettingsConfig.Appearance.GroupButton.Options.UseBorderColor = true;
            this.m_tlSettingsConfig.Appearance.GroupFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(204)))), ((int)(((byte)(124)))));
            this.m_tlSettingsConfig.Appearance.GroupFooter.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(204)))), ((int)(((byte)(124)))));
            this.m_tlSettingsConfig.Appearance.GroupFooter.ForeColor = System.Drawing.Color.Black;
            this.m_tlSettingsConfig.Appearance.GroupFooter.Options.UseBackColor = true;
            this.m_tlSettingsConfig.Appearance.GroupFooter.Options.UseBorderColor = true;
            this.m_tlSettingsConfig.Appearance.GroupFooter.Options.UseForeColor = true;
            this.m_tlSettingsConfig.Appearance.HeaderPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(204)))), ((int)(((byte)(124)))));
            this.m_tlSettingsConfig.Appearance.HeaderPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(204)))), ((int)(((byte)(124)))));
            this.m_tlSettingsConfig.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Black;
            this.m_tlSettingsConfig.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.m_tlSettingsConfig.Appearance.HeaderPanel.Options.UseBorderColor = true;
            this.m_tlSettingsConfig.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.m_tlSettingsConfig.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(183)))), ((int)(((byte)(125)))));
            this.m_tlSettingsConfig.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(244)))), ((int)(((byte)(232)))));
            this.m_tlSettingsConfig.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.m_tlSettingsConfig.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.m_tlSettingsConfig.Appearance.HorzLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(177)))), ((int)(((byte)(94)))));
            this.m_tlSettingsConfig.Appearance.HorzLine.Options.UseBackColor = true;
            this.m_tlSettingsConfig.Appearance.OddRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(236)))), ((int)(((byte)(208)))));
            this.m_tlSettingsConfig.Appearance.OddRow.ForeColor = System.Drawing.Color.Black;
            this.m_tlSettingsConfig.Appearance.OddRow.Options.UseBackColor = true;
            this.m_tlSettingsConfig.Appearance.OddRow.Options.UseForeColor = true;
            this.m_tlSettingsConfig.Appearance.Preview.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(254)))), ((int)(((byte)(249)))));
            this.m_tlSettingsConfig.Appearance.Preview.Font = new System.Drawing.Font("Verdana", 7.5F);
            this.m_tlSettingsConfig.Appearance.Preview.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(146)))), ((int)(((byte)(78)))));
            this.m_tlSettingsConfig.Appearance.Preview.Options.UseBackColor = true;
            this.m_tlSettingsConfig.Appearance.Preview.Options.UseFont = true;
            this.m_tlSettingsConfig.Appearance.Preview.Options.UseForeColor = true;
            this.m_tlSettingsConfig.Appearance.Row.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(248)))), ((int)(((byte)(236)))));
            this.m_tlSettingsConfig.Appearance.Row.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(248)))), ((int)(((byte)(236)))));
            this.m_tlSettingsConfig.Appearance.Row.ForeColor = System.Drawing.Color.Black;
            this.m_tlSettingsConfig.Appearance.Row.Options.UseBackColor = true;
            this.m_tlSettingsConfig.Appearance.Row.Options.UseBorderColor = true;
            this.m_tlSettingsConfig.Appearance.Row.Options.UseForeColor = true;
            this.m_tlSettingsConfig.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(167)))), ((int)(((byte)(103)))));
            this.m_tlSettingsConfig.Appearance.SelectedRow.Options.UseBackColor = true;
            this.m_tlSettingsConfig.Appearance.TreeLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(218)))), ((int)(((byte)(153)))), ((int)(((byte)(73)))));
            this.m_tlSettingsConfig.Appearance.TreeLine.Options.UseBackColor = true;
            this.m_tlSettingsConfig.Appearance.VertLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(177)))), ((int)(((byte)(94)))));
            this.m_tlSettingsConfig.Appearance.VertLine.Options.UseBackColor = true;
            this.m_tlSettingsConfig.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colName,
            this.colValue,
            this.colDirect});
            this.m_tlSettingsConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tlSettingsConfig.FormatConditions.AddRange(new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition[] {
            new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition()});
            this.m_tlSettingsConfig.Location = new System.Drawing.Point(0, 0);
            this.m_tlSettingsConfig.Name = "m_tlSettingsConfig";
            this.m_tlSettingsConfig.OptionsView.EnableAppearanceEvenRow = true;
            this.m_tlSettingsConfig.OptionsView.EnableAppearanceOddRow = true;
            this.m_tlSettingsConfig.OptionsView.ShowHorzLines = false;
            this.m_tlSettingsConfig.OptionsView.ShowVertLines = false;
            this.m_tlSettingsConfig.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_riTextEditor,
            this.m_riCheckEdit,
            this.m_riNumericDecimalEdit,
            this.m_riBoolComboEdit,
            this.m_riTextEditReadOnly,
            this.m_riNumericIntEdit});
            this.m_tlSettingsConfig.Size = new System.Drawing.Size(341, 338);
            this.m_tlSettingsConfig.TabIndex = 0;
            this.m_tlSettingsConfig.CustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.m_tlSettingsConfig_CustomNodeCellEdit);
            this.m_tlSettingsConfig.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.m_tlSettingsConfig_FocusedNodeChanged);
            this.m_tlSettingsConfig.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.m_tlSettingsConfig_CellValueChanging);
            // 
            // colName
            // 
            this.colName.AppearanceHeader.Options.UseTextOptions = true;
            this.colName.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colName.Caption = "Setting Name";
            this.colName.ColumnEdit = this.m_riTextEditor;
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.OptionsColumn.AllowEdit = false;
            this.colName.OptionsColumn.AllowFocus = false;
            this.colName.OptionsColumn.ReadOnly = true;
            this.colName.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            this.colName.Width = 136;
            // 
            // m_riTextEditor
            // 
            this.m_riTextEditor.AllowFocused = false;
            this.m_riTextEditor.AutoHeight = false;
            this.m_riTextEditor.Name = "m_riTextEditor";
            // 
            // colValue
            // 
            this.colValue.AppearanceCell.Options.UseTextOptions = true;
            this.colValue.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colValue.AppearanceHeader.Options.UseTextOptions = true;
            this.colValue.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colValue.Caption = "Setting";
            this.colValue.FieldName = "Value";
            this.colValue.Name = "colValue";
            this.colValue.Visible = true;
            this.colValue.VisibleIndex = 1;
            this.colValue.Width = 50;
            // 
            // colDirect
            // 
            this.colDirect.AppearanceCell.Options.UseTextOptions = true;
            this.colDirect.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colDirect.AppearanceHeader.Options.UseTextOptions = true;
            this.colDirect.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.colDirect.Caption = "Inherit Setting";
            this.colDirect.ColumnEdit = this.m_riCheckEdit;
            this.colDirect.FieldName = "Direct";
            this.colDirect.Name = "colDirect";
            this.colDirect.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.colDirect.OptionsColumn.AllowSort = false;
            this.colDirect.OptionsColumn.FixedWidth = true;
            this.colDirect.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Boolean;
            this.colDirect.Visible = true;
            this.colDirect.VisibleIndex = 2;
            this.colDirect.Width = 90;
            // 
            // m_riCheckEdit
            // 
            this.m_riCheckEdit.Caption = "Check";
            this.m_riCheckEdit.Name = "m_riCheckEdit";
            this.m_riCheckEdit.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.m_riCheckEdit.ValueGrayed = false;
            // 
            // m_riNumericDecimalEdit
            // 
            this.m_riNumericDecimalEdit.AutoHeight = false;
            this.m_riNumericDecimalEdit.DisplayFormat.FormatString = "N";
            this.m_riNumericDecimalEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.m_riNumericDecimalEdit.EditFormat.FormatString = "N";
            this.m_riNumericDecimalEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.m_riNumericDecimalEdit.Mask.EditMask = "N";
            this.m_riNumericDecimalEdit.Mask.IgnoreMaskBlank = false;
            this.m_riNumericDecimalEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.m_riNumericDecimalEdit.Mask.UseMaskAsDisplayFormat = true;
            this.m_riNumericDecimalEdit.Name = "m_riNumericDecimalEdit";
            this.m_riNumericDecimalEdit.ValidateOnEnterKey = true;
            // 
            // m_riBoolComboEdit
            // 
            this.m_riBoolComboEdit.AutoHeight = false;
            this.m_riBoolComboEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_riBoolComboEdit.Items.AddRange(new object[] {
            "False",
            "True"});
            this.m_riBoolComboEdit.Name = "m_riBoolComboEdit";
            // 
            // m_riTextEditReadOnly
            // 
            this.m_riTextEditReadOnly.AutoHeight = false;
            this.m_riTextEditReadOnly.Name = "m_riTextEditReadOnly";
            this.m_riTextEditReadOnly.ReadOnly = true;
            // 
            // m_riNumericIntEdit
            // 
            this.m_riNumericIntEdit.AutoHeight = false;
            this.m_riNumericIntEdit.DisplayFormat.FormatString = "D";
            this.m_riNumericIntEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.m_riNumericIntEdit.EditFormat.FormatString = "D";
            this.m_riNumericIntEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.m_riNumericIntEdit.Mask.EditMask = "D";
            this.m_riNumericIntEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.m_riNumericIntEdit.Mask.UseMaskAsDisplayFormat = true;
            this.m_riNumericIntEdit.Name = "m_riNumericIntEdit";
            // 
            // m_splitContainer
            // 
            this.m_splitContainer.AppearanceCaption.ForeColor = System.Drawing.Color.Black;
            this.m_splitContainer.AppearanceCaption.Options.UseForeColor = true;
            this.m_splitContainer.CaptionImage = global::NorreRex.UI.Properties.Resources.aifIcon16_arrow;
            this.m_splitContainer.CaptionImageLocation = DevExpress.Utils.GroupElementLocation.BeforeText;
            this.m_splitContainer.CaptionLocation = DevExpress.Utils.Locations.Bottom;
            this.m_splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_splitContainer.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.m_splitContainer.Location = new System.Drawing.Point(0, 0);
            this.m_splitContainer.Name = "m_splitContainer";
            this.m_splitContainer.Padding = new System.Windows.Forms.Padding(0, 30, 0, 0);
            this.m_splitContainer.Panel1.Controls.Add(this.m_tlSettingsConfig);
            this.m_splitContainer.Panel2.AutoScroll = true;
            this.m_splitContainer.Panel2.Controls.Add(this.m_gbSettingDetail);
            this.m_splitContainer.Panel2.MinSize = 315;
            this.m_splitContainer.ShowCaption = true;
            this.m_splitContainer.Size = new System.Drawing.Size(661, 368);
            this.m_splitContainer.SplitterPosition = 315;
            this.m_splitContainer.TabIndex = 2;
            this.m_splitContainer.Text = "Settings Tree";
            // 
            // m_gbSettingDetail
            // 
            this.m_gbSettingDetail.Controls.Add(this.m_cbValue);
            this.m_gbSettingDetail.Controls.Add(this.m_lbInherit);
            this.m_gbSettingDetail.Controls.Add(this.m_cmdEditSetting);
            this.m_gbSettingDetail.Controls.Add(this.m_lblDynamicSettingType);
            this.m_gbSettingDetail.Controls.Add(this.m_lblDynamicSettingName);
            this.m_gbSettingDetail.Controls.Add(this.m_cbDirect);
            this.m_gbSettingDetail.Controls.Add(this.m_lbSettingName);
            this.m_gbSettingDetail.Controls.Add(this.m_lbSettingValue);
            this.m_gbSettingDetail.Controls.Add(this.m_lbSettingType);
            this.m_gbSettingDetail.Controls.Add(this.m_txtValue);
            this.m_gbSettingDetail.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_gbSettingDetail.Location = new System.Drawing.Point(10, 6);
            this.m_gbSettingDetail.Name = "m_gbSettingDetail";
            this.m_gbSettingDetail.Size = new System.Drawing.Size(295, 233);
            this.m_gbSettingDetail.TabIndex = 9;
            this.m_gbSettingDetail.TabStop = false;
            this.m_gbSettingDetail.Text = "Setting Detail";
            // 
            // m_cmdEditSetting
            // 
            this.m_cmdEditSetting.Location = new System.Drawing.Point(92, 98);
            this.m_cmdEditSetting.Name = "m_cmdEditSetting";
            this.m_cmdEditSetting.Size = new System.Drawing.Size(180, 20);
            this.m_cmdEditSetting.TabIndex = 17;
            this.m_cmdEditSetting.Text = "Edit...";
            this.m_cmdEditSetting.Visible = false;
            this.m_cmdEditSetting.Click += new System.EventHandler(this.m_cmdEditSetting_Click);
            // 
            // m_lblDynamicSettingType
            // 
            this.m_lblDynamicSettingType.AutoSize = true;
            this.m_lblDynamicSettingType.BackColor = System.Drawing.Color.Black;
            this.m_lblDynamicSettingType.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblDynamicSettingType.ForeColor = System.Drawing.Color.White;
            this.m_lblDynamicSettingType.Location = new System.Drawing.Point(91, 49);
            this.m_lblDynamicSettingType.MaximumSize = new System.Drawing.Size(180, 21);
            this.m_lblDynamicSettingType.MinimumSize = new System.Drawing.Size(180, 21);
            this.m_lblDynamicSettingType.Name = "m_lblDynamicSettingType";
            this.m_lblDynamicSettingType.Padding = new System.Windows.Forms.Padding(1);
            this.m_lblDynamicSettingType.Size = new System.Drawing.Size(180, 21);
            this.m_lblDynamicSettingType.TabIndex = 16;
            this.m_lblDynamicSettingType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_lblDynamicSettingName
            // 
            this.m_lblDynamicSettingName.AutoSize = true;
            this.m_lblDynamicSettingName.BackColor = System.Drawing.Color.Black;
            this.m_lblDynamicSettingName.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.m_lblDynamicSettingName.ForeColor = System.Drawing.Color.White;
            this.m_lblDynamicSettingName.Location = new System.Drawing.Point(91, 22);
            this.m_lblDynamicSettingName.MaximumSize = new System.Drawing.Size(180, 21);
            this.m_lblDynamicSettingName.MinimumSize = new System.Drawing.Size(180, 21);
            this.m_lblDynamicSettingName.Name = "m_lblDynamicSettingName";
            this.m_lblDynamicSettingName.Padding = new System.Windows.Forms.Padding(1);
            this.m_lblDynamicSettingName.Size = new System.Drawing.Size(180, 21);
            this.m_lblDynamicSettingName.TabIndex = 15;
            this.m_lblDynamicSettingName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_cbDirect
            // 
            this.m_cbDirect.Location = new System.Drawing.Point(94, 74);
            this.m_cbDirect.Name = "m_cbDirect";
            this.m_cbDirect.Properties.Appearance.Options.UseTextOptions = true;
            this.m_cbDirect.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.m_cbDirect.Properties.Caption = "Inherit Setting";
            this.m_cbDirect.Size = new System.Drawing.Size(143, 19);
            this.m_cbDirect.TabIndex = 12;
            this.m_cbDirect.EditValueChanged += new System.EventHandler(this.m_cbDirect_EditValueChanged);
            // 
            // m_lbSettingName
            // 
            this.m_lbSettingName.Location = new System.Drawing.Point(16, 27);
            this.m_lbSettingName.Name = "m_lbSettingName";
            this.m_lbSettingName.Size = new System.Drawing.Size(68, 13);
            this.m_lbSettingName.TabIndex = 0;
            this.m_lbSettingName.Text = "Setting Name:";
            // 
            // m_lbSettingValue
            // 
            this.m_lbSettingValue.Location = new System.Drawing.Point(16, 100);
            this.m_lbSettingValue.Name = "m_lbSettingValue";
            this.m_lbSettingValue.Size = new System.Drawing.Size(38, 13);
            this.m_lbSettingValue.TabIndex = 6;
            this.m_lbSettingValue.Text = "Setting:";
            // 
            // m_lbSettingType
            // 
            this.m_lbSettingType.Location = new System.Drawing.Point(16, 53);
            this.m_lbSettingType.Name = "m_lbSettingType";
            this.m_lbSettingType.Size = new System.Drawing.Size(31, 13);
            this.m_lbSettingType.TabIndex = 4;
            this.m_lbSettingType.Text = "Type: ";
            // 
            // m_cbValue
            // 
            this.m_cbValue.EditValue = null;
            this.m_cbValue.Location = new System.Drawing.Point(94, 99);
            this.m_cbValue.Name = "m_cbValue";
            this.m_cbValue.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.m_cbValue.Properties.Caption = "True/False";
            this.m_cbValue.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this.m_cbValue.Size = new System.Drawing.Size(179, 19);
            this.m_cbValue.TabIndex = 11;
            this.m_cbValue.TabStop = false;
            this.m_cbValue.CheckedChanged += new System.EventHandler(this.m_cbValue_CheckedChanged);
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(661, 30);
            this.panelControl1.TabIndex = 3;
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl1.Location = new System.Drawing.Point(0, 0);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(124, 25);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Settings Tree";
            // 
            // m_txtValue
            // 
            this.m_txtValue.Enabled = false;
            this.m_txtValue.Location = new System.Drawing.Point(92, 98);
            this.m_txtValue.Name = "m_txtValue";
            this.m_txtValue.Size = new System.Drawing.Size(180, 120);
            this.m_txtValue.TabIndex = 10;
            this.m_txtValue.UseOptimizedRendering = true;
            this.m_txtValue.TextChanged += new System.EventHandler(this.m_tbValue_TextChanged);
            // 
            // m_lbInherit
            // 
            this.m_lbInherit.Location = new System.Drawing.Point(16, 76);
            this.m_lbInherit.Name = "m_lbInherit";
            this.m_lbInherit.Size = new System.Drawing.Size(39, 13);
            this.m_lbInherit.TabIndex = 18;
            this.m_lbInherit.Text = "Inherit: ";
            // 
            // ctrlSettingsConfiguration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.m_splitContainer);
            this.Name = "ctrlSettingsConfiguration";
            this.Size = new System.Drawing.Size(661, 368);
            ((System.ComponentModel.ISupportInitialize)(this.m_tlSettingsConfig)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_riTextEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_riCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_riNumericDecimalEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_riBoolComboEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_riTextEditReadOnly)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_riNumericIntEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).EndInit();
            this.m_splitContainer.ResumeLayout(false);
            this.m_gbSettingDetail.ResumeLayout(false);
            this.m_gbSettingDetail.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_cbDirect.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_cbValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtValue.Properties)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
    }
}
