/*
 * Describes one column (a Guid identifier, sequence position, name, description and width) and
 * round-trips those five values through a QueuedObject under matching keys. BiomeType is neither
 * written nor read there, so a column restored by LoadFromQueuedObject keeps the String-based type
 * its constructor sets.
 */
using System;
using System.Text;
using NorreRex.Interfaces;
using NorreRex.Helpers;

namespace NorreRex.Objects
{
    [Serializable]
    public class BiomeColumn : IQueueSerializable, ISequenceObject, INamedObject
    {

        public Guid ColumnIdentifier { get; set; }
        public Int32 SequenceNumber { get; set; }
        public String Name { get; set; }
        public String Description { get; set; }
        public Int32 Width { get; set; }

        public BiomeColumn()
        {
            // Every new column starts typed as String until a caller assigns another BiomeType.
            BiomeType = new BiomeType(typeof(String));

        }

        public BiomeType BiomeType { get; set; }

        public QueuedObject GetQueuedObject()
        {
            QueuedObject result = new QueuedObject();
            result.SetTypeName(this.GetType());

            result.Add("SequenceNumber", SequenceNumber);
            result.Add("Name", Name);
            result.Add("Description", Description);
            result.Add("ColumnIdentifier", ColumnIdentifier);
            result.Add("Width", Width);

            return result;
        }

        public void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            SequenceNumber = queuedObject.GetInt("SequenceNumber");
            Name = queuedObject.GetString("Name");
            Description = queuedObject.GetString("Description");
            ColumnIdentifier = queuedObject.GetGuid("ColumnIdentifier");
            Width = queuedObject.GetInt("Width");
        }


    }
}
