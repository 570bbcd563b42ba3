/*
 * Translates between BiomeObjectTypeID values and the CLR classes that represent them, and sorts
 * ids into groups such as document instances, type definitions, list data and library-sharable
 * data. GetBiomeObjectTypeID and GetTypeFromID are the two directions of the main id-to-class
 * mapping. GetTypeFromID has no branch for Deleted or BlobPointer, so those ids throw there even
 * though GetBiomeObjectTypeID produces them. GetInstanceType and GetType link definition ids to
 * instance classes and instance ids to definition classes. No state is shared, so the methods can
 * be called in any order.
 */
using NorreRex.Enums;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using System;
using System.Collections.Generic;

namespace NorreRex.Helpers
{
    public static class BiomeTypeHelper
    {
        #region 'GetSavableTypeIds'
        /// <summary>
        /// Returns 13 ids, listed with Party and SystemUser first. Ids not listed, such as
        /// Workflow, Question and QuestionType, are not reported as savable.
        /// </summary>
        public static List<BiomeObjectTypeID> GetSavableTypeIds()
        {
            // A new list is built on every call, so a caller may add or remove entries without
            // affecting later callers.
            return new List<BiomeObjectTypeID>()
            {
                // System Objects
                BiomeObjectTypeID.Party,
                BiomeObjectTypeID.SystemUser,
                BiomeObjectTypeID.DocumentTypeGroup,
                BiomeObjectTypeID.ItemType,
                BiomeObjectTypeID.InspectionType,
                BiomeObjectTypeID.FormType,
                BiomeObjectTypeID.ListType,
                BiomeObjectTypeID.ListTypeGroup,
                BiomeObjectTypeID.Item,
                BiomeObjectTypeID.Inspection,
                BiomeObjectTypeID.Form,
                BiomeObjectTypeID.ListValue,
                BiomeObjectTypeID.WorkflowType,
            };
        } 
        #endregion
        #region 'GetInstanceType'
        /// <summary>
        /// Maps a type-definition id to the class of its instances, for example ItemType gives
        /// typeof(Item) and WorkflowType gives typeof(Workflow). An instance id such as Item is not
        /// a case here, so it yields null.
        /// </summary>
        public static Type GetInstanceType(BiomeObjectTypeID _id)
        {
            // Stays null for any id without a case, and callers get that null back instead of an
            // exception.
            Type type = null;
            switch (_id)
            {
                case BiomeObjectTypeID.ItemType:
                    type = typeof(Item);
                    break;
                case BiomeObjectTypeID.InspectionType:
                    type = typeof(Inspection);
                    break;
                case BiomeObjectTypeID.FormType:
                    type = typeof(Form);
                    break;
                case BiomeObjectTypeID.QuestionType:
                    type = typeof(Question);
                    break;
                case BiomeObjectTypeID.WorkflowType:
                    type = typeof(Workflow);
                    break;
                // DocumentTypeGroup is listed on its own but, like the default, leaves the result
                // null because it has no instance class here.
                case BiomeObjectTypeID.DocumentTypeGroup:
                    break;
                default:
                    break;
            }
            return type;
        } 
        #endregion
        #region 'IsDocInstance'
        /// <summary>
        /// Only Item, Inspection and Form count as document instances. Workflow and Question return
        /// false even though GetTypeIDFromInstanceTypeID and GetType handle them as instances.
        /// </summary>
        public static bool IsDocInstance(BiomeObjectTypeID _id)
        {
            switch (_id)
            {
                case BiomeObjectTypeID.Item:
                case BiomeObjectTypeID.Inspection:
                case BiomeObjectTypeID.Form:
                    return true;
                default:
                    return false;
            }
        } 
        #endregion
        #region 'IsTypeData'
        /// <summary>
        /// Covers the three document definition ids plus DocumentTypeGroup. WorkflowType and
        /// QuestionType return false, which is why IsLibrarySharableData checks WorkflowType
        /// separately.
        /// </summary>
        public static bool IsTypeData(BiomeObjectTypeID _id)
        {
            switch (_id)
            {
                case BiomeObjectTypeID.ItemType:
                case BiomeObjectTypeID.InspectionType:
                case BiomeObjectTypeID.FormType:
                case BiomeObjectTypeID.DocumentTypeGroup:
                    return true;
                default:
                    return false;
            }
        } 
        #endregion
        #region 'IsListTypeData'
        /// <summary>
        /// The list family is the definition, its group and its values. Together these three ids
        /// make up one family of list data.
        /// </summary>
        public static bool IsListTypeData(BiomeObjectTypeID _id)
        {
            if (_id == BiomeObjectTypeID.ListType || _id == BiomeObjectTypeID.ListTypeGroup || _id == BiomeObjectTypeID.ListValue)
                return true;

            return false;
        }
        #endregion
        /// <summary>
        /// Returns true if either group check passes or the id is WorkflowType, Party or DBBlob.
        /// For example, ListValue passes through IsListTypeData and Item fails every test, so it
        /// returns false.
        /// </summary>
        public static bool IsLibrarySharableData(BiomeObjectTypeID _id)
        {
            return IsTypeData(_id) || IsListTypeData(_id) || _id == BiomeObjectTypeID.WorkflowType || _id == BiomeObjectTypeID.Party || _id == BiomeObjectTypeID.DBBlob;
        }
        #region 'GetTypeIDFromInstanceTypeID'
        /// <summary>
        /// Converts an instance id to the id of its definition, for example Inspection to
        /// InspectionType.
        /// </summary>
        public static BiomeObjectTypeID GetTypeIDFromInstanceTypeID(BiomeObjectTypeID _id)
        {
            switch (_id)
            {
                case BiomeObjectTypeID.Item:
                    return BiomeObjectTypeID.ItemType;
                case BiomeObjectTypeID.Inspection:
                    return BiomeObjectTypeID.InspectionType;
                case BiomeObjectTypeID.Form:
                    return BiomeObjectTypeID.FormType;
                case BiomeObjectTypeID.Workflow:
                    return BiomeObjectTypeID.WorkflowType;
                default:
                    // Every unmatched id falls back to ItemType, including definition ids such as
                    // FormType and ids such as Question. A result of ItemType therefore does not
                    // prove the input was Item.
                    return BiomeObjectTypeID.ItemType;
            }
        } 
        #endregion
        #region 'GetType'
        /// <summary>
        /// Goes in the opposite direction from GetInstanceType. It takes an instance id and wraps
        /// the class of its definition in a new BiomeType, for example Form gives
        /// BiomeType(typeof(FormType)).
        /// </summary>
        public static BiomeType GetType(BiomeObjectTypeID _id)
        {
            // Ids without a case, including all definition ids, leave this null and return it.
            BiomeType type = null;
            switch (_id)
            {
                case BiomeObjectTypeID.Item:
                    type = new BiomeType(typeof(ItemType));
                    break;
                case BiomeObjectTypeID.Inspection:
                    type = new BiomeType(typeof(InspectionType));
                    break;
                case BiomeObjectTypeID.Form:
                    type = new BiomeType(typeof(FormType));
                    break;
                case BiomeObjectTypeID.Question:
                    type = new BiomeType(typeof(QuestionType));
                    break;
                case BiomeObjectTypeID.Workflow:
                    type = new BiomeType(typeof(WorkflowType));
                    break;
                default:
                    break;
            }
            return type;
        } 
        #endregion
        #region 'GetBiomeObjectTypeID'
        /// <summary>
        /// Used as an extension on Type, for example typeof(Item).GetBiomeObjectTypeID() gives
        /// Item. Matching is by exact type equality, so a class derived from one of these types
        /// matches no branch and throws. The branches are tested in order and the first match wins.
        /// DeletedObject maps to the id Deleted, the only pair whose names differ.
        /// </summary>
        public static BiomeObjectTypeID GetBiomeObjectTypeID(this Type _objectType)
        {
            // If _objectType is null, every comparison is false and control reaches the final
            // else. That branch then throws a NullReferenceException while reading Name for the
            // message.
            if (_objectType == typeof(QuestionType))
                return BiomeObjectTypeID.QuestionType;
            else if (_objectType == typeof(Question))
                return BiomeObjectTypeID.Question;
            else if (_objectType == typeof(Form))
                return BiomeObjectTypeID.Form;
            else if (_objectType == typeof(Client))
                return BiomeObjectTypeID.Client;
            else if (_objectType == typeof(DocumentTypeGroup))
                return BiomeObjectTypeID.DocumentTypeGroup;
            else if (_objectType == typeof(FormType))
                return BiomeObjectTypeID.FormType;
            else if (_objectType == typeof(ListTypeGroup))
                return BiomeObjectTypeID.ListTypeGroup;
            else if (_objectType == typeof(ListType))
                return BiomeObjectTypeID.ListType;
            else if (_objectType == typeof(Person))
                return BiomeObjectTypeID.Person;
            else if (_objectType == typeof(Item))
                return BiomeObjectTypeID.Item;
            else if (_objectType == typeof(Inspection))
                return BiomeObjectTypeID.Inspection;
            else if (_objectType == typeof(Form))
                return BiomeObjectTypeID.Form;
            else if (_objectType == typeof(Party))
                return BiomeObjectTypeID.Party;
            else if (_objectType == typeof(SystemUser))
                return BiomeObjectTypeID.SystemUser;
            else if (_objectType == typeof(BiomeSystem))
                return BiomeObjectTypeID.BiomeSystem;
            else if (_objectType == typeof(BiomeApplication))
                return BiomeObjectTypeID.BiomeApplication;
            else if (_objectType == typeof(ObjectType))
                return BiomeObjectTypeID.ObjectType;
            else if (_objectType == typeof(SettingType))
                return BiomeObjectTypeID.SettingType;
            else if (_objectType == typeof(ExternalEndpointProvider))
                return BiomeObjectTypeID.ExternalEndpointProvider;
            else if (_objectType == typeof(ExternalIdentifier))
                return BiomeObjectTypeID.ExternalIdentifier;
            else if (_objectType == typeof(DBBlob))
                return BiomeObjectTypeID.DBBlob;
            else if (_objectType == typeof(InspectionType))
                return BiomeObjectTypeID.InspectionType;
            else if (_objectType == typeof(QuestionType))
                return BiomeObjectTypeID.QuestionType;
            else if (_objectType == typeof(FormType))
                return BiomeObjectTypeID.FormType;
            else if (_objectType == typeof(ItemType))
                return BiomeObjectTypeID.ItemType;
            else if (_objectType == typeof(ListValue))
                return BiomeObjectTypeID.ListValue;
            else if (_objectType == typeof(SystemUserPosition))
                return BiomeObjectTypeID.SystemUserPosition;
            else if (_objectType == typeof(StaticQuestionType))
                return BiomeObjectTypeID.StaticQuestionType;
            else if (_objectType == typeof(InstantiationMap))
                return BiomeObjectTypeID.InstantiationMap;
            else if (_objectType == typeof(InstantiationGroup))
                return BiomeObjectTypeID.InstantiationGroup;
            else if (_objectType == typeof(Workflow))
                return BiomeObjectTypeID.Workflow;
            else if (_objectType == typeof(WorkflowType))
                return BiomeObjectTypeID.WorkflowType;
            else if (_objectType == typeof(LastCacheVer))
                return BiomeObjectTypeID.LastCacheVer;
            else if (_objectType == typeof(ArchiveFilePointer))
                return BiomeObjectTypeID.ArchiveFilePointer;
            else if (_objectType == typeof(SystemUserPassword))
                return BiomeObjectTypeID.SystemUserPassword;
            else if (_objectType == typeof(DeletedObject))
                return BiomeObjectTypeID.Deleted;
            else if (_objectType == typeof(ReportRenderRequest))
                return BiomeObjectTypeID.ReportRenderRequest;
            else if (_objectType == typeof(ReportingMediaRequest))
                return BiomeObjectTypeID.ReportingMediaRequest;
            else if (_objectType == typeof(BlobPointer))
                return BiomeObjectTypeID.BlobPointer;
            else
            {
                // A plain Exception is thrown here, so callers can only catch it as Exception. The
                // message carries the short type name without the namespace.
                throw new Exception("Failed to determine BiomeObjectTypeID for " + _objectType.Name);
            }
        } 
        #endregion
        #region 'GetTypeFromID'
        /// <summary>
        /// Reverses GetBiomeObjectTypeID for most ids. Deleted and BlobPointer have no branch here
        /// and reach the throw.
        /// </summary>
        public static Type GetTypeFromID(BiomeObjectTypeID _objectType)
        {
            if (_objectType == BiomeObjectTypeID.QuestionType)
                return typeof(QuestionType);
            else if (_objectType == BiomeObjectTypeID.Question)
                return typeof(Question);
            else if (_objectType == BiomeObjectTypeID.Form)
                return typeof(Form);
            else if (_objectType == BiomeObjectTypeID.Client)
                return typeof(Client);
            else if (_objectType == BiomeObjectTypeID.DocumentTypeGroup)
                return typeof(DocumentTypeGroup);
            else if (_objectType == BiomeObjectTypeID.FormType)
                return typeof(FormType);
            else if (_objectType == BiomeObjectTypeID.ListTypeGroup)
                return typeof(ListTypeGroup);
            else if (_objectType == BiomeObjectTypeID.ListType)
                return typeof(ListType);
            else if (_objectType == BiomeObjectTypeID.Person)
                return typeof(Person);
            else if (_objectType == BiomeObjectTypeID.Item)
                return typeof(Item);
            else if (_objectType == BiomeObjectTypeID.Inspection)
                return typeof(Inspection);
            else if (_objectType == BiomeObjectTypeID.Form)
                return typeof(Form);
            else if (_objectType == BiomeObjectTypeID.Party)
                return typeof(Party);
            else if (_objectType == BiomeObjectTypeID.SystemUser)
                return typeof(SystemUser);
            else if (_objectType == BiomeObjectTypeID.BiomeSystem)
                return typeof(BiomeSystem);
            else if (_objectType == BiomeObjectTypeID.BiomeApplication)
                return typeof(BiomeApplication);
            else if (_objectType == BiomeObjectTypeID.ObjectType)
                return typeof(ObjectType);
            else if (_objectType == BiomeObjectTypeID.SettingType)
                return typeof(SettingType);
            else if (_objectType == BiomeObjectTypeID.ExternalEndpointProvider)
                return typeof(ExternalEndpointProvider);
            else if (_objectType == BiomeObjectTypeID.ExternalIdentifier)
                return typeof(ExternalIdentifier);
            else if (_objectType == BiomeObjectTypeID.DBBlob)
                return typeof(DBBlob);
            else if (_objectType == BiomeObjectTypeID.InspectionType)
                return typeof(InspectionType);
            else if (_objectType == BiomeObjectTypeID.QuestionType)
                return typeof(QuestionType);
            else if (_objectType == BiomeObjectTypeID.FormType)
                return typeof(FormType);
            else if (_objectType == BiomeObjectTypeID.ItemType)
                return typeof(ItemType);
            else if (_objectType == BiomeObjectTypeID.ListValue)
                return typeof(ListValue);
            else if (_objectType == BiomeObjectTypeID.SystemUserPosition)
                return typeof(SystemUserPosition);
            else if (_objectType == BiomeObjectTypeID.StaticQuestionType)
                return typeof(StaticQuestionType);
            else if (_objectType == BiomeObjectTypeID.InstantiationMap)
                return typeof(InstantiationMap);
            else if (_objectType == BiomeObjectTypeID.InstantiationGroup)
                return typeof(InstantiationGroup);
            else if (_objectType == BiomeObjectTypeID.Workflow)
                return typeof(Workflow);
            else if (_objectType == BiomeObjectTypeID.WorkflowType)
                return typeof(WorkflowType);
            else if (_objectType == BiomeObjectTypeID.LastCacheVer)
                return typeof(LastCacheVer);
            else if (_objectType == BiomeObjectTypeID.ArchiveFilePointer)
                return typeof(ArchiveFilePointer);
            else if (_objectType == BiomeObjectTypeID.SystemUserPassword)
                return typeof(SystemUserPassword);
            else if (_objectType == BiomeObjectTypeID.ReportRenderRequest)
                return typeof(ReportRenderRequest);
            else if (_objectType == BiomeObjectTypeID.ReportingMediaRequest)
                return typeof(ReportingMediaRequest);
            else
            {
                // Enum ToString gives the member name, such as "Deleted". For a number with no
                // named member it gives the number itself, so the message still shows what was
                // passed.
                throw new Exception("Failed to determine Type for " + _objectType.ToString());
            }
        } 
        #endregion
        #region 'DocTypeContainsChildren'
        /// <summary>
        /// Checks whether the document type's ChildObjectFlag has every bit of _target set, using
        /// TypeFlagContains. A null _doc throws a NullReferenceException when the flag is read.
        /// </summary>
        public static Boolean DocTypeContainsChildren(AbstractDocumentType _doc, BiomeObjectTypeFlags _target)
        {
            return TypeFlagContains(_doc.ChildObjectFlag, _target);
        } 
        #endregion
        #region 'TypeFlagContains'
        /// <summary>
        /// Requires all of the target's bits, not just any one of them. With subject 6 (binary 110)
        /// and target 2, 6 &amp; 2 = 2 equals the target, so the result is true. With target 3, 6
        /// &amp; 3 = 2 does not equal 3, so the result is false. A target of 0 always gives true.
        /// </summary>
        public static bool TypeFlagContains(this BiomeObjectTypeFlags _subject, BiomeObjectTypeFlags _target)
        {
            return ((_subject & _target) == _target);
        } 
        #endregion
    }
}
