/*
 * Serializable data holder for a file reference (path and name) with a timestamp, a System.Type
 * and an optional position; it has no behaviour of its own.
 */
using System;
using NorreRex.Objects;

namespace NorreRex.LocalStorage.DataCache
{
    [Serializable()]
    public class BinaryObject:AbstractObject
    {

        /// <summary>
        /// Nullable, so a missing reading is stored as null rather than zero, and each coordinate
        /// can be absent on its own.
        /// </summary>
        public  Nullable<double> Altitude
        {
            get;
            set;
        }

        public  Nullable<double> Latitude
        {
            get;
            set;
        }

        public  Nullable<double> Longitude
        {
            get;
            set;
        }

        public DateTime DateTimeStamp
        {
            get;
            set;
        }

        public Type BinaryObjectType
        {
            get;
            set;
        }

        public string FilePath
        {
            get;
            set;
        }

        public string FileName
        {
            get;
            set;
        }
       
    }
}
