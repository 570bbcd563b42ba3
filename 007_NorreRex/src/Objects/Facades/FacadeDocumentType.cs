/*
 * Converts a document type to and from a flat, serializable facade for export and import. The
 * constructor copies the scalar fields, swaps the parent's Guid for its BON identifier through the
 * data provider, and wraps each question type and question type group in its own facade. Convert
 * reverses this: it creates the concrete class chosen by Type, resolves the parent BON identifier
 * back to a Guid, converts the children under the new Guid and stamps creation details.
 * FacadeOptions decides whether Guids are exported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;

namespace NorreRex.Objects.Facades
{
    [Serializable]
    public class FacadeDocumentType
    {
        // Properties

        public string DocTypeGuid { get; set; }
        public string DocTypeBonIdentifier { get; set; }
        public string DocTypeName { get; set; }
        public string DocTypeDescription { get; set; }
        public string DocTypeParentBonId { get; set; } // Holds the BonId of the parent document type.
        public string DocTypeReportName { get; set; }
        public bool DocTypeServerIndexed { get; set; }
        /// <summary>
        /// Holds the runtime class name of the exported document type, except that "Item" is
        /// written as "Asset"; Convert reads it back to choose the class to create.
        /// </summary>
        public string Type { get; set; }
        
        public SerializableDictionary<string, string> DocTypeIdentifiers { get; set; }
        public List<FacadeQuestionTypeGroup> DocTypeQuestionTypeGroups { get; set; }
        public List<FacadeQuestionType> DocTypeQuestionTypes { get; set; }

        /// <summary>
        /// Starts every collection empty rather than null, so deserialized or hand-built facades
        /// such as TestDocument can be filled with Add calls.
        /// </summary>
        public FacadeDocumentType()
        {
            DocTypeIdentifiers = new SerializableDictionary<string, string>();
            DocTypeQuestionTypes = new List<FacadeQuestionType>();
            DocTypeQuestionTypeGroups = new List<FacadeQuestionTypeGroup>();
        }

        /// <summary>
        /// The data provider is used here only to look up the parent, and it is passed on so child
        /// facades can do their own lookups.
        /// </summary>
        public FacadeDocumentType(IDocumentType _documentType, IClientDataProvider _dataProvider, FacadeOptions _options)
            : this()
        {
            // Without IncludeGuids, DocTypeGuid stays null, and Convert then relies on ParseGuid,
            // which generates a new Guid for any string that fails its checks.
            if (_options.IncludeGuids)
            {
                DocTypeGuid = _documentType.Guid.ToString();
            }

            DocTypeBonIdentifier = _documentType.BonIdentifier;
            DocTypeName = _documentType.Name;
            DocTypeDescription = _documentType.Description;

            // Check to see if we have a ParentGuid, and if so, get the BON ID of the parent.
            if (!GuidHelper.IsNullOrEmpty(_documentType.ParentObjectGuid)) {
                IDocumentType parentDocType = _dataProvider.GetDocumentType(_documentType.ParentObjectGuid.Value);
                // A parent Guid that no longer resolves leaves DocTypeParentBonId null, so the
                // exported type has no parent.
                if (parentDocType != null) {
                    DocTypeParentBonId = parentDocType.BonIdentifier;
                }
            }
            // End of ParentID populate.

            DocTypeReportName = _documentType.ReportingName;
            DocTypeServerIndexed = _documentType.ServerIndexed;

            // Exported as "Asset" but is stored as "Item"
            Type = _documentType.GetType().Name == "Item" ? "Asset" : _documentType.GetType().Name;

            // Identifiers are copied entry by entry into the facade's own dictionary instead of
            // sharing the source collection.
            foreach (var kv in _documentType.Identifiers)
            {
                DocTypeIdentifiers.Add(kv.Key, kv.Value);
            }

            // Only the values of the question type and group dictionaries are exported; their keys
            // are not kept.
            foreach (var kv in _documentType.QuestionTypes)
            {
                DocTypeQuestionTypes.Add(new FacadeQuestionType(kv.Value, _dataProvider, _options));
            }

            foreach (var kv in _documentType.QuestionTypeGroups)
            {
                DocTypeQuestionTypeGroups.Add(new FacadeQuestionTypeGroup(kv.Value, _dataProvider, _options));
            }
        }

        /// <summary>
        /// The data provider resolves the parent and list BON identifiers and supplies the current
        /// user for the creation stamp.
        /// </summary>
        public IDocumentType Convert(IClientDataProvider _dataProvider)
        {
            IDocumentType docType;
            // Only "Inspection" and "Form" are matched. Any other value, including "Asset", an
            // unknown name or null, gives an ItemType, which undoes the Item-to-Asset renaming
            // done on export.
            switch (Type)
            {
                case "Inspection":
                    docType = new InspectionType();
                    break;
                case "Form":
                    docType = new FormType();
                    break;
                default:
                    docType = new ItemType();
                    break;
            }

            // The Guid must be set before the children are converted below, because each child
            // receives docType.Guid as its parent. ParseGuid returns a fresh Guid unless the
            // string passes both of its checks.
            docType.Guid = FacadeHelper.ParseGuid(DocTypeGuid);
            docType.BonIdentifier = DocTypeBonIdentifier;
            docType.Name = DocTypeName;
            docType.Description = DocTypeDescription;
            
            // Populate the ParentObjectTypeId and ParentObjectGuid if the BON ID field has been entered.
            if (!string.IsNullOrEmpty(DocTypeParentBonId))
            {
                BiomeDictionary<IDocumentType> parentDocType = _dataProvider.GetDocumentTypesByBonId(DocTypeParentBonId);
                // If several document types share the BON identifier, the first one returned
                // becomes the parent; if none match, the parent fields stay unset.
                if (parentDocType != null && parentDocType.Count > 0)
                {
                    docType.ParentObjectTypeID = BiomeTypeHelper.GetBiomeObjectTypeID(parentDocType.GetType());
                    docType.ParentObjectGuid = parentDocType.First().Value.Guid;
                }
            }

            docType.ReportingName = DocTypeReportName;
            docType.ServerIndexed = DocTypeServerIndexed;

            foreach (KeyValuePair<String, String> kv in DocTypeIdentifiers)
            {
                docType.Identifiers.Add(kv.Key, kv.Value);
            }

            foreach (FacadeQuestionType qt in DocTypeQuestionTypes)
            {
                docType.QuestionTypes.Add(qt.Convert(docType.Guid, _dataProvider));
            }

            foreach (var qtg in DocTypeQuestionTypeGroups)
            {
                docType.QuestionTypeGroups.Add(qtg.Convert(docType.Guid, _dataProvider));
            }

            // These are hard coded values at this time so no reason to complicate the export and create conversions out of these.
            docType.GeospatialType = GeospatialTypes.SinglePoint;
            docType.IsColocated = false;
            docType.MobilityType = MobilityTypes.Fixed;
            // End of Hardcode values

            FacadeHelper.InitializeTrackedObject(docType, _dataProvider);

            return docType;
        }

        /// <summary>
        /// Builds a fixed, fully populated sample that uses every nested facade kind: identifiers,
        /// a group with its own question type, a default answer, answer-type properties and a
        /// condition.
        /// </summary>
        public static FacadeDocumentType TestDocument()
        {
            FacadeDocumentType document = new FacadeDocumentType();
            document.DocTypeGuid = Guid.Empty.ToString();
            document.DocTypeBonIdentifier = "BonID";
            document.DocTypeDescription = "Desc";
            document.DocTypeName = "Test Doc Type";
            document.DocTypeParentBonId = null;
            document.DocTypeReportName = "Report";
            document.DocTypeServerIndexed = false;

            FacadeQuestionType qt3 = new FacadeQuestionType
            {
                QuestionTypeName = "QT3",
                QuestionTypeBonIdentifier = "QT3",
                QuestionTypeDescription = null,
                AnswerType = "Text",
                AnswerSubType = "Unformatted",
                QuestionTypeRequired = false
            };

            FacadeQuestionTypeGroup qtg1 = new FacadeQuestionTypeGroup
            {
                QuestionTypeGroupName = "Question Type Group1",
                QuestionTypeGroupDescription = "Question Type Group Description"
            };

            FacadeQuestionType qt2 = new FacadeQuestionType
            {
                QuestionTypeName = "QT2",
                QuestionTypeBonIdentifier = "QT2",
                QuestionTypeDescription = null,
                AnswerType = "Single Pick List",
                AnswerSubType = "Basic",
                QuestionTypeRequired = false,
                ListTypeBonId = "List1"
            };

            // qt2 can be reached only through this condition; it is never added to the document's
            // question type list.
            FacadeCondition c = new FacadeCondition
            {
                Operator = "Is Answered"
            };
            c.QuestionTypes.Add(qt2);

            FacadeQuestionType qt1 = new FacadeQuestionType
            {
                QuestionTypeName = "QT1",
                QuestionTypeBonIdentifier = "QT1",
                QuestionTypeDescription = null,
                AnswerType = "Text",
                AnswerSubType = "Unformatted",
                QuestionTypeRequired = false,
                IsReportable = true,
                Queryable = true,
                QuestionTypeServerIndexed = true,
                SkipInNextEntryMode = true,
                Searchable = true
            };

            qt1.DefaultAnswers.Add(new FacadeAnswer
            {
                Value = "Value",
                ExtendedValue = "Extended"
            });

            qt1.AnswerTypeSpecificProperties.Add("Min Character Count", "7");
            qt1.AnswerTypeSpecificProperties.Add("Max Character Count", "10");
            qt1.AnswerTypeSpecificProperties.Add("Numeric Pad", "true");
            qt1.AnswerTypeSpecificProperties.Add("Interactive Text", "Phone");
            qt1.AnswerTypeSpecificProperties.Add("Next Entry on New Line", "true");

            qt1.Conditions.Add(c);

            document.DocTypeQuestionTypes.Add(qt1);

            // The group is added before qt3 is put into it, which works because the list holds a
            // reference to the same group object.
            document.DocTypeQuestionTypeGroups.Add(qtg1);

            qtg1.QuestionTypes.Add(qt3);

            document.DocTypeIdentifiers.Add("Key1", "Value1");
            document.DocTypeIdentifiers.Add("Key2", "Value2");

            return document;
        }
    }
}
