/*
 * Reads report definition (RDL) files as XML and prepares a Microsoft LocalReport to render them.
 * SetupDataSources collects the file's connect strings. For each dataset referenced under
 * ReportSections, it runs the dataset's command against SQL Server with the report's current
 * parameter values and attaches the first result table. Parameter metadata becomes numbered
 * ReportRequestParameter objects linked to parent parameters, and SetupReportTags also uses it to
 * tag a blob pointer. Every XPath query relies on GetXmlNamespaceManager binding the prefix x to
 * the root's own namespace. GetDeviceInfo and GetReportFormatString supply export settings.
 */
using System;
using System.Xml;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.Database.Configuration;

using Microsoft.Reporting.WinForms;

namespace NorreRex.Reporting.Helpers
{
    public static class MSReportFileHelper
    {
        /// <summary>
        /// Schema namespaces for report files. The two report definition namespaces are the only
        /// ones VerifyRDLFormat accepts, and rd and cl are registered as XPath prefixes.
        /// </summary>
        public const string NAMESPACE_RD = "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner";
        public const string NAMESPACE_CL = "http://schemas.microsoft.com/sqlserver/reporting/2010/01/componentdefinition";
        public const string NAMESPACE_X = "http://schemas.microsoft.com/sqlserver/reporting/2010/01/reportdefinition";
        public const string NAMESPACE_RB2016 = "http://schemas.microsoft.com/sqlserver/reporting/2016/01/reportdefinition";
        #region Public methods

        /// <summary>
        /// Recomputes the four report tags on the pointer from the report file at _path. Existing
        /// tags are removed first, so a report that no longer has a feature loses its tag, and the
        /// Add calls below start without those keys.
        /// </summary>
        public static void SetupReportTags(string _path, NorreRex.Objects.BlobPointer _pointer)
        {
            if (_pointer.Identifiers.ContainsKey("REPORT_DYNAMIC_TAG"))
            {
                _pointer.Identifiers.Remove("REPORT_DYNAMIC_TAG");
            }

            if (_pointer.Identifiers.ContainsKey("REPORT_DOC_INSTANCE_TAG"))
            {
                _pointer.Identifiers.Remove("REPORT_DOC_INSTANCE_TAG");
            }

            if (_pointer.Identifiers.ContainsKey("REPORT_DOC_TRIGGERED_TAG"))
            {
                _pointer.Identifiers.Remove("REPORT_DOC_TRIGGERED_TAG");
            }

            if (_pointer.Identifiers.ContainsKey("REPORT_DATA_PULLDOWN_TAG"))
            {
                _pointer.Identifiers.Remove("REPORT_DATA_PULLDOWN_TAG");
            }

            // Both calls load and parse the file separately, and neither catches errors, so a
            // missing or malformed file throws out of this method.
            List<ReportRequestParameter> @params = GetReportParametersFromPath(_path);
            List<string> datasets = GetReportDataSets(_path);

            // Becomes true as soon as one parameter is something other than a document instance,
            // local time offset, user GUID or device id parameter.
            bool bNotJustDocInstanceParam = false;
            foreach (ReportRequestParameter param in @params)
            {
                // The dynamic tag means at least one parameter is not static. The ContainsKey
                // checks keep each tag from being added twice while looping.
                if (_pointer.Identifiers.ContainsKey("REPORT_DYNAMIC_TAG") == false && !param.IsStaticParam)
                {
                    _pointer.Identifiers.Add("REPORT_DYNAMIC_TAG", "REPORT_DYNAMIC_TAG");
                }

                if (_pointer.Identifiers.ContainsKey("REPORT_DOC_INSTANCE_TAG") == false && param.IsDocInstanceParam)
                {
                    _pointer.Identifiers.Add("REPORT_DOC_INSTANCE_TAG", "REPORT_DOC_INSTANCE_TAG");
                }

                if (param.IsDocInstanceParam == false && param.IsLocalTimeOffsetParam == false && param.IsUserGuidParam == false && param.IsDeviceIdParam == false)
                {
                    bNotJustDocInstanceParam = true;
                }
            }

            // Document-triggered means a document instance parameter exists and every parameter is
            // one of the four kinds tested above. Example: parameters DocInstance and UserGuid
            // alone give the tag, but adding a Region parameter withholds it.
            if (_pointer.Identifiers.ContainsKey("REPORT_DOC_INSTANCE_TAG") && bNotJustDocInstanceParam == false)
            {
                _pointer.Identifiers.Add("REPORT_DOC_TRIGGERED_TAG", "REPORT_DOC_TRIGGERED_TAG");
            }

            // The pulldown tag depends only on a dataset named exactly DocumentsToPullDown.
            if (datasets != null && datasets.Contains("DocumentsToPullDown"))
            {
                _pointer.Identifiers.Add("REPORT_DATA_PULLDOWN_TAG", "REPORT_DATA_PULLDOWN_TAG");
            }
        }

