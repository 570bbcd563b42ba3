/*
 * Extension helpers that resolve a document's type definition, find its parent document, and set
 * one question's answer by question name. Type lookups go through ItemTemplateManager scoped by
 * client, and parent lookups go through InstanceManager or IClientDataProvider.
 * AddOrReplaceQuestion chains FindQuestionType, FindQuestion and answer conversion before handing
 * the question to ServerDocumentController.Update.
 */
using System;
using NorreRex.Database;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.LocalStorage.Helpers;
using NorreRex.ServerData.Factories;
using NorreRex.Objects.Constants;
using NorreRex.ServerData.Managers;
using NorreRex.Objects;
using NorreRex.ServerData.Controllers;
using NorreRex.Enums;
using NorreRex.ServerData.Objects;

namespace NorreRex.ServerData.Helpers
{
    public static class DocumentExtension
    {
        public static IDocumentType GetDocumentType(this IDocument _document, ItemTemplateManager _itemTemplateManager, Guid _clientGuid)
        {
            IDocumentType documentType = null;
            // The ID comes from the document's runtime class, so a type definition and an instance
            // of the same kind share one lookup keyed by the document's TypeGuid. Any other kind
            // returns null.
            BiomeObjectTypeID objTypeID = _document.GetType().GetBiomeObjectTypeID();
            switch (objTypeID)
            {
                case BiomeObjectTypeID.FormType:
                case BiomeObjectTypeID.Form:
                    documentType = _itemTemplateManager.GetFormType(_clientGuid, _document.TypeGuid);
                    break;

                case BiomeObjectTypeID.ItemType:
                case BiomeObjectTypeID.Item:
                    documentType = _itemTemplateManager.GetItemType(_clientGuid, _document.TypeGuid);
                    break;

                case BiomeObjectTypeID.InspectionType:
                case BiomeObjectTypeID.Inspection:
                    documentType = _itemTemplateManager.GetInspectionType(_clientGuid, _document.TypeGuid);
                    break;
            }

            return documentType;
        }

        public static IDocumentType GetDocumentType(this IDocument _document, ItemTemplateManager _itemTemplateManager, Guid _clientGuid, BiomeObjectTypeID _objectTypeID, Guid _documentTypeGuid)
        {
            IDocumentType documentType = null;

            // Only instance IDs are handled here, so passing FormType, ItemType or InspectionType
            // returns null, unlike the overload above.
            switch (_objectTypeID)
            {
                case BiomeObjectTypeID.Form:
                    documentType = _itemTemplateManager.GetFormType(_clientGuid, _documentTypeGuid);
                    break;

                case BiomeObjectTypeID.Item:
                    documentType = _itemTemplateManager.GetItemType(_clientGuid, _documentTypeGuid);
                    break;

                case BiomeObjectTypeID.Inspection:
                    documentType = _itemTemplateManager.GetInspectionType(_clientGuid, _documentTypeGuid);
                    break;
            }

            return documentType;
        }

        public static IDocumentType GetDocumentType(this IDocument _document, ItemTemplateManager _itemTemplateManager, Guid _clientGuid, BiomeObjectTypeID _objectTypeID, string _documentTypeName)
        {
            IDocumentType documentType = null;

            // Same mapping as the GUID overload, but looked up by type name; the _document
            // receiver is not read.
            switch (_objectTypeID)
            {
                case BiomeObjectTypeID.Form:
                    documentType = _itemTemplateManager.GetFormType(_clientGuid, _documentTypeName);
                    break;

                case BiomeObjectTypeID.Item:
                    documentType = _itemTemplateManager.GetItemType(_clientGuid, _documentTypeName);
                    break;

                case BiomeObjectTypeID.Inspection:
                    documentType = _itemTemplateManager.GetInspectionType(_clientGuid, _documentTypeName);
                    break;
            }

            return documentType;
        }

        
        public static IDocument GetParentDocument(this IDocument _document, InstanceManager _instanceManager)
        {
            IDocument parentDocument = null;
            if (_document != null && _document.ParentObjectGuid.HasValue)
            {
                Guid parentGuid = _document.ParentObjectGuid.Value;

                // Tries Item, then Inspection, then Form, and the first hit wins. Null comes back
                // when the document has no parent GUID or no manager finds it.
                parentDocument = _instanceManager.GetItem(parentGuid);

                if (parentDocument == null)
                {
                    parentDocument = _instanceManager.GetInspection(parentGuid);
                    if (parentDocument == null)
                    {
                        parentDocument = _instanceManager.GetForm(parentGuid);
                    }
                }
            }

            return parentDocument;
        }

