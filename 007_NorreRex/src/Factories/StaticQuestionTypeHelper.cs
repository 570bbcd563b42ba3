/*
 * Builds the built-in question types that describe a document's own properties (active flag,
 * creator, timestamps, status, positions, parent link, child aggregates), and copies values for
 * them back onto documents. GetDocStaticQuestionTypes picks groups of guids by flag and turns each
 * guid into a QuestionType through GetInstance. GetInstance dispatches to one private getter per
 * guid, and every getter goes through GetStaticParameter, so all share the same defaults.
 * ApplyStaticProperty works the other way: it takes a question type and a value and writes the
 * value to the matching IDocument property. No state is kept between calls, and each lookup builds
 * new objects.
 */
using System;
using NorreRex.Enums;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using NorreRex.Objects.InputMethods;
using NorreRex.Helpers;

namespace NorreRex.Factories
{
    /// <summary>
    /// Every member is static and nothing is cached: each getter builds a new StaticQuestionType on
    /// every call, so a caller may change a returned object without affecting later results.
    /// </summary>
    public static class StaticQuestionTypeHelper
    {
        #region Database

        /// <summary>
        /// Fills a new dictionary group by group in a fixed order: default set, aggregates, type
        /// guid, then positions. With every flag true there are 25 Add calls (10 + 8 + 1 + 6), and
        /// with every flag false the dictionary comes back empty. Each guid passed to GetInstance
        /// here has a branch there, so GetInstance never returns null at these call sites.
        /// </summary>
        public static BiomeDictionary<QuestionType> GetDocStaticQuestionTypes(
            bool _bDefaultSet, bool _bAggregates, bool _bTypeGuid, bool _bPositions)
        {
            BiomeDictionary<QuestionType> staticParametersDictionary
                = new BiomeDictionary<QuestionType>();

            // Default set: ten per-document bookkeeping columns (active flag, created and modified
            // times, users and device ids, status, row stamp), ending with the parent guid.
            if (_bDefaultSet)
            {
                staticParametersDictionary.Add(
                    GetInstance(GuidConstants.DOC_SP_ACTIVE));

                staticParametersDictionary.Add(
                    GetInstance(GuidConstants.DOC_SP_CREATED_DATE_TIME));

                staticParametersDictionary.Add(
                    GetInstance(GuidConstants.DOC_SP_LAST_MODIFIED_DATE_TIME));

                staticParametersDictionary.Add(
                    GetInstance(GuidConstants.DOC_SP_STATUS));

                staticParametersDictionary.Add(
                    GetInstance(GuidConstants.DOC_SP_CREATED_BY));

                staticParametersDictionary.Add(
                    GetInstance(GuidConstants.DOC_SP_LAST_MODIFIED_BY));

                staticParametersDictionary.Add(
                    GetInstance(GuidConstants.DOC_SP_CREATED_BY_DEVICE_ID));

                staticParametersDictionary.Add(
                    GetInstance(GuidConstants.DOC_SP_LAST_MODIFIED_BY_DEVICE_ID));

                staticParametersDictionary.Add(
                    GetInstance(GuidConstants.DOC_SP_DATE_TIME_STAMP));

                staticParametersDictionary.Add(
                    GetInstance(GuidConstants.PARENT_GUID));
            }

            // These are the same eight guids that IsAggregate recognises, so each question type
            // built here carries SequenceNumber 99 from GetStaticParameter.
            if (_bAggregates)
            {
                staticParametersDictionary.Add(
                    GetInstance(GuidConstants.DOC_SP_AGG_COUNT));

                staticParametersDictionary.Add(
                    GetInstance(GuidConstants.DOC_SP_AGG_STATUS));

                staticParametersDictionary.Add(
                    GetInstance(GuidConstants.DOC_SP_AGG_CREATED_BY));

                staticParametersDictionary.Add(
                    GetInstance(GuidConstants.DOC_SP_AGG_CREATED_BY_DEVICE_ID));

                staticParametersDictionary.Add(
                    GetInstance(GuidConstants.DOC_SP_AGG_CREATED_DATE_TIME));

                staticParametersDictionary.Add(
                    GetInstance(GuidConstants.DOC_SP_AGG_LAST_MODIFIED_BY));

                staticParametersDictionary.Add(
                    GetInstance(GuidConstants.DOC_SP_AGG_LAST_MODIFIED_BY_DEVICE_ID));

                staticParametersDictionary.Add(
                    GetInstance(GuidConstants.DOC_SP_AGG_LAST_MODIFIED_DATE_TIME));
            }

            // A single entry for the document type guid, which maps to the InternalObjectTypeGuid
            // column.
            if (_bTypeGuid)
            {
                staticParametersDictionary.Add(
                    GetInstance(GuidConstants.DOC_SP_TYPE));
            }

            // Six entries: the last recorded position, the parent guid, and the document and
            // version start and end positions.
            if (_bPositions)
            {
                staticParametersDictionary.Add(
                    GetInstance(GuidConstants.DOC_SP_POSITION));

                staticParametersDictionary.Add(
                    GetInstance(GuidConstants.PARENT_GUID));

                staticParametersDictionary.Add(
                    GetInstance(GuidConstants.START_POSITION));

                staticParametersDictionary.Add(
                    GetInstance(GuidConstants.END_POSITION));

                staticParametersDictionary.Add(
                    GetInstance(GuidConstants.VERSION_START_POSITION));

                staticParametersDictionary.Add(
                    GetInstance(GuidConstants.VERSION_END_POSITION));
            }

            // The dictionary is built per call and handed to the caller, and this class keeps no
            // reference to it.
            return staticParametersDictionary;
        }

