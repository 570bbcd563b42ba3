namespace NorreRex.Managers.EventArguments
{
    #region

    using System;
    using System.Data;

    using NorreRex.Interfaces;

    #endregion

    /// <summary>
    /// This file is used to provide the event arguments for when an object has been persisted
    /// </summary>
    public class ObjectPersistedEventArgs : EventArgs
    {
        #region Constructors and Destructors

        /// <summary>
        /// The object persisted event args.
        /// </summary>
        /// <param name="_abstractObject">
        /// The _abstract object.
        /// </param>
        /// <param name="_transaction">
        /// The _transaction.
        /// </param>
        public ObjectPersistedEventArgs(IBiomeObject _abstractObject, IDbTransaction _transaction)
        {
            // Carries the transaction so handlers can do their work inside the same persist.
            this.AbstractObject = _abstractObject;
            this.Transaction = _transaction;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectPersistedEventArgs"/> class.
        /// </summary>
        /// <param name="_abstractObject">
        /// The _abstract object.
        /// </param>
        public ObjectPersistedEventArgs(IBiomeObject _abstractObject)
        {
            // No transaction is attached, so Transaction stays null unless it is set later.
            this.AbstractObject = _abstractObject;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the AbstractObject.
        /// </summary>
        public IBiomeObject AbstractObject { get; private set; }

        /// <summary>
        /// Gets or sets the database Transaction.
        /// </summary>
        public IDbTransaction Transaction { get; set; }
        #endregion
    }
}
