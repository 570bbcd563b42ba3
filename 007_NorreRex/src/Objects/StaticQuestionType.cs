/*
 * Question type for static questions that adds an item type link, a column name and a BON
 * reference to QuestionType. It can be duplicated through a copy constructor that resets identity
 * fields, or through Copy, which goes through QueuedObjectHelper. Only ItemTypeGuid and ColumnName
 * are added to the queued object form on top of the base fields.
 */
using System;
using System.Xml.Serialization;

namespace NorreRex.Objects
{
  [Serializable]
  [XmlRoot(Namespace = "http://melvedex.com/")]
  public class StaticQuestionType : QuestionType, Interfaces.IBiomeCopy<StaticQuestionType>
  {
    public StaticQuestionType() : base()
    {
    }

    public StaticQuestionType(StaticQuestionType source)
    {
      Active = source.Active;
      AnswerDependentNote = source.AnswerDependentNote;
      // BiomeDataType is copied only when the source has one; otherwise it is left at the value
      // this instance starts with.
      if (source.BiomeDataType != null) 
        BiomeDataType = source.BiomeDataType.Copy();
      BypassReasonListGuid = source.BypassReasonListGuid;
      BypassReasonRequired = source.BypassReasonRequired;
      CodeViolation = source.CodeViolation;
      Description = source.Description;
      // Guid, ItemTypeGuid and SequenceNumber are reset rather than taken from the source, so the
      // new question type does not take over the source's identity, item type link or position.
      Guid = Guid.Empty;
      ItemTypeGuid = Guid.Empty;
      ListTypeGuid = source.ListTypeGuid;
      Name = source.Name;
      Note = source.Note;
      Required = source.Required;
      Searchable = source.Searchable;
      SequenceNumber = 0;
      UnitOfMeasureListTypeGuid = source.UnitOfMeasureListTypeGuid;
      // New dictionary instances are built from the source's, so this object does not hold the
      // source's own dictionary objects.
      BlobPointers = new BlobPointerDictionary(source.BlobPointers);
      DefaultAnswers = new BiomeDictionary<Answer>(source.DefaultAnswers);
    }

    public Guid ItemTypeGuid { get; set; }

    public StaticQuestionType Copy()
    {
      return Helpers.QueuedObjectHelper.CopyObject<StaticQuestionType>(this);
    }

    public string ColumnName { get; set; }
    public string BONReference { get; set; }

    #region IQueueSerializable Members

    public override QueuedObject GetQueuedObject()
    {
      QueuedObject queuedObject = base.GetQueuedObject();
      queuedObject.SetTypeName(GetType());
      queuedObject.Add("ItemTypeGuid", ItemTypeGuid);
      queuedObject.Add("ColumnName", ColumnName);
      return queuedObject;
    }

    /// <summary>
    /// Reads back the same two keys that GetQueuedObject writes, after the QuestionType fields.
    /// </summary>
    public override void LoadFromQueuedObject(QueuedObject queuedObject)
    {
      base.LoadFromQueuedObject(queuedObject);
      ItemTypeGuid = queuedObject.GetGuid("ItemTypeGuid");
      ColumnName = queuedObject.GetString("ColumnName");
    }

    #endregion IQueueSerializable Members
  }
}
