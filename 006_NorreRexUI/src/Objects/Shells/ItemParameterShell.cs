using System;
using NorreRex.Objects;

namespace NorreRex.UI.Objects.Shells
{
    /// <summary>
    /// Stands in for a set of asset question parameters that are saved as one item.
    /// </summary>
    public class ItemParameterShell : NorreRex.Objects.AbstractNamedObject
    {
        public NorreRex.Objects.ItemType ItemType { get; set; }

        public ItemParameterShell()
            : base()
        {
            this.Description = "Asset Questions";
            this.Active = true;
        }
        /// <summary>
        /// A shell class that impersonates a parameter but is actually a bunch of parameters that are 
        /// saved as one thing.  Requiring one less Aceptable Parameter.
        /// </summary>
        /// <param name="_itemType"></param>
        public ItemParameterShell(NorreRex.Objects.ItemType _itemType)
            : this()
        {
            this.ItemType = _itemType;
            // Takes its identity from the item type, so the shell and its ItemType share one Guid.
            this.Guid = _itemType.Guid;
        }

        public override string Name
        {
            get
            {
                // Derived from ItemType, so ItemType must be set before Name is read. The
                // parameterless constructor leaves it null.
                return string.Format("Asset Questions for {0}", this.ItemType.Name);
            }
            set
            {
                //dont allow
            }
        }


      
    }
}
