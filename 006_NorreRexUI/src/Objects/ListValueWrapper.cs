using System;
using System.Diagnostics.CodeAnalysis;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Enums;
using NorreRex.Helpers;

namespace NorreRex.UI.Objects
{
    /// <summary>
    /// Adapts a ListValue to IBiomeObject for grids. The pass-through setters ignore writes, so
    /// binding cannot alter the wrapped ListValue.
    /// </summary>
    public class ListValueWrapper : IBiomeObject
    {
        public string Text { get; set; }
        //we set this to true if we are going to keep these results for later.  
        //eg if a search includes 'a' a results view appears.  Then deleting the 'a' doesnt auto remove the d's it just unselects them.
        public bool Selected { get; set; }
        public ListValue ListValue { get; set; }
        public bool HasChildren { get; set; }

        public string Extended
        {
            get
            {
                // A missing extended value gives null rather than an exception from ToString.
                if (this.ListValue.ExtendedValue == null)
                {
                    return null;
                }
                return this.ListValue.ExtendedValue.ToString();
            }
            set
            {
                //do nothing
            }
        }

        public string ReportInfo
        {
            get
            {
                return this.ListValue.ReportInfo;
            }
            set
            {
                //do nothing
            }
        }

        public string Identifier
        {
            get
            {
                return this.ListValue.ExternalIdentifier;
            }
            set
            {
                //do nothing
            }
        }

        public string BonId
        {
            get
            {
                return this.ListValue.BonIdentifier;
            }
            set
            {
                //do nothing
            }
        }
        /// <summary>
        /// The given column name on the ListAncestorsList. This could fail if you have two branches with the same names...but its unlikely
        /// </summary>
        /// <value>The name of the colum.</value>
        public String ColumName { get; set; }

        public ListValueWrapper(ListValue _val)
        {
            // With a null _val, ListValue stays null, and the pass-through getters (Guid,
            // Extended, ReportInfo, Identifier, BonId) must not be read.
            if (_val != null)
            {
                if (_val.Value != null)
                {
                    // Text stays null when the value is null, and ToString then returns null.
                    this.Text = _val.Value.ToString();
                }
                this.ListValue = _val;
                this.HasChildren = _val.HasChildren;
                // The column name is worked out once, at construction.
                this.ColumName = PresentationLayer.plList.GetListColumn(_val);
            }
        }
        /// <summary>
        /// Strictly for display in any grid.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return this.Text;
        }

        #region IBiomeObject Members

        public Guid Guid
        {
            get
            {
                return this.ListValue.Guid;
            }
            set
            {
                //do nothing
            }
        }

        public NorreRex.Enums.ObjectState ModifyState { get; set; }

        #endregion
    }
}
