#region Imports
using System;
using NorreRex.Objects;
#endregion

namespace NorreRex.LocalStorage.Managers.EventArguments
{
    /// <summary>
    /// Arguments passed when PreSave event fires.
    /// </summary>
    public class PreSaveEventArgs : EventArgs
    {
        #region Methods

        #region Constructors

        /// <summary>
        /// Instantiate this instance of the PreSaveEventArgs class.  Set all properties.
        /// </summary>
        internal PreSaveEventArgs(DataObject _dataObject, AbstractObject _abstractObject)
        {
            // The same pair is carried as in PostSaveEventArgs, so a handler can read the object
            // and its data before the save happens.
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
        /// Gets an DataObject of the object being saved.
        /// </summary>
        public DataObject DataObject { get; private set; }
        #endregion
    }
}
