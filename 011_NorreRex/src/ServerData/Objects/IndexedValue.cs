/*
 * Flattens a question's string answers into searchable rows, each linked to its question type and
 * parent object.
 */
namespace NorreRex.ServerData.Objects
{
    using System;
    using NorreRex.Objects;
    using System.Collections.Generic;

    using Nest;
    using NorreRex.Objects.Constants;

    [Serializable]
    public class IndexedValue : AbstractObject
    {
        public string IndexValue { get; set; }
        public Guid QuestionTypeGuid { get; set; }
        public Guid QuestionGuid { get; set; }
        public Guid ParentGuid { get; set; }
        public BiomeObjectTypeID ParentObjectType { get; set; }
        public BiomeObjectTypeID QuestionObjectType { get; set; }

        /// <summary>
        /// Returns null for a null question and otherwise a list, which is empty if no answer holds
        /// a string. Non-string answers are skipped. For example, answers "red", 5 and "blue" give
        /// two rows, "red" and "blue", each with the same question type and parent.
        /// </summary>
        public static List<IndexedValue> BuildIndexValues(Guid _parentObjectGuid, BiomeObjectTypeID _parentObjectTypeID, Question _question)
        {
            if (_question != null)
            {
                List<IndexedValue> values = new List<IndexedValue>();

                foreach (Answer answer in _question.Answers.Values)
                {
                    if (answer.Value is string)
                    {
                        IndexedValue value = new IndexedValue();
                        value.QuestionTypeGuid = _question.QuestionTypeGuid;
                        value.IndexValue = (string)answer.Value;
                        value.ParentGuid = _parentObjectGuid;
                        value.ParentObjectType = _parentObjectTypeID;
                        values.Add(value);
                    }
                }
                return values;
            }
            return null;
        }
    }
}
