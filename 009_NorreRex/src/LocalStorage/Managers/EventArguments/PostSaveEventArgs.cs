#region Imports

using System;
using NorreRex.Objects;
#endregion

namespace NorreRex.LocalStorage.Managers.EventArguments
{
    /// <summary>
    /// Arguments passed when PostSave event fires.
    /// </summary>
    public class PostSaveEventArgs : EventArgs
    {
        #region Methods

        #region Constructors

        /// <summary>
        /// Instantiate this instance of the PostSaveEventArgs class.  Set all properties.
        /// </summary>
        internal PostSaveEventArgs(DataObject _dataObject, AbstractObject _abstractObject)
        {
            // ItemModified is the object being saved and DataObject is the data at the time of the
            // event; both are set only here and callers can only read them.
            ItemModified = _abstractObject;
            DataObject = _dataObject;
        }

        #endregion

        #endregion

        #region Properties

        /// <summary>
        /// Gets an AbstractObject instance of the object being saved.
        /// </summary>
        public AbstractObject ItemModified { get; private set; }
        /// <summary>
        /// Gets an DataObject at the time of the event.
        /// </summary>
        public DataObject DataObject { get; private set; }
        #endregion
    }
}
