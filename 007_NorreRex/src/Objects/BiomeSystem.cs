using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using NorreRex.Interfaces;
using NorreRex.Enums;
using NorreRex.Helpers;

namespace NorreRex.Objects
{
    /// <summary>
    /// Software version numbers and settings. A new instance starts active with an empty settings
    /// dictionary.
    /// </summary>
    [Serializable]
    public class BiomeSystem : AbstractObject, IDirectSettings
    {
        #region Construction
        /// <summary>
        /// default constructor
        /// </summary>
        public BiomeSystem() : base()
        {
            Active = true;
            DirectSettings = new BiomeDictionary<Setting>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Version of the software.
        /// </summary>
        public int Major { get; set; }

        /// <summary>
        /// Version of the software.
        /// </summary>
        public int Minor { get; set; }

        /// <summary>
        /// Version of the software.
        /// </summary>
        public int Revision { get; set; }

        /// <summary>
        /// Version of the software.
        /// </summary>
        public int Build { get; set; }

        public VersionVerificationLevel VersionVerificationLevel { get; set; }

        /// <summary>
        /// settings that these objects directly control
        /// </summary>
        public BiomeDictionary<Setting> DirectSettings { get; set; }

        #endregion


        public Guid? PartyGuid { get; set; }

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = base.GetQueuedObject();
            queuedObject.SetTypeName(this.GetType());
            queuedObject.Add("Major", this.Major);
            queuedObject.Add("Minor", this.Minor);
            queuedObject.Add("Revision", this.Revision);
            queuedObject.Add("Build", this.Build);
            queuedObject.Add("VersionVerificationLevel", this.VersionVerificationLevel);
            // The settings are stored as a dictionary, so LoadFromQueuedObject must read them back
            // with GetDictionary.
            queuedObject.AddDictionary<Setting>("DirectSettings", this.DirectSettings);
            // The value may be null. It is read back with GetNullableGuid.
            queuedObject.Add("PartyGuid", this.PartyGuid);
            return queuedObject;
        }

        /// <summary>
        /// Takes the given dictionary of name/value pairs and sets all the objects properties
        /// </summary>
        /// <param name="_queuedObject"></param>
        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);

            this.Major = _queuedObject.GetInt("Major");
            this.Minor = _queuedObject.GetInt("Minor");
            this.Revision = _queuedObject.GetInt("Revision");
            this.Build = _queuedObject.GetInt("Build");
            this.VersionVerificationLevel = _queuedObject.GetEnum<VersionVerificationLevel>("VersionVerificationLevel");
            // Replaces the dictionary created by the constructor, so any alternative-key index set
            // on the old one is lost.
            this.DirectSettings = _queuedObject.GetDictionary<Setting>("DirectSettings");
            this.PartyGuid = _queuedObject.GetNullableGuid("PartyGuid");
        }

    }
}
