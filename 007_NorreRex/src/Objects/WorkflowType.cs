/*
 * Document type for workflows that adds a collection of conditions. Copy goes through
 * QueuedObjectHelper and then adds copies of child workflow and inspection types and child groups,
 * copying child workflows recursively with this same method. Conditions go to and from the queued
 * object as one object.
 */
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
  public class WorkflowType : AbstractDocumentType, IBiomeCopy<WorkflowType>
  {
    public BonConditionCollection Conditions { get; set; }

    public WorkflowType() : base()
    {
      Conditions = new BonConditionCollection();
    }

    /// <summary>
    /// Fields come from the source through the base constructor, but Conditions starts as a new
    /// empty collection.
    /// </summary>
    public WorkflowType(WorkflowType _source) : base(_source)
    {
      Conditions = new BonConditionCollection();
    }

    public WorkflowType Copy()
    {
      WorkflowType copy = Helpers.QueuedObjectHelper.CopyObject<WorkflowType>(this);

      //copy child document types and workflow types
      foreach (IDocumentType child in ChildDocumentTypes.Values)
      {
        // Only WorkflowType and InspectionType children are copied. A child of any other document
        // type is not added to the copy.
        if (child is WorkflowType)
        {
          WorkflowType copyWorkflowType = (child as WorkflowType).Copy();
          copy.ChildDocumentTypes.Add(copyWorkflowType);
        }

        if (child is InspectionType)
        {
          InspectionType copyInspectionType = (child as InspectionType).Copy();
          copy.ChildDocumentTypes.Add(copyInspectionType);
        }
      }

      //copy child document groups
      foreach (IDocumentTypeGroup childGroup in ChildDocumentGroups.Values)
      {
        // Each group is cast to DocumentTypeGroup to reach its Copy. A group of another type gives
        // null here, and the call throws.
        DocumentTypeGroup copyChildGroup = (childGroup as DocumentTypeGroup).Copy();
        copy.ChildDocumentGroups.Add(copyChildGroup);
      }

      return copy;
    }

    #region IQueueSerializable Members

    public override QueuedObject GetQueuedObject()
    {
      QueuedObject queuedObject = base.GetQueuedObject();
      queuedObject.SetTypeName(GetType());
      queuedObject.Add("Conditions", Conditions);
      return queuedObject;
    }

    public override void LoadFromQueuedObject(QueuedObject _queuedObject)
    {
      base.LoadFromQueuedObject(_queuedObject);
      // Reads the conditions back as a single object under the same key GetQueuedObject used.
      Conditions = _queuedObject.GetObject<BonConditionCollection>("Conditions");
    }

    #endregion IQueueSerializable Members
  }
}
