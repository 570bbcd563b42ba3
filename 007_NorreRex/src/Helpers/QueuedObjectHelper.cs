/*
 * Walks trees of QueuedObject nodes, where child nodes hang off keys either as a single
 * QueuedObject or as a QueuedObjects list, and applies a callback to each node. One Traverse
 * compares two trees in lockstep and stops at the first callback that returns false. The other two
 * visit a single tree depth-first: one skips inactive subtrees, and the other skips list entries
 * typed as NorreRex.Objects.Filter. The operations here are meant to be passed in as those
 * callbacks. A typical remap first runs a Collect operation over the whole tree to fill a shared
 * map from its _param, then runs the matching Replace operation with that same map.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using NorreRex.Objects;
using NorreRex.Interfaces;

namespace   NorreRex.Helpers
{
    /// <summary>
    /// Stateless static helpers: all shared state travels through the _param object, which each
    /// operation casts to the map or array it expects.
    /// </summary>
    public class QueuedObjectHelper
    {
        #region Delegates
        /// <summary>
        /// Callback for the Traverse that skips inactive nodes; _sequence is passed unchanged to
        /// every node and only changes what ReplaceBonIdsOperation rewrites.
        /// </summary>
        public delegate void CaptureOperation(QueuedObject _qObj, Object _param, String propertyName, bool _sequence);
        /// <summary>
        /// Callback for the two-tree Traverse; returning false ends the whole comparison with
        /// false.
        /// </summary>
        public delegate bool DualTraverseOperation(QueuedObject _qObjA, QueuedObject _qObjB, Object _param);
        /// <summary>
        /// Callback for the single-tree Traverse that skips Filter list entries; propertyName is
        /// the parent key under which the node was found, or null at the root.
        /// </summary>
        public delegate void TraverseOperation(QueuedObject _qObj, Object _param, String propertyName);
        #endregion

        /// <summary>
        /// Returns true only when the callback accepts this pair and every nested node in A has a
        /// matching node in B that the recursion also accepts. Used with EqualsOperation, this
        /// makes a structural equality check: EqualsOperation compares the scalar fields of one
        /// level, and this method handles the nested levels.
        /// </summary>
        public static bool Traverse(QueuedObject _qObjA, QueuedObject _qObjB, DualTraverseOperation _operation, Object _param)
        {
            // The pair itself is checked before any children, so a false result at a parent stops
            // the walk before its subtree is visited.
            if (_operation(_qObjA, _qObjB, _param) == false)
                return false;

            foreach (KeyValuePair<String, Object> kvp in _qObjA)
            {
                // Only nested values are followed here; plain values are left to the callback.
                if (kvp.Value is QueuedObject || kvp.Value is QueuedObjects)
                {
                    if (_qObjB.ContainsKey(kvp.Key) == false)
                        return false;

                    Object objA = kvp.Value;
                    Object objB = _qObjB[kvp.Key];

                    if (objB == null)
                        return false;
                    // Both sides must have the same runtime type, so a single node in A never gets
                    // paired with a list in B.
                    if (objA.GetType() != objB.GetType())
                        return false;

                    if (objA is QueuedObject)
                    {
                        if (Traverse(objA as QueuedObject, objB as QueuedObject, _operation, _param) == false)
                            return false;
                    }
                    else if (objA is QueuedObjects)
                    {
                        QueuedObjects qObjsA = (QueuedObjects) objA;
                        QueuedObjects qObjsB = (QueuedObjects) objB;

                        if (qObjsA.Count == qObjsB.Count)
                        {
                            for (Int32 i = 0; i < qObjsA.Count; i++)
                            {
                                QueuedObject qObjA = qObjsA[i];
                                QueuedObject qObjB = qObjsB[i];

                                if (Traverse(qObjA as QueuedObject, qObjB as QueuedObject, _operation, _param) == false)
                                    return false;
                            }
                        }
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Depth-first walk that calls the operation on a node before its children. If a node has
        /// an "Active" entry set to false, that node and its whole subtree are skipped. For
        /// example, a list entry with Active=false is not captured, and neither are any of its
        /// descendants.
        /// </summary>
        public static void Traverse(QueuedObject _qObj, CaptureOperation _operation, Object _param, String _propertyName, bool _sequence)
        {
            // The cast assumes that any "Active" entry holds a bool.
            if (_qObj.ContainsKey("Active") == true)
            {
                if ((bool) _qObj["Active"] == false)
                {
                    return;
                }
            }

            // Children are passed their own key as propertyName, while _sequence stays the same
            // through the whole walk.
            _operation(_qObj, _param, _propertyName, _sequence);

            foreach (KeyValuePair<String, Object> kvp in _qObj)
            {
                Object value = kvp.Value;

                if (value == null)
                    continue;

                // Exact type equality is used, so only values whose runtime type is exactly
                // QueuedObject or QueuedObjects are followed. Derived types are not descended
                // into.
                if (value.GetType() == typeof (QueuedObject))
                {
                    Traverse(value as QueuedObject, _operation, _param, kvp.Key, _sequence);
                }
                else if (value.GetType() == typeof (QueuedObjects))
                {
                    QueuedObjects qObjs = (QueuedObjects) value;

                    foreach (QueuedObject qObj in qObjs)
                    {
                        Traverse(qObj, _operation, _param, kvp.Key, _sequence);
                    }
                }
            }
        }
        /// <summary>
        /// Depth-first walk that calls the operation on each node and then on its children. List
        /// entries whose "QueuedObjectTypeName" entry equals NorreRex.Objects.Filter are skipped
        /// together with their subtrees. A Filter node held directly under a key, rather than in a
        /// list, is still visited.
        /// </summary>
        public static void Traverse(QueuedObject _qObj, TraverseOperation _operation, Object _param, String _propertName = null)
        {
            _operation(_qObj, _param, _propertName);

            foreach (KeyValuePair<String, Object> kvp in _qObj)
            {
                Object value = kvp.Value;

                if (value == null)
                    continue;

                if (value.GetType() == typeof(QueuedObject))
                {
                    Traverse(value as QueuedObject, _operation, _param, kvp.Key);
                }
                else if (value.GetType() == typeof(QueuedObjects))
                {
                    QueuedObjects qObjs = (QueuedObjects)value;

                    foreach (QueuedObject qObj in qObjs)
                    {
                        // The filter check reads the entry by key and casts it to String, so that
                        // entry must hold a string when it is present.
                        if (qObj.ContainsKey("QueuedObjectTypeName") &&
                            (String) qObj["QueuedObjectTypeName"] == "NorreRex.Objects.Filter")
                            continue;
                        
                        Traverse(qObj, _operation, _param, kvp.Key);
                    }
                }
            }
        }
        /// <summary>
        /// Compares one level of two nodes. Both null counts as equal; one null does not. Both
        /// nodes must have the same key count, and every key in A must be present in B with a value
        /// of the same runtime type that compares equal.
        /// </summary>
        public static bool EqualsOperation(QueuedObject _qObjA, QueuedObject _qObjB, Object _param)
        {
            if ((object)_qObjA == null && (object)_qObjB == null)
                return true;
            
            if ((object)_qObjA == null || (object)_qObjB == null)
                return false;
            
            // Matching counts, together with every key of A being found in B, mean the two key
            // sets are the same.
            if (_qObjA.Keys.Count != _qObjB.Keys.Count)
                return false;
            
            foreach (KeyValuePair<String, Object> kvp in _qObjA)
            {
                if (_qObjB.ContainsKey(kvp.Key) == false)
                    return false;
                
                Object objA = kvp.Value;
                Object objB = _qObjB[kvp.Key];
                
                if (objA == null && objB == null)
                    continue;
                
                if (objA == null || objB == null)
                    return false;
                
                if (objA.GetType() != objB.GetType())
                    return false;
                
                // Nested nodes and lists are skipped here because the two-tree Traverse recurses
                // into them itself.
                if (objA is QueuedObject)
                    continue;
                
                if (objA is QueuedObjects)
                    continue;
                
                // IComparable is preferred when the value supports it, so values are compared by
                // CompareTo returning 0. Other values fall back to Equals.
                if (objA is IComparable)
                {
                    if (((IComparable) objA).CompareTo(objB) != 0)
                        return false;
                }
                else
                {
                    if (objA.Equals(objB) == false)
                        return false;
                }
            }
            
            return true;
        }
        
        /// <summary>
        /// For each visited node, maps every Guid stored under a key named FILEBLOBGUID (in any
        /// case) to a freshly generated Guid in the IDictionary&lt;Guid, Guid&gt; passed as _param.
        /// </summary>
        public static void CollectFileBlobGuidGuidsOperation(QueuedObject _qObj, Object _param, String _propertyName)
        {
            IDictionary<Guid, Guid> map = _param as IDictionary<Guid, Guid>;
            CollectGuids(_qObj, map, "FILEBLOBGUID");
        }
        public static void CollectGuidsOperation(QueuedObject _qObj, Object _param, String _propertyName)
        {
            IDictionary<Guid, Guid> guidMap = _param as IDictionary<Guid, Guid>;
            CollectGuids(_qObj, guidMap, "GUID");
        }
        /// <summary>
        /// Capture-style collectors: each one records every distinct string value of one field into
        /// the IDictionary&lt;string, string&gt; passed as _param, as an identity entry that the
        /// caller can then edit before the matching Replace pass.
        /// </summary>
        public static void CollectBonIdsOperation(QueuedObject _qObj, object _param, string _propertyName, bool _sequence)
        {
            IDictionary<string, string> ht = _param as IDictionary<string, string>;
            CollectField(_qObj, ht, "BonIdentifier");
        }
        public static void CollectReportingNamesOperation(QueuedObject _qObj, object _param, string _propertyName, bool _sequence)
        {
            IDictionary<string, string> ht = _param as IDictionary<string, string>;
            CollectField(_qObj, ht, "ReportingName");
        }
        public static void CollectNamesOperation(QueuedObject _qObj, object _param, string _propertyName, bool _sequence)
        {
            IDictionary<string, string> ht = _param as IDictionary<string, string>;
            CollectField(_qObj, ht, "Name");
        }
        public static void CollectDescOperation(QueuedObject _qObj, object _param, string _propertyName, bool _sequence)
        {
            IDictionary<string, string> ht = _param as IDictionary<string, string>;
            CollectField(_qObj, ht, "Description");
        }
        /// <summary>
        /// Rewrites the BonIdentifier and, when _sequence is true, the fields that refer to
        /// BonIdentifiers, using the old-to-new map passed as _param.
        /// </summary>
        public static void ReplaceBonIdsOperation(QueuedObject _qObj, object _param, string _propertyName, bool _sequence)
        {
            IDictionary<string, string> bonMap = _param as IDictionary<string, string>;
            ReplaceBonIds(_qObj, bonMap, _sequence);
        }
        public static void ReplaceReportingNamesOperation(QueuedObject _qObj, object _param, string _propertyName, bool _sequence)
        {
            IDictionary<string, string> bonMap = _param as IDictionary<string, string>;
            ReplaceReportingNames(_qObj, bonMap);
        }
        public static void ReplaceNamesOperation(QueuedObject _qObj, object _param, string _propertyName, bool _sequence)
        {
            IDictionary<string, string> bonMap = _param as IDictionary<string, string>;
            ReplaceNames(_qObj, bonMap);
        }
        public static void ReplaceDescOperation(QueuedObject _qObj, object _param, string _propertyName, bool _sequence)
        {
            IDictionary<string, string> bonMap = _param as IDictionary<string, string>;
            ReplaceDescription(_qObj, bonMap);
        }
        
        /// <summary>
        /// Like CollectGuidsOperation, but a null field name makes CollectGuids accept Guids under
        /// every key.
        /// </summary>
        public static void CollectAllGuidsOperation(QueuedObject _qObj, Object _param, String _propertyName)
        {
            IDictionary<Guid, Guid> guidMap = _param as IDictionary<Guid, Guid>;
            CollectGuids(_qObj, guidMap, null);
        }
        
        /// <summary>
        /// Gives each Guid found on this node a new random replacement. If the same Guid turns up
        /// again on another node, its entry is overwritten with a newer Guid. This stays consistent
        /// only because every replace pass runs after collection has finished. For example, if X is
        /// seen twice, X→A then becomes X→B, and all later replacements of X use B.
        /// </summary>
        private static void CollectGuids(QueuedObject _qObj, IDictionary<Guid, Guid> _guidMap, String _fieldName)
        {
            foreach (KeyValuePair<String, Object> kvp in _qObj)
            {
                if (kvp.Value == null)
                    continue;
                
                // A boxed Guid? that has a value boxes as a plain Guid, so both tests match the
                // same values, and null was already skipped above.
                if ((kvp.Value is Guid || kvp.Value is Guid?) == false)
                    continue;
                
                // Key matching ignores case, so "Guid", "GUID" and "guid" all match the field name
                // "GUID".
                if (String.IsNullOrEmpty(_fieldName) == false && kvp.Key.ToUpper() != _fieldName.ToUpper())
                    continue;
                
                Guid guidValue;
                
                if (kvp.Value is Guid?)
                    guidValue = ((Guid?) kvp.Value).Value;
                else
                    guidValue = (Guid) kvp.Value;
                
                // Guid.NewGuid gives each collected value its own new identity.
                _guidMap[guidValue] = Guid.NewGuid();
            }
        }
        /// <summary>
        /// The value must be a string and its key must match the field name in any case. The first
        /// occurrence of a value is kept, so an edited mapping is not reset if the same value
        /// appears again later in the walk.
        /// </summary>
        private static void CollectField(QueuedObject _qObj, IDictionary<String, String> _collection, String _fieldName)
        {
            foreach (KeyValuePair<String, Object> kvp in _qObj)
            {
                if ((kvp.Value is String) == false)
                    continue;
                
                if (kvp.Key.ToUpper() != _fieldName.ToUpper())
                    continue;
                
                String field = (String) kvp.Value;
                
                if (_collection.ContainsKey(field) == false)
                    _collection[field] = field;
            }
        }

        /// <summary>
        /// Reads and writes BonIdentifier by its exact key, then looks the value up in the map. For
        /// example, with the map {"Q1":"Q9"}, a node with BonIdentifier "Q1" becomes "Q9".
        /// </summary>
        private static void ReplaceBonIds(QueuedObject _qObj, IDictionary<String, String> _bonMap, bool _sequence)
        {
            if (_qObj.ContainsKey("BonIdentifier") == true)
            {
                 String identifier = (String) _qObj["BonIdentifier"];

                if (_bonMap.ContainsKey(identifier) == true)
                    _qObj["BonIdentifier"] = _bonMap[identifier];
            }

            // In sequence mode, the destination identifier is swapped as a whole value, while the
            // three expression fields are searched for whole-word occurrences of each old
            // identifier.
            if (_sequence == true)
            {
                if (_qObj.ContainsKey("DestinationQuestionTypeIdentifier") == true)
                {
                    string identifier = (String) _qObj["DestinationQuestionTypeIdentifier"];

                    if (_bonMap.ContainsKey(identifier) == true)
                        _qObj["DestinationQuestionTypeIdentifier"] = _bonMap[identifier];
                }

                if (_qObj.ContainsKey("Expression") == true)
                {
                    string expression = (String) _qObj["Expression"];
                    
                    if (String.IsNullOrEmpty(expression) == false)
                    {
                        foreach (KeyValuePair<string, string> item in _bonMap)
                        {
                            // Contains is a cheap pre-check. The \b boundaries then ensure only
                            // whole words are replaced: with the map {"Q1":"Q9"}, "Q1 + Q10"
                            // becomes "Q9 + Q10". Keys are applied one after another in the map's
                            // enumeration order, each on the already rewritten text.
                            if (expression.Contains(item.Key))
                            {
                                expression = Regex.Replace(expression,
                                    @"\b" + item.Key + @"\b", _bonMap[item.Key]);

                                _qObj["Expression"] = expression;
                            }
                        }
                    }
                }

                if (_qObj.ContainsKey("ServerIndexQuery") == true)
                {
                    string indexQuery = (String) _qObj["ServerIndexQuery"];

                    if (String.IsNullOrEmpty(indexQuery) == false)
                    {
                        foreach (KeyValuePair<string, string> item in _bonMap)
                        {
                            if (indexQuery.Contains(item.Key))
                            {
                                indexQuery = Regex.Replace(indexQuery,
                                    @"\b" + item.Key + @"\b", _bonMap[item.Key]);

                                _qObj["ServerIndexQuery"] = indexQuery;
                            }
                        }
                    }
                }
                
                if (_qObj.ContainsKey("StampExpression") == true)
                {
                    String stampExpression = (String) _qObj["StampExpression"];

                    if (String.IsNullOrEmpty(stampExpression) == false)
                    {
                        foreach (KeyValuePair<string, string> item in _bonMap)
                        {
                            if (stampExpression.Contains(item.Key))
                            {
                                stampExpression = Regex.Replace(stampExpression,
                                    @"\b" + item.Key + @"\b", _bonMap[item.Key]);

                                _qObj["StampExpression"] = stampExpression;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The three name replacers swap a field's value as a whole when it is non-empty and
        /// present in the map. The key is matched exactly, unlike the case-insensitive collectors.
        /// </summary>
        private static void ReplaceReportingNames(QueuedObject _qObj, IDictionary<String, String> _map)
        {
            if (_qObj.ContainsKey("ReportingName") == true)
            {
                String identifier = (String)_qObj["ReportingName"];

                if (String.IsNullOrEmpty(identifier) == false && _map.ContainsKey(identifier))
                    _qObj["ReportingName"] = _map[identifier];
            }
        }
        private static void ReplaceNames(QueuedObject _qObj, IDictionary<String, String> _map)
        {
            if (_qObj.ContainsKey("Name") == true)
            {
                String identifier = (String)_qObj["Name"];

                if (String.IsNullOrEmpty(identifier) == false && _map.ContainsKey(identifier))
                    _qObj["Name"] = _map[identifier];
            }
        }
        private static void ReplaceDescription(QueuedObject _qObj, IDictionary<String, String> _map)
        {
            if (_qObj.ContainsKey("Description") == true)
            {
                String identifier = (String)_qObj["Description"];

                if (String.IsNullOrEmpty(identifier) == false && _map.ContainsKey(identifier))
                    _qObj["Description"] = _map[identifier];
            }
        }

        public static void ReplaceBONIDOperation(QueuedObject _qObj, Object _param)
        {
        }
        /// <summary>
        /// Rewrites Guids on a single node with no ignore list; ReplaceGuids gives it the
        /// TraverseOperation signature.
        /// </summary>
        public static void ReplaceGuidsOperation(QueuedObject _qObj, Object _param)
        {
            ReplaceGuidsOperation(_qObj, _param, null);
        }
        public static void ReplaceGuids(QueuedObject _qObj, Object _param, String _propertyName)
        {
            ReplaceGuidsOperation(_qObj, _param);
        }
        /// <summary>
        /// Leaves Guids under PartyGuid and ListValueGuid keys as they are.
        /// </summary>
        public static void ReplaceGuidsOperationIgnorePartyGuid(QueuedObject _qObj, Object _param)
        {
            List<String> ignoreList = new List<String>();
            ignoreList.Add("PARTYGUID");
            ignoreList.Add("LISTVALUEGUID");
            
            ReplaceGuidsOperation(_qObj, _param, ignoreList);
        }
        /// <summary>
        /// Swaps every Guid-valued entry whose old value is in the map passed as _param for its
        /// mapped value, except entries under ignored keys. The new values are gathered first and
        /// written after the loop, so _qObj is not modified while it is being enumerated.
        /// </summary>
        public static void ReplaceGuidsOperation(QueuedObject _qObj, Object _param, List<String> _ignoreList)
        {
            IDictionary<Guid, Guid> guidMap = _param as IDictionary<Guid, Guid>;
            Dictionary<String, Guid> guidKeys = new Dictionary<string, Guid>();
            
            foreach (KeyValuePair<String, Object> kvp in _qObj)
            {
                if (kvp.Value == null)
                    continue;
                
                if ((kvp.Value is Guid || kvp.Value is Guid?) == false)
                    continue;
                
                // Keys are uppercased before the lookup, so ignore-list entries must be written in
                // upper case to match anything.
                if (_ignoreList != null && _ignoreList.Contains(kvp.Key.ToUpper()) == true)
                    continue;
                
                Guid guidValue;
                
                if (kvp.Value is Guid?)
                    guidValue = ((Guid?) kvp.Value).Value;
                else
                    guidValue = (Guid) kvp.Value;
                
                if (guidMap != null && guidMap.ContainsKey(guidValue) == true)
                {
                    guidKeys.Add(kvp.Key, guidMap[guidValue]);
                }
            }
            
            // Each gathered key already exists on the node, so this loop replaces values without
            // adding new keys.
            foreach (KeyValuePair<String, Guid> kvp in guidKeys)
            {
                _qObj[kvp.Key] = guidKeys[kvp.Key];
            }
        }

        /// <summary>
        /// Like the next operation, but it also skips nodes found under the FilterOn key. The skip
        /// applies only to that node itself; its children are still visited by Traverse with their
        /// own keys.
        /// </summary>
        public static void ReplaceGuidsOperationIgnorePartyGuidBonIDOperationFilterOn(QueuedObject _qObj, object _param, string _propertyName)
        {
            List<String> ignoreList = new List<String>();
            ignoreList.Add("PARTYGUID");
            ignoreList.Add("LISTVALUEGUID");

            // Skips are based on the parent key that Traverse passes in, so only nodes reached
            // through these keys are left unchanged.
            if (_propertyName == "FilterOn")
                return;
            if (_propertyName == "ReportBlobPointer")
                return;

            ReplaceGuidsAndBonIDOperation(_qObj, _param, ignoreList);
        }

        public static void ReplaceGuidsOperationIgnorePartyGuidAndBonIDOperation(QueuedObject _qObj, object _param, string _propertyName)
        {
            List<String> ignoreList = new List<String>();
            ignoreList.Add("PARTYGUID");
            ignoreList.Add("LISTVALUEGUID");

            if (_propertyName == "ReportBlobPointer")
                return;

            ReplaceGuidsAndBonIDOperation(_qObj, _param, ignoreList);
        }

        /// <summary>
        /// Remaps Guid values through the map, like ReplaceGuidsOperation, and also gives the node
        /// a fresh random BonIdentifier when its current string value is accepted by
        /// GuidHelper.IsValidGuidString. Both sets of changes are gathered first and written after
        /// the loop.
        /// </summary>
        public static void ReplaceGuidsAndBonIDOperation(QueuedObject _qObj, object _param, List<String> _ignoreList)
        {

            // _param must be a Dictionary<Guid, Guid>. With any other value, guidMap is null and
            // Guid values stay unchanged, although the BonIdentifier is still renewed.
            Dictionary<Guid, Guid> guidMap = _param as Dictionary<Guid, Guid>;

            Dictionary<String, Guid> guidKeys = new Dictionary<string, Guid>();
            Dictionary<String, String> bonIDKeys = new Dictionary<string, string>();

            foreach (KeyValuePair<String, Object> kvp in _qObj)
            {
                if (kvp.Value != null)
                {
                    if (kvp.Value is Guid || kvp.Value is Guid?)
                    {
                        if (
                            (_ignoreList != null)
                            &&
                            (_ignoreList.Contains(kvp.Key.ToUpper()) == true)
                            )
                            continue;

                        Guid guidValue;

                        if (kvp.Value is Guid?)
                            guidValue = ((Guid?)kvp.Value).Value;
                        else
                            guidValue = (Guid)kvp.Value;

                        if (guidMap != null && guidMap.ContainsKey(guidValue) == true)
                        {
                            guidKeys.Add(kvp.Key, guidMap[guidValue]);
                        }
                    }
                }

                // Unlike the ignore list, this key comparison is exact and case-sensitive.
                if (kvp.Key == "BonIdentifier")
                {
                    if (kvp.Value is string)
                    {
                        if (GuidHelper.IsValidGuidString((string)kvp.Value))
                            bonIDKeys.Add(kvp.Key, Guid.NewGuid().ToString());
                    }
                }
            }

            // Guid writes are applied before the BonIdentifier write; because the keys differ, the
            // order does not change the result.
            foreach (KeyValuePair<String, Guid> kvp in guidKeys)
            {
                _qObj[kvp.Key] = guidKeys[kvp.Key];
            }

            foreach (KeyValuePair<String, string> kvp in bonIDKeys)
            {
                _qObj[kvp.Key] = bonIDKeys[kvp.Key];
            }
        }

        /// <summary>
        /// _param is {fromTypeName, toTypeName}. A node's QueuedObjectTypeName is changed only when
        /// it equals fromTypeName; any other _param leaves the node untouched.
        /// </summary>
        public static void ReTypeNode(QueuedObject _qObj, Object _param)
        {
            if (_param is String[])
            {
                String[] stringArray = (String[])_param;
                String fromTypeName = stringArray[0];
                String toTypeName = stringArray[1];

                if (_qObj.QueuedObjectTypeName == fromTypeName)
                {
                    _qObj.QueuedObjectTypeName = toTypeName;
                }
            }
        }

        /// <summary>
        /// _param is {typeName, fieldName, existingValue, newValue}. The field is replaced only on
        /// nodes of that type where the current value Equals existingValue. For example,
        /// {"T","State",0,1} changes State from 0 to 1 on T nodes only.
        /// </summary>
        public static void ResetValueForSpecificNode(QueuedObject _qObj, Object _param)
        {
            if (_param is Object[])
            {
                Object[] objArray = (Object[])_param;
                String typeName = (String)objArray[0];
                String fieldName = (String)objArray[1];
                Object existingValue = (Object)objArray[2];
                Object newValue = (Object)objArray[3];

                if (_qObj.QueuedObjectTypeName == typeName && 
                    _qObj.ContainsKey(fieldName) == true && 
                    _qObj.GetObject(fieldName).Equals(existingValue) == true)
                {
                    // The entry is removed and then re-added instead of being assigned through the
                    // indexer.
                    _qObj.Remove(fieldName);
                    _qObj.Add(fieldName, newValue);
                }
            }
        }

        /// <summary>
        /// Same as ResetValueForSpecificNode without the type test: _param is {fieldName,
        /// existingValue, newValue}, and it applies to every node that holds the matching value.
        /// </summary>
        public static void ResetValueForAnyNode(QueuedObject _qObj, Object _param)
        {
            if (_param is Object[])
            {
                Object[] objArray = (Object[])_param;
                String fieldName = (String)objArray[0];
                Object existingValue = (Object)objArray[1];
                Object newValue = (Object)objArray[2];

                if (_qObj.ContainsKey(fieldName) == true &&
                    _qObj.GetObject(fieldName).Equals(existingValue) == true)
                {
                    _qObj.Remove(fieldName);
                    _qObj.Add(fieldName, newValue);
                }
            }
        }

        /// <summary>
        /// Renames a key on nodes of one type while keeping its value; _param is {typeName, oldKey,
        /// newKey}.
        /// </summary>
        public static void ResetValueNameForSpecificNode(QueuedObject _qObj, Object _param)
        {
            if (_param is String[])
            {
                String[] stringArray = (String[])_param;
                String typeName = stringArray[0];
                String existingFieldName = stringArray[1];
                String newFieldName = stringArray[2];

                if (_qObj.QueuedObjectTypeName == typeName &&
                    _qObj.ContainsKey(existingFieldName) == true)
                {
                    Object value = _qObj.GetObject(existingFieldName);
                    _qObj.Remove(existingFieldName);
                    _qObj.Add(newFieldName, value);
                }
            }
        }

        /// <summary>
        /// Makes a copy by converting the object to its QueuedObject form and back through
        /// QueuedObject.GetObject, then casting the result to T. A null input gives default(T).
        /// </summary>
        public static T CopyObject<T>(T _copyObject) where T : IQueueSerializable
        {
            T copyObject = default(T);

            if (_copyObject != null)
            {
                copyObject = (T)QueuedObject.GetObject(_copyObject.GetQueuedObject());
            }

            return copyObject;
        }

        /// <summary>
        /// Copies each element with CopyObject into a new list in the same order, so null elements
        /// become default(T).
        /// </summary>
        public static List<T> CopyObjectList<T>(List<T> _copyObjects) where T : IQueueSerializable
        {
            List<T> elements = new List<T>();

            foreach (T copyObject in _copyObjects)
            {
                elements.Add(CopyObject<T>(copyObject));
            }

            return elements;
        }
    }
}
