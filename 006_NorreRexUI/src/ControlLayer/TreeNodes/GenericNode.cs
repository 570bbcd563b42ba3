using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.Interfaces;
using System;

namespace NorreRex.UI.ControlLayer.TreeNodes {
    /// <summary>
    /// Class representing a generic tree node in the InfoPath BDO tree.
    /// </summary>
    /// <typeparam name="T">BDO Object that represents the 'User Object'</typeparam>
    public class GenericNode<T> : AbstractNode, IInternalObject where T : AbstractObject {

        private T m_internalObject;

        public IBiomeObject InternalObject {
            get { return m_internalObject; }
            // With 'as', an object of any other type is stored as null instead of throwing.
            set { m_internalObject = value as T; }
        }

        public GenericNode() {
        
        }  
        
        public GenericNode(T internalObject) {
            InternalObject = internalObject;
        }

        public T GetInternalObject() {
            return m_internalObject;
        }

        /// <summary>
        /// Throws NullReferenceException while no object is stored, such as after the parameterless
        /// constructor.
        /// </summary>
        public Guid Guid {
            get { return m_internalObject.Guid; }
        }
    }
}
