/*
 * Builds one report parameter from an RDL ReportParameter element and moves it to and from the
 * queue format. The XML constructor reads the name, type, prompt, flags and defaults, then turns
 * fixed valid values into ListValues numbered in document order. A data-set reference becomes a
 * DynamicParameter whose query text and column names come from the named DataSet elsewhere in the
 * same report file. The derived properties classify the parameter by whether DynamicParameter
 * exists and by matching the four reserved names. GetQueuedObject writes the prompt data only when
 * SerializeExtraData is set, and LoadFromQueuedObject infers that flag from whether
 * "DefaultValues" is present.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// One parameter of a report (a ReportParameter of its RDL file): its name, prompt and data
    /// type, whether it may be blank, null or multi-valued, its defaults, the values to pick from
    /// (fixed, or from a data set query: DynamicParameter), and the values a request sets.
    /// TIMEOFFSET, USERGUID, DEVICEID and DOCINSTANCEGUID are filled by the application.
    /// </summary>
    [Serializable]
    public class ReportRequestParameter : IQueueSerializable, ISequenceObject
    {
        public const string DOC_INSTANCE_PARAMETER = "DOCINSTANCEGUID";
        public const string TIME_OFFSET_PARAMETER = "TIMEOFFSET";
        public const string USER_GUID_PARAMETER = "USERGUID";
        public const string DEVICE_ID_PARAMETER = "DEVICEID";

        /// <summary>
        /// Both lists start empty so the XML constructor and callers can Add without null checks;
        /// ListValues and DynamicParameter stay null unless the report defines them.
        /// </summary>
        public ReportRequestParameter()
        {
            Values = new List<string>();
            DefaultValues = new List<string>();
        }

        /// <summary>
        /// Reads a ReportParameter element; a data-set list reads the query and field names of the
        /// data set it refers to.
        /// </summary>
        public ReportRequestParameter(XmlNode _node, XmlNamespaceManager _namespaceManager, XmlDocument _reportFile)
            : this()
        {
            // A ReportParameter without a Name attribute makes the indexer return null, and
            // reading Value then throws NullReferenceException.
            Name = _node.Attributes["Name"].Value;
            DataType = Text(_node, "x:DataType");
            // Only a missing Prompt element falls back to the name; an empty Prompt gives an empty
            // description.
            Description = Text(_node, "x:Prompt") ?? Name;
            // Flag is true only when the element exists and its text parses as a boolean true,
            // case-insensitively; a missing element or text such as "1" gives false.
            AllowBlank = Flag(_node, "x:AllowBlank");
            IsNullable = Flag(_node, "x:Nullable");
            MultiValue = Flag(_node, "x:MultiValue");
            // Every path uses the prefix "x", so the caller's namespace manager must map it to the
            // report's RDL namespace, or XPath evaluation throws for an undefined prefix.
            foreach (XmlNode value in _node.SelectNodes("x:DefaultValue/x:Values/x:Value", _namespaceManager))
            {
                DefaultValues.Add(value.InnerText);
            }

            XmlNodeList parameterValues = _node.SelectNodes("x:ValidValues/x:ParameterValues/x:ParameterValue", _namespaceManager);
            if (parameterValues.Count > 0)
            {
                // The dictionary is created only when at least one ParameterValue exists, so a
                // parameter without fixed choices keeps ListValues null.
                ListValues = new BiomeDictionary<ListValue>();
                int sequence = 0;
                foreach (XmlNode parameterValue in parameterValues)
                {
                    string value = Text(parameterValue, "x:Value");
                    ListValue listValue = new ListValue();
                    // ExtendedValue keeps the raw value and Value the shown label, with the value
                    // reused when there is no Label: Value "3" with Label "March" gives
                    // ExtendedValue "3" and Value "March".
                    listValue.ExtendedValue = value;
                    listValue.Value = Text(parameterValue, "x:Label") ?? value;
                    // Numbers follow document order from zero, so the third ParameterValue gets 2.
                    listValue.SequenceNumber = sequence++;
                    ListValues.Add(listValue);
                }
            }

            // Fixed values and a data-set reference are read independently, so a node holding both
            // sets both ListValues and DynamicParameter.
            XmlNode dataSetReference = _node.SelectSingleNode("x:ValidValues/x:DataSetReference", _namespaceManager);
            if (dataSetReference != null)
            {
                string dataSetName = Text(dataSetReference, "x:DataSetName");
                DynamicParameter = new ReportDynamicParameter();
                DynamicParameter.ValueField = Text(dataSetReference, "x:ValueField");
                DynamicParameter.NameField = Text(dataSetReference, "x:LabelField") ?? DynamicParameter.ValueField;
                // The "//" search covers the whole report file, not just this parameter, and takes
                // the first DataSet whose Name attribute matches.
                XmlNode dataSet = _reportFile.SelectSingleNode("//x:DataSet[@Name='" + dataSetName + "']", _namespaceManager);
                if (dataSet != null)
                {
                    // A DataSet without CommandText still yields an empty query, so RequestText is
                    // never null after a data-set reference is read.
                    DynamicParameter.RequestText = Text(dataSet, "x:Query/x:CommandText") ?? string.Empty;
                    DynamicParameter.ValueFieldMapping = FieldMapping(dataSet, DynamicParameter.ValueField, _namespaceManager);
                    DynamicParameter.NameFieldMapping = FieldMapping(dataSet, DynamicParameter.NameField, _namespaceManager);
                }
                else
                {
                    // With no matching DataSet the query is empty and both field mappings stay
                    // unset.
                    DynamicParameter.RequestText = string.Empty;
                }
            }

            // These local functions capture _namespaceManager so every lookup uses the same
            // prefixes; Text returns null for a missing element, which the ?? fallbacks above
            // depend on.
            string Text(XmlNode _parent, string _path)
            {
                XmlNode child = _parent.SelectSingleNode(_path, _namespaceManager);
                return child == null ? null : child.InnerText;
            }

            bool Flag(XmlNode _parent, string _path)
            {
                bool flag;
                return bool.TryParse(Text(_parent, _path), out flag) && flag;
            }
        }

        /// <summary>
        /// The column a report field reads (its DataField), or the field name itself.
        /// </summary>
        private static string FieldMapping(XmlNode _dataSet, string _field, XmlNamespaceManager _namespaceManager)
        {
            // A reference without ValueField or LabelField passes null here and gets a null
            // mapping without any query.
            if (_field == null)
                return null;
            XmlNode dataField = _dataSet.SelectSingleNode("x:Fields/x:Field[@Name='" + _field + "']/x:DataField", _namespaceManager);
            // A field "CustName" declared with DataField "customer_name" maps to "customer_name";
            // a field not declared in the DataSet maps to "CustName" itself.
            return dataField == null ? _field : dataField.InnerText;
        }

        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// The RDL data type: String, Boolean, DateTime, Integer or Float.
        /// </summary>
        public string DataType { get; set; }
        public bool AllowBlank { get; set; }
        public bool IsNullable { get; set; }
        public bool MultiValue { get; set; }
        public int SequenceNumber { get; set; }
        public List<string> Values { get; set; }
        public List<string> DefaultValues { get; set; }
        public BiomeDictionary<ListValue> ListValues { get; set; }
        public ReportDynamicParameter DynamicParameter { get; set; }

        /// <summary>
        /// When set, the queued form also carries the prompt data (defaults, lists, data-set
        /// query) that an incomplete request still needs.
        /// </summary>
        public bool SerializeExtraData { get; set; }

        /// <summary>
        /// A parameter counts as dynamic whenever DynamicParameter exists, even when its DataSet
        /// was not found.
        /// </summary>
        public bool IsDynamicParam
        {
            get { return DynamicParameter != null; }
        }

        /// <summary>
        /// A data-set list whose query depends on another parameter.
        /// </summary>
        public bool IsDynamicDependantParam
        {
            // The IsDynamicParam check comes first so DynamicParameter is never dereferenced while
            // null.
            get { return IsDynamicParam && !String.IsNullOrEmpty(DynamicParameter.ParentParameterName); }
        }

        public bool IsStaticParam
        {
            get { return !IsDynamicParam; }
        }

        public bool IsDocInstanceParam
        {
            // The comparison is ordinal and case-sensitive, so a parameter named "docinstanceguid"
            // is not treated as reserved.
            get { return Name == DOC_INSTANCE_PARAMETER; }
        }

        public bool IsLocalTimeOffsetParam
        {
            get { return Name == TIME_OFFSET_PARAMETER; }
        }

        public bool IsUserGuidParam
        {
            get { return Name == USER_GUID_PARAMETER; }
        }

        public bool IsDeviceIdParam
        {
            get { return Name == DEVICE_ID_PARAMETER; }
        }

        public QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = new QueuedObject();
            queuedObject.SetTypeName(GetType());
            queuedObject.Add("Name", Name);
            queuedObject.Add("DataType", DataType);
            queuedObject.Add("MultiValue", MultiValue);
            queuedObject.Add("SequenceNumber", SequenceNumber);
            // Name, type, multi-value flag, order and the chosen Values are always written; the
            // remaining fields travel only with SerializeExtraData.
            queuedObject.AddList("Values", Values);
            if (SerializeExtraData)
            {
                queuedObject.Add("Description", Description);
                queuedObject.Add("AllowBlank", AllowBlank);
                queuedObject.Add("IsNullable", IsNullable);
                queuedObject.AddList("DefaultValues", DefaultValues);
                queuedObject.AddDictionary("ListValues", ListValues);
                queuedObject.Add("DynamicParameter", DynamicParameter);
            }
            return queuedObject;
        }

        public void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            Name = _queuedObject.GetString("Name");
            DataType = _queuedObject.GetString("DataType");
            MultiValue = _queuedObject.GetBool("MultiValue");
            SequenceNumber = _queuedObject.GetInt("SequenceNumber");
            Values = _queuedObject.GetList<string>("Values");
            // The flag itself is never written; it is inferred from the DefaultValues key, which
            // GetQueuedObject adds only when the flag is set.
            SerializeExtraData = _queuedObject.ContainsKey("DefaultValues");
            // Without extra data, Description, AllowBlank, IsNullable, DefaultValues, ListValues
            // and DynamicParameter keep whatever this instance already held.
            if (SerializeExtraData)
            {
                Description = _queuedObject.GetString("Description");
                AllowBlank = _queuedObject.GetBool("AllowBlank");
                IsNullable = _queuedObject.GetBool("IsNullable");
                DefaultValues = _queuedObject.GetList<string>("DefaultValues");
                // Get is checked first, so a parameter queued without fixed choices comes back
                // with null ListValues, as the XML constructor would leave it.
                ListValues = _queuedObject.Get("ListValues") == null ? null : _queuedObject.GetDictionary<ListValue>("ListValues");
                DynamicParameter = _queuedObject.GetObject<ReportDynamicParameter>("DynamicParameter");
            }
        }
    }
}
