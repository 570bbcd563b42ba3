namespace NorreRex.UI.InterfaceLayer.GridView
{
    /// <summary>
    /// A simple class representing an inspection instance
    /// </summary>
    public class InspectionInstance
    {
        /// <summary>
        /// Whether or not the instance is selected
        /// </summary>
        public bool selected { get; set; }

        /// <summary>
        /// Whether or not the instance is editable
        /// </summary>
        public bool edit { get; set; }

        /// <summary>
        /// Whether or not the instance is viewable
        /// </summary>
        public bool view { get; set; }

        /// <summary>
        /// Fixed once the constructor sets it; it can only be read from outside.
        /// </summary>
        public string name { get; private set; }

        public InspectionInstance(string _name)
        {
            // A new instance starts unselected, not editable and not viewable.
            selected = false;
            edit = false;
            view = false;

            name = _name;
        }
    }   
}
