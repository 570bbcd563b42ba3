/*
 * Pairs a display string with an arbitrary tag object, so a combo box shows the text while the
 * caller reads the tag back from the selected item.
 */
namespace NorreRex.UI.Objects
{
    public class ComboBoxItem
    {
        private string _Contents;
        public string Contents
        {
            get { return _Contents; }
            set 
            { _Contents = value;
            }
        }

        private object _Tag;
        public object Tag
        {
            get { return _Tag; }
            set 
            { _Tag = value;
            }
        }

        public ComboBoxItem(string contents, object tag)
        {
            _Contents = contents;
            _Tag = tag;
        }

        /// <summary>
        /// List controls show this text for each item.
        /// </summary>
        public override string ToString()
        {
            return _Contents;
        }
    }
}
