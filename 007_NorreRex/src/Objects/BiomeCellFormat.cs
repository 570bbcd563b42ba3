/*
 * Holds the display formatting of one cell (font style and size, border, colours, alignment, value
 * separator and format string, and a flag with its own colour) and converts it to and from a
 * QueuedObject. GetQueuedObject writes each property under a string key equal to its name.
 * LoadFromQueuedObject reads the same keys back with the getter that matches each property's type,
 * so a property added to one method needs the same key added to the other. Colours are kept as
 * plain Int32 values.
 */
using NorreRex.Interfaces;
using System;

namespace NorreRex.Objects
{
	public class BiomeCellFormat : IQueueSerializable
    {
        public Boolean Bold { get; set; }
        public Boolean Italic { get; set; }
        public Boolean Underline { get; set; }
        public Boolean Strikeout { get; set; }
        public Single FontSize { get; set; }

        public Boolean Border { get; set; }
        public Int32 BorderColor { get; set; }
        public Int32 BorderWidth { get; set; }

        public Int32 BackgroundColor { get; set; }
        public Int32 DisabledBackgroundColor { get; set; }
        public Int32 ForeColor { get; set; }

        public Alignment CellAlignment { get; set; }

        /// <summary>
        /// Values are grouped in blocks of four by vertical position (middle 0–2, bottom 4–6, top
        /// 8–10), leaving 3 and 7 unused; Default sits outside the blocks at -1.
        /// </summary>
        public enum Alignment
        {
            Default = -1,
            MiddleCenter = 0,
            MiddleRight = 1,
            MiddleLeft = 2,
            BottomCenter = 4,
            BottomRight = 5,
            BottomLeft = 6,
            TopCenter = 8,
            TopRight = 9,
            TopLeft = 10,
        }

        public String MultiValueSeparator { get; set; }
        public String ValueFormatString { get; set; }

        public Boolean FlagCell { get; set; }
        public Int32 FlagCellColor { get; set; }

        public QueuedObject GetQueuedObject()
        {
            QueuedObject result = new QueuedObject();
            // GetType returns the runtime type, so a subclass records its own name rather than
            // BiomeCellFormat.
            result.SetTypeName(this.GetType());

            result.Add("Bold", Bold);
            result.Add("Italic", Italic);
            result.Add("Underline", Underline);
            result.Add("Strikeout", Strikeout);
            result.Add("FontSize", FontSize);

            result.Add("Border", Border);
            result.Add("BorderColor", BorderColor);
            result.Add("BorderWidth", BorderWidth);

            result.Add("BackgroundColor", BackgroundColor);
            result.Add("DisabledBackgroundColor", DisabledBackgroundColor);
            result.Add("ForeColor", ForeColor);

            result.Add("CellAlignment", CellAlignment);

            result.Add("MultiValueSeparator", MultiValueSeparator);
            result.Add("ValueFormatString", ValueFormatString);

            result.Add("FlagCell", FlagCell);
            result.Add("FlagCellColor", FlagCellColor);

            return result;
        }

        public void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            Bold = queuedObject.GetBool("Bold");
            Italic = queuedObject.GetBool("Italic");
            Underline = queuedObject.GetBool("Underline");
            Strikeout = queuedObject.GetBool("Strikeout");
            FontSize = queuedObject.GetFloat("FontSize");

            Border = queuedObject.GetBool("Border");
            BorderColor = queuedObject.GetInt("BorderColor");
            BorderWidth = queuedObject.GetInt("BorderWidth");

            BackgroundColor = queuedObject.GetInt("BackgroundColor");
            DisabledBackgroundColor = queuedObject.GetInt("DisabledBackgroundColor");
            ForeColor = queuedObject.GetInt("ForeColor");

            // The generic argument must be the nested Alignment type so the stored value converts
            // back to the same enum that GetQueuedObject wrote.
            CellAlignment = queuedObject.GetEnum<Alignment>("CellAlignment");

            MultiValueSeparator = queuedObject.GetString("MultiValueSeparator");
            ValueFormatString = queuedObject.GetString("ValueFormatString");

            // Only these two reads pass explicit fallback values (false and 0); the other reads
            // rely on the getters' own handling.
            FlagCell = queuedObject.GetBool("FlagCell", false);
            FlagCellColor = queuedObject.GetInt("FlagCellColor", 0);
        }
    }
}
