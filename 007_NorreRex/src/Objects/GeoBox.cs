/*
 * Models an axis-aligned latitude/longitude box, stored as a center plus four side midpoints
 * (North, South, East, West). The corners, bounds, size, area and hit test are all derived from
 * those points. Constructors build the box from min/max coordinates, from two opposite corners, or
 * from a center and a distance sized to sit inside or around a circle. The box converts to and
 * from polygon text. Queue serialization writes every point but reads back only TopLeft and
 * BottomRight, and SetPositions rebuilds the rest from them.
 */
using System;
using System.Text;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Enums;

namespace NorreRex.Objects
{
    [Serializable()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://fieldforms.example/")]
    public class GeoBox : ISpatialObject, IQueueSerializable
    {
        /// <summary>
        /// Used as the scale in setInscribedBoundaries, and also written out by GetQueuedObject.
        /// </summary>
        private const double INV_SQRT_2 = 0.70710678;

        /// <summary>
        /// Five placeholder pairs form a closed ring: the last pair repeats {0} {1}, and each pair
        /// is longitude first, then latitude.
        /// </summary>
        private const string BASE_GEOM = "POLYGON (({0} {1}, {2} {3}, {4} {5}, {6} {7}, {0} {1}))";

        public GeoBox() { }

        /// <summary>
        /// dimX is the latitude span and dimY is the longitude span, and each side point sits half
        /// a span from the center. Example: lat 10..20 and lon 30..50 give Center (15, 40), North
        /// (20, 40), South (10, 40), East (15, 50) and West (15, 30).
        /// </summary>
        public GeoBox(double _minLat, double _maxLat, double _minLon, double _maxLon)
        {
            var dimX = _maxLat - _minLat;
            var dimY = _maxLon - _minLon;
            Center = new Position
            {
                Latitude = ((_minLat + _maxLat) / 2),
                Longitude = ((_minLon + _maxLon) / 2)
            };
            East = new Position(Center.Latitude, Center.Longitude + dimY / 2);
            West = new Position(Center.Latitude, Center.Longitude - dimY / 2);
            North = new Position(Center.Latitude + dimX / 2, Center.Longitude);
            South = new Position(Center.Latitude - dimX / 2, Center.Longitude);
        }

        public GeoBox(Position topLeft, Position bottomRight)
        {
            SetPositions(topLeft, bottomRight);
        }

        /// <summary>
        /// topLeft supplies the north latitude and the west longitude, and bottomRight supplies the
        /// south latitude and the east longitude; Center is their midpoint. If the corners are
        /// swapped, the min/max properties still order the bounds because they use Math.Min/Max.
        /// </summary>
        private void SetPositions(Position topLeft, Position bottomRight)
        {
            Center = new Position
            {
                Latitude = ((topLeft.Latitude + bottomRight.Latitude) / 2),
                Longitude = ((topLeft.Longitude + bottomRight.Longitude) / 2)
            };
            East = new Position(Center.Latitude, bottomRight.Longitude);
            West = new Position(Center.Latitude, topLeft.Longitude);
            North = new Position(topLeft.Latitude, Center.Longitude);
            South = new Position(bottomRight.Latitude, Center.Longitude);
        }


        /// <summary>
        /// Uses the circumscribed layout, the same as passing GeoBoxGeometry.Circumscribed.
        /// </summary>
        public GeoBox(Position center, Distance distance)
        {
            setCircumscribedBoundaries(center, distance);
        }


        /// <summary>
        /// Any geometry value other than Circumscribed gets the inscribed layout.
        /// </summary>
        public GeoBox(Position center, Distance distance, GeoBoxGeometry geometry)
        {
            if (geometry == GeoBoxGeometry.Circumscribed)
            {
                setCircumscribedBoundaries(center, distance);
            }
            else
            {
                setInscribedBoundaries(center, distance);
            }
        }


        /// <summary>
        /// Each side moves halfWidth = distance × 0.7071 from the center. On a flat approximation
        /// the corners then lie about halfWidth × √2 = distance away, so the box fits inside a
        /// circle of that radius. For 1000 m, the sides sit about 707 m out.
        /// </summary>
        private void setInscribedBoundaries(Position center, Distance distance)
        {
            this.Center = center;
            var halfWidth = distance * INV_SQRT_2;
            this.East = GPSHelper.TranslatePosition(center, 90, halfWidth);
            this.West = GPSHelper.TranslatePosition(center, 270, halfWidth);
            this.North = GPSHelper.TranslatePosition(center, 0, halfWidth);
            this.South = GPSHelper.TranslatePosition(center, 180, halfWidth);
        }


        /// <summary>
        /// Each side moves the full distance from the center, so the box encloses a circle of that
        /// radius and its corners lie about distance × √2 away.
        /// </summary>
        private void setCircumscribedBoundaries(Position center, Distance distance)
        {
            this.Center = center;
            this.East = GPSHelper.TranslatePosition(center, 90, distance);
            this.West = GPSHelper.TranslatePosition(center, 270, distance);
            this.North = GPSHelper.TranslatePosition(center, 0, distance);
            this.South = GPSHelper.TranslatePosition(center, 180, distance);
        }


        /// <summary>
        /// The bounds take Min/Max of the side points, so they hold whichever way round the sides
        /// were set. They throw NullReferenceException while the sides are null, as they are after
        /// the parameterless constructor.
        /// </summary>
        public double minLatitude => Math.Min(North.Latitude, South.Latitude);

        public double maxLatitude => Math.Max(North.Latitude, South.Latitude);

        public double minLongitude => Math.Min(East.Longitude, West.Longitude);

        public double maxLongitude => Math.Max(East.Longitude, West.Longitude);

        /// <summary>
        /// Each corner joins the latitude of one side with the longitude of another, and is null
        /// until both of those sides are set.
        /// </summary>
        public Position TopLeft
        {
            get
            {
                if (West != null && North != null)
                {
                    return new Position(North.Latitude, West.Longitude);
                }
                return null;
            }
        }

        public Position TopRight
        {
            get
            {
                if (East != null && North != null)
                {
                    return new Position(North.Latitude, East.Longitude);
                }
                return null;
            }
        }

        public Position BottomRight
        {
            get
            {
                if (East != null && South != null)
                {
                    return new Position(South.Latitude, East.Longitude);
                }
                return null;
            }
        }

        public Position BottomLeft
        {
            get
            {
                if (West != null && South != null)
                {
                    return new Position(South.Latitude, West.Longitude);
                }
                return null;
            }
        }

        /// <summary>
        /// Every constructor except the parameterless one sets Center, but it is not recomputed
        /// when a side property is changed directly.
        /// </summary>
        public Position Center { get; set; }

        public Position North { get; set; }

        public Position South { get; set; }

        public Position East { get; set; }

        public Position West { get; set; }


        /// <summary>
        /// Walks TopRight, TopLeft, BottomLeft, BottomRight and back to TopRight, writing longitude
        /// before latitude. It throws if any corner is null.
        /// </summary>
        public string GetGeometryText()
        {
            return String.Format(BASE_GEOM,
                TopRight.Longitude,
                TopRight.Latitude,
                TopLeft.Longitude,
                TopLeft.Latitude,
                BottomLeft.Longitude,
                BottomLeft.Latitude,
                BottomRight.Longitude,
                BottomRight.Latitude);
        }

        /// <summary>
        /// Text before the first '(' is dropped. Each point is read as longitude then latitude with
        /// the invariant culture, and the box becomes the points' bounding rectangle, so the
        /// repeated closing point does no harm. Example: POLYGON ((50 20, 30 20, 30 10, 50 10, 50
        /// 20)) gives lat 10..20 and lon 30..50, so topLeft is (20, 30) and bottomRight is (10,
        /// 50).
        /// </summary>
        public void ParseGeometryText(string _geometryText)
        {
            // The box spans the points of the polygon text that GetGeometryText writes.
            string[] points = _geometryText.Substring(_geometryText.IndexOf('(')).Trim('(', ')', ' ').Split(',');
            // The bounds start at the opposite extremes, so the first point sets every one of
            // them.
            double minLat = double.MaxValue, maxLat = double.MinValue, minLon = double.MaxValue, maxLon = double.MinValue;
            foreach (string point in points)
            {
                // Trimming parentheses per point removes any left over after the outer trim.
                // RemoveEmptyEntries skips repeated spaces between the two numbers.
                string[] xy = point.Trim(' ', '(', ')').Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                double lon = double.Parse(xy[0], System.Globalization.CultureInfo.InvariantCulture);
                double lat = double.Parse(xy[1], System.Globalization.CultureInfo.InvariantCulture);
                minLat = Math.Min(minLat, lat); maxLat = Math.Max(maxLat, lat);
                minLon = Math.Min(minLon, lon); maxLon = Math.Max(maxLon, lon);
            }
            SetPositions(new Position(maxLat, minLon), new Position(minLat, maxLon));
        }

        /// <summary>
        /// Width is measured along the top edge and Height along the left edge, both with
        /// GPSHelper.GetDistance.
        /// </summary>
        public Distance Width
        {
            get
            {
                return GPSHelper.GetDistance(TopLeft, TopRight);
            }
        }

        public Distance Height
        {
            get
            {
                return GPSHelper.GetDistance(TopLeft, BottomLeft);
            }
        }

        /// <summary>
        /// Area is the product of the top-edge width and the left-edge height.
        /// </summary>
        public Area Area
        {
            get
            {
                return Width * Height;
            }
        }

        /// <summary>
        /// Lists the corners in the order TopLeft, TopRight, BottomLeft, BottomRight, each followed
        /// by a space, and skips null ones; a box with no sides set gives an empty string.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            if (TopLeft != null)
            {
                sb.Append(TopLeft.ToString(false));
                sb.Append(" ");
            }
            if (TopRight != null)
            {
                sb.Append(TopRight.ToString(false));
                sb.Append(" ");
            }
            if (BottomLeft != null)
            {
                sb.Append(BottomLeft.ToString(false));
                sb.Append(" ");
            }
            if (BottomRight != null)
            {
                sb.Append(BottomRight.ToString(false));
                sb.Append(" ");
            }

            return sb.ToString();
        }

        /// <summary>
        /// The bounds are inclusive, so a point on an edge counts as inside; a null position
        /// returns false.
        /// </summary>
        public bool HitTest(Position _position)
        {
            if (_position != null)
            {
                var lat = _position.Latitude;
                var lon = _position.Longitude;
                if ((lat >= minLatitude) && (lat <= maxLatitude) &&
                    (lon >= minLongitude) && (lon <= maxLongitude))
                {
                    return true;
                }
            }
            return false;
        }

        #region IQueueSerializable Members

        /// <summary>
        /// Writes the corners, both constants, the center and the sides, although
        /// LoadFromQueuedObject reads only two corners back.
        /// </summary>
        public QueuedObject GetQueuedObject()
        {
            var qo = new QueuedObject();
            qo.SetTypeName(GetType());
            qo.Add("TopRight", TopRight);
            qo.Add("TopLeft", TopLeft);
            qo.Add("BottomRight", BottomRight);
            qo.Add("BottomLeft", BottomLeft);
            qo.Add("INV_SQRT_2", GeoBox.INV_SQRT_2);
            qo.Add("BASE_GEOM", GeoBox.BASE_GEOM);
            qo.Add("Center", Center);
            qo.Add("North", North);
            qo.Add("South", South);
            qo.Add("East", East);
            qo.Add("West", West);
            return qo;
        }

        /// <summary>
        /// Reads only TopLeft and BottomRight, and rebuilds Center and every side from them, so
        /// other stored values are ignored.
        /// </summary>
        public void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            var topLeft = _queuedObject.GetObject<Position>("TopLeft");
            var bottomRight = _queuedObject.GetObject<Position>("BottomRight");
            SetPositions(topLeft, bottomRight);
        }

        #endregion
    }
}
