/*
 * Describes one kind of setting and moves it through the queue format. SettingValues and
 * DefaultAnswers are kept as separate dictionaries, and the Setting constructor copies only
 * SettingValues into a new setting. SequenceNumber gives the type its ISequenceObject order.
 * GetQueuedObject and LoadFromQueuedObject use matching key names, so a field added to one must be
 * added to the other, or it will not survive a round trip.
 */
using System;
using NorreRex.Enums;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// The definition of a setting: its name and group, the data type of its values, their
    /// defaults, who owns it (an application, an object or a party) and at which level it is set.
    /// </summary>
    [Serializable]
    public class SettingType : AbstractNamedObject, ISequenceObject
    {
        public SettingType()
            : base()
        {
            // Both dictionaries start empty, so neither is null on a type built in code before it
            // is loaded.
            SettingValues = new BiomeDictionary<Answer>();
            DefaultAnswers = new BiomeDictionary<Answer>();
        }

        public string GroupName { get; set; }
        public BiomeDataType BiomeDataType { get; set; }
        public BiomeDictionary<Answer> SettingValues { get; set; }
        public BiomeDictionary<Answer> DefaultAnswers { get; set; }
        public SettingOwner SettingOwner { get; set; }
        /// <summary>
        /// Names the specific owner of the kind given by SettingOwner.
        /// </summary>
        public Guid SettingOwnerGuid { get; set; }
        public SettingContext SettingContext { get; set; }
        public SettingOverrideLevel SettingLevel { get; set; }
        /// <summary>
        /// Position among sequence objects.
        /// </summary>
        public int SequenceNumber { get; set; }

        public override QueuedObject GetQueuedObject()
        {
            // Base fields are queued first; SetTypeName then records this runtime type.
            QueuedObject queuedObject = base.GetQueuedObject();
            queuedObject.SetTypeName(GetType());
            queuedObject.Add("GroupName", GroupName);
            queuedObject.Add("BiomeDataType", BiomeDataType);
            queuedObject.AddDictionary("SettingValues", SettingValues);
            queuedObject.AddDictionary("DefaultAnswers", DefaultAnswers);
            queuedObject.Add("SettingOwner", SettingOwner);
            queuedObject.Add("SettingOwnerGuid", SettingOwnerGuid);
            queuedObject.Add("SettingContext", SettingContext);
            queuedObject.Add("SettingLevel", SettingLevel);
            queuedObject.Add("SequenceNumber", SequenceNumber);
            return queuedObject;
        }

        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
            GroupName = _queuedObject.GetString("GroupName");
            // BiomeDataType is read back as a queued object, while the enum-typed fields use
            // GetEnum.
            BiomeDataType = _queuedObject.GetObject<BiomeDataType>("BiomeDataType");
            SettingValues = _queuedObject.GetDictionary<Answer>("SettingValues");
            DefaultAnswers = _queuedObject.GetDictionary<Answer>("DefaultAnswers");
            SettingOwner = _queuedObject.GetEnum<SettingOwner>("SettingOwner");
            SettingOwnerGuid = _queuedObject.GetGuid("SettingOwnerGuid");
            SettingContext = _queuedObject.GetEnum<SettingContext>("SettingContext");
            SettingLevel = _queuedObject.GetEnum<SettingOverrideLevel>("SettingLevel");
            // The last key read must match the one written last in GetQueuedObject.
            SequenceNumber = _queuedObject.GetInt("SequenceNumber");
        }
    }
}
