namespace DalviTor.InterfaceLayer.Pages
{
	/// <summary>
	/// Page and sequence parameter names the document pages share with the navigation that opens
	/// them (plNavigation, PageStateFactory) and with the report parameter sequence.
	/// </summary>
	public static class pPageParam
	{
		// Set by the navigation that opens a document page.
		public const string Pair_DocumentGuid_FormCallParmGuid = "DOCUMENT_GUID";
		public const string Pair_DocumentGroupGuid = "DOCUMENT_TYPE_GUID";
		public const string Pair_ParentDocumentGuid_FormCallParmGuid = "PARENT_DOCUMENT_GUID";

		// The drill-down sequence's document group.
		public const string Seq_DocumentGroupGuid = "ROOT_DOCUMENT_GROUP_GUID";

		// Returned by the report parameter sequence (plReporting).
		public const string Value_ReportParamDocument = "REPORT_PARAM_DOC";
		public const string Value_ReportRequest = "REPORT_REQUEST";
		public const string Value_PersistReportRequestParamToDocumentFlag = "DOCUMENT_CHANGED_FLAG";
	}
}
