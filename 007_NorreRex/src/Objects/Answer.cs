/*
 * Holds one recorded answer to a question: a primary Value, an optional ExtendedValue, and link
 * and display fields such as the question, unit of measure and list value GUIDs. Most setters go
 * through ChangeAnswer, so ChangeGuid is replaced on each write and can be compared to detect
 * edits. The object is carried three ways: XmlSerializer uses the XmlElement attributes to tag
 * each value by its runtime type, GetQueuedObject and LoadFromQueuedObject write and read a
 * QueuedObject that also records each value's type name, and Clone makes a copy that deep-clones
 * cloneable values.
 */
using System;
using System.Xml.Serialization;
using NorreRex.Enums;
using NorreRex.Exceptions;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects.Constants;
using NorreRex.Objects.ScreenEntries;
namespace NorreRex.Objects
{
    [Serializable]
    public class Answer : AbstractObject, ISequenceObject, ICloneable,IBonIdentified
    {
        /// <summary>
        /// Backing fields for the tracked properties; write through the properties, not these
        /// fields, or ChangeGuid is not refreshed.
        /// </summary>
        private Guid? m_questionGuid;
        private int m_sequenceNumber;
        private object mValue;
        private object mExtendedValue;
        private BiomeObjectTypeID? m_extendedValueTypeID;
        private string m_externalIdentifier;
        private string m_description;
        private Guid? m_unitOfMeasureGuid;
        private Guid? m_listValueGuid;
        private string m_reportInfo;
        private string m_unitOfMeasureValue;
        /// <summary>
        /// Each new answer starts with a fresh ChangeGuid and a BonIdentifier made from a new
        /// GUID's string form; LoadFromQueuedObject may later replace the BonIdentifier.
        /// </summary>
        public Answer()
            : base()
        {
            ChangeGuid = Guid.NewGuid();
            BonIdentifier = Guid.NewGuid().ToString();
        }
        /// <summary>
        /// ParentDocumentGuid and QuestionTypeGuid are auto-properties, so setting them does not
        /// refresh ChangeGuid.
        /// </summary>
        public Guid? ParentDocumentGuid { get; set; }
        public Guid QuestionTypeGuid { get; set; }
        public Guid? QuestionGuid
        {
            get { return m_questionGuid; }
            set
            {
                // ChangeAnswer runs before the assignment whether or not the value differs, so
                // assigning the same value still produces a new ChangeGuid.
                ChangeAnswer();
                m_questionGuid = value;
            }
        }
     
