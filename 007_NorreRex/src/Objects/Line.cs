using System;
using System.Collections.Generic;

using NorreRex.Helpers;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// Represents a spatial extent in the form of a line defined by positions.
    /// </summary>
    [Serializable]
    public class Line : List<Position>, ISpatialObject
    {
        #region ISpatialObject Members

        /// <summary>
        /// The second argument to GetDistance is passed as false.
        /// </summary>
        public Distance CalculateDistance()
        {
            return GPSHelper.GetDistance(this, false);
        }

        /// <summary>
        /// Returns the line string object represented in well-known text.
        /// </summary>
        /// <returns></returns>
        public string GetGeometryText()
        {
            // A line with two positions or fewer gives null instead of text.
            if (this.Count > 2)
            {
                System.Text.StringBuilder _sb = new System.Text.StringBuilder();
                // Break pairs with a space.
                foreach (Position _p in this)
                {
                    // The text lists longitude before latitude, as in well-known text, for example
                    // "-93.1 45.2".
                    _sb.AppendFormat("{0} {1}", _p.Longitude, _p.Latitude);
                    _sb.Append(",");    // Break position points with a comma
                }
                if (_sb.Length > 0)
                {
                    // Removes the comma left after the last point.
                    _sb.Remove(_sb.Length - 1, 1);
                }
                return string.Format("LINESTRING (({0}))", _sb.ToString());
            }
            else
            {
                return null;
            }
        }

        public void ParseGeometryText(string geometryText)
        {
            throw new NotSupportedException("Parsing geometry text is not supported for lines.");
        }
        #endregion
    }
}
