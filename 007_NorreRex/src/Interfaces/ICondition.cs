/*
 * Two condition contracts that test values against a document or a document type, using an
 * operator, constant operands and a format. The non-generic version takes an IList of objects and
 * also exposes its target type and target Guid. The generic version takes IList<T> values and
 * List<T> constants, and it does not inherit from the first.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using NorreRex.Enums;
using NorreRex.Objects;

namespace NorreRex.Interfaces
{
    public interface ICondition
    {
        bool IsConditionSatisfied(IList _values, IDocument _document);
        bool IsConditionSatisfied(IDocumentType _documentType, IDocument _document);
        Type ConditionTarget { get; set; }
        Guid? ConditionTargetGuid { get; set; }
        FilterOperator Operator { get; set; }
        string ToConditionString(BiomeDictionary<QuestionType> _variableName);

        void SetConstantValues(object _o);
        void AddConstantValue(object _o);
        List<object> GetConstantValues();
        string Format { get; set; }
    }
    public interface ICondition<T>
    {
        bool IsConditionSatisfied(IList<T> _values, IDocument _document);
        bool IsConditionSatisfied(IDocumentType _documentType, IDocument _document);

        string ToConditionString(BiomeDictionary<QuestionType> _variableName);

        void SetConstantValues(List<T> _o);

        string Format { get; set; }
    }
}
