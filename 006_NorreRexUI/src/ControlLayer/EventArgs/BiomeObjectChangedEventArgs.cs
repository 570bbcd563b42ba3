/*
 * Event data carrying the object that changed, held in a settable property.
 */
using NorreRex.Interfaces;

namespace NorreRex.UI.ControlLayer.EventArgs
{
    public class BiomeObjectChangedEventArgs : System.EventArgs
    {
        public BiomeObjectChangedEventArgs(IBiomeObject _biomeObject)
        {
            BiomeObject = _biomeObject;
        }

        public IBiomeObject BiomeObject { get; set; }
    }
}
