using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.Reporting.Enums;

namespace NorreRex.Reporting.Helpers
{
    /// <summary>
    /// Contains static methods used to query and manipulate Microsoft Report Language (MSRDL) file (.rdl) objects.
    /// </summary>
    public static class MSReportFileHelper
    {
        #region "Namespace Constants"
        /// <summary>Report Designer namespace URI for the standard Microsoft Report Language files.</summary>
        public const string NAMESPACE_RD = "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner";
        /// <summary>Report Designer namespace URI for the Microsoft Power BI Paginated Report Language files.</summary>
        public const string NAMESPACE_CL = "http://schemas.microsoft.com/sqlserver/reporting/2010/01/componentdefinition";
        /// <summary>Report Definition namespace URI for the standard Microsoft Report Language files.</summary>
        public const string NAMESPACE_X = "http://schemas.microsoft.com/sqlserver/reporting/2010/01/reportdefinition";
        /// <summary>Report Definition namespace URI for the Microsoft Power BI Paginated Report Language files.</summary>
        public const string NAMESPACE_RB2016 = "http://schemas.microsoft.com/sqlserver/reporting/2016/01/reportdefinition";
        #endregion  //Namesapce Constants

        /// <summary>
        /// Sets up the the BlobPointer object for the specified report.
        /// </summary>
        /// <param name="_path">Full path to the Microsoft Report Language file</param>
        /// <param name="_pointer">BlobPointer object to be set-up</param>
        public static void SetupReportTags(string _path, BlobPointer _pointer)
        {
            //  Remove any old/existing tags
            if (_pointer.Identifiers.ContainsKey("REPORT_DYNAMIC_TAG")) _pointer.Identifiers.Remove("REPORT_DYNAMIC_TAG");
            // Removing every tag first makes the method repeatable on the same pointer: the later
            // Add calls would throw on a duplicate key if a tag from an earlier run were still
            // present.
            if (_pointer.Identifiers.ContainsKey("REPORT_DOC_INSTANCE_TAG")) _pointer.Identifiers.Remove("REPORT_DOC_INSTANCE_TAG");
            if (_pointer.Identifiers.ContainsKey("REPORT_DOC_TRIGGERED_TAG")) _pointer.Identifiers.Remove("REPORT_DOC_TRIGGERED_TAG");
            if (_pointer.Identifiers.ContainsKey("REPORT_DATA_PULLDOWN_TAG")) _pointer.Identifiers.Remove("REPORT_DATA_PULLDOWN_TAG");

            //  Add the appropriate tags based on the the parameters found in the report
            List<ReportRequestParameter> _parameters = GetReportParametersFromPath(_path);
            // Each helper loads the file separately, so the report is parsed twice. A missing or
            // malformed file throws out of this method rather than being caught.
            List<string> _dataSets = GetReportDataSets(_path);
            // Stays false only while every parameter is a document-instance, local-time-offset,
            // user-guid or device-id parameter. Any other parameter marks the report as needing
            // user input, so it cannot be document-triggered.
            bool _oneNonUserDocumentInstanceParamFound = false;
            foreach (ReportRequestParameter p in _parameters)
            {
                // Both tags are added at most once however many parameters qualify, because of the
                // ContainsKey checks.
                if (p.IsStaticParam == false && _pointer.Identifiers.ContainsKey("REPORT_DYNAMIC_TAG") == false) _pointer.Identifiers.Add("REPORT_DYNAMIC_TAG", "REPORT_DYNAMIC_TAG");
                if (p.IsDocInstanceParam == true && _pointer.Identifiers.ContainsKey("REPORT_DOC_INSTANCE_TAG") == false) _pointer.Identifiers.Add("REPORT_DOC_INSTANCE_TAG", "REPORT_DOC_INSTANCE_TAG");

                //  Check for correct parameter names when report is used in System Scheduler
                if (p.IsDocInstanceParam == false && p.IsLocalTimeOffsetParam == false && p.IsUserGuidParam == false && p.IsDeviceIdParam == false)
                    _oneNonUserDocumentInstanceParamFound = true;
            }

            //  If the report has passed the validation for Scheduler compatibility, add in the tag to show it
            if (_pointer.Identifiers.ContainsKey("REPORT_DOC_INSTANCE_TAG") == true && _oneNonUserDocumentInstanceParamFound == false)
                _pointer.Identifiers.Add("REPORT_DOC_TRIGGERED_TAG", "REPORT_DOC_TRIGGERED_TAG");

            //  Check to see if the report is Data Set for Data Pull Down
            if (_dataSets != null && _dataSets.Contains("DocumentsToPullDown") == true)
            {
                // Add is unguarded here because the pull-down tag was removed at the start, so it
                // cannot already exist.
                _pointer.Identifiers.Add("REPORT_DATA_PULLDOWN_TAG", "REPORT_DATA_PULLDOWN_TAG");
            }
        }

