/*
 * Defines a tree node: parent link, child list, read-only Guid, depth- and breadth-first
 * enumerators, and child lookup by Guid.
 */
using System;
using System.Collections.Generic;

namespace NorreRex.Interfaces
{
    public interface INode
    {
        INode ParentNode { get; set; }

        System.Guid Guid { get;}

        System.Collections.Generic.List<INode> ChildNodes { get; set; }

        IEnumerator<INode> GetDepthFirstEnumerator();

        IEnumerator<INode> GetBreadthFirstEnumerator();

        INode findChildNode(Guid guid);
    }
}
