/*
 * Names a reporting column and the table it belongs to, and links it back to a document type. A
 * question type becomes a column in the document type's own table, and a document type becomes a
 * column in the Master table. A private recursive search can also build a question's path through
 * groups, questions and trigger actions as an arrow-joined string.
 */
namespace NorreRex.Reporting.Objects
{
using System;
using NorreRex.Objects;
using NorreRex.Interfaces;
using NorreRex.Reporting.Enums;

public class LookUp : AbstractObject, IHasParent
{
    /// <summary>
    /// Public fields rather than properties; ColumnName below is only a property wrapper over
    /// mColumnName.
    /// </summary>
    public string TableName;
    public int ColumnNumber;
    public string mColumnName;
    public ColumnStatus ColumnStatus;
    public string ColumnName{get{return mColumnName;}set{mColumnName = value;}}
    public Guid? ParentObjectGuid { get; set; }
    public LookUp()
    {
    }
    /// <summary>
    /// TableName is the document type's name and the column is the question's reporting name. This
    /// object's Guid becomes the question type's Guid and the parent is the document type.
    /// </summary>
    public LookUp(IDocumentType _documentType, QuestionType questionTypeObject)
    {
        TableName = _documentType.Name;
        mColumnName = questionTypeObject.ReportingName;
        Guid = questionTypeObject.Guid;
        this.ParentObjectGuid = _documentType.Guid;
    }


    /// <summary>
    /// The document type's reporting name is used as the column name, kept to at most 112
    /// characters. For a 150-character name only the first 112 remain. A null reporting name throws
    /// NullReferenceException on the Length check.
    /// </summary>
    public LookUp(IDocumentType _documentType, int columnNumber)
    {
        TableName = "Master";
        mColumnName = _documentType.ReportingName;
        if (mColumnName.Length > 112)
        {
            mColumnName = mColumnName.Substring(0, 112);
        }
        Guid = _documentType.Guid;
        // Master-table entries have no parent document type, so the parent is set to the empty
        // Guid rather than left null.
        this.ParentObjectGuid = Guid.Empty;
    }

    private static string GetQuestionLineage(QuestionType questionTypeObject, IDocumentType _documentType)
    {
        string lineage = RecursiveGetLineage("", _documentType, questionTypeObject);
        return lineage;
    }

    /// <summary>
    /// Depth-first search for the question by Guid. Groups are searched first and inherit the
    /// current path without adding their own name, so group names never appear. Each question then
    /// extends the path, and a match returns it at once. Otherwise the search descends into that
    /// question's trigger QuestionActions with the question's path as the prefix. For example,
    /// matching "Pressure" inside a trigger action of "Pump" gives "Pump-&gt;Pressure". Null means
    /// the question is not under this container.
    /// </summary>
    private static string RecursiveGetLineage(string currentLineage, IQuestionTypeContainer _questionTypeContainer, QuestionType question)
    {
        foreach (QuestionTypeGroup group in _questionTypeContainer.QuestionTypeGroups.Values)
        {
            string tempLineage = RecursiveGetLineage(currentLineage, group, question);
            if (tempLineage != null)
            {
                return tempLineage;
            }
        }
        foreach (QuestionType currentQuestion in _questionTypeContainer.QuestionTypes.Values)
        {
            string questionLineage;
            if (String.IsNullOrEmpty(currentLineage))
            {
                questionLineage = currentQuestion.Name;
            } else
            {
                questionLineage = String.Format("{0}->{1}", currentLineage, currentQuestion.Name);
            }
            if (currentQuestion.Guid == question.Guid)
            {
                return questionLineage;
            }
            foreach (BiomeTrigger trigger in currentQuestion.Triggers.Values)
            {
                foreach (NorreRex.Interfaces.Actions.IAction action in trigger.Actions)
                {
                    if (action is QuestionAction)
                    {
                        QuestionAction questionAction = action as QuestionAction;
                        string possibleLineage = RecursiveGetLineage(questionLineage, questionAction, question);
                        if (possibleLineage != null)
                        {
                            return possibleLineage;
                        }
                    }
                }
            }
        }
        return null;
    }
}//END: LookUp
} // end namespace