        #endregion Database

        #region Helpers

        /// <summary>
        /// Written as an extension on Guid, so it works both as someGuid.IsAggregate() and as a
        /// plain call, as GetStaticParameter uses it. Returns true only when the guid equals one of
        /// the eight DOC_SP_AGG_ constants; every other guid gives false.
        /// </summary>
        public static bool IsAggregate(this Guid _questionTypeGuid)
        {
            if (_questionTypeGuid == GuidConstants.DOC_SP_AGG_COUNT
                || _questionTypeGuid == GuidConstants.DOC_SP_AGG_CREATED_BY
                || _questionTypeGuid == GuidConstants.DOC_SP_AGG_CREATED_BY_DEVICE_ID
                || _questionTypeGuid == GuidConstants.DOC_SP_AGG_CREATED_DATE_TIME
                || _questionTypeGuid == GuidConstants.DOC_SP_AGG_LAST_MODIFIED_BY
                || _questionTypeGuid == GuidConstants.DOC_SP_AGG_LAST_MODIFIED_BY_DEVICE_ID
                || _questionTypeGuid == GuidConstants.DOC_SP_AGG_LAST_MODIFIED_DATE_TIME
                || _questionTypeGuid == GuidConstants.DOC_SP_AGG_STATUS)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds a smaller set of three: active flag, position and parent guid. It calls the
        /// getters directly rather than going through GetInstance, but the items have the same
        /// content GetInstance would build for those guids.
        /// </summary>
        public static BiomeDictionary<QuestionType> GetEditableInstantiationStaticQuestionTypes()
        {
            BiomeDictionary<QuestionType> staticParameters = new BiomeDictionary<QuestionType>();
            staticParameters.Add(GetActive());
            staticParameters.Add(GetPosition());
            staticParameters.Add(GetParentGuid());
            return staticParameters;
        }

        /// <summary>
        /// Maps a static parameter guid to a newly built QuestionType by testing the known guids
        /// one after another, and the first match returns. A guid with no branch, such as the guid
        /// of an ordinary question type, falls through to null, so a caller passing arbitrary guids
        /// has to handle a null result.
        /// </summary>
        public static QuestionType GetInstance(Guid _staticParameterGuid)
        {
            if (_staticParameterGuid == GuidConstants.DOC_SP_ACTIVE)
            {
                return GetActive();
            }

            if (_staticParameterGuid == GuidConstants.DOC_SP_CREATED_BY)
            {
                return GetCreatedBy();
            }

            if (_staticParameterGuid == GuidConstants.DOC_SP_CREATED_DATE_TIME)
            {
                return GetCreatedDateTime();
            }

            if (_staticParameterGuid == GuidConstants.DOC_SP_LAST_MODIFIED_BY)
            {
                return GetLastModifiedBy();
            }

            if (_staticParameterGuid == GuidConstants.DOC_SP_LAST_MODIFIED_DATE_TIME)
            {
                return GetLastModifiedDateTime();
            }

            if (_staticParameterGuid == GuidConstants.DOC_SP_POSITION)
            {
                return GetPosition();
            }

            if (_staticParameterGuid == GuidConstants.DOC_SP_STATUS)
            {
                return GetStatus();
            }

            // START_DATE_TIME, END_DATE_TIME and VERSION can be resolved here, but none of the
            // groups in GetDocStaticQuestionTypes requests them.
            if (_staticParameterGuid == GuidConstants.DOC_SP_START_DATE_TIME)
            {
                return GetStartDateTime();
            }

            if (_staticParameterGuid == GuidConstants.DOC_SP_END_DATE_TIME)
            {
                return GetEndDateTime();
            }

            if (_staticParameterGuid == GuidConstants.DOC_SP_TYPE)
            {
                return GetTypeGuid();
            }

            if (_staticParameterGuid == GuidConstants.DOC_SP_AGG_COUNT)
            {
                return GetAggregateCount();
            }

            if (_staticParameterGuid == GuidConstants.DOC_SP_AGG_STATUS)
            {
                return GetAggregateStatus();
            }

            if (_staticParameterGuid == GuidConstants.DOC_SP_AGG_CREATED_BY)
            {
                return GetAggregateCreatedBySystemUserGuid();
            }

            if (_staticParameterGuid == GuidConstants.DOC_SP_AGG_CREATED_BY_DEVICE_ID)
            {
                return GetAggregateCreatedByDeviceId();
            }

            if (_staticParameterGuid == GuidConstants.DOC_SP_AGG_CREATED_DATE_TIME)
            {
                return GetAggregateCreatedDateTime();
            }

            if (_staticParameterGuid == GuidConstants.DOC_SP_AGG_LAST_MODIFIED_BY)
            {
                return GetAggregateLastModifiedBySystemUserGuid();
            }

            if (_staticParameterGuid == GuidConstants.DOC_SP_AGG_LAST_MODIFIED_BY_DEVICE_ID)
            {
                return GetAggregateLastModifiedByDeviceId();
            }

            if (_staticParameterGuid == GuidConstants.DOC_SP_AGG_LAST_MODIFIED_DATE_TIME)
            {
                return GetAggregateLastModifiedDateTime();
            }

            if (_staticParameterGuid == GuidConstants.DOC_SP_VERSION)
            {
                return GetVersion();
            }

            if (_staticParameterGuid == GuidConstants.DOC_SP_LAST_MODIFIED_BY_DEVICE_ID)
            {
                return GetLastModifiedByDeviceID();
            }

            if (_staticParameterGuid == GuidConstants.DOC_SP_CREATED_BY_DEVICE_ID)
            {
                return GetCreatedByDeviceID();
            }

            if (_staticParameterGuid == GuidConstants.PARENT_GUID)
            {
                return GetParentGuid();
            }

            if (_staticParameterGuid == GuidConstants.VERSION_START_POSITION)
            {
                return GetVersionStartPosition();
            }

            if (_staticParameterGuid == GuidConstants.VERSION_END_POSITION)
            {
                return GetVersionEndPosition();
            }

            if (_staticParameterGuid == GuidConstants.START_POSITION)
            {
                return GetStartPosition();
            }

            if (_staticParameterGuid == GuidConstants.END_POSITION)
            {
                return GetEndPosition();
            }

            if (_staticParameterGuid == GuidConstants.DOC_SP_DATE_TIME_STAMP)
            {
                return GetDateTimeStamp();
            }

            // Reached for any guid not matched above.
            return null;

        }

        /// <summary>
        /// Shared constructor for every static question type. It copies the guid, name,
        /// description, data type, column name and BON reference, and always sets Active to true.
        /// It returns the concrete StaticQuestionType rather than QuestionType so that getters such
        /// as GetStatus can set further properties before returning it.
        /// </summary>
        public static StaticQuestionType GetStaticParameter(Guid _guid, string _name, string _description, 
            BiomeDataType _biomeDataType, string _columnName, string _BONReference)
        {
            StaticQuestionType staticParameter = new StaticQuestionType
            {
                Guid = _guid,
                Active = true,
                Name = _name,
                Description = _description,
                BiomeDataType = _biomeDataType,
                ColumnName = _columnName,
                BONReference = _BONReference
            };

            // For example, DOC_SP_AGG_COUNT passes IsAggregate and leaves here with SequenceNumber
            // 99. DOC_SP_ACTIVE fails the test and keeps whatever SequenceNumber a new
            // StaticQuestionType starts with.
            if (IsAggregate(staticParameter.Guid))
            {
                staticParameter.SequenceNumber = 99;
            }

            return staticParameter;
        }

        #endregion Helpers

        #region Getters

        /// <summary>
        /// In each getter the last two arguments to GetStaticParameter are the column name and then
        /// the BON reference.
        /// </summary>
        private static QuestionType GetActive()
        {
            return GetStaticParameter(
                GuidConstants.DOC_SP_ACTIVE, "Active",
                "The active flag of the document.",
                new BiomeDataType(new TrueFalseInputMethod()),
                "Active", "a");
        }

        /// <summary>
        /// All five GPS-based types (position, start, end, version start, version end) use the
        /// column name "Position" and BON reference "p"; only their guid, name and description
        /// differ.
        /// </summary>
        private static QuestionType GetPosition()
        {
            return GetStaticParameter(
                GuidConstants.DOC_SP_POSITION,
                "Position",
                "The last recorded position of the document.",
                new BiomeDataType(new GPSInputMethod()),
                "Position", "p");
        }

        private static QuestionType GetStartPosition()
        {
            return GetStaticParameter(
                GuidConstants.START_POSITION,
                "Start Position",
                "Position of that the document was created at.",
                new BiomeDataType(new GPSInputMethod()),
                "Position", "p");
        }

        private static QuestionType GetEndPosition()
        {
            return GetStaticParameter(
                GuidConstants.END_POSITION,
                "End Position",
                "The last recorded position of the document.",
                new BiomeDataType(new GPSInputMethod()),
                "Position", "p");
        }

        private static QuestionType GetVersionStartPosition()
        {
            return GetStaticParameter(
                GuidConstants.VERSION_START_POSITION,
                "Version Start Position",
                "Position of that the document was created at.",
                new BiomeDataType(new GPSInputMethod()),
                "Position", "p");
        }

        private static QuestionType GetVersionEndPosition()
        {
            return GetStaticParameter(
                GuidConstants.VERSION_END_POSITION,
                "Version End Position",
                "The last recorded position of the document.",
                new BiomeDataType(new GPSInputMethod()),
                "Position", "p");
        }

        /// <summary>
        /// The created-by user is chosen with a single-user input, and ApplyStaticProperty writes
        /// its value to CreatedBySystemUserGuid as a Guid.
        /// </summary>
        private static QuestionType GetCreatedBy()
        {
            return GetStaticParameter(GuidConstants.DOC_SP_CREATED_BY,
                "Created By User Guid",
                "The user that created the document.",
                new BiomeDataType(new SingleUserInputMethod()),
                "CreatedBySystemUserGuid", "cbsug");
        }

        private static QuestionType GetCreatedDateTime()
        {
            return GetStaticParameter(GuidConstants.DOC_SP_CREATED_DATE_TIME,
                "Created Date Time",
                "The date and time that a user created the document.",
                new BiomeDataType(new DateTimeInputMethod()),
                "CreatedDateTime", "cdt");
        }

        private static QuestionType GetLastModifiedBy()
        {
            return GetStaticParameter(
                GuidConstants.DOC_SP_LAST_MODIFIED_BY,
                "Last Modified By User Guid",
                "The user that last modified the document.",
                new BiomeDataType(new SingleUserInputMethod()),
                "LastModifiedBySystemUserGuid", "lmbsug");
        }

        private static QuestionType GetLastModifiedDateTime()
        {
            return GetStaticParameter(
                GuidConstants.DOC_SP_LAST_MODIFIED_DATE_TIME,
                "Last Modified Date Time",
                "The date and time that a user last modified the document.",
                new BiomeDataType(new DateTimeInputMethod()),
                "LastModifiedDateTime", "lmdt");
        }

        /// <summary>
        /// The parent link is entered as a guid, and ApplyStaticProperty stores a value for this
        /// type in ParentObjectGuid.
        /// </summary>
        private static QuestionType GetParentGuid()
        {
            return GetStaticParameter(
                 GuidConstants.PARENT_GUID,
                "Parent Guid",
                "The guid of the parent document.",
                new BiomeDataType(new GuidInputMethod()),
                "ParentGuid", "pguid");
        }

        /// <summary>
        /// Writes _value to the IDocument property that the question type's guid stands for, then
        /// returns at once. A guid with no branch changes nothing; this applies to the document
        /// type guid, the row date time stamp and all eight aggregates. Every branch except Active
        /// uses a direct cast, so the value must already have the property's runtime type. For
        /// example, CREATED_BY needs a boxed Guid, and a string holding a guid throws
        /// InvalidCastException.
        /// </summary>
        public static void ApplyStaticProperty(IDocument _document, QuestionType _questionType, object _value)
        {
            // A null value leaves every document property as it was, and the method then returns
            // without reading _questionType.
            if (_value != null)
            {
                // _questionType is read only after the null check on _value, so a null question
                // type throws only when a non-null value is supplied.
                Guid questionTypeGuid = _questionType.Guid;

                if (questionTypeGuid == GuidConstants.DOC_SP_CREATED_BY)
                {
                    _document.CreatedBySystemUserGuid = (Guid)_value;
                    return;
                }

                if (questionTypeGuid == GuidConstants.DOC_SP_LAST_MODIFIED_BY)
                {
                    _document.LastModifiedBySystemUserGuid = (Guid)_value;
                    return;
                }

                if (questionTypeGuid == GuidConstants.DOC_SP_CREATED_DATE_TIME)
                {
                    // Unboxing needs a boxed DateTime; a date written as a string throws
                    // InvalidCastException.
                    _document.CreatedDateTime = (DateTime)_value;
                    return;
                }

                if (questionTypeGuid == GuidConstants.DOC_SP_LAST_MODIFIED_DATE_TIME)
                {
                    _document.LastModifiedDateTime = (DateTime)_value;
                    return;
                }

                if (questionTypeGuid == GuidConstants.DOC_SP_POSITION)
                {
                    // The general position goes to SpatialObject; the start, end and version
                    // positions below go to their own properties.
                    _document.SpatialObject = (Position)_value;
                    return;
                }

                if (questionTypeGuid == GuidConstants.DOC_SP_END_DATE_TIME)
                {
                    _document.EndDateTime = (DateTime)_value;
                    return;
                }

                if (questionTypeGuid == GuidConstants.DOC_SP_START_DATE_TIME)
                {
                    _document.StartDateTime = (DateTime)_value;
                    return;
                }

                if (questionTypeGuid == GuidConstants.DOC_SP_STATUS)
                {
                    // Status is cast directly, so the value must already be a Status.
                    _document.Status = (Status)_value;
                    return;
                }

                if (questionTypeGuid == GuidConstants.DOC_SP_VERSION)
                {
                    // Unboxing requires exactly a boxed int; a boxed long or short throws
                    // InvalidCastException even when the number would fit.
                    _document.VersionNumber = (int)_value;
                    return;
                }

                if (questionTypeGuid == GuidConstants.PARENT_GUID)
                {
                    _document.ParentObjectGuid = (Guid)_value;
                    return;
                }

                if (questionTypeGuid == GuidConstants.START_POSITION)
                {
                    _document.StartPosition = (Position)_value;
                    return;
                }

                if (questionTypeGuid == GuidConstants.END_POSITION)
                {
                    _document.EndPosition = (Position)_value;
                    return;
                }

                if (questionTypeGuid == GuidConstants.VERSION_START_POSITION)
                {
                    _document.VersionStartPosition = (Position)_value;
                    return;
                }

                if (questionTypeGuid == GuidConstants.VERSION_END_POSITION)
                {
                    _document.VersionEndPosition = (Position)_value;
                    return;
                }

                if (questionTypeGuid == GuidConstants.DOC_SP_LAST_MODIFIED_BY_DEVICE_ID)
                {
                    // Device ids are stored as strings; a value of any other type fails the cast.
                    _document.LastModifiedByDeviceId = (string)_value;
                    return;
                }

                if (questionTypeGuid == GuidConstants.DOC_SP_CREATED_BY_DEVICE_ID)
                {
                    _document.CreatedByDeviceId = (string)_value;
                    return;
                }

                if (questionTypeGuid == GuidConstants.PARENT_GUID)
                {
                    _document.ParentObjectGuid = (Guid)_value;
                    return;
                }

                // Active is set through AbstractDocument, so _document must be an AbstractDocument
                // or derive from it, otherwise the cast throws InvalidCastException. Unlike the
                // branches above, the value is passed through TypeHelper.ConvertToType to bool
                // instead of being cast directly.
                if (questionTypeGuid == GuidConstants.DOC_SP_ACTIVE)
                {
                    ((AbstractDocument)_document).Active = (bool)TypeHelper.ConvertToType(_value, typeof(bool), null);
                    return;
                }
            }
        }

        /// <summary>
        /// Status is entered as text but tied to a value list whose list type guid is the status
        /// guid itself.
        /// </summary>
        private static QuestionType GetStatus()
        {
            StaticQuestionType statusParameter = GetStaticParameter(
                GuidConstants.DOC_SP_STATUS,
                "Document Status",
                "The status of the document.",
                new BiomeDataType(new TextInputMethod()),
                "Status", "s");

            statusParameter.ListTypeGuid = GuidConstants.DOC_SP_STATUS;

            return statusParameter;
        }

        /// <summary>
        /// Start time is entered as text and stored in column ObjectDescriptor4;
        /// ApplyStaticProperty still expects a DateTime value for it.
        /// </summary>
        private static QuestionType GetStartDateTime()
        {
            return GetStaticParameter(
                GuidConstants.DOC_SP_START_DATE_TIME,
                "Document Start Time",
                "The start time of the document.",
                new BiomeDataType(new TextInputMethod()),
                "ObjectDescriptor4", "sdt");
        }

        /// <summary>
        /// End time mirrors the start time, stored in column ObjectDescriptor5.
        /// </summary>
        private static QuestionType GetEndDateTime()
        {
            return GetStaticParameter(
                GuidConstants.DOC_SP_END_DATE_TIME,
                "Document End Time",
                "The end time of the document.",
                new BiomeDataType(new TextInputMethod()),
                "ObjectDescriptor5",
                "edt");
        }

        /// <summary>
        /// ApplyStaticProperty has no branch for the type guid, so a value for this question type
        /// is never copied onto a document.
        /// </summary>
        private static QuestionType GetTypeGuid()
        {
            return GetStaticParameter(
               GuidConstants.DOC_SP_TYPE,
                "Document Type Guid",
                "The guid of the document Type.",
                new BiomeDataType(new TextInputMethod()),
                "InternalObjectTypeGuid",
                "dtg");
        }

        /// <summary>
        /// Child count uses integer input and, like every aggregate getter below, gets
        /// SequenceNumber 99 from GetStaticParameter.
        /// </summary>
        private static QuestionType GetAggregateCount()
        {
            return GetStaticParameter(
                GuidConstants.DOC_SP_AGG_COUNT,
                "Calculated Child Count",
                "The number of aggregate documents.",
                new BiomeDataType(new IntegerInputMethod()),
                "AggregateCount",
                "AggregateCount");
        }

        /// <summary>
        /// Aggregate status points at the same list type guid as GetStatus, DOC_SP_STATUS.
        /// </summary>
        private static QuestionType GetAggregateStatus()
        {
            StaticQuestionType statusParameter = GetStaticParameter(
                GuidConstants.DOC_SP_AGG_STATUS,
                "Calculated Child Status",
                "The aggregate status of child documents.",
                new BiomeDataType(new TextInputMethod()),
                "AggregateStatus",
                "AggregateStatus");

            statusParameter.ListTypeGuid = GuidConstants.DOC_SP_STATUS;

            return statusParameter;

        }

        private static QuestionType GetAggregateCreatedByDeviceId()
        {
            return GetStaticParameter(
                GuidConstants.DOC_SP_AGG_CREATED_BY_DEVICE_ID,
                "Calculated Created By Device Id",
                "The aggregate created by device Id.",
                new BiomeDataType(new TextInputMethod()),
                "AggregateCreatedByDeviceId",
                "AggregateCreatedByDeviceId");
        }

        /// <summary>
        /// Aggregate user columns use the same single-user input as the per-document created-by and
        /// modified-by types.
        /// </summary>
        private static QuestionType GetAggregateCreatedBySystemUserGuid()
        {
            return GetStaticParameter(
               GuidConstants.DOC_SP_AGG_CREATED_BY,
                "Calculated Created By System User",
                "The aggregate created by user.",
                new BiomeDataType(new SingleUserInputMethod()),
                "AggregateCreatedBySystemUserGuid",
                "AggregateCreatedBySystemUserGuid");
        }

        private static QuestionType GetAggregateCreatedDateTime()
        {
            return GetStaticParameter(
                 GuidConstants.DOC_SP_AGG_CREATED_DATE_TIME,
                "Calculated Created Datetime",
                "The aggregate created datetime.",
                new BiomeDataType(new DateTimeInputMethod()),
                "AggregateCreatedDateTime",
                "AggregateCreatedDateTime");
        }

        private static QuestionType GetAggregateLastModifiedByDeviceId()
        {
            return GetStaticParameter(
                 GuidConstants.DOC_SP_AGG_LAST_MODIFIED_BY_DEVICE_ID,
                "Calculated Last Modified By Device Id",
                "The aggregate last modified by device Id.",
                new BiomeDataType(new TextInputMethod()),
                "AggregateLastModifiedByDeviceId",
                "AggregateCreatedByDeviceId");
        }

        private static QuestionType GetAggregateLastModifiedBySystemUserGuid()
        {
            return GetStaticParameter(
                 GuidConstants.DOC_SP_AGG_LAST_MODIFIED_BY,
                "Calculated Last Modified By System User",
                "The aggregate last modified by user.",
                new BiomeDataType(new SingleUserInputMethod()),
                "AggregateLastModifiedBySystemUserGuid",
                "AggregateCreatedBySystemUserGuid");
        }

        private static QuestionType GetAggregateLastModifiedDateTime()
        {
            return GetStaticParameter(
                 GuidConstants.DOC_SP_AGG_LAST_MODIFIED_DATE_TIME,
                "Calculated Last Modified Datetime",
                "The aggregate last modified datetime.",
                new BiomeDataType(new DateTimeInputMethod()),
                "AggregateLastModifiedDateTime",
                "AggregateCreatedDateTime");
        }

        /// <summary>
        /// Version maps to column ObjectDescriptor2 with BON reference "v"; ApplyStaticProperty
        /// stores its value in VersionNumber and requires an int.
        /// </summary>
        private static QuestionType GetVersion()
        {
            return GetStaticParameter(
                GuidConstants.DOC_SP_VERSION,
                "Version",
                "Version number.",
                new BiomeDataType(new TrueFalseInputMethod()),
                "ObjectDescriptor2", "v");
        }

        /// <summary>
        /// Device id types use text input, and ApplyStaticProperty writes their values as strings
        /// to LastModifiedByDeviceId and CreatedByDeviceId.
        /// </summary>
        private static QuestionType GetLastModifiedByDeviceID()
        {
            return GetStaticParameter(GuidConstants.DOC_SP_LAST_MODIFIED_BY_DEVICE_ID, "Last Modified by Device ID",
                "The last modified device ID.",
                new BiomeDataType(new TextInputMethod()),
                "LastModifiedByDeviceId", "LastModifiedByDeviceId");
        }

        private static QuestionType GetCreatedByDeviceID()
        {
            return GetStaticParameter(GuidConstants.DOC_SP_CREATED_BY_DEVICE_ID, "Created by Device ID",
                "The created device ID.",
                new BiomeDataType(new TextInputMethod()),
                "CreatedByDeviceId", "CreatedByDeviceId");
        }

        /// <summary>
        /// Row date time stamp, requested as part of the default set in GetDocStaticQuestionTypes;
        /// ApplyStaticProperty has no branch for it.
        /// </summary>
        private static QuestionType GetDateTimeStamp()
        {
            return GetStaticParameter(GuidConstants.DOC_SP_DATE_TIME_STAMP, "Date Time Stamp",
                "The DateTime stamp of the row.",
                new BiomeDataType(new DateTimeInputMethod()),
                "DateTimeStamp", "DateTimeStamp");
        }

        #endregion Getters

    }
}