        /// <summary>
        /// Despite the parameter name, this compares against the Name attribute of DataSet
        /// elements, not DataSource elements. Load or parse errors, and a DataSet without a Name,
        /// are logged and yield false.
        /// </summary>
        public static bool DataSourceExists(string _path, string _dataSourceName)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // A null XmlResolver stops the loader from fetching external resources referenced
                // by the file. Every loader in this class sets it the same way.
                doc.XmlResolver = null;
                doc.Load(_path);

                XmlNamespaceManager nsMgr = GetXmlNamespaceManager(doc);
                foreach (XmlNode node in doc.SelectNodes("//x:DataSet", nsMgr))
                {
                    if (node.Attributes.GetNamedItem("Name").Value == _dataSourceName)
                        return true;
                }
            }

            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }

            return false;
        }

        /// <summary>
        /// True only when the root's namespace is the 2010 or 2016 report definition namespace.
        /// Other schemas, unreadable files and a missing second child node all give false through
        /// the catch.
        /// </summary>
        public static bool VerifyRDLFormat(string _path)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(_path);

                return xmlDoc.ChildNodes[1].NamespaceURI == NAMESPACE_X || xmlDoc.ChildNodes[1].NamespaceURI == NAMESPACE_RB2016;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// Does nothing when the report has no ReportPath. A given _dbConfig replaces the file's
        /// connection details, but a data source still needs a non-empty ConnectString in the file
        /// to be used at all.
        /// </summary>
        public static void SetupDataSources(LocalReport _report, DatabaseConfig _dbConfig = null)
        {
            if (!string.IsNullOrEmpty(_report.ReportPath))
            {
                Dictionary<string, string> dataSources = new Dictionary<string, string>();

                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(_report.ReportPath);

                // Parsed once, up front, so each query parameter below can look up its
                // nullability.
                List<ReportRequestParameter> reportParameters = GetReportParametersFromXML(doc);

                XmlNamespaceManager nsMgr = GetXmlNamespaceManager(doc);
                XmlNodeList dataSourceNodeList = doc.SelectNodes("//x:DataSource", nsMgr);

                //
                // set report title
                //
                XmlNode reportDescrNode = doc.SelectSingleNode("//x:Description", nsMgr);
                // The first Description element anywhere in the file, when non-empty, becomes the
                // display name. Otherwise DisplayName is left unchanged.
                if (!string.IsNullOrEmpty(reportDescrNode?.InnerText))
                {
                    _report.DisplayName = reportDescrNode.InnerText;
                }

                // Maps each data source name to its connect string. Sources without a
                // ConnectString element are logged and left out, so datasets using them are
                // skipped later.
                foreach (XmlNode node in dataSourceNodeList)
                {
                    string connectionString = "";

                    // Every DataSource element must carry a Name attribute.
                    string dataSourceName = node.Attributes.GetNamedItem("Name").Value;
                    XmlNode connNode = node.SelectSingleNode(".//x:ConnectString", nsMgr);

                    if (connNode != null)
                    {
                        connectionString = connNode.InnerText;
                    }
                    else
                    {
                        TraceFileHelper.Exception("This Report Datasource has no connection string:  and will not run please fix connection string.");
                    }

                    if (!string.IsNullOrEmpty(connectionString))
                    {
                        // Data source names must be unique, because Dictionary.Add throws on a
                        // repeated key and aborts the whole setup.
                        dataSources.Add(dataSourceName, connectionString);
                    }
                }

                // Each dataset yields at most one ReportDataSource, named after the dataset so the
                // report's data regions can bind to it.
                XmlNodeList dataSetNodeList = doc.SelectNodes("//x:DataSet", nsMgr);
                if (dataSetNodeList != null)
                {
                    foreach (XmlNode node in dataSetNodeList)
                    {
                        string datasetName = node.Attributes.GetNamedItem("Name").Value;

                        string dataSource = "";
                        string commandText = "";

                        //
                        // get data source
                        //
                        XmlNode dataSNode = node.SelectSingleNode(".//x:DataSourceName", nsMgr);
                        if (dataSNode != null)
                        {
                            dataSource = dataSNode.InnerText;
                        }

                        //
                        // get command text
                        //
                        XmlNode commandTextNode = node.SelectSingleNode(".//x:CommandText", nsMgr);
                        if (commandTextNode != null)
                        {
                            commandText = commandTextNode.InnerText;
                        }

                        
                        //
                        // get query parameters. parameters could have the same name. we will keep track
                        // of name and values then apply as array.
                        //
                        List<SqlQueryParameter> sqlQueryParameters = new List<SqlQueryParameter>();
                        // Values come from the LocalReport itself, so parameter values must be set
                        // on the report before this method runs for the queries to use them.
                        ReportParameterInfoCollection reportInfoCollection = _report.GetParameters();
                        XmlNodeList queryParameterNodeList = node.SelectNodes(".//x:QueryParameter", nsMgr);
                        foreach (XmlNode paramNode in queryParameterNodeList)
                        {
                            sqlQueryParameters.Add(GetSqlQueryParameter(reportParameters, reportInfoCollection, paramNode));
                        }

                        //
                        // check if the data source under this dataset actually exists.
                        // this can be caused by dynamic params only.
                        // also must have dataset in report.
                        //
                        if (dataSources.ContainsKey(dataSource) && IsDatasetInReport(doc, datasetName))
                        {
                            //
                            // create and set data sources on report
                            //
                            CreateDataSourceForReport(dataSources[dataSource], datasetName, commandText, _report, sqlQueryParameters, _dbConfig);
                        }
                    }
                }
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// One query parameter as read from the RDL: its @-prefixed name, every value of the
        /// matching report parameter, and whether a blank may be sent as null.
        /// </summary>
        private class SqlQueryParameter
        {
            public string Name { get; set; }

            public string[] Values { get; set; }

            public bool IsNullable { get; set; }

            public ParameterDataType DataType { get; set; }

            /// <summary>
            /// Maps the report parameter type to a SQL type for single-value parameters. Boolean,
            /// String and any other type become NVarChar.
            /// </summary>
            public SqlDbType GetSqlDataType()
            {
                switch (DataType)
                {
                    case ParameterDataType.DateTime:
                         return SqlDbType.DateTime;
                    case ParameterDataType.Float:
                        return SqlDbType.Float;
                    case ParameterDataType.Integer:
                        return SqlDbType.Int;
                    default:
                        return SqlDbType.NVarChar;
                }
            }
        }

        private static SqlQueryParameter GetSqlQueryParameter(List<ReportRequestParameter> _reportParameters, ReportParameterInfoCollection _parameterInfo, XmlNode _qpNode)
        {
            string queryParamName = _qpNode.Attributes.GetNamedItem("Name").Value;

            ReportParameterInfo paramInfo = _parameterInfo[queryParamName.Replace("@", "")];
            string[] values = paramInfo.Values.ToArray();

            // SingleOrDefault throws if two parsed parameters share this name. With no match,
            // reportParam is null and the parameter is treated as not nullable.
            ReportRequestParameter reportParam = _reportParameters.SingleOrDefault(x => string.Format("@{0}", x.Name) == queryParamName);


            return new SqlQueryParameter()
            {
                Name = queryParamName,
                Values = values.ToArray(),
                IsNullable = reportParam != null && (reportParam.IsNullable || reportParam.AllowBlank),
                DataType = paramInfo.DataType
            };
        }

        /// <summary>
        /// Starts the search from each top-level node of the document and stops at the first hit.
        /// </summary>
        private static bool IsDatasetInReport(XmlDocument _xmlDoc, string _name)
        {
            foreach (XmlNode node in _xmlDoc.ChildNodes)
            {
                if (IsDatasetInReport(node, _name, false))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Descends until a node named ReportSections is reached, then stops recursing and tests
        /// all text below it. The test is a substring match, so a DataSetName element, an
        /// expression or any other text containing the name counts.
        /// </summary>
        private static bool IsDatasetInReport(XmlNode _node, string _name, bool _bInReportSection)
        {
            if (!_bInReportSection && _node.Name == "ReportSections")
            {
                _bInReportSection = true;
            }

            if (_bInReportSection)
            {
                if (_node.InnerText.Contains(_name))
                {
                    return true;
                }
            }
            else
            {
                foreach (XmlNode node in _node.ChildNodes)
                {
                    if (IsDatasetInReport(node, _name, _bInReportSection))
                    {
                        return true;
                    }
                }
            }


            return false;
        }

        /// <summary>
        /// Builds a SQL Server connection string from the configuration. Platform authentication
        /// uses SSPI; otherwise the configured user and password are written into the string. A
        /// failover partner is added only when set, and Network Library=dbmssocn selects TCP/IP.
        /// </summary>
        private static string GetConnectionString(DatabaseConfig _dbConfig)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            if (_dbConfig.UsePlatformAuthentication)
            {
                sb.Append("Integrated Security=SSPI;");
            }
            else
            {
                sb.Append("Integrated Security=false;");
                sb.Append("User ID=" + _dbConfig.DBUser + ";");
                sb.Append("Password=" + _dbConfig.DBPassword + ";");
            }

            if (_dbConfig.FailoverPartner != null)
            {
                sb.Append("Failover Partner=" + _dbConfig.FailoverPartner + ";");
            }
            sb.Append("Server=" + _dbConfig.DBHost + ";");
            sb.Append("Database=" + _dbConfig.DBName + ";");
            sb.Append("Network Library=dbmssocn;");

            return sb.ToString();
        }

        /// <summary>
        /// Runs one dataset's command and adds its first result table to the report under _name.
        /// Nothing happens when the file's connect string is empty. The connection comes from
        /// _dbConfig when it is given; otherwise the file's connect string is used with integrated
        /// security appended.
        /// </summary>
        private static void CreateDataSourceForReport(string _dataSource, string _name, string _commandText, LocalReport _report, List<SqlQueryParameter> _sqlQueryParameters, DatabaseConfig _dbConfig = null)
        {
            if (!string.IsNullOrEmpty(_dataSource))
            {
                string connectionString = "";

                if (_dbConfig != null)
                {
                    if (_dbConfig.UsePlatformAuthentication)
                    {
                        connectionString = string.Format("Data Source={0};Initial Catalog={1};Integrated Security=true;", _dbConfig.DBHost, _dbConfig.DBName);
                    }
                    else
                    {
                        connectionString = GetConnectionString(_dbConfig);
                    }       
                }
                else
                {
                    // When a keyword repeats, SqlConnection uses the last occurrence, so this
                    // Integrated Security=true overrides any value in the file's string.
                    connectionString = _dataSource + ";Integrated Security=true;";
                }

                using (SqlConnection conn = new SqlConnection(connectionString))
                {
                    using (SqlDataAdapter da = new SqlDataAdapter())
                    {
                        using (SqlCommand command = conn.CreateCommand())
                        {
                            DataSet ds;
                            // The timeout is in seconds, read from the ReportRenderCommandTimeout
                            // setting, with 60 passed as the default.
                            command.CommandTimeout = Config.GetIntegerValue("ReportRenderCommandTimeout", 60);

                            if (_sqlQueryParameters.Count > 0)
                            {
                                foreach (SqlQueryParameter currentQueryParameter in _sqlQueryParameters)
                                {
                                    // Multi-value parameters are expanded into numbered
                                    // parameters, and the placeholder in the command text is
                                    // replaced by their list. Example: @Ids with values 5 and 7
                                    // adds @Ids0 and @Ids1, turning IN (@Ids) into IN
                                    // (@Ids0,@Ids1).
                                    if (currentQueryParameter.Values.Length > 1)
                                    {
                                        StringBuilder sb = new StringBuilder("");
                                        int count = 0;
                                        foreach (string currentValue in currentQueryParameter.Values)
                                        {
                                            string modifiedParamName = string.Format("{0}{1}", currentQueryParameter.Name, count);
                                            sb.Append(modifiedParamName + ",");

                                            SqlParameter param = new SqlParameter()
                                            {
                                                ParameterName = modifiedParamName,
                                                Value = currentValue,
                                                IsNullable = currentQueryParameter.IsNullable
                                            };

                                            command.Parameters.Add(param);
                                            count++;
                                        }
                                        // Drops the trailing comma left by the loop.
                                        sb.Remove((sb.Length - 1), 1);

                                        // Every occurrence of the name in the command text is
                                        // replaced, so the list appears wherever the parameter is
                                        // used.
                                        _commandText = _commandText.Replace(currentQueryParameter.Name, sb.ToString());
                                    }
                                    else
                                    {
                                        object val;
                                        // A single value that is missing or empty is sent as
                                        // DBNull rather than as an empty string.
                                        if (currentQueryParameter.Values.Length == 0 || String.IsNullOrEmpty(currentQueryParameter.Values[0]))
                                        {
                                            val = DBNull.Value;
                                        }
                                        else
                                        {
                                            val = currentQueryParameter.Values[0];
                                        }
                                        
                                        // Unlike the expanded values above, a single value gets an
                                        // explicit SqlDbType from the report parameter type.
                                        SqlParameter param = new SqlParameter()
                                        {
                                            ParameterName = currentQueryParameter.Name,
                                            Value = val,
                                            IsNullable = currentQueryParameter.IsNullable,
                                            SqlDbType = currentQueryParameter.GetSqlDataType()
                                        };
                                        
                                        command.Parameters.Add(param);
                                    }                                    
                                }
                            }

                            command.CommandText = _commandText;
                            da.SelectCommand = command;

                            ds = new DataSet();
                            // Opened outside the try, so a connection failure propagates to the
                            // caller instead of being logged.
                            conn.Open();

                            try
                            {
                                // Only the first result table is attached. A failing query, or one
                                // returning no table, is logged, and the report proceeds without
                                // this dataset.
                                da.Fill(ds);
                                _report.DataSources.Add(new ReportDataSource(_name, ds.Tables[0]));
                            }
                            catch (Exception ex)
                            {
                                TraceFileHelper.Exception("Failed to setup dataset {0} for report {1}. If this dataset was only used by dynamic parameters, then ignore this message.", ds.DataSetName, _report.DisplayName);
                                TraceFileHelper.Exception(ex);
                            }
                            finally
                            {
                                conn.Close();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the DeviceInfo XML for rendering from the first Page element of the report file.
        /// Any size missing there falls back to 8.5in wide by 11in high with 0.25in margins. Values
        /// found are copied verbatim with their units.
        /// </summary>
        public static string GetDeviceInfo(LocalReport _report, MIMETypes _type)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(_report.ReportPath);

            XmlNamespaceManager nsMgr = GetXmlNamespaceManager(doc);
            XmlNode node = doc.SelectSingleNode("//x:Page", nsMgr);
            if (node != null)
            {
                string pageHeight = "11in";
                XmlNode pageHeightNode = node.SelectSingleNode(".//x:PageHeight", nsMgr);
                if (pageHeightNode != null)
                {
                    pageHeight = pageHeightNode.InnerText;
                }

                string pageWidth = "8.5in";
                XmlNode pageWidthNode = node.SelectSingleNode(".//x:PageWidth", nsMgr);
                if (pageWidthNode != null)
                {
                    pageWidth = pageWidthNode.InnerText;
                }

                string topMargin = "0.25in";
                XmlNode topMarginNode = node.SelectSingleNode(".//x:TopMargin", nsMgr);
                if (topMarginNode != null)
                {
                    topMargin = topMarginNode.InnerText;
                }

                string leftMargin = "0.25in";
                XmlNode leftMarginNode = node.SelectSingleNode(".//x:LeftMargin", nsMgr);
                if (leftMarginNode != null)
                {
                    leftMargin = leftMarginNode.InnerText;
                }

                string rightMargin = "0.25in";
                XmlNode rightMarginNode = node.SelectSingleNode(".//x:RightMargin", nsMgr);
                if (rightMarginNode != null)
                {
                    rightMargin = rightMarginNode.InnerText;
                }

                string bottomMargin = "0.25in";
                XmlNode bottomMarginNode = node.SelectSingleNode(".//x:BottomMargin", nsMgr);
                if (bottomMarginNode != null)
                {
                    bottomMargin = bottomMarginNode.InnerText;
                }

                return string.Format("<DeviceInfo>" +
                        "  <OutputFormat>{0}</OutputFormat>" +
                        "  <PageWidth>{1}</PageWidth>" +
                        "  <PageHeight>{2}</PageHeight>" +
                        "  <MarginTop>{3}</MarginTop>" +
                        "  <MarginLeft>{4}</MarginLeft>" +
                        "  <MarginRight>{5}</MarginRight>" +
                        "  <MarginBottom>{6}</MarginBottom>" +
                    "</DeviceInfo>",
                    GetReportFormatString(_type),
                    pageWidth,
                    pageHeight,
                    topMargin,
                    leftMargin,
                    rightMargin,
                    bottomMargin);

            }

            else
            {
                // Without any Page element, the fallback is 11in wide by 8.5in high, the reverse
                // of the per-value defaults above.
                return string.Format("<DeviceInfo>" +
                        "  <OutputFormat>{0}</OutputFormat>" +
                        "  <PageWidth>11in</PageWidth>" +
                        "  <PageHeight>8.5in</PageHeight>" +
                        "  <MarginTop>0.25in</MarginTop>" +
                        "  <MarginLeft>.25in</MarginLeft>" +
                        "  <MarginRight>.25in</MarginRight>" +
                        "  <MarginBottom>0.25in</MarginBottom>" +
                    "</DeviceInfo>",
                    GetReportFormatString(_type));
            }
        }

        /// <summary>
        /// Maps a MIME type to the rendering format name LocalReport expects. TIFF renders through
        /// IMAGE, and any unlisted type falls back to PDF.
        /// </summary>
        public static string GetReportFormatString(MIMETypes _type)
        {
            string strType = "";

            switch (_type)
            {
                case (NorreRex.Enums.MIMETypes.PDF):
                    strType = "PDF";
                    break;
                case (NorreRex.Enums.MIMETypes.XLS):
                    strType = "EXCEL";
                    break;
                case (NorreRex.Enums.MIMETypes.XLSX):
                    strType = "EXCELOPENXML";
                    break;
                case (NorreRex.Enums.MIMETypes.TIFF):
                    strType = "IMAGE";
                    break;
                case (NorreRex.Enums.MIMETypes.DOC):
                    strType = "WORD";
                    break;
                case (NorreRex.Enums.MIMETypes.DOCX):
                    strType = "WORDOPENXML";
                    break;
                default:
                    strType = "PDF";
                    break;

            }

            return strType;
        }


        /// <summary>
        /// Binds the prefix x to the namespace of ChildNodes[1], taken as the root element
        /// following the XML declaration. This lets the same XPath work for both 2010 and 2016
        /// report files. The rd and cl prefixes are fixed.
        /// </summary>
        private static XmlNamespaceManager GetXmlNamespaceManager(XmlDocument reportFile)
        {
            XmlNamespaceManager m_xmlnsmgr = new XmlNamespaceManager(reportFile.NameTable);
            m_xmlnsmgr.AddNamespace("rd", NAMESPACE_RD);
            m_xmlnsmgr.AddNamespace("cl", NAMESPACE_CL);
            m_xmlnsmgr.AddNamespace("x", reportFile.ChildNodes[1].NamespaceURI);
            return m_xmlnsmgr;
        }

        #endregion

        /// <summary>
        /// This method and the next pass straight through to MIMETypeHelper.
        /// </summary>
        public static List<MIMETypes> GetSupportedOutputMIMETypes()
        {
            return MIMETypeHelper.GetSupportedReportOutputMIMETypes();
        }

        public static string GetMimeTypeDisplayName(MIMETypes _mimeType)
        {
            return MIMETypeHelper.GetMimeTypeDisplayName(_mimeType);
        }

        #region Report Request Parameter methods

        /// <summary>
        /// Loads the file without catching errors and returns its parameters with sequence numbers
        /// and parent links already set.
        /// </summary>
        public static List<ReportRequestParameter> GetReportParametersFromPath(string _reportPath)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(_reportPath);

            return GetReportParametersFromXML(doc);
        }

        private static List<ReportRequestParameter> GetReportParametersFromXML(XmlDocument reportFile)
        {
            List<ReportRequestParameter> @params = new List<ReportRequestParameter>();

            XmlNamespaceManager m_xmlnsmgr = GetXmlNamespaceManager(reportFile);
            XmlNodeList rModel = reportFile.SelectNodes("//x:ReportParameter", m_xmlnsmgr);

            if (rModel != null)
            {
                // Sequence numbers start at 1 and follow the order of ReportParameter elements in
                // the file.
                int i = 1;
                foreach (XmlNode iNode in rModel)
                {
                    ReportRequestParameter p = new ReportRequestParameter(iNode, m_xmlnsmgr, reportFile);
                    p.SequenceNumber = i;
                    @params.Add(p);
                    i++;
                }
            }

            // Runs after the whole list is built, because a parameter may refer to one declared
            // after it.
            SetupParameterDependancies(@params);

            return @params;
        }
        #endregion

        #region Report Dataset methods

        /// <summary>
        /// Returns the Name attributes of DataSet elements under a DataSets element, in document
        /// order, or an empty list when there are none.
        /// </summary>
        public static List<string> GetReportDataSets(string _reportPath)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(_reportPath);

            return GetReportDataSets(doc);
        }

        private static List<string> GetReportDataSets(XmlDocument reportFile)
        {
            List<string> datasets = new List<string>();

            XmlNamespaceManager nsMgr = GetXmlNamespaceManager(reportFile);
            XmlNodeList nodes = reportFile.SelectNodes("//x:DataSets//x:DataSet", nsMgr);

            if (nodes != null)
            {
                foreach (XmlNode node in nodes)
                {
                    datasets.Add(node.Attributes["Name"].Value);
                }
            }

            return datasets;
        }

        #endregion

        #region Report Request helper methods

        private static void SetupParameterDependancies(List<ReportRequestParameter> _parameters)
        {
            foreach (ReportRequestParameter param in _parameters)
            {
                if (param.IsDynamicParam && param.DynamicParameter.RequestText.Contains("@"))
                {
                    foreach (ReportRequestParameter pRef in _parameters)
                    {
                        if (param.DynamicParameter.RequestText.Contains("@" + pRef.Name))
                        {
                            param.DynamicParameter.ParentParameterName = pRef.Name;
                            break;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
