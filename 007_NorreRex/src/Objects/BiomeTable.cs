/*
 * Represents a named table made of column definitions and rows, persisted through QueuedObject
 * with a format version tag.
 */
using System;
using System.Collections.Generic;
using NorreRex.Interfaces;
using NorreRex.Enums;
using System.Xml.Serialization;
using NorreRex.Helpers;

namespace NorreRex.Objects
{
    [Serializable]
    public class BiomeTable : IQueueSerializable, INamedObject
    {
        public BiomeTable()
        {
            this.Columns = new List<BiomeColumn>();
            this.Rows = new List<BiomeRow>();
            // New tables start at version 2.0, which is also the only version GetQueuedObject
            // writes.
            this.QOVersion = "2.0";

            this.Migrated = false;
        }

        public Boolean Migrated { get; set; }

        public string QOVersion { get; set; }
        public List<BiomeColumn> Columns { get; set; }
        public List<BiomeRow> Rows { get; set; }
        public Boolean GridLines { get; set; }
        public String Name { get; set; }
        public String Description { get; set; }

        /// <summary>
        /// Selects a row by position. An out-of-range index throws from List.
        /// </summary>
        public BiomeRow this[int _rowIndex]
        {
            get
            {
                return this.Rows[_rowIndex];
            }
        }

        public QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = new QueuedObject();
            queuedObject.SetTypeName(this.GetType());

            queuedObject.AddList<BiomeRow>("Rows", this.Rows);
            queuedObject.AddList<BiomeColumn>("Columns", this.Columns);
            queuedObject.Add("Name", this.Name);
            queuedObject.Add("Description", this.Description);
            queuedObject.Add("GridLines", this.GridLines);
            // Writes the literal rather than the QOVersion property, so a table loaded with
            // another version is saved as 2.0.
            queuedObject.Add("QOVersion", "2.0");

            return queuedObject;
        }

        public void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            this.Rows = queuedObject.GetList<BiomeRow>("Rows");
            this.Columns = queuedObject.GetList<BiomeColumn>("Columns");
            this.Name = queuedObject.GetString("Name");
            this.Description = queuedObject.GetString("Description");
            this.GridLines = queuedObject.GetBool("GridLines");

            // The version comes from AbstractObject.GetVersionNumber rather than from a plain
            // string read. Migrated is neither written nor read here, so a loaded table keeps its
            // constructor value of false.
            QOVersion = AbstractObject.GetVersionNumber(queuedObject);
        }

    }

}
