/*
 * Declares an ordered, named, parented action; SupportsDoAction reports whether DoAction can run
 * against a document controller and result.
 */
using NorreRex.Controllers;
using NorreRex.Objects;
using System;

namespace NorreRex.Interfaces.Actions
{
    public interface IAction : ISequenceObject, INamedObject, IBiomeObject, IHasParent
    {
        Boolean SupportsDoAction { get; }
        void DoAction(AbstractDocumentController _controller, DocumentProcessResult _result);
    }

}
