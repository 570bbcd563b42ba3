// Stand-in for Microsoft.Reporting.WinForms.LocalReport: reads the report parameters from the RDL file at ReportPath and holds the data sources; renders nothing.
namespace Microsoft.Reporting.WinForms
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Xml;

    public class LocalReport
    {
        public LocalReport()
        {
            DataSources = new ReportDataSourceCollection();
        }

        public string ReportPath { get; set; }

        public string DisplayName { get; set; }

        public ReportDataSourceCollection DataSources { get; private set; }

        /// <summary>
        /// The parameters the definition declares, each with its data type and default values.
        /// </summary>
        public ReportParameterInfoCollection GetParameters()
        {
            var list = new List<ReportParameterInfo>();
            // An unset ReportPath gives an empty collection in this stub, whereas the real
            // LocalReport throws because no report definition has been given.
            if (string.IsNullOrEmpty(ReportPath))
                return new ReportParameterInfoCollection(list);

            var doc = new XmlDocument();
            doc.Load(ReportPath);
            foreach (XmlElement param in doc.GetElementsByTagName("ReportParameter"))
            {
                var info = new ReportParameterInfo { Name = param.GetAttribute("Name") };
                foreach (XmlNode child in param.ChildNodes)
                {
                    if (child.LocalName == "DataType")
                    {
                        ParameterDataType type;
                        info.DataType = Enum.TryParse(child.InnerText.Trim(), true, out type) ? type : ParameterDataType.String;
                    }
                    else if (child.LocalName == "Nullable")
                    {
                        info.Nullable = string.Equals(child.InnerText.Trim(), "true", StringComparison.OrdinalIgnoreCase);
                    }
                    else if (child.LocalName == "DefaultValue")
                    {
                        foreach (XmlElement value in ((XmlElement)child).GetElementsByTagName("Value"))
                            info.Values.Add(value.InnerText);
                    }
                }
                list.Add(info);
            }
            return new ReportParameterInfoCollection(list);
        }
    }

    public enum ParameterDataType
    {
        String,
        Boolean,
        DateTime,
        Integer,
        Float
    }

    public class ReportParameterInfo
    {
        public ReportParameterInfo()
        {
            Values = new List<string>();
        }

        public string Name { get; internal set; }

        public ParameterDataType DataType { get; internal set; }

        public bool Nullable { get; internal set; }

        public IList<string> Values { get; private set; }
    }

    public class ReportParameterInfoCollection : ReadOnlyCollection<ReportParameterInfo>
    {
        internal ReportParameterInfoCollection(IList<ReportParameterInfo> _list) : base(_list) { }

        /// <summary>Null when no parameter has that name.</summary>
        public ReportParameterInfo this[string _name]
        {
            get
            {
                foreach (ReportParameterInfo info in this)
                    if (string.Equals(info.Name, _name, StringComparison.OrdinalIgnoreCase))
                        return info;
                return null;
            }
        }
    }

    public class ReportDataSource
    {
        public ReportDataSource() { }

        public ReportDataSource(string _name, object _dataSourceValue)
        {
            Name = _name;
            Value = _dataSourceValue;
        }

        public string Name { get; set; }

        public object Value { get; set; }
    }

    public class ReportDataSourceCollection : Collection<ReportDataSource>
    {
    }
}
