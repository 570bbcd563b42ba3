/*
 * Delegate type for looking up an AbstractDocumentType by Guid inside a given database
 * transaction.
 */
using System.Data;
using NorreRex.Objects;

namespace NorreRex.Workers
{
    public delegate AbstractDocumentType GetDocTypeHandler(IDbTransaction _transaction, System.Guid _docTypeGuid);
}
