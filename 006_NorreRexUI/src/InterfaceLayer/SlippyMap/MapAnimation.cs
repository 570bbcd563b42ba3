/*
 * Holds the data for a map animation made of optional slide, zoom and marker-expand parts, plus a
 * finger position. Each part carries settable Done and Started flags, and both are false when the
 * part is constructed.
 */
using NorreRex.Objects;

namespace NorreRex.UI.InterfaceLayer.SlippyMap
{
    public class MapAnimation
    {
        public MapSlideAnimation Slide { get; set; }
        public MapZoomAnimation Zoom { get; set; }
        public MapMarkerExpandAnimation Expand { get; set; }
        public Position FingerPos { get; set; }
        /// <summary>
        /// True only when every non-null part reports Done. Missing parts count as finished, so an
        /// animation with no parts is done at once.
        /// </summary>
        public bool Done
        {
            get
            {
                if (Slide != null && Slide.Done == false) return false;
                if (Zoom != null && Zoom.Done == false) return false;
                if (Expand != null && Expand.Done == false) return false;
                return true;
            }
        }
    }

    public class MapAnimationPart
    {
        public MapAnimationPart()
        {
            Done = false;
            Started = false;
        }
        public bool Done { get; set; }
        public bool Started { get; set; }

    }
    public class MapSlideAnimation : MapAnimationPart
    {
        public double Lat { get; set; }
        public double Long { get; set; }
        public int SlideX { get; set; }
        public int SlideY { get; set; }
        public int SlideXSpeed { get; set; }
        public int SlideYSpeed { get; set; }
    }

    public class MapZoomAnimation : MapAnimationPart
    {
        public int CurrentZoom { get; set; }
        public int NewZoom { get; set; }
        public double Lat { get; set; }
        public double Long { get; set; }
    }
    public class MapMarkerExpandAnimation : MapAnimationPart
    {
        public Marker Marker { get; set; }
    }

}