        public int SequenceNumber
        {
            get { return m_sequenceNumber; }
            set
            {
                ChangeAnswer();
                m_sequenceNumber = value;
            }
        }
        /// <summary>
        /// XmlSerializer writes Value under the element named for its runtime type, for example an
        /// int as IntAnswer and a Guid as GuidAnswer, and on read uses that element name to rebuild
        /// the type; a value of a type not listed here cannot be serialized this way.
        /// </summary>
        [XmlElement(typeof(DateTime), ElementName = "DateTimeAnswer")]
        [XmlElement(typeof(string), ElementName = "StringAnswer")]
        [XmlElement(typeof(BiomeColor), ElementName = "ColorAnswer")]
        [XmlElement(typeof(long), ElementName = "LongAnswer")]
        [XmlElement(typeof(int), ElementName = "IntAnswer")]
        [XmlElement(typeof(BlobPointer), ElementName = "BlobPointerAnswer")]
        [XmlElement(typeof(double), ElementName = "DoubleAnswer")]
        [XmlElement(typeof(Tristate), ElementName = "TristateAnswer")]
        [XmlElement(typeof(NamedPropertyValues), ElementName = "NamedPropertyValueAnswer")]
        [XmlElement(typeof(Guid), ElementName = "GuidAnswer")]
        [XmlElement(typeof(Position), ElementName = "PositionAnswer")]
        [XmlElement(typeof(GeoBox), ElementName = "GeoBoxAnswer")]
        [XmlElement(typeof(RelativeDate), ElementName = "RelativeDateAnswer")]
        [XmlElement(typeof(ScreenEntrySet), ElementName = "ScreenEntrySetAnswer")]
        public object Value
        {
            get { return mValue; }
            set
            {
                ChangeAnswer();
                mValue = value;
            }
        }
        /// <summary>
        /// ExtendedValue accepts the same types under names ending in LongAnswer, which keeps its
        /// elements distinct from those of Value in the same parent element.
        /// </summary>
        [XmlElement(typeof(DateTime), ElementName = "DateTimeLongAnswer")]
        [XmlElement(typeof(string), ElementName = "StringLongAnswer")]
        [XmlElement(typeof(BiomeColor), ElementName = "ColorLongAnswer")]
        [XmlElement(typeof(long), ElementName = "LongLongAnswer")]
        [XmlElement(typeof(int), ElementName = "IntLongAnswer")]
        [XmlElement(typeof(BlobPointer), ElementName = "BlobPointerLongAnswer")]
        [XmlElement(typeof(double), ElementName = "DoubleLongAnswer")]
        [XmlElement(typeof(Tristate), ElementName = "TristateLongAnswer")]
        [XmlElement(typeof(NamedPropertyValues), ElementName = "NamedPropertyValueLongAnswer")]
        [XmlElement(typeof(Guid), ElementName = "GuidLongAnswer")]
        [XmlElement(typeof(Position), ElementName = "PositionLongAnswer")]
        [XmlElement(typeof(GeoBox), ElementName = "GeoBoxLongAnswer")]
        [XmlElement(typeof(RelativeDate), ElementName = "RelativeDateLongAnswer")]
        [XmlElement(typeof(ScreenEntrySet), ElementName = "ScreenEntrySetLongAnswer")]
        public object ExtendedValue
        {
            get { return mExtendedValue; }
            set
            {
                ChangeAnswer();
                mExtendedValue = value;
            }
        }
        public BiomeObjectTypeID? ExtendedValueTypeID
        {
            get { return m_extendedValueTypeID; }
            set
            {
                ChangeAnswer();
                m_extendedValueTypeID = value;
            }
        }
        public string ExternalIdentifier
        {
            get { return m_externalIdentifier; }
            set
            {
                ChangeAnswer();
                m_externalIdentifier = value;
            }
        }
        public string Description
        {
            get { return m_description; }
            set
            {
                ChangeAnswer();
                m_description = value;
            }
        }
        public Guid? UnitOfMeasureValueGuid
        {
            get { return m_unitOfMeasureGuid; }
            set
            {
                ChangeAnswer();
                m_unitOfMeasureGuid = value;
            }
        }
        public Guid? ListValueGuid
        {
            get { return m_listValueGuid; }
            set
            {
                ChangeAnswer();
                m_listValueGuid = value;
            }
        }
        public string ReportInfo
        {
            get { return m_reportInfo; }
            set
            {
                ChangeAnswer();
                m_reportInfo = value;
            }
        }
        public string UnitOfMeasureValue
        {
            get { return m_unitOfMeasureValue; }
            set
            {
                ChangeAnswer();
                m_unitOfMeasureValue = value;
            }
        }
        /// <summary>
        /// Runtime type of Value, or null when Value is null; for a boxed int this is System.Int32.
        /// GetQueuedObject stores its FullName so the load can ask for that type.
        /// </summary>
        public Type ValueType
        {
            get
            {
                if (this.Value != null)
                {
                    return this.Value.GetType();
                }
                return null;
            }
        }
        public Type ExtendedValueType
        {
            get
            {
                if (this.ExtendedValue != null)
                {
                    return this.ExtendedValue.GetType();
                }
                return null;
            }
        }
        /// <summary>
        /// BonIdentifier and RelatedDocType are auto-properties and do not refresh ChangeGuid.
        /// </summary>
        public string BonIdentifier { get; set; }
        public Guid? RelatedDocType { get; set; }
        /// <summary>
        /// The copy is built through the tracked setters, so it gets its own ChangeGuid rather than
        /// the source's; BonIdentifier is not in the initializer, so the copy keeps the one its
        /// constructor generated.
        /// </summary>
        public virtual object Clone()
        {
            var newAnswer = new Answer
                            {
                                Active = Active,
                                Description = Description,
                                Guid = Guid,
                                QuestionGuid = QuestionGuid,
                                SequenceNumber = SequenceNumber,
                                UnitOfMeasureValueGuid = UnitOfMeasureValueGuid,
                                ExtendedValue = ExtendedValue,
                                ReportInfo = ReportInfo,
                                UnitOfMeasureValue = UnitOfMeasureValue,
                                ExternalIdentifier = ExternalIdentifier,
                                ExtendedValueTypeID = ExtendedValueTypeID,
                                ListValueGuid = ListValueGuid,
                                ParentDocumentGuid = ParentDocumentGuid,
                                QuestionTypeGuid = QuestionTypeGuid
                            };
            // A cloneable value is cloned so the copy and the source do not share a mutable
            // object; other values, such as strings and boxed numbers, are assigned as they are.
            // ExtendedValue follows the same rule below, replacing the reference set in the
            // initializer.
            if (Value != null && Value is ICloneable)
            {
                newAnswer.Value = ((ICloneable)Value).Clone();
            }
            else
            {
                newAnswer.Value = Value;
            }
            if (ExtendedValue != null && ExtendedValue is ICloneable)
            {
                newAnswer.ExtendedValue = ((ICloneable)ExtendedValue).Clone();
            }
            else
            {
                newAnswer.ExtendedValue = ExtendedValue;
            }
            return newAnswer;
        }
        /// <summary>
        /// Extends the base entry: SetTypeName records the runtime type, and each field goes in
        /// under its property name, the same keys LoadFromQueuedObject reads back.
        /// </summary>
        public override QueuedObject GetQueuedObject()
        {
            var queuedObject = base.GetQueuedObject();
            queuedObject.SetTypeName(GetType());
            queuedObject.Add("QuestionGuid", QuestionGuid);
            queuedObject.Add("ParentDocumentGuid", ParentDocumentGuid);
            queuedObject.Add("QuestionTypeGuid", QuestionTypeGuid);
            queuedObject.Add("SequenceNumber", SequenceNumber);
            queuedObject.Add("Description", Description);
            queuedObject.Add("UnitOfMeasureValueGuid", UnitOfMeasureValueGuid);
            // The cast gives the argument the static type IQueueSerializable, so an Add overload
            // for that interface is chosen where one exists; other values go through the object
            // overload.
            if (Value is IQueueSerializable)
            {
                queuedObject.Add("Value", Value as IQueueSerializable);
            }
            else
            {
                queuedObject.Add("Value", Value);
            }
            queuedObject.Add("ListValueGuid", ListValueGuid);
            if (ExtendedValue is IQueueSerializable)
            {
                queuedObject.Add("ExtendedValue", ExtendedValue as IQueueSerializable);
            }
            else
            {
                queuedObject.Add("ExtendedValue", ExtendedValue);
            }
            queuedObject.Add("ReportInfo", ReportInfo);
            queuedObject.Add("UnitOfMeasureValue", UnitOfMeasureValue);
            queuedObject.Add("ExternalIdentifier", ExternalIdentifier);
            queuedObject.Add("ExtendedValueTypeID", ExtendedValueTypeID);
            // The type's FullName, for example System.Double, is stored, or null when the value is
            // null, so the load can request the same type instead of doing an untyped read.
            if (ValueType == null)
            {
                queuedObject.Add("ValueType", null);
            }
            else
            {
                queuedObject.Add("ValueType", ValueType.FullName);
            }
            if (ExtendedValueType == null)
            {
                queuedObject.Add("ExtendedValueType", null);
            }
            else
            {
                queuedObject.Add("ExtendedValueType", ExtendedValueType.FullName);
            }
            queuedObject.Add("BonIdentifier", BonIdentifier);
            return queuedObject;
        }
        /// <summary>
        /// Restores the fields written by GetQueuedObject after the base class has loaded its own.
        /// Values go through the tracked setters, so ChangeGuid ends up new; ChangeGuid itself is
        /// not queued.
        /// </summary>
        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            Type answerValueType = null;
            Type extendedAnswerValueType = null;
            // Type.GetType with a name lacking an assembly qualifier only finds types in the
            // calling assembly or mscorlib and returns null otherwise, which sends the read below
            // down the untyped path; any exception here is logged and leaves both types null.
            try
            {
                if (queuedObject.ContainsKey("ValueType") && queuedObject["ValueType"] != null)
                {
                    answerValueType = Type.GetType(queuedObject.GetString("ValueType"));
                }
                if (queuedObject.ContainsKey("ExtendedValueType") && queuedObject["ExtendedValueType"] != null)
                {
                    extendedAnswerValueType = Type.GetType(queuedObject.GetString("ExtendedValueType"));
                }
            }
            catch (Exception e)
            {
                TraceFileHelper.Exception(e);
            }
            if (answerValueType != null)
            {
                Value = queuedObject.GetObject("Value", answerValueType);
            }
            else
            {
                Value = queuedObject.GetObject("Value");
            }
            // Without a recorded type, a string that TypeHelper converts to a DateTime is replaced
            // by that DateTime, so a string holding a date comes back as a DateTime; strings it
            // does not convert stay strings.
            if (Value is string && answerValueType == null)
            {
                var dateTimeMaybe = TypeHelper.ConvertToType(Value, typeof(DateTime));
                if (dateTimeMaybe is DateTime)
                {
                    Value = dateTimeMaybe;
                }
            }
            if (extendedAnswerValueType != null)
            {
                ExtendedValue = queuedObject.GetObject("ExtendedValue", extendedAnswerValueType);
            }
            else
            {
                ExtendedValue = queuedObject.GetObject("ExtendedValue");
            }
            QuestionGuid = queuedObject.GetNullableGuid("QuestionGuid");
            ParentDocumentGuid = queuedObject.GetNullableGuid("ParentDocumentGuid");
            QuestionTypeGuid = queuedObject.GetGuid("QuestionTypeGuid");
            SequenceNumber = queuedObject.GetInt("SequenceNumber");
            Description = queuedObject.GetString("Description");
            UnitOfMeasureValueGuid = queuedObject.GetNullableGuid("UnitOfMeasureValueGuid");
            ListValueGuid = queuedObject.GetNullableGuid("ListValueGuid");
            ReportInfo = queuedObject.GetString("ReportInfo");
            UnitOfMeasureValue = queuedObject.GetString("UnitOfMeasureValue");
            ExternalIdentifier = queuedObject.GetString("ExternalIdentifier");
            ExtendedValueTypeID = queuedObject.GetNullableEnum<BiomeObjectTypeID>("ExtendedValueTypeID");
            // BonIdentifier comes from its own key when present; otherwise from
            // PermanentIdentifier, but only when that value is not a valid GUID string per
            // GuidHelper. If neither applies, the constructor's generated value stays.
            if (queuedObject.ContainsKey("BonIdentifier"))
            {
                BonIdentifier = queuedObject.GetString("BonIdentifier");
            }
            else if (queuedObject.ContainsKey("PermanentIdentifier") && !GuidHelper.IsValidGuidString(queuedObject.GetString("PermanentIdentifier")))
            {
                BonIdentifier = queuedObject.GetString("PermanentIdentifier");
            }
            // An empty Guid after loading is replaced with a new one, so the loaded answer does
            // not keep an empty Guid.
            if (Guid == System.Guid.Empty)
            {
                Guid = System.Guid.NewGuid();
            }
        }
        /// <summary>
        /// Comparison is delegated to QuestionAnswerHelper.AnswerValuesEqual; the instance overload
        /// below passes this answer as the first argument.
        /// </summary>
        public static bool ValuesEqual(Answer _ans1, Answer _ans2)
        {
            return QuestionAnswerHelper.AnswerValuesEqual(_ans1, _ans2, false);
        }
        public bool ValuesEqual(Answer _answer)
        {
            return ValuesEqual(this, _answer);
        }
        /// <summary>
        /// Change token, replaced with a new GUID by ChangeAnswer on each tracked write, so
        /// comparing a saved value with the current one shows whether the answer was modified in
        /// between. It is neither queued nor copied by Clone.
        /// </summary>
        public Guid ChangeGuid { get; set; }
        private void ChangeAnswer()
        {
            ChangeGuid = Guid.NewGuid();
        }
        /// <summary>
        /// Formats Value for display. Only when the flag is set, the question type is a
        /// StaticQuestionType and its input method is a DateTimeInputMethod is the value treated as
        /// universal time and shown in local time; every other case goes to
        /// QuestionAnswerHelper.GetAnswerString.
        /// </summary>
        public string GetValueForDisplay(QuestionType _questionType,bool _bConvertStaticDateTimesToLocal = true)
        {
            string result;
            if (_bConvertStaticDateTimesToLocal
                && (_questionType is StaticQuestionType)
                && (_questionType.BiomeDataType.InputMethod is NorreRex.Objects.InputMethods.DateTimeInputMethod))
            {
                // Convert.ToDateTime returns DateTime.MinValue for a null Value and parses a
                // string with the current culture; ToLocalTime treats an Unspecified kind as UTC
                // and leaves a Local kind unchanged. The result uses the current culture's default
                // format.
                var universalTime = Convert.ToDateTime(this.Value);
                var localTime = universalTime.ToLocalTime();
                result = localTime.ToString();
            }
            else
            {
                result = QuestionAnswerHelper.GetAnswerString(_questionType.BiomeDataType, this);
            }
            return result;
        }
    }
}
