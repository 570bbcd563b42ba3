/*
 * Converts a question type to and from a facade that holds only strings, flags and nested facades.
 * The constructor reads the input method's answer type, subtype and specific properties, swaps
 * list type Guids for BON identifiers, and wraps default answers and triggers in facades. Convert
 * rebuilds the input method through DocumentFactory, resolves the BON identifiers back to Guids,
 * and converts answers and conditions against the new question type. An informational question's
 * note is carried inside the specific properties under the "Informational Text" key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorreRex.Factories;
using NorreRex.Interfaces;
using NorreRex.Objects.InputMethods;

namespace NorreRex.Objects.Facades {
    [Serializable]
    public class FacadeQuestionType {
        // Necessary Properties

        public string QuestionTypeGuid { get; set; }
        public string QuestionTypeBonIdentifier { get; set; }
        public string QuestionTypeName { get; set; }
        public string QuestionTypeDescription { get; set; }
        public string QuestionTypeReportingName { get; set; }
        public int QuestionTypeSequenceNumber { get; set; }
        public bool QuestionTypeRequired { get; set; }
        public string AnswerType { get; set; }
        public string AnswerSubType { get; set; }
        public bool QuestionTypeServerIndexed { get; set; }
        public bool Searchable { get; set; }
        public bool Queryable { get; set; }
        public bool SkipInNextEntryMode { get; set; }
        public bool IsReportable { get; set; }
        public string ListTypeBonId { get; set; }
        public string UnitOfMeasureListTypeBonId { get; set; }
        public List<FacadeAnswer> DefaultAnswers { get; set; }
        public SerializableDictionary<string, string> AnswerTypeSpecificProperties { get; set; }
        public SerializableDictionary<string, string> QuestionTypeIdentifiers { get; set; }
        public List<FacadeCondition> Conditions { get; set;}

        /// <summary>
        /// Collections start empty so that deserialization and object initializers, as in
        /// TestDocument, can add to them directly.
        /// </summary>
        public FacadeQuestionType() {
            AnswerTypeSpecificProperties = new SerializableDictionary<string, string>();
            QuestionTypeIdentifiers = new SerializableDictionary<string, string>();
            Conditions = new List<FacadeCondition>();
            DefaultAnswers = new List<FacadeAnswer>();
        }

        // This is the fun stuff right here... This is supposed to implement all of the disjointed items into one cohesive object.
        public FacadeQuestionType(QuestionType _qt, IClientDataProvider _dataProvider, FacadeOptions _options)
            : this() {
            // Left null when Guids are excluded; Convert then depends on ParseGuid's fallback to a
            // generated Guid.
            if (_options.IncludeGuids) {
                QuestionTypeGuid = _qt.Guid.ToString();
            }
            QuestionTypeBonIdentifier = _qt.BonIdentifier;
            QuestionTypeName = _qt.Name;
            QuestionTypeDescription = _qt.Description;
            QuestionTypeReportingName = _qt.ReportingName;
            QuestionTypeRequired = _qt.Required;
            AnswerType = _qt.BiomeDataType.InputMethod.AnswerType;
            AnswerSubType = _qt.BiomeDataType.InputMethod.AnswerSubType;
            QuestionTypeServerIndexed = _qt.ServerIndexed;
            Searchable = _qt.Searchable;
            Queryable = _qt.Queryable;
            SkipInNextEntryMode = _qt.SkipInNextEntryMode;
            IsReportable = _qt.IsQuestionTypeReportable;
            QuestionTypeSequenceNumber = _qt.SequenceNumber;

            // Marshall Data via 3rd Parties
            // List Types
            if (_qt.ListTypeGuid.HasValue) {
                ListType lt = _dataProvider.GetListType(_qt.ListTypeGuid.Value);
                if (lt != null) {
                    ListTypeBonId = lt.BonIdentifier;
                }
            }
            if (_qt.UnitOfMeasureListTypeGuid.HasValue) {
                ListType lt = _dataProvider.GetListType(_qt.UnitOfMeasureListTypeGuid.Value);
                if (lt != null) {
                    UnitOfMeasureListTypeBonId = lt.BonIdentifier;
                }
            }

            foreach (KeyValuePair<Guid, Answer> kv in _qt.DefaultAnswers) {
                DefaultAnswers.Add(new FacadeAnswer(kv.Value, _dataProvider, _options));
            }
            // Replaces the empty dictionary made by the default constructor with the input
            // method's own properties, so the keys depend on the answer type.
            AnswerTypeSpecificProperties = _qt.BiomeDataType.InputMethod.GetSpecificProperties();
            // Informational input methods keep their text in the question type's Note, so the text
            // is folded into the properties here and pulled back out in Convert.
            if (_qt.BiomeDataType.InputMethod is ViewedInformationalInputMethod) {
                AnswerTypeSpecificProperties.Add("Informational Text", _qt.Note);
            }

            QuestionTypeIdentifiers = new SerializableDictionary<String, String>(_qt.Identifiers); // Copy over dictionary/identifier values

            foreach (KeyValuePair<Guid, BiomeTrigger> kv in _qt.Triggers) {
                Conditions.Add(new FacadeCondition(kv.Value, _dataProvider, _options));
            }
        }

        public QuestionType Convert(Guid _parentGuid, IClientDataProvider _dataProvider) {
            QuestionType qt = new QuestionType();
            qt.Guid = FacadeHelper.ParseGuid(QuestionTypeGuid);
            qt.ParentObjectGuid = _parentGuid;
            // The data type is built first because both the informational check below and the
            // default-answer conversion read it.
            qt.BiomeDataType = CreateBiomeDataType(_dataProvider);
            qt.ReportingName = QuestionTypeReportingName;
            if (qt.BiomeDataType.InputMethod is ViewedInformationalInputMethod && AnswerTypeSpecificProperties.ContainsKey("Informational Text")) {
                qt.Note = AnswerTypeSpecificProperties["Informational Text"];
            }
            foreach (FacadeCondition t in Conditions) {
                // Each condition is converted against the new question type itself, whose Guid is
                // already set at this point.
                qt.Triggers.Add(t.Convert(qt, _dataProvider));
            }

            qt.IsQuestionTypeReportable = IsReportable;
            qt.ListTypeGuid = FacadeHelper.GetListTypeGuidByBonId(_dataProvider, ListTypeBonId); // we are using this one because we need to make sure that we're not passing a list type which is already incorrect.
            qt.UnitOfMeasureListTypeGuid = FacadeHelper.GetListTypeGuidByBonId(_dataProvider, UnitOfMeasureListTypeBonId);
            // Default answers need the list type and unit-of-measure Guids resolved just above, as
            // well as the question type's Guid and data type, so this loop has to come after those
            // assignments.
            foreach (FacadeAnswer da in DefaultAnswers) {
                qt.DefaultAnswers.Add(da.Convert(qt.Guid, qt.UnitOfMeasureListTypeGuid, qt.ListTypeGuid, qt.BiomeDataType.DataType.Type, _dataProvider));
            }

            qt.Queryable = Queryable;
            qt.BonIdentifier = QuestionTypeBonIdentifier;
            qt.Description = QuestionTypeDescription;
            qt.SequenceNumber = QuestionTypeSequenceNumber;
            foreach (KeyValuePair<String, String> kv in QuestionTypeIdentifiers) {
                qt.Identifiers.Add(kv.Key, kv.Value);
            }
            qt.Name = QuestionTypeName;
            qt.Required = QuestionTypeRequired;
            qt.ServerIndexed = QuestionTypeServerIndexed;
            
            qt.Searchable = Searchable;
            qt.SkipInNextEntryMode = SkipInNextEntryMode;

            // Stamps creation and modification with the current UTC time, user and device.
            FacadeHelper.InitializeTrackedObject(qt, _dataProvider);

            return qt;
        }

        private BiomeDataType CreateBiomeDataType(IClientDataProvider _dataProvider) {
            // The answer type and subtype strings choose the input method, and every exported
            // property, including any "Informational Text" entry, is applied back to it.
            var inputMethod = DocumentFactory.CreateInputMethod(AnswerType, AnswerSubType);
            inputMethod.SetSpecificProperties(AnswerTypeSpecificProperties);
            return new BiomeDataType(inputMethod);
        }
    }
}
