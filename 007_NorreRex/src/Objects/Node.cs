using System;
using System.Collections.Generic;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// A node of an object tree (the client and application tree of the setting editors). The
    /// node takes its Guid from the object it stands for.
    /// </summary>
    public class Node : INode
    {
        public Node(IBiomeObject _nodeObject)
        {
            NodeObject = _nodeObject;
            ChildNodes = new List<INode>();
        }

        public IBiomeObject NodeObject { get; set; }

        public INode ParentNode { get; set; }

        public Guid Guid
        {
            get { return NodeObject.Guid; }
        }

        private List<INode> m_childNodes;

        /// <summary>
        /// Children added through this list get this node as their parent when walked.
        /// </summary>
        public List<INode> ChildNodes
        {
            get { return m_childNodes; }
            set { m_childNodes = value; }
        }

        public IEnumerator<INode> GetDepthFirstEnumerator()
        {
            yield return this;
            foreach (INode child in ChildNodes)
            {
                child.ParentNode = this;
                IEnumerator<INode> enumerator = child.GetDepthFirstEnumerator();
                while (enumerator.MoveNext())
                    yield return enumerator.Current;
            }
        }

        public IEnumerator<INode> GetBreadthFirstEnumerator()
        {
            Queue<INode> queue = new Queue<INode>();
            queue.Enqueue(this);
            while (queue.Count > 0)
            {
                INode node = queue.Dequeue();
                yield return node;
                foreach (INode child in node.ChildNodes)
                {
                    child.ParentNode = node;
                    queue.Enqueue(child);
                }
            }
        }

        public INode findChildNode(Guid _guid)
        {
            IEnumerator<INode> enumerator = GetDepthFirstEnumerator();
            while (enumerator.MoveNext())
            {
                if (enumerator.Current.Guid == _guid)
                    return enumerator.Current;
            }
            return null;
        }

        public override string ToString()
        {
            INamedObject named = NodeObject as INamedObject;
            return named != null ? named.Name : base.ToString();
        }
    }

    /// <summary>
    /// A node whose object owns setting types, with the settings set directly on it and those it
    /// inherits.
    /// </summary>
    public class SettingNode : Node
    {
        public SettingNode(IBiomeObject _nodeObject)
            : base(_nodeObject)
        {
            SettingTypes = new BiomeDictionary<SettingType>();
            DirectSettings = new BiomeDictionary<Setting>();
            IndirectSettings = new BiomeDictionary<Setting>();
        }

        public BiomeDictionary<SettingType> SettingTypes { get; set; }
        public BiomeDictionary<Setting> DirectSettings { get; set; }
        public BiomeDictionary<Setting> IndirectSettings { get; set; }
    }
}
