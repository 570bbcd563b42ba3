/*
 * Carries one iron tracking row as plain settable properties: keyset, source and target document
 * identifiers, event date and type, crew, site, shop and a row state. IronTrackingManager hands
 * instances to and from its DAO unchanged.
 */
namespace NorreRex.Reporting.Objects
{
    using System;
    using NorreRex.Objects;


    public class IronTracking : AbstractObject
    {
        public Guid KeysetGuid { get; set; }
        public String ExternalID { get; set; }
        public Guid SourceDocumentGuid { get; set; }
        public Guid SourceDocumentTypeGuid { get; set; }
        public Guid TargetDocumentGuid { get; set; }
        public Guid TargetDocumentTypeGuid { get; set; }
        public Guid TargetQuestionTypeGuid { get; set; }
        public DateTime EventDate { get; set; }
        public String EventType { get; set; }
        public Guid CrewGuid { get; set; }
        public String CrewName { get; set; }
        public Guid SiteGuid { get; set; }
        public String SiteName { get; set; }
        public IronTrackingState RowState { get; set; }
        public Guid ShopGuid { get; set; }
        public String ShopName { get; set; }
    }
}
