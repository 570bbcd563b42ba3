/*
 * Workflow step for the RunReport process that adds report settings: a blob pointer, the output
 * MIME type, a list of user Guids and a render-to-temp-file flag. These settings are written to
 * and read from a QueuedObject under keys named after the properties, on top of what the base step
 * stores.
 */
using System;
using System.Collections.Generic;
using NorreRex.Enums;
using NorreRex.Interfaces;
using NorreRex.Helpers;
using NorreRex.Managers;

namespace NorreRex.Objects.InputMethods.Workflow
{
	[Serializable]
    public class ReportGenerationWorkflowStep : AbstractWorkflowStep
    {
		#region Constructor
		/// <summary>
		/// These defaults also stand when a later load finds a key absent: PDF output, an empty
		/// user list, no blob pointer and rendering to a temp file.
		/// </summary>
		public ReportGenerationWorkflowStep()
		{
			ReportMimeType = MIMETypes.PDF;
			AttachToUserGuids = new List<Guid>();
            ReportBlobPointer = null;
            RenderReportToTempFile = true;
        }

        public ReportGenerationWorkflowStep(ReportGenerationWorkflowStep _source)
        {
            // Guid is reset to Empty while the settings are copied; AttachToUserGuids is assigned
            // by reference, so the copy and the source share one List and adding to either changes
            // both.
            Guid = Guid.Empty;
            TimeoutDuration = _source.TimeoutDuration;
            ReportBlobPointer = _source.ReportBlobPointer;
            ReportMimeType = _source.ReportMimeType;
            AttachToUserGuids = _source.AttachToUserGuids;
            RenderReportToTempFile = _source.RenderReportToTempFile;
        }
        #endregion // Constructor

        #region Properties
        public override Enums.WorkflowProcess WorkflowProcess => Enums.WorkflowProcess.RunReport;

		public BlobPointer ReportBlobPointer { get; set; }

		public MIMETypes ReportMimeType { get; set; }
		public List<Guid> AttachToUserGuids { get; set; }
		public bool RenderReportToTempFile { get; set; }

        public override BiomeType DataType => new BiomeType(typeof(int));

        public override string ShortAnswerType => "RepGenWF";
        #endregion // Properties

        #region Interface Implementations
        public override AbstractInputMethod Copy()
        {
            return new ReportGenerationWorkflowStep(this);
        }

        public override QueuedObject GetQueuedObject()
        {
            var qo = base.GetQueuedObject();
            // Records the runtime type name first; the key strings below must match those read in
            // LoadFromQueuedObject.
            qo.SetTypeName(GetType());

            qo.Add("ReportBlobPointer", ReportBlobPointer);
			qo.Add("ReportMimeType", ReportMimeType);
			qo.AddList("AttachToUserGuids", AttachToUserGuids);
            qo.Add("RenderReportToTempFile", RenderReportToTempFile);

            return qo;
        }

        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);

            // Each key is read only if present, so an absent key leaves the current value, which
            // is the constructor default after a plain construction.
            if (_queuedObject.ContainsKey("ReportBlobPointer"))
                ReportBlobPointer = _queuedObject.GetObject<BlobPointer>("ReportBlobPointer");

			if (_queuedObject.ContainsKey("ReportMimeType"))
				ReportMimeType = _queuedObject.GetEnum<MIMETypes>("ReportMimeType");

			if (_queuedObject.ContainsKey("AttachToUserGuids"))
				AttachToUserGuids = _queuedObject.GetList<Guid>("AttachToUserGuids");

            if (_queuedObject.ContainsKey("RenderReportToTempFile"))
                RenderReportToTempFile = _queuedObject.GetBool("RenderReportToTempFile");
        }
        #endregion
    }
}