        public static IDocument GetParentDocument(this IDocument _document, IClientDataProvider _clientDataProvider)
        {
            IDocument parentDocument = null;
            if (_document != null && _document.ParentObjectGuid.HasValue)
            {
                Guid parentGuid = _document.ParentObjectGuid.Value;
                // One generic lookup replaces the three typed tries of the InstanceManager
                // overload.
                parentDocument = _clientDataProvider.GetDocument(parentGuid);
            }

            return parentDocument;
        }

        public static QuestionType FindQuestionType(this IQuestionTypeContainer _questionTypeContainer, string _questionName)
        {
            QuestionType retQuestionType = null;

            foreach (QuestionType questionType in _questionTypeContainer.AllQuestionTypes.Values)
            {
                // Matching ignores case under the invariant culture and stops at the first hit in
                // the dictionary's enumeration order, so "weight" finds a question type named
                // "Weight".
                if (questionType.Name.Equals(_questionName, StringComparison.InvariantCultureIgnoreCase))
                {
                    retQuestionType = questionType;
                    break;
                }
            }

            return retQuestionType;
        }

        public static void AddOrReplaceQuestion(this IDocument _document, IDocumentType _documentType, ServerDocumentController _documentController, string _questionName, object _value)
        {
            // Nothing happens when the type is null or has no question with that name, and no
            // error is raised.
            if (_documentType != null)
            {
                // Find the QuestionType
                QuestionType questionType = FindQuestionType(_documentType, _questionName);
                if (questionType != null)
                {
                    // find the question instance
                    Question question = FindQuestion(_document, questionType);

                    object value = null;
                    // The raw value is converted by answer type: Text Entry gives a string, and
                    // Numerical Value Entry gives an int when the subtype is Integer and a double
                    // otherwise. Any other answer type leaves value null. Convert.ToInt32 rounds
                    // doubles to even, so 2.5 becomes 2 and 3.5 becomes 4, and it throws
                    // FormatException on a string such as "2.5".
                    if (questionType.BiomeDataType.InputMethod.AnswerType == "Text Entry")
                    {
                        value = Convert.ToString(_value);
                    }

                    if (questionType.BiomeDataType.InputMethod.AnswerType == "Numerical Value Entry")
                    {
                        if (questionType.BiomeDataType.InputMethod.AnswerSubType == "Integer")
                        {
                            value = Convert.ToInt32(_value);
                        }
                        else
                        {
                            value = Convert.ToDouble(_value);
                        }
                    }

                    if (question != null)
                    {
                        // Clearing first replaces rather than appends, so earlier answers are
                        // dropped before the new one is added.
                        question.Answers.Clear();
                        QuestionAnswerHelper.CreateAnswerAndAddtoQuestion(question, value);
                    }
                    else
                    {
                        // With no existing instance, a fresh Question is built from the type. It
                        // is not added to the document here; the controller receives it in Update
                        // below.
                        question = new Question(questionType);
                        QuestionAnswerHelper.CreateAnswerAndAddtoQuestion(question, value);
                    }

                    _documentController.Update(_document, _documentType, question);
                }
            }

        }
        public static Question FindQuestion(this IDocument _document, QuestionType _questionType)
        {
            Question retQuestion = null;

            // Matches on QuestionTypeGuid, returning the first instance of that type, or null when
            // the document has none.
            foreach (Question question in _document.AllQuestions.Values)
            {
                if (question.QuestionTypeGuid.Equals(_questionType.Guid))
                {
                    retQuestion = question;
                    break;
                }
            }
            return retQuestion;
        }


    }
}
