/*
 * Helpers for dictionaries of Setting objects, each setting linked to its SettingType through its
 * SettingTypeGuid. Two public filters pick the settings whose type has a given SettingContext.
 * AppendMissingSettings and GetSettingByTypeGuid point a dictionary's alternative index at
 * SettingTypeGuid, so lookups go by type rather than by setting Guid. BuildApplicationTree turns a
 * flat set of applications into a node tree under a client node, then attaches setting types and
 * settings to each application node. GetNewDirectSetting yields a User-level setting stamped with
 * the current modification details.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using NorreRex.Interfaces;
using NorreRex.Objects;

namespace NorreRex.Helpers
{
    public static class SettingHelper
    {
        public static BiomeDictionary<Setting> getSecurity(BiomeDictionary<SettingType> settingTypes, BiomeDictionary<Setting> settings)
        {
            return SettingHelper.filterSettings(NorreRex.Enums.SettingContext.FunctionalSecurity, settingTypes, settings);
        }
        public static BiomeDictionary<Setting> getSettings(BiomeDictionary<SettingType> settingTypes, BiomeDictionary<Setting> settings)
        {
            return SettingHelper.filterSettings(NorreRex.Enums.SettingContext.Setting, settingTypes, settings);
        }
        /// <summary>
        /// Returns null, not an empty dictionary, when either input is null. A setting whose
        /// SettingTypeGuid has no entry in settingTypes is skipped rather than causing an error.
        /// Matches go into a new dictionary, and the input dictionaries are not changed.
        /// </summary>
        private static BiomeDictionary<Setting> filterSettings(NorreRex.Enums.SettingContext findType, BiomeDictionary<SettingType> settingTypes, BiomeDictionary<Setting> settings)
        {
            if (settings != null && settingTypes != null)
            {
                BiomeDictionary<Setting> results = new BiomeDictionary<Setting>();

                foreach (Setting setting in settings.Values)
                {
                    if (settingTypes.ContainsKey(setting.SettingTypeGuid)
                        && settingTypes[setting.SettingTypeGuid].SettingContext == findType)
                    {
                        results.Add(setting);
                    }
                }
                return results;
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// Adds each setting from newValues whose setting type is not yet present in finalValues,
        /// so entries already in finalValues win. Example: finalValues holds a type-A setting and
        /// newValues holds settings of types A and B; only the B setting is added. The index switch
        /// to SettingTypeGuid stays on finalValues after the call.
        /// </summary>
        public static void AppendMissingSettings(BiomeDictionary<Setting> finalValues, BiomeDictionary<Setting> newValues)
        {
            PropertyInfo alternativeGuidIndexProperty = typeof(Setting).GetProperty("SettingTypeGuid");
            finalValues.AlternativeGuidIndexProperty = alternativeGuidIndexProperty;

            foreach (Setting newSetting in newValues.Values)
            {
                if (finalValues.GetByAlternativeKey(newSetting.SettingTypeGuid) == null)
                {
                    finalValues.Add(newSetting);
                }
            }
        }

        /// <summary>
        /// The index is set only when none exists yet; a property already chosen as the index is
        /// kept and used for this lookup.
        /// </summary>
        public static Setting GetSettingByTypeGuid(BiomeDictionary<Setting> _settings, Guid _nTypeGuid)
        {
            if (_settings.AlternativeGuidIndexProperty == null) {
                PropertyInfo alternativeGuidIndexProperty = typeof(Setting).GetProperty("SettingTypeGuid");
                _settings.AlternativeGuidIndexProperty = alternativeGuidIndexProperty;
            }
            return _settings.GetByAlternativeKey(_nTypeGuid);
        }

        /// <summary>
        /// Depth-first recursion: each level scans the whole list for children of _parentApp,
        /// registers a node for each child and links it under _parentNode, then descends into it.
        /// Dictionary.Add throws if a node Guid is already registered. An application whose parent
        /// chain never reaches a root is never visited.
        /// </summary>
        private static void BuildApplicationTreeNodes(Dictionary<Guid, Interfaces.INode> _iNodes, List<BiomeApplication> _lApplications, BiomeApplication _parentApp, Interfaces.INode _parentNode)
        {
            foreach (BiomeApplication application in _lApplications)
            {
                if (application.ParentBiomeApplicationGuid == _parentApp.Guid)
                {
                    Interfaces.INode node;
                    node = new SettingNode(application);
                    _iNodes.Add(node.Guid, node);
                    _parentNode.ChildNodes.Add(node);
                    BuildApplicationTreeNodes(_iNodes, _lApplications, application, node);
                }
            }
        }

        /// <summary>
        /// Works in two passes. The first creates the client node, adds each root application
        /// (parent Guid empty or null) and recurses into its descendants; the ContainsKey check
        /// skips a root whose Guid is already registered. The second pass fills each application
        /// node with its setting types and its direct and indirect settings.
        /// </summary>
        public static Interfaces.INode BuildApplicationTree(Client client, BiomeDictionary<BiomeApplication> applications, BiomeDictionary<Setting> directSettings, BiomeDictionary<Setting> indirectSettings, BiomeDictionary<SettingType> settingTypes) {
            Dictionary<Guid, Interfaces.INode> nodes = new Dictionary<Guid,Interfaces.INode>();
            Interfaces.INode clientNode = new Node(client);
            nodes.Add(clientNode.Guid, clientNode);

            foreach (BiomeApplication rootApplication in applications.GetList().FindAll(a => a.ParentBiomeApplicationGuid == Guid.Empty || a.ParentBiomeApplicationGuid == null))
            {
                if (nodes.ContainsKey(rootApplication.Guid) == false)
                {
                    Interfaces.INode node;
                    node = new SettingNode(rootApplication);
                    nodes.Add(node.Guid, node);

                    clientNode.ChildNodes.Add(node);
                    BuildApplicationTreeNodes(nodes, applications.GetList(), rootApplication, node);
                }
            }



            // Keeps only setting types owned by an application in the dictionary. Types owned by
            // anything else, and settings of those types, are attached to no node.
            BiomeDictionary<SettingType> scopedSettingTypes = new BiomeDictionary<SettingType>();
            foreach (BiomeApplication application in applications.Values)
            {
                foreach (SettingType settingType in settingTypes.Values)
                {
                    if(settingType.SettingOwnerGuid == application.Guid)
                    {
                        scopedSettingTypes.Add(settingType);
                    }
                }
            }
            
            // The foreach casts each value to Node, so every stored node must be a Node. The
            // client node fails the SettingNode test and gets no settings.
            foreach (Node node1 in nodes.Values)
            {
                if (node1 is SettingNode)
                {
                    SettingNode node = (SettingNode)node1;

                    if (node.NodeObject is BiomeApplication)
                    {
                        BiomeApplication application = (BiomeApplication)node.NodeObject;
                        foreach (SettingType settingType in scopedSettingTypes.Values)
                        {
                            if (settingType.SettingOwnerGuid == application.Guid)
                            {
                                node.SettingTypes.Add(settingType);
                            }
                        }
                    }

                    //now add the setting to the right setting type. 
                    foreach(Setting setting in directSettings.Values)
                    {
                        // A setting is attached when its type is scoped and the type's owner Guid
                        // equals this node's Guid. Every setting is rescanned for each node, so
                        // the cost grows with nodes times settings.
                        if(scopedSettingTypes.ContainsKey(setting.SettingTypeGuid))
                        {
                            if (scopedSettingTypes[setting.SettingTypeGuid].SettingOwnerGuid.Equals(node1.Guid))
                            {
                                node.DirectSettings.Add(setting);
                            }
                        }
                    }

                    // Same owner rule as for direct settings, but into a separate list, so one
                    // node can hold a direct and an indirect setting of the same type.
                    foreach (Setting setting in indirectSettings.Values)
                    {
                        if (scopedSettingTypes.ContainsKey(setting.SettingTypeGuid))
                        {
                            if (scopedSettingTypes[setting.SettingTypeGuid].SettingOwnerGuid.Equals(node1.Guid))
                            {
                                node.IndirectSettings.Add(setting);
                            }
                        }
                    }
                }
            }
            

            return clientNode;
        }


        /// <summary>
        /// A setting already at User level is changed in place and returned as the same instance,
        /// keeping its Guid. Any other level is cloned, given a new Guid and set to User, so the
        /// argument gets neither the new level nor the stamps. In both cases the UTC time, device
        /// id and user Guid are written last.
        /// </summary>
        public static Setting GetNewDirectSetting(Setting _indirectSetting, Guid _nCurrentUser)
        {
            Setting _DirectSetting = _indirectSetting;
            if (_indirectSetting.SettingLevel != Enums.SettingOverrideLevel.User)
            {
                _DirectSetting = (Setting)_indirectSetting.Clone();
                _DirectSetting.Guid = Guid.NewGuid();
                _DirectSetting.SettingLevel = Enums.SettingOverrideLevel.User;
            }

            _DirectSetting.LastModifiedDateTime = System.DateTime.UtcNow;
            _DirectSetting.LastModifiedByDeviceId = DeviceHelper.GetDeviceID();
            _DirectSetting.LastModifiedBySystemUserGuid = _nCurrentUser;
            return _DirectSetting;
        }
    }
}