        /// <summary>
        /// Checks if a dataset(data source) with the specified name exists in the report file.
        /// </summary>
        /// <param name="_path">File Path for the report file</param>
        /// <param name="_dataSourceName">Name of Data Source to be checked</param>
        /// <returns>True if data source with the specified name exists, else False.</returns>
        public static bool DataSourceExists(string _path, string _dataSourceName)
        {
            // Any load or parse failure is traced and reported as "not found" instead of being
            // thrown.
            try
            {
                //  Load the report file as XML
                XmlDocument _file = new XmlDocument();
                // A null resolver stops the loader from fetching external DTDs or entities
                // referenced by the report file.
                _file.XmlResolver = null;
                _file.Load(_path);

                //  Select the correct namesapce for the file
                XmlNamespaceManager _namespaceManager = GetXmlNamespaceManager(_file);

                //  Loop through all of the data sources                
                foreach (XmlNode _dataSource in _file.SelectNodes("//x:DataSet", _namespaceManager))
                {
                    // A DataSet without a Name attribute makes GetNamedItem return null. The
                    // resulting exception is caught below, so the method returns false.
                    if (_dataSource.Attributes.GetNamedItem("Name").Value == _dataSourceName)
                        return true;
                }

            }
            catch (Exception e)
            {
                TraceFileHelper.Exception(e);
            }

            return false;
        }
        /// <summary>
        /// Gets the ExportFormat parameter as string based on MIMEType
        /// </summary>
        public static string GetReportFormatString(MIMETypes _type)
        {
            string _outputformat = "";
            switch (_type)
            {
                case MIMETypes.PDF:
                    _outputformat = "PDF";
                    break;
                case MIMETypes.XLS:
                    _outputformat = "EXCEL";
                    break;
                case MIMETypes.XLSX:
                    _outputformat = "EXCELOPENXML";
                    break;
                case MIMETypes.JPEG:
                    _outputformat = "IMAGE";
                    break;
                case MIMETypes.DOC:
                    _outputformat = "WORD";
                    break;
                case MIMETypes.DOCX:
                    _outputformat = "WORDOPENXML";
                    break;
                // Any format without a mapping, including the default enum value, is exported as
                // PDF.
                default:
                    _outputformat = "PDF";
                    break;
            }
            return _outputformat;
        }
        /// <summary>
        /// Returns correct object that contains the correct namespaces for a report file.
        /// </summary>
        /// <param name="reportFile">XmlDocument of Report File to be checked</param>
        /// <returns>Correct XmlNamespaceManager object for the report file</returns>
        private static XmlNamespaceManager GetXmlNamespaceManager(XmlDocument reportFile)
        {
            XmlNamespaceManager _namespaceManager = new XmlNamespaceManager(reportFile.NameTable);
            _namespaceManager.AddNamespace("rd", NAMESPACE_RD);
            _namespaceManager.AddNamespace("cl", NAMESPACE_CL);
            // The "x" prefix is bound to whatever namespace the second top-level node uses, so one
            // set of "//x:" queries serves both the 2010 and 2016 report definition schemas. This
            // assumes node 0 is the XML declaration and node 1 is the Report element; a file
            // without a declaration, or with a comment before the root, shifts the index and the
            // queries match nothing or throw.
            _namespaceManager.AddNamespace("x", reportFile.ChildNodes[1].NamespaceURI);
            return _namespaceManager;
        }
        /// <summary>
        /// Gets list of MIME Types that the report engine can output a MS Report to.
        /// </summary>
        /// <returns>List of MIME Types</returns>
        public static List<MIMETypes> GetSupportedOutputMIMETypes()
        {
            return MIMETypeHelper.GetSupportedReportOutputMIMETypes();
        }
        /// <summary>
        /// Gets the display name of the specified MIME Type.
        /// </summary>
        /// <param name="_mimeType">MIME Type to get the display name for</param>
        /// <returns>Display name of the MIME Type</returns>
        public static string GetMimeTypeDisplayName(MIMETypes _mimeType)
        {
            return MIMETypeHelper.GetMimeTypeDisplayName(_mimeType);
        }
        /// <summary>
        /// Gets the full set of a report's request parameter information of a specified Report Definition File
        /// </summary>
        /// <param name="_reportPath">Full path to the Report Definition File to be queried for parameters</param>
        /// <returns>List of Report Request Parameters found in the Report Definition File</returns>
        public static List<ReportRequestParameter> GetReportParametersFromPath(string _reportPath)
        {
            //  Gets all the report parameters from the specified report definition file
            XmlDocument _reportFile = new XmlDocument();
            // A null resolver stops the loader from fetching external resources. Load failures
            // propagate to the caller.
            _reportFile.XmlResolver = null;
            _reportFile.Load(_reportPath);

            return GetReportParametersFromXML(_reportFile);
        }
        /// <summary>
        /// Gets the full set of a report's request parameter information from an XMLDocument of a specified Report Definition File
        /// </summary>
        /// <param name="reportFile">XmlDocument of a loaded Report Definition File.</param>
        /// <returns>List of Report Request Parameters found in the Report Definition File</returns>
        private static List<ReportRequestParameter> GetReportParametersFromXML(XmlDocument reportFile)
        {
            //  Gets all the report parameters from the specified report definition file
            List<ReportRequestParameter> _parameters = new List<ReportRequestParameter>();

            //  Select the correct namesapce for the file
            XmlNamespaceManager _namespaceManager = GetXmlNamespaceManager(reportFile);

            //  Get all of the report parameters
            XmlNodeList _reportParameters = reportFile.SelectNodes("//x:ReportParameter", _namespaceManager);

            if (_reportParameters != null)
            {
                // Sequence numbers are 1-based and follow document order of the ReportParameter
                // elements.
                int index = 1;
                foreach (XmlNode Node in _reportParameters)
                {
                    ReportRequestParameter _parameter = new ReportRequestParameter(Node, _namespaceManager, reportFile);
                    _parameter.SequenceNumber = index;
                    _parameters.Add(_parameter);
                    index++;
                }
            }
            //  Setup the parameter dependancies.  Some dynamic parameters are based on the query of another parameter.
            SetupParameterDependancies(_parameters);

            return _parameters;
        }

