/*
 * Redeclares QuestionTypeGroups from IQuestionTypeContainer and adds no other member.
 */
using NorreRex.Objects;

namespace NorreRex.Interfaces
{
    public interface IQuestionTypeGroupContainer : IQuestionTypeContainer, IBiomeObject, IHasParent
    {
       BiomeDictionary<QuestionTypeGroup> QuestionTypeGroups { get; set; } 
    }
}
