/*
 * Describes a custom button by name, skin paths and a current and default slot, and round-trips
 * those five values through a QueuedObject under matching keys. ToString returns the name, so
 * lists and designers show it.
 */
using System;
using System.Data;
using System.Text;
using NorreRex.Factories;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// Use this for custom buttons
    /// </summary>
    [Serializable]
    public class ButtonCustom : IQueueSerializable
    {
        public enum ButtonPosition
        {
            /// <summary>
            /// None is the first member and therefore the value zero, which is what an unset
            /// position property holds.
            /// </summary>
            None,
            PositionMore,
            Position1,
            Position2,
            Position3,
            Position4,
        }





        public string SkinPath { get; set; }

        public string DefaultSkinPath { get; set; }


        public string Name { get; set; }


        public ButtonCustom.ButtonPosition ButtonCurrentPosition { get; set; }
      
        public ButtonCustom.ButtonPosition ButtonDefaultPosition { get; set; }

      


        /// <summary>
        /// Specialty custom button exposed via screen designer...
        /// </summary>
        public ButtonCustom()
        {
        }

        /// <summary>
        /// Returns Name unchanged, which is null until a name is set.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }

        #region IQueueSerilizable Members

        /// <summary>
        /// Builds a new queued object, not a base one, because this class derives from no object
        /// type.
        /// </summary>
        public QueuedObject GetQueuedObject()
        {
            QueuedObject ButtonCustomQueuedObject = new QueuedObject();
            ButtonCustomQueuedObject.SetTypeName(this.GetType());

            ButtonCustomQueuedObject.Add("Name", this.Name);

            ButtonCustomQueuedObject.Add("SkinPath", this.SkinPath);

            ButtonCustomQueuedObject.Add("DefaultSkinPath", this.DefaultSkinPath);

            ButtonCustomQueuedObject.Add("ButtonDefaultPosition", this.ButtonDefaultPosition);
            ButtonCustomQueuedObject.Add("ButtonCurrentPosition", this.ButtonCurrentPosition);
            

            return ButtonCustomQueuedObject;
        }

        /// <summary>
        /// Reads the same keys GetQueuedObject writes; both enum positions are converted back to
        /// ButtonPosition.
        /// </summary>
        public void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            this.Name = _queuedObject.GetString("Name");
            this.SkinPath = _queuedObject.GetString("SkinPath");
            this.DefaultSkinPath = _queuedObject.GetString("DefaultSkinPath");

            _queuedObject.GetEnum<ButtonCustom.ButtonPosition>("ButtonDefaultPosition");
            this.ButtonDefaultPosition = _queuedObject.GetEnum<ButtonCustom.ButtonPosition>("ButtonDefaultPosition");

            _queuedObject.GetEnum<ButtonCustom.ButtonPosition>("ButtonCurrentPosition");
            this.ButtonCurrentPosition = _queuedObject.GetEnum<ButtonCustom.ButtonPosition>("ButtonCurrentPosition");
        }

        #endregion
    }
}
