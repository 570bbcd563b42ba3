/*
 * Mirrors a question type group as a facade holding its name, description, sequence number and
 * question type facades, and converts it back into a new group.
 */
using System;
using System.Collections.Generic;
using NorreRex.Interfaces;

namespace NorreRex.Objects.Facades
{
    [Serializable]
    public class FacadeQuestionTypeGroup
    {
        public string QuestionTypeGroupName { get; set; }
        public string QuestionTypeGroupDescription { get; set; }
        public List<FacadeQuestionType> QuestionTypes { get; set; }

        public int QuestionTypeGroupSequenceNumber { get; set; }

        public FacadeQuestionTypeGroup()
        {
            QuestionTypes = new List<FacadeQuestionType>();
        }

        public FacadeQuestionTypeGroup(QuestionTypeGroup _qtg, IClientDataProvider _dataProvider, FacadeOptions _options)
            : this()
        {
            QuestionTypeGroupName = _qtg.Name;
            QuestionTypeGroupDescription = _qtg.Description;
            QuestionTypeGroupSequenceNumber = _qtg.SequenceNumber;

            // Only the dictionary values are exported, and each is wrapped by the question type
            // facade constructor with the same options.
            foreach (var kv in _qtg.QuestionTypes)
            {
                QuestionTypes.Add(new FacadeQuestionType(kv.Value, _dataProvider, _options));
            }
        }

        public QuestionTypeGroup Convert(Guid _parentGuid, IClientDataProvider _dataProvider)
        {
            QuestionTypeGroup qtg = new QuestionTypeGroup();
            qtg.Name = QuestionTypeGroupName;
            qtg.Description = QuestionTypeGroupDescription;
            qtg.SequenceNumber = QuestionTypeGroupSequenceNumber;
            // Each child is converted with the new group's own Guid as its parent.
            foreach (var t in QuestionTypes)
            {
                qtg.QuestionTypes.Add(t.Convert(qtg.Guid, _dataProvider));
            }
            return qtg;
        }
    }
}
