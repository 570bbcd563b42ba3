/*
 * Builds the typed object for a server record. It maps a BiomeObjectTypeID to a concrete class and
 * lets ServerObjectManager.GetObject<T> materialize the ServerObject as that class. Twelve type
 * IDs have a case, and any other ID yields null, which is why AppendMediaGuids in the blacklist
 * helper checks the result before using it.
 */
using NorreRex.Interfaces;
using NorreRex.LocalStorage.Managers;
using NorreRex.Objects.Constants;
using NorreRex.ServerData.Managers;
using NorreRex.ServerData.Objects;
using NorreRex.Objects;

namespace NorreRex.ServerData.Factories
{
    public class AbstractObjectFactory
    {
        /// <summary>
        /// The caller passes the type ID separately from the record, so the two should agree. The
        /// switch acts on _objectTypeID alone and does not compare it with
        /// _serverObject.ObjectType.
        /// </summary>
        public static NorreRex.Objects.AbstractObject GetAbstractObject(BiomeObjectTypeID _objectTypeID, ServerObject _serverObject)
        {
            switch (_objectTypeID)
            {
                // GroupType is the one ID whose class name differs from the enum name: it
                // materializes a ListTypeGroup.
                case BiomeObjectTypeID.GroupType:
                    {
                        return ServerObjectManager.GetObject<ListTypeGroup>(_serverObject);
                    }
                case BiomeObjectTypeID.ListType:
                    {
                        return ServerObjectManager.GetObject<ListType>(_serverObject);
                    }
                case BiomeObjectTypeID.FormType:
                    {
                        return ServerObjectManager.GetObject<FormType>(_serverObject);
                    }
                case BiomeObjectTypeID.ItemType:
                    {
                        return ServerObjectManager.GetObject<ItemType>(_serverObject);
                    }
                case BiomeObjectTypeID.Item:
                    {
                        return ServerObjectManager.GetObject<Item>(_serverObject);
                    }
                case BiomeObjectTypeID.Form:
                    {
                        return ServerObjectManager.GetObject<Form>(_serverObject);
                    }
                case BiomeObjectTypeID.InspectionType:
                    {
                        return ServerObjectManager.GetObject<InspectionType>(_serverObject);
                    }
                case BiomeObjectTypeID.DocumentTypeGroup:
                    {
                        return ServerObjectManager.GetObject<DocumentTypeGroup>(_serverObject);
                    }
                case BiomeObjectTypeID.Inspection:
                    {
                        return ServerObjectManager.GetObject<Inspection>(_serverObject);
                    }
                case BiomeObjectTypeID.SystemUser:
                    {
                        return ServerObjectManager.GetObject<SystemUser>(_serverObject);
                    }
                case BiomeObjectTypeID.Party:
                    {
                        return ServerObjectManager.GetObject<Party>(_serverObject);
                    }
                case BiomeObjectTypeID.Client:
                    {
                        return ServerObjectManager.GetObject<Client>(_serverObject);
                    }
            }

            // Reached for any type ID without a case above; the null tells callers that no typed
            // object was produced.
            return null;
        }
    }
}
