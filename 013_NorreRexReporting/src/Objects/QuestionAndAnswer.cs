/*
 * Flattens one answered question into a reporting row. The question type supplies its texts,
 * identifiers, required flag and sequence number, while the question supplies the answers,
 * numbering, position, timestamps and who and which device made the changes. Answers are also
 * turned into text, extended values and identifier strings through QuestionAnswerHelper. Active
 * blob pointers among the answers are collected separately. The parent is stored as either a form
 * or an asset Guid depending on the document's runtime type, and ParentDocumentGuid reads
 * whichever one is set.
 */
namespace NorreRex.Reporting.Objects
{
using System;
using NorreRex.Objects;
using System.Collections.Generic;
using NorreRex.Helpers;
using NorreRex.Reporting.Helpers;
using NorreRex.Interfaces;

public class QuestionAndAnswer : AbstractObject
{
    #region Member Variable
    /// <summary>
    /// Alternate name for the question
    /// </summary>
    public String ShortQuestionText;

    /// <summary>
    /// Detailed description of the question.
    /// </summary>
    public String LongQuestionText;

    /// <summary>
    /// Answer for a QuestionAndAnswer.
    /// </summary>
    public String ReportInformation;

    /// <summary>
    /// Complete list of the answers as text.
    /// </summary>
    public String AnswersAsText;
    /// <summary>
    /// Copied from the question's answer dictionary as a list, in the order that GetList gives.
    /// </summary>
    public List<Answer> Answers;
    public List<byte[]> AnswerImageLocations;
    public string QuestionNumber;
    public Position Position;
    public Guid ParentFormGuid;
    public Guid ParentAssetGuid;
    /// <summary>
    /// Nullable; the five-argument constructor always overwrites whatever the question carried.
    /// </summary>
    public Guid? ParentQuestionGuid;
    public bool QuestionRequired;
    public String PrimaryImage;
    #endregion
    #region Properties
    public BiomeDictionary<BlobPointer> BlobPointers { get; set; }
    public DateTime CreatedDateTime { get; set; }
    public DateTime EnteredDateTime { get; set; }
    public DateTime LastModifiedDateTime { get; set; }
    public String ExtendedValues { get; set; }
    public String Identifiers { get; set; }
    public bool FileBucketQuestion { get; set; }
    public Guid QuestionTypeGuid { get; set; }
    public string QuestionTypeBonIdentifier { get; set; }
    public Guid CreatedBySystemUserGuid { get; set; }
    public Guid LastModifiedBySystemUserGuid { get; set; }
    public string CreatedByDeviceId { get; set; }
    public string LastModifiedByDeviceId { get; set; }
    public int SequenceNumber { get; set; }

    /// <summary>
    /// Reading prefers the asset Guid whenever it is non-empty, otherwise it falls back to the form
    /// Guid. Setting writes both, so after a set the two always agree.
    /// </summary>
    public Guid ParentDocumentGuid
    {
        get
        {
            return (ParentAssetGuid == Guid.Empty) ? ParentFormGuid : ParentAssetGuid;
        }
        set
        {
            ParentAssetGuid = value;
            ParentFormGuid = value;
        }
    }
    #endregion
    public QuestionAndAnswer()
    {
    }

    /// <summary>
    /// Constructor for objects that do not implement IChildDocument.
    /// </summary>
    public QuestionAndAnswer(QuestionType _questionType, Question question, Guid parentObjectGuid, IDocument _document)
    {
        QuestionTypeGuid = _questionType.Guid;
        QuestionTypeBonIdentifier = _questionType.BonIdentifier;
        // Must be created before HandleImages runs below, which adds to this dictionary.
        BlobPointers = new BiomeDictionary<BlobPointer>();
        Guid = question.Guid;
        ShortQuestionText = _questionType.Name;
        LongQuestionText = _questionType.Description;
        ReportInformation = QuestionAnswerHelper.GetReportInformationToString(question.Answers);
        // Binary input types get no text form, so AnswersAsText stays null for them.
        if (!NorreRex.Reporting.Helpers.TypeHelper.IsBinaryInputType(_questionType.BiomeDataType.InputMethod))
        {
            AnswersAsText = QuestionAnswerHelper.AnswersToString(question.Answers, _questionType.BiomeDataType);
        }
        ExtendedValues = QuestionAnswerHelper.GetExtendedValuesToString(question.Answers);
        Identifiers = QuestionAnswerHelper.GetIdentifiersToString(question.Answers);
        Answers = question.Answers.GetList();
        HandleImages(question.Answers);
        QuestionNumber = question.QuestionNumber;
        QuestionRequired = _questionType.Required;
        ParentQuestionGuid = question.ParentQuestionGuid;
        // Both checks run, so a document that is neither Form nor Item leaves both parent Guids
        // empty and ParentDocumentGuid returns Guid.Empty.
        if (_document is Form)
        {
            ParentFormGuid = parentObjectGuid;
        }
        if (_document is Item)
        {
            ParentAssetGuid = parentObjectGuid;
        }
        Position = question.LastModifiedPosition;
        CreatedDateTime = question.CreatedDateTime;
        EnteredDateTime = question.EnteredDateTime;
        LastModifiedDateTime = question.LastModifiedDateTime;
        // True only when the input method is a FileBucketInputMethod or a subclass of it.
        FileBucketQuestion = _questionType.BiomeDataType.InputMethod is NorreRex.Objects.InputMethods.FileBucketInputMethod;
        CreatedBySystemUserGuid = question.CreatedBySystemUserGuid;
        LastModifiedBySystemUserGuid = question.LastModifiedBySystemUserGuid;
        CreatedByDeviceId = question.CreatedByDeviceId;
        LastModifiedByDeviceId = question.LastModifiedByDeviceId;
        // Taken from the question type, not the question, so every answer to the same type shares
        // one sequence number.
        SequenceNumber = _questionType.SequenceNumber;
    }


    /// <summary>
    /// Constructor for objects the implement IChildDocument
    /// </summary>
    public QuestionAndAnswer(QuestionType questionType, Question question, Guid parentObjectGuid, Guid parentQuestionGuid, IDocument _document) :
        this(questionType, question, parentObjectGuid, _document)
    {
        // Runs after the chained constructor, so this value replaces the ParentQuestionGuid copied
        // from the question.
        ParentQuestionGuid = parentQuestionGuid;
    }

    /// <summary>
    /// Only answers whose value is a BlobPointer and marked Active are kept; inactive pointers and
    /// any other value types are skipped.
    /// </summary>
    private void HandleImages(BiomeDictionary<Answer> answers)
    {
        foreach (Answer answer in answers.Values)
        {
            if (answer.Value is BlobPointer && ((BlobPointer)answer.Value).Active)
            {
                BlobPointer answerBlobPointer = answer.Value as BlobPointer;
                BlobPointers.Add(answerBlobPointer);
            }
        }
    }
} // end QuestionAndAnswer
} // end namespace
