/*
 * Holds the answers chosen for one setting type at one context and override level, and moves them
 * through the queue format. The typed constructor seeds a new setting from its SettingType and
 * deep-copies each answer. GetQueuedObject and LoadFromQueuedObject must use the same key names.
 */
using System;
using NorreRex.Enums;
using NorreRex.Helpers;

namespace NorreRex.Objects
{
    /// <summary>
    /// The value(s) of one setting type at one level (system, client, department or user).
    /// </summary>
    [Serializable]
    public class Setting : AbstractTrackedObject, ICloneable
    {
        public Setting()
            : base()
        {
            // Starts with an empty dictionary, so SettingValues is never null before loading and
            // the typed constructor can Add to it.
            SettingValues = new BiomeDictionary<Answer>();
        }

        /// <summary>
        /// A new setting of the type, starting from the type's default values.
        /// </summary>
        public Setting(SettingType _settingType)
            : this()
        {
            SettingTypeGuid = _settingType.Guid;
            SettingContext = _settingType.SettingContext;
            SettingLevel = _settingType.SettingLevel;
            // Copies the type's SettingValues, not its DefaultAnswers.
            foreach (Answer answer in _settingType.SettingValues.Values)
            {
                // Each answer is copied through QueuedObjectHelper, so editing this setting leaves
                // the SettingType's answers untouched.
                SettingValues.Add(QueuedObjectHelper.CopyObject(answer));
            }
        }

        public Guid SettingTypeGuid { get; set; }
        public BiomeDictionary<Answer> SettingValues { get; set; }
        public SettingOverrideLevel SettingLevel { get; set; }
        public SettingContext SettingContext { get; set; }

        /// <summary>
        /// A deep copy with the same Guid.
        /// </summary>
        public object Clone()
        {
            return QueuedObjectHelper.CopyObject(this);
        }

        public override QueuedObject GetQueuedObject()
        {
            // Base fields come first; SetTypeName then records this runtime type on the queued
            // object.
            QueuedObject queuedObject = base.GetQueuedObject();
            queuedObject.SetTypeName(GetType());
            queuedObject.Add("SettingTypeGuid", SettingTypeGuid);
            queuedObject.AddDictionary("SettingValues", SettingValues);
            queuedObject.Add("SettingLevel", SettingLevel);
            queuedObject.Add("SettingContext", SettingContext);
            return queuedObject;
        }

        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            // Base fields load first, then each key written by GetQueuedObject is read back under
            // the same name.
            base.LoadFromQueuedObject(_queuedObject);
            SettingTypeGuid = _queuedObject.GetGuid("SettingTypeGuid");
            SettingValues = _queuedObject.GetDictionary<Answer>("SettingValues");
            SettingLevel = _queuedObject.GetEnum<SettingOverrideLevel>("SettingLevel");
            SettingContext = _queuedObject.GetEnum<SettingContext>("SettingContext");
        }
    }
}