        /// <summary>
        /// Gets list of data set (data source) names in the report.
        /// </summary>
        /// <param name="_reportPath">Full path to the MS Report file.</param>
        /// <returns>List of data set (data source) names in the MS Report.</returns>
        public static List<string> GetReportDataSets(string _reportPath)
        {
            XmlDocument _reportFile = new XmlDocument();
            _reportFile.XmlResolver = null;
            _reportFile.Load(_reportPath);

            return GetReportDataSets(_reportFile);
        }

        /// <summary>
        ///  Gets a list of data set (data source) names in the report from an XMLDocument of a specified Report Definition File
        /// </summary>
        private static List<string> GetReportDataSets(XmlDocument reportFile)
        {
            List<string> _dataSets = new List<string>();

            //  Select the correct namesapce for the file
            XmlNamespaceManager _namespaceManager = GetXmlNamespaceManager(reportFile);

            // Only DataSet elements under a DataSets element count here, whereas DataSourceExists
            // matches DataSet anywhere in the file.
            XmlNodeList dataSets = reportFile.SelectNodes("//x:DataSets//x:DataSet", _namespaceManager);
            if (dataSets != null)
            {
                foreach (XmlNode dataSet in dataSets)
                {
                    // A DataSet without a Name attribute throws here, and nothing in this method
                    // catches it.
                    _dataSets.Add(dataSet.Attributes["Name"].Value);
                }
            }

            return _dataSets;
        }

        /// <summary>
        /// Sets up the dependancies for the dynamic parameters based on their text query.
        /// </summary>
        private static void SetupParameterDependancies(List<ReportRequestParameter> _parameters)
        {
            foreach (ReportRequestParameter pDependant in _parameters)
            {
                // Only parameters whose query text holds "@" can reference another parameter, so
                // the inner scan is skipped for the rest.
                if (pDependant.IsDynamicParam && pDependant.DynamicParameter.RequestText.Contains("@"))
                {
                    foreach (ReportRequestParameter pPossibleParent in _parameters)
                    {
                        // Matching is a plain substring test in list order, and only the first
                        // match is kept. With parameters "Region" and "RegionCode", a query
                        // containing "@RegionCode" also contains "@Region", so whichever comes
                        // first in the list wins. A parameter can also match its own name.
                        if (pDependant.DynamicParameter.RequestText.Contains("@" + pPossibleParent.Name))
                        {
                            pDependant.DynamicParameter.ParentParameterName = pPossibleParent.Name;
                            break;
                        }
                    }
                }
            }
        }


    }
}
