/*
 * Builds and saves an editable settings tree for a Party or SystemUser. PopulateSettingsTree makes
 * one node per active application and places that application's active setting types under it, in
 * sequence order and under optional group nodes. Each row shows the entity's own setting where one
 * exists and otherwise the one from its parents. Empty nodes are then pruned and the root is bound
 * as the TreeList data source. SaveChanges walks the same layout back, turning each row into a
 * fresh direct setting or a removal, then persists the entity through PartyManager.
 */
using System.Collections.Generic;
using System.Linq;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.UI.Objects;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace NorreRex.UI.PresentationLayer.EDST
{
	// ------------------------------------------------------------------------
	public static class plSettingsTree
	// ------------------------------------------------------------------------
	{
		// ------------------------------------------------------------------------
		public static void PopulateSettingsTree(TreeList _tree, IDirectSettings _IDirectSet, List<SettingContext> _acceptableContexts)
		// ------------------------------------------------------------------------
		{
			var directSettings     = _IDirectSet.DirectSettings;
			SettingManager sManager = MobileCoreController.GetInstance().SettingManager;
			BiomeDictionary<BiomeApplication> apps = sManager.GetApplications();
			BiomeDictionary<Setting> indirectSettings;
			BiomeDictionary<SettingType> otypes  = MobileCoreController.GetInstance().MemoryCachedObjects.SettingTypes;
			IOrderedEnumerable<SettingType> sorted = otypes.GetListSortedBySequence();
			// group dictionary, so that we can refer to groups by name
			Dictionary<string, SettingsTreeItem> groups = new Dictionary<string, SettingsTreeItem>();

			_tree.Nodes.Clear();

			// Anything that is not a Party is cast to SystemUser, so another IDirectSettings
			// implementation throws InvalidCastException.
			if (_IDirectSet is Party)
			{
				indirectSettings = sManager.GetSettingsFromParents((Party)_IDirectSet);    // all settings from all parents of _IDirectSet
			}
			else
			{
				indirectSettings = sManager.GetSettingsFromParents((SystemUser)_IDirectSet); // all settings from all parents of _IDirectSet
			}

			// If we don't do this, the tree can be empty even if there are settings in the dictionary.

			if (directSettings.AlternativeGuidIndexProperty == null)
			{
				// The alternative index keyed by SettingTypeGuid is what ContainsAlternativeKey
				// and GetByAlternativeKey use in AddAppSettings.
				directSettings.SetAlternativeKeyIndex("SettingTypeGuid", false);
			}

			if (indirectSettings.AlternativeGuidIndexProperty == null)
			{
				indirectSettings.SetAlternativeKeyIndex("SettingTypeGuid", false);
			}

			SettingsTreeItem current = new SettingsTreeItem();

			foreach (BiomeApplication app in apps.Values)
			{
				if (app.Active)
				{

					SettingsTreeItem item = GetNodeData(app, current);

					AddAppSettings(item, directSettings, indirectSettings, sorted, groups, _acceptableContexts);
					// Group names are scoped to one application. Clearing the map makes a group
					// name that another application reuses create a new node there.
					groups.Clear();
				}
			}

			// remove apps and groups that have no children
			RemoveEmptyAppsAndGroups(current);

			_tree.DataSource = current;
		}

		private static void RemoveEmptyAppsAndGroups(SettingsTreeItem _root)
		{
			// Nodes with this InternalName are dropped whatever their contents. InternalName holds
			// the setting type's Name for setting rows and the application's Description for
			// application rows.
			string defaultfilterforassetsIgnoreThis = "GEO_DEFAULT_ASSET_FILTER_GUIDS";
			// Removals are collected and applied after the loop, because removing from Children
			// while enumerating it would throw InvalidOperationException.
			List<SettingsTreeItem> removeTheseNow = new List<SettingsTreeItem>();
			if (_root.Children != null)
			{
				foreach (SettingsTreeItem item in _root.Children)
				{
					// A childless node whose TypeTag is not a SettingType is an empty application
					// or group, for instance a group whose setting types were all filtered out by
					// context. Setting rows are kept although they have no children.
					if ((item.Children.Count == 0 && item.TypeTag is SettingType == false)
					 || item.InternalName == defaultfilterforassetsIgnoreThis)
					{
						removeTheseNow.Add(item);
					}
					else
					{
						RemoveEmptyAppsAndGroups(item);
					}

				}
			}
			foreach (SettingsTreeItem item in removeTheseNow)
			{
				_root.Children.Remove(item);
			}
		}

		// ------------------------------------------------------------------------
		private static void AddAppSettings(SettingsTreeItem            _parent,
										   BiomeDictionary<Setting>    _direct,
										   BiomeDictionary<Setting>    _indirect,
										   IOrderedEnumerable<SettingType> _settingTypes,
										   Dictionary<string, SettingsTreeItem> _groups,
										   List<SettingContext> _acceptableContexts)
		// ------------------------------------------------------------------------
		{
			BiomeApplication app = _parent.InstanceTag as BiomeApplication;
			// Setting types arrive in sequence order, so rows appear in that order, and a group
			// sits where its first member would.
			foreach (SettingType st in _settingTypes)
			{
				bool bDirect = false;
				if ( st.Active == true
				  && st.SettingOwnerGuid == app.Guid )	// apply app filter
				{
					Setting s;
					if (_direct.ContainsAlternativeKey(st.Guid))
					{
						bDirect   = true;
						s = _direct.GetByAlternativeKey(st.Guid);
					}
					else
					{
						s = _indirect.GetByAlternativeKey(st.Guid);
					}

					// Rows go under the application unless the type names a group. The group node
					// is created on first use and reused from _groups afterwards.
					SettingsTreeItem parent = _parent;

					// create group if specified
					if (string.IsNullOrEmpty(st.GroupName) != true)
					{
						if(_groups.ContainsKey(st.GroupName))
						{
							parent = _groups[st.GroupName];
						}
						else
						{
							parent = GetNodeData(st.GroupName, parent);
							_groups.Add(st.GroupName, parent);
						}
					}

					GetNodeData(s, st, bDirect, parent, _acceptableContexts);
				}
			}
		}

		// ------------------------------------------------------------------------
		private static SettingsTreeItem GetNodeData(BiomeApplication _app, SettingsTreeItem _parent)
		// ------------------------------------------------------------------------
		{
			return new SettingsTreeItem (_parent)
			{
				 Name         = _app.Name,
				 InstanceTag  = _app,
				 InternalName = _app.Description
			};
		}

		// ------------------------------------------------------------------------
		private static SettingsTreeItem GetNodeData(Setting _setting, SettingType _settingType, bool _bDirect, SettingsTreeItem _parent, List<SettingContext> _acceptableContexts)
		// ------------------------------------------------------------------------
		{
			// Filtered-out contexts return null before any node is built, so no row is attached. A
			// group created for this type may then stay empty until pruning removes it.
			if(!_acceptableContexts.Contains(_settingType.SettingContext)) return null;

			// Direct stores the inverse of bDirect: true marks a value taken from a parent, false
			// a value the entity owns, and UpdateNode reads it the same way. TypeTag is set here
			// before SetSettingsTreeItemValue runs, which needs it.
			SettingsTreeItem item = new SettingsTreeItem(_parent)
			{                                
				Name    	 = _settingType .Description,
				InternalName = _settingType .Name,
				Direct       = !_bDirect,
				InstanceTag  =  _setting,
				TypeTag      =  _settingType
			};

			if (_setting != null && _setting.SettingValues.Count > 0)
			{
				SetSettingsTreeItemValue(_setting, item);
			}
			return item;
		}

		// ------------------------------------------------------------------------
		private static SettingsTreeItem GetNodeData(string _strGroup, SettingsTreeItem _parent)
		// ------------------------------------------------------------------------
		{
			return new SettingsTreeItem (_parent)
			{
				Name = _strGroup
			};
		}

		public static void SetSettingsTreeItemValue(Setting _setting, SettingsTreeItem item)
		{
			Answer a = _setting.SettingValues.First().Value;
			item.Value = a.Value;

			SettingType type = item.TypeTag as SettingType;

			System.Type sysType = type.BiomeDataType.DataType.Type;

			// Tristate becomes a plain bool: True maps to true, and every other state, such as
			// False, maps to false.
			if (item.Value is Tristate)
			{
				if ((Tristate)item.Value == Tristate.True)
				{
					item.Value = true;
				}
				else
				{
					item.Value = false;
				}

			}

			if (item.Value is string && sysType == typeof(Tristate))
			{
				try			// in case of bad data
				{
					// For a Tristate-typed setting stored as text, "True" or "false" parse to a
					// bool. Any other text makes bool.Parse throw, and the string is kept as it
					// was.
					item.Value = bool.Parse(item.Value.ToString());
				}
				catch { };
			}
		}

		// ------------------------------------------------------------------------
		public static void SaveChanges( TreeList _tree, IDirectSettings _IDirectSet)
		// ------------------------------------------------------------------------
		{
			// Only two levels below each application are visited: setting rows directly under it
			// and rows inside a group. Group rows reach UpdateNode and are skipped there, and
			// application rows are never passed to it.
			foreach (TreeListNode app in _tree.Nodes)
			{
				foreach (TreeListNode child in app.Nodes)
				{
					UpdateNode(child, _IDirectSet);
					foreach (TreeListNode grandChild in child.Nodes)
					{

						UpdateNode(grandChild, _IDirectSet);
					}
				}
			}

			if (_IDirectSet is SystemUser)
			{
				MobileCoreController.GetInstance().PartyManager.Persist(_IDirectSet as SystemUser);
			}
			else
			{
				MobileCoreController.GetInstance().PartyManager.Persist(_IDirectSet as Party);
			}
		}

		// ------------------------------------------------------------------------
		public static void UpdateNode(TreeListNode _node, IDirectSettings _IDirectSet)
		// ------------------------------------------------------------------------
		{
			// returns settings tree
			SettingsTreeItem item = _node.TreeList.GetDataRecordByNode(_node) as SettingsTreeItem;
			// Rows with a null InstanceTag, such as group rows and any row built from a null
			// setting, are skipped.
			if (item.InstanceTag != null)
			{
				// assumming that there are items in the tree that mean a value has changed...
				Setting origSetting = item.InstanceTag as Setting;
				// Direct false means the entity should own this value. Every such row is rewritten
				// on save, edited or not, as a new setting built by
				// SettingHelper.GetNewDirectSetting from the original and the current system
				// user's Guid.
				if (item.Direct == false)
				{
					object oValue = item.Value;
					origSetting = SettingHelper.GetNewDirectSetting(origSetting, MobileCoreController.GetInstance().MemoryCachedObjects.CurrentSystemUser.Guid);
					var ans = new Answer();
					// The bool produced for display is turned back into Tristate: true stores
					// Tristate.True and false stores Tristate.False. Other values are stored
					// unchanged.
					if (oValue is bool)
					{
						if ((bool)oValue)
						{
							ans.Value = Tristate.True;
						}
						else
						{
							ans.Value = Tristate.False;
						}
					}
					else
					{
						ans.Value = oValue;
					}

					origSetting.SettingValues.Clear();
					origSetting.SettingValues.Add(ans);

					//There were some old items from a setting with the wrong name in Maintenance.
					//This code is here to change the underlying data from incorrect to correct values.
					//Otherwise the report function will be broken.
					RemoveSettingsOfType(_IDirectSet.DirectSettings, origSetting.SettingTypeGuid);

					_IDirectSet.DirectSettings.Add(origSetting);
				}
				else
				{
					// request to delete this setting, since its now inherited
					_IDirectSet.DirectSettings.Remove(origSetting.Guid);
				}

			}
		}

		//Previous versions of Biome and Transfer Maintanence created Report Function Settings with an incorrect SettingType.
		//This Method removes the incorrect/old references, leaving the report function unknown from Biome's perspective.
		private static void RemoveSettingsOfType(BiomeDictionary<Setting> _settings, System.Guid _settingTypeGuid)
		{
			// Guids are gathered first and removed in a second loop, so the dictionary is not
			// changed while its Values are enumerated. With two entries of the type, both go.
			List<System.Guid> guidsToDelete = new List<System.Guid>();
			foreach(Setting currentSetting in _settings.Values)
			{
				if(currentSetting.SettingTypeGuid == _settingTypeGuid)
				{
					guidsToDelete.Add(currentSetting.Guid);
				}
			}
			foreach(System.Guid currentGuidToDelete in guidsToDelete)
			{
				_settings.Remove(currentGuidToDelete);
			}
		}
	}
}
