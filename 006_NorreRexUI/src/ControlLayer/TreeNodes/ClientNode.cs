/*
 * Wraps a Client as a tree node, recording whether it is new, whether to import everything and an
 * ItemType, and choosing enterprise or point-asset styling. Constructors chain to the
 * parameterless one, so every node first gets isNew false, importAll true and enterprise styling,
 * and later constructors override that. InternalObject and Guid expose the wrapped Client through
 * IInternalObject.
 */
using System;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.Interfaces;
using NorreRex.UI.Constants;

namespace NorreRex.UI.ControlLayer.TreeNodes
{
    public class ClientNode : AbstractNode, IInternalObject
    {
        public bool isNew { get; set; }
        public bool importAll { get; set; }
        public ItemType itemType { get; private set; }
        public Client Client { get; private set; }

        public ClientNode()
        {
            isNew = false;
            importAll = true;
            useEnterpriseNode();
        }

        public ClientNode(string text)
            : this()
        {
            Text = text;
        }

        /// <summary>
        /// Reads _client.Name while chaining, so a null client throws before Client is set.
        /// </summary>
        public ClientNode(Client _client)
            : this(_client.Name)
        {
            Client = _client;
        }


        public ClientNode(string text, TypeName type)
            : this(text)
        {
            // Enterpise repeats the styling already applied by the parameterless constructor;
            // NewType differs from Type only in leaving isBaseNode as it was.
            switch (type)
            {
                case TypeName.Enterpise:
                    useEnterpriseNode();
                    break;
                case TypeName.Type:
                    usePointAssetNode();
                    this.isBaseNode = false;
                    break;
                case TypeName.NewType:
                    usePointAssetNode();
                    break;
                default:
                    usePointAssetNode();
                    this.isBaseNode = false;
                    break;
            }
        }

        public ClientNode(string text, TypeName type, ItemType it)
            : this(text, type)
        {
            itemType = it;
        }

        public ClientNode(string text, bool isNew)
            : this(text)
        {
            this.isNew = isNew;
            usePointAssetNode();
        }

        public IBiomeObject InternalObject
        {
            get { return Client; }
            set
            {
                // A value that is not a Client, null included, leaves Client unchanged.
                if (value is Client)
                    Client = value as Client;
            }
        }

        /// <summary>
        /// Needs Client to be set; nodes built from text alone have none, so reading Guid on them
        /// throws.
        /// </summary>
        public Guid Guid { get { return InternalObject.Guid; } }
    }
}
