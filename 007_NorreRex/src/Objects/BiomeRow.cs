/*
 * Represents one row of a table: an ordered list of cells plus the row's sequence number and
 * height values, persisted through QueuedObject. Cells are read either by position or by column
 * identifier.
 */
using System;
using System.Collections.Generic;
using NorreRex.Interfaces;
using NorreRex.Enums;
using System.Xml.Serialization;

namespace NorreRex.Objects
{
    [Serializable]
    public class BiomeRow : AbstractObject, ISequenceObject
    {
        public BiomeRow()
        {
            // Starts with an empty cell list so the indexer and FindCell work before any load.
            this.Cells = new List<BiomeCell>();
        }

        public List<BiomeCell> Cells { get; set; }
        public int SequenceNumber { get; set; }
        public int Height { get; set; }
        public int MinHeight { get; set; }

        public BiomeCell this[int _cellIndex]
        {
            get
            {
                // An out-of-range index throws from List.
                return this.Cells[_cellIndex];
            }
        }

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = base.GetQueuedObject();
            queuedObject.SetTypeName(this.GetType());
            queuedObject.Add("SequenceNumber", this.SequenceNumber);
            queuedObject.AddList<BiomeCell>("Cells", this.Cells);
            queuedObject.Add("Height", this.Height);
            queuedObject.Add("MinHeight", this.MinHeight);
            return queuedObject;
        }

        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);

            this.SequenceNumber = _queuedObject.GetInt("SequenceNumber");
            // Replaces the whole cell list with the one taken from the queued object.
            this.Cells = _queuedObject.GetList<BiomeCell>("Cells");
            this.Height = _queuedObject.GetInt("Height");
            this.MinHeight = _queuedObject.GetInt("MinHeight");
        }

        public BiomeCell FindCell(Guid _columnIdentifier)
        {
            // Searches linearly and returns the first cell with that column identifier, or null
            // when none matches.
            foreach (BiomeCell cell in this.Cells)
            {
                if (cell.ColumnIdentifier.Equals(_columnIdentifier))
                {
                    return cell;
                }
            }
            return null;
        }


    }
}
