/*
 * Describes one instantiation rule: which object type to create, from which source object, under
 * which source and destination states, with which action and property mappings, ordered by
 * sequence number under an optional parent. GetQueuedObject writes each property under a key named
 * after it. LoadFromQueuedObject reads them back. When the queued data has a FireStyle key, it
 * derives SourceState, DestinationState, Action and DestinationRelation from that single value
 * through ConvertFireStyle instead of reading them.
 */
using System;
using System.Collections.Generic;

using NorreRex.Enums;
using NorreRex.Interfaces;
using NorreRex.Objects.Constants;

namespace NorreRex.Objects
{
    public class InstantiationMap : AbstractNamedObject,
        IHasParent,
        ISequenceObject
    {

        #region Constructors
        /// <summary>
        /// Generic constructor for InstantiationMap class.
        /// </summary>
        public InstantiationMap()
            : base()
        {
            // Both are created here so a new map is usable at once; if reading Usages fails during
            // loading, the map keeps this instance.
            this.PropertyMappings = new List<PropertyMapping>();
            this.Usages = new PropertyUsage();
        }
        #endregion Constructors

        #region Properties
        public bool StaticProperties { get; set; }
        public bool RestartWorkflow { get; set; }
        public string IterateOnQuestionIdentifier { get; set; }
        public BiomeObjectTypeID InstantiatedObjectType { get; set; }
        public string InstantiatedObjectGuidText { get; set; }
        public PropertyUsage InstantiatedObjectGuidUsage { get; set; }
        public Guid InstantiatedObjectTypeGuid { get; set; }
        public Guid SourceObjectGuid { get; set; }
        public List<PropertyMapping> PropertyMappings { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// SourceState and DestinationState hold flag combinations: ConvertFireStyle ORs values
        /// together, such as New | Update.
        /// </summary>
        public InstantiationSourceState SourceState { get; set; }
        public InstantiationDestinationState DestinationState { get; set; }
        public InstantiationDestinationRelation DestinationRelation { get; set; }
        public InstantiationAction Action { get; set; }
        public Nullable<Guid> ParentObjectGuid { get; set; }
        #endregion Properties

        /// <summary>
        /// Usages sits outside the Properties region but is queued and loaded like the others,
        /// under the key "Usages".
        /// </summary>
        public PropertyUsage Usages { get; set; }

        #region ISequenceObject Members
        /// <summary>
        /// Returns the sequence of this mapping used to determine the order of processing.
        /// </summary>
        public int SequenceNumber { get; set; } 
        #endregion

        #region IQueueSerializable Members

        public override QueuedObject GetQueuedObject()
        {

            QueuedObject _qo = base.GetQueuedObject();
            _qo.SetTypeName(this.GetType());

            // Every key written here is read back under the same string in LoadFromQueuedObject,
            // so renaming one side alone breaks loading.
            _qo.Add("InstantiatedObjectTypeGuid", this.InstantiatedObjectTypeGuid); 
            _qo.Add("InstantiatedObjectType", this.InstantiatedObjectType);
            _qo.Add("SourceState", this.SourceState);
            _qo.Add("DestinationState", this.DestinationState);
            _qo.Add("DestinationRelation", this.DestinationRelation);
            _qo.Add("Action", this.Action);
            _qo.AddList<PropertyMapping>("PropertyMappings", this.PropertyMappings);
            _qo.Add("Status", this.Status);
            _qo.Add("ParentObjectGuid", this.ParentObjectGuid);
            _qo.Add("SequenceNumber", this.SequenceNumber);
            _qo.Add("Usages", Usages);
            _qo.Add("StaticProperties", StaticProperties);
            _qo.Add("SourceObjectGuid", SourceObjectGuid);

            _qo.Add("InstantiatedObjectGuidText", this.InstantiatedObjectGuidText);
            _qo.Add("InstantiatedObjectGuidUsage", this.InstantiatedObjectGuidUsage);
            _qo.Add("IterateOnQuestionIdentifier", this.IterateOnQuestionIdentifier);
            _qo.Add("RestartWorkflow", this.RestartWorkflow);

            return _qo;
        }

        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
            // The base fields load first; after that, the values come from keys of this class
            // only.
            this.InstantiatedObjectType = _queuedObject.GetEnum<BiomeObjectTypeID>("InstantiatedObjectType");
            this.InstantiatedObjectTypeGuid = _queuedObject.GetGuid("InstantiatedObjectTypeGuid");
            this.SourceObjectGuid = _queuedObject.GetGuid("SourceObjectGuid");

            // This check needs to be here for Enum2011 and before compatibility--because the transformation changes how we do the AIM.  AIMs
            // instantiated with earlier framework versions will not have the new properties, and if we try to retrieve them, BiomeExceptions
            // will be thrown, halting the Enum execution stack.
            if (_queuedObject.ContainsKey("FireStyle"))
            {
                NorreRex.Persist.Plugins.Enums.FireStyle _fireStyle = _queuedObject.GetEnum<NorreRex.Persist.Plugins.Enums.FireStyle>("FireStyle");
                ConvertFireStyle(_queuedObject);
            }
            else
            {
                // This branch runs only for data without a FireStyle key, which stores the four
                // values separately.
                this.SourceState = _queuedObject.GetEnum<InstantiationSourceState>("SourceState");
                this.DestinationState = _queuedObject.GetEnum<InstantiationDestinationState>("DestinationState");
                this.DestinationRelation = _queuedObject.GetEnum<InstantiationDestinationRelation>("DestinationRelation");
                this.Action = _queuedObject.GetEnum<InstantiationAction>("Action");
            }

            // Everything from here on is read the same way whichever branch ran above.
            this.PropertyMappings = _queuedObject.GetList<PropertyMapping>("PropertyMappings");
            this.Status = _queuedObject.GetString("Status");
            this.ParentObjectGuid = _queuedObject.GetNullableGuid("ParentObjectGuid");
            this.SequenceNumber = _queuedObject.GetInt("SequenceNumber");
            // StaticProperties is read with an explicit false argument, while RestartWorkflow
            // below is read without one.
            this.StaticProperties = _queuedObject.GetBool("StaticProperties", false);

            // Any exception thrown while reading Usages is caught and discarded, so loading goes
            // on with the Usages value the object already held.
            try
            {
                this.Usages = _queuedObject.GetObject<PropertyUsage>("Usages");
            }
            catch (Exception)
            {
            }
            this.InstantiatedObjectGuidText = _queuedObject.GetString("InstantiatedObjectGuidText");
            // Unlike Usages, this read has no guard, so a failure here ends the load.
            this.InstantiatedObjectGuidUsage = _queuedObject.GetObject<PropertyUsage>("InstantiatedObjectGuidUsage");
            this.IterateOnQuestionIdentifier = _queuedObject.GetString("IterateOnQuestionIdentifier");
            this.RestartWorkflow = _queuedObject.GetBool("RestartWorkflow");
        }

        /// <summary>
        /// This should only exist for map objects created prior to 12/9/2011 for compatibility between an original
        /// enum and a re-enum using the new InstantiationManager.
        /// </summary>
        /// <param name="_queuedObject"></param>
        private void ConvertFireStyle(QueuedObject _queuedObject)
        {
            // FireStyle is read again here because this method takes only the queued object, not
            // the value read by the caller.
            NorreRex.Persist.Plugins.Enums.FireStyle _fireStyle = _queuedObject.GetEnum<NorreRex.Persist.Plugins.Enums.FireStyle>("FireStyle");
            switch (_fireStyle)
            {
                // SingleInstance accepts new or updated sources and either destination state.
                // SingleInstanceCreationOnly below keeps only New, and SingleInstanceUpdateOnly
                // keeps only Update; the other three values are the same in all three cases.
                case NorreRex.Persist.Plugins.Enums.FireStyle.SingleInstance:
                    this.SourceState = InstantiationSourceState.New | InstantiationSourceState.Update;
                    this.DestinationState = InstantiationDestinationState.Exists | InstantiationDestinationState.NotExists;
                    this.Action = InstantiationAction.SingleInstance;
                    this.DestinationRelation = InstantiationDestinationRelation.Unrelated;
                    break; 
                case NorreRex.Persist.Plugins.Enums.FireStyle.SingleInstanceCreationOnly:
                    this.SourceState = InstantiationSourceState.New;
                    this.DestinationState = InstantiationDestinationState.Exists | InstantiationDestinationState.NotExists;
                    this.Action = InstantiationAction.SingleInstance;
                    this.DestinationRelation = InstantiationDestinationRelation.Unrelated;
                    break; 
                case NorreRex.Persist.Plugins.Enums.FireStyle.SingleInstanceUpdateOnly:
                    this.SourceState = InstantiationSourceState.Update;
                    this.DestinationState = InstantiationDestinationState.Exists | InstantiationDestinationState.NotExists;
                    this.Action = InstantiationAction.SingleInstance;
                    this.DestinationRelation = InstantiationDestinationRelation.Unrelated;
                    break;
                // InstancePerPersist is the only case that maps to InstancePerSave, and it
                // requires that the destination not exist.
                case NorreRex.Persist.Plugins.Enums.FireStyle.InstancePerPersist:
                    this.SourceState = InstantiationSourceState.New | InstantiationSourceState.Update;
                    this.DestinationState = InstantiationDestinationState.NotExists;
                    this.Action = InstantiationAction.InstancePerSave;
                    this.DestinationRelation = InstantiationDestinationRelation.Unrelated;
                    break;
                // UpdateOnly still accepts both New and Update sources. What sets it apart is a
                // destination that must exist and be Related, the only case that is not Unrelated.
                case NorreRex.Persist.Plugins.Enums.FireStyle.UpdateOnly:
                    this.SourceState = InstantiationSourceState.New | InstantiationSourceState.Update;
                    this.DestinationState = InstantiationDestinationState.Exists;
                    this.Action = InstantiationAction.SingleInstance;
                    this.DestinationRelation = InstantiationDestinationRelation.Related;
                    break; 
                default:
                    // Any FireStyle outside the five cases throws, and the message includes the
                    // value, so the whole load fails.
                    throw new Exception(string.Format("Invalid FireStyle {0}", _fireStyle));
            }


        }
        #endregion
    }
}
