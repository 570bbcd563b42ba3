/*
 * Event data pairing an AbstractObject with an IDbTransaction; both are set once in the
 * constructor and cannot be changed by handlers.
 */
using System;
using System.Data;

namespace NorreRex.Objects.EventArguments
{
    public class AbstractObjectProcessedEventArgs : EventArgs
    {
        public AbstractObjectProcessedEventArgs(IDbTransaction _transaction, AbstractObject abstractObject)
        {
            Transaction = _transaction;
            AbstractObject = abstractObject;
        }

        public AbstractObject AbstractObject { get; private set; }

        public IDbTransaction Transaction { get; private set; }
    }
}
