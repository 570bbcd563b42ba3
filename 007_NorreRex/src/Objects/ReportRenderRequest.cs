/*
 * Request to render a named report. It carries the parameter list, the target MIME type and
 * pointers to the rendered output blobs, plus optional links to a parent object and a document
 * instance. Rendered blobs are split by MIMETypeHelper.IsArchiveMIMEType: GetFirstRenderedBlob
 * picks the first non-archive one and GetPulldownBlobs gathers the archive ones. GetQueuedObject
 * first stamps each parameter with the IncompleteRequest flag, then writes every field after the
 * AbstractTrackedObject base entries. LoadFromQueuedObject reads them back and tolerates payloads
 * without the row version or type id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Enums;
using NorreRex.Objects.Constants;

namespace NorreRex.Objects
{
	public class ReportRenderRequest : AbstractTrackedObject, IHasParent
	{

		public List<ReportRequestParameter> Parameters { get;set; }
		public string ReportName { get; set;}
		public MIMETypes ReportMimeType { get; set;}
		public Guid ReportBlobGuid { get; set;}
		public BlobPointerDictionary RenderedReportBlobs { get; set; }
        public Guid? ParentObjectGuid { get; set; }
        public Guid? DocInstanceGuid { get;  set; }
        public ulong DocInstanceRowVer { get; set; }
        public BiomeObjectTypeID DocInstanceTypeId { get; set;}

        public bool PulldownDataIncluded { get; set; }
        public bool IncompleteRequest { get; set; }

        /// <summary>
        /// Walks RenderedReportBlobs.Values in enumeration order and returns the first pointer
        /// whose MIME type is not an archive. It returns null when the dictionary is null or empty,
        /// or when it holds only archives.
        /// </summary>
        public BlobPointer GetFirstRenderedBlob()
        {
            if(this.RenderedReportBlobs != null && this.RenderedReportBlobs.Any())
            {
                foreach (BlobPointer blobPointer in RenderedReportBlobs.Values)
                {
                    if (!NorreRex.Helpers.MIMETypeHelper.IsArchiveMIMEType(blobPointer.MIMEType))
                    {
                        return blobPointer;
                    }
                }
            }
            return null;            
        }

        /// <summary>
        /// Returns a new dictionary holding only the archive-typed pointers, which are the ones
        /// GetFirstRenderedBlob passes over. The result is empty rather than null when there are
        /// none.
        /// </summary>
        public BiomeDictionary<BlobPointer> GetPulldownBlobs()
        {
            BiomeDictionary<BlobPointer> pulldownBlobs = new BiomeDictionary<BlobPointer>();

            if (this.RenderedReportBlobs != null && this.RenderedReportBlobs.Any())
            {
                foreach (BlobPointer blobPointer in RenderedReportBlobs.Values)
                {
                    if (NorreRex.Helpers.MIMETypeHelper.IsArchiveMIMEType(blobPointer.MIMEType))
                    {
                        pulldownBlobs.Add(blobPointer);
                    }
                }
            }

            return pulldownBlobs;
        }

        /// <summary>
        /// This property is not written by GetQueuedObject, so LoadFromQueuedObject does not
        /// restore it.
        /// </summary>
        public AbstractDocumentType ParameterDocType { get; set; }

		public ReportRenderRequest ()
		{
			this.Parameters = new List<ReportRequestParameter>();
			// The new Guid is copied to the blob dictionary's ParentObjectGuid on the next lines,
			// which ties the two together from construction on.
			this.Guid = System.Guid.NewGuid();
			this.RenderedReportBlobs = new BlobPointerDictionary();
			this.RenderedReportBlobs.ParentObjectGuid = this.Guid;
		}

		#region IQueueSerializable implementation
		public override QueuedObject GetQueuedObject ()
		{
			QueuedObject _queuedObject = base.GetQueuedObject();

			_queuedObject.SetTypeName(this.GetType());
            
            // This changes SerializeExtraData on the parameter objects themselves, and the value
            // stays set after this method returns.
            if (this.Parameters != null)
            {
                foreach (ReportRequestParameter parameter in this.Parameters)
                {
                    parameter.SerializeExtraData = IncompleteRequest;
                }
            }

			_queuedObject.AddList("Parameters", this.Parameters);
			_queuedObject.Add("ReportName", this.ReportName);
			_queuedObject.Add("ReportMimeType", this.ReportMimeType);
			_queuedObject.Add("ReportBlobGuid", this.ReportBlobGuid);
			_queuedObject.AddDictionary("RenderedReportBlobs", this.RenderedReportBlobs);
            _queuedObject.Add("ParentObjectGuid", this.ParentObjectGuid);
            _queuedObject.Add("DocInstanceGuid", this.DocInstanceGuid);
            _queuedObject.Add("DocInstanceRowVer", this.DocInstanceRowVer);
            _queuedObject.Add("DocInstanceTypeId", this.DocInstanceTypeId);
            _queuedObject.Add("PulldownDataIncluded", this.PulldownDataIncluded);
            _queuedObject.Add("IncompleteRequest", this.IncompleteRequest);
			return _queuedObject;
		}

		public override void LoadFromQueuedObject (QueuedObject _queuedObject)
		{
			base.LoadFromQueuedObject(_queuedObject);

			this.Parameters = _queuedObject.GetList<ReportRequestParameter>("Parameters");
			this.ReportName = _queuedObject.GetString("ReportName");
			this.ReportMimeType = _queuedObject.GetEnum<MIMETypes>("ReportMimeType");
			this.ReportBlobGuid = _queuedObject.GetGuid("ReportBlobGuid");
			// Replaces the dictionary created in the constructor with the one read from the
			// payload.
			this.RenderedReportBlobs = _queuedObject.GetBlobPointerDictionary("RenderedReportBlobs");
            this.ParentObjectGuid = _queuedObject.GetNullableGuid("ParentObjectGuid");
            this.DocInstanceGuid = _queuedObject.GetNullableGuid("DocInstanceGuid");
            if (_queuedObject.ContainsKey("DocInstanceRowVer"))
            {
                this.DocInstanceRowVer = _queuedObject.GetULong("DocInstanceRowVer");
            }
            // The type id is read only when a document instance guid was loaded and the key
            // exists. Otherwise DocInstanceTypeId keeps its current value.
            if (!GuidHelper.IsNullOrEmpty(this.DocInstanceGuid) && 
                _queuedObject.ContainsKey("DocInstanceTypeId"))
            {
                this.DocInstanceTypeId = _queuedObject.GetEnum<BiomeObjectTypeID>("DocInstanceTypeId");
            }
            this.PulldownDataIncluded = _queuedObject.GetBool("PulldownDataIncluded", false);
            this.IncompleteRequest = _queuedObject.GetBool("IncompleteRequest", false);
		}
		#endregion
	}
}
