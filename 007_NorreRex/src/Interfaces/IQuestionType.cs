/*
 * Describes a question type by its required flag, data type, default and possible answers, and
 * optional list type. It also holds bypass rules with an optional reason list, a unit-of-measure
 * list, help and note texts, search and query flags, reporting names and a default expression.
 * Triggers, ordering, naming, parent links and keyed identifiers come through its base interfaces.
 */
using System;
using NorreRex.Objects;
using NorreRex.Enums;

namespace NorreRex.Interfaces
{
    public interface IQuestionType: INamedObject, IBiomeObject, ISequenceObject, ITriggerContainer, IHasParent, IBonIdentified, IKeyedIdentifier
    {
        bool Required { get; set; }
        BiomeDataType BiomeDataType { get; set; }
        BiomeDictionary<Answer> DefaultAnswers { get; set; }
        BiomeDictionary<Answer> PossibleAnswers { get; set; }
        System.Guid? ListTypeGuid { get; set; }
        bool BypassReasonRequired { get; set; }
        bool BypassAllowed { get; set; }
        System.Guid? BypassReasonListGuid { get; set; }
        string AnswerDependentNote { get; set; }
        string ReportingInformation { get; set; }
        System.Guid? UnitOfMeasureListTypeGuid { get; set; }
        string HelpText { get; set; }
        string Note { get; set; }
        bool Searchable { get; set; }
        bool Queryable { get; set; }
        string ReportingName { get; set; }
        BonExpression BonDefaultExpression { get; set; }
        bool ServerIndexed { get; set; }
    }
}
