/*
 * Exposes question type groups and question types as settable dictionaries, with AllQuestionTypes
 * read-only.
 */
using NorreRex.Objects;

namespace NorreRex.Interfaces
{
    public interface IQuestionTypeContainer : IBiomeObject, IHasParent
    {
       BiomeDictionary<QuestionTypeGroup> QuestionTypeGroups { get; set; }
       BiomeDictionary<QuestionType> QuestionTypes { get; set; }
       BiomeDictionary<QuestionType> AllQuestionTypes { get; }
    }
}
