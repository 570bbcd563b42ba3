/*
 * Wraps the server data provider with a read-through cache of document types, held in a dictionary
 * that the caller supplies; its outer key is the keyset guid and each inner dictionary is indexed
 * by document type guid. Lookups by guid or by BON identifier check the cache first. They fall
 * back to the base provider's server queries only on a miss, and store whatever the base returns.
 * Providers built on the same dictionary read and add to the same entries.
 */
namespace NorreRex.ServerData.Providers
{
    using System;
    using System.Collections.Generic;
    using NorreRex.ServerData.Managers;
    using NorreRex.ServerMedia.Managers;
    using NorreRex.Interfaces;
    using NorreRex.Objects;

    /// <summary>
    /// Requires an external static cache of doc types to be provided.
    /// </summary>
    public class CachedServerClientDataProvider : ServerClientDataProvider
    {
        /// <summary>
        /// External cache storage, keys are keyset guids, doctypes are stored in a dictionary indexed by doctype guid
        /// </summary>
        private Dictionary<Guid, BiomeDictionary<IDocumentType>> m_clientDocTypeCache;

        /// <summary>
        /// The dictionary is kept by reference, not copied, so types added here are seen by the
        /// caller and by every provider given the same dictionary.
        /// </summary>
        public CachedServerClientDataProvider(Dictionary<Guid, BiomeDictionary<IDocumentType>> _cache, Guid _keysetGuid, ServerObjectManager _serverObjectManager, BlobManager _blobManager) : base(_keysetGuid, _serverObjectManager, _blobManager)
        {
            m_clientDocTypeCache = _cache;
        }

        #region Private Cache Methods

        private IDocumentType GetCachedDocType(Guid _documentTypeGuid)
        {
            // Both levels are tested first, so a keyset never cached or a type not yet stored
            // yields null instead of a failed lookup.
            if (m_clientDocTypeCache.ContainsKey(m_keysetGuid) && m_clientDocTypeCache[m_keysetGuid].ContainsKey(_documentTypeGuid))
            {
                return m_clientDocTypeCache[m_keysetGuid][_documentTypeGuid];
            }
            return null;
        }

        /// <summary>
        /// Scans every cached type of this keyset and collects those whose BonIdentifier equals the
        /// id by exact string comparison. The result is a new, possibly empty dictionary and never
        /// null, and empty is how the caller detects a miss.
        /// </summary>
        private BiomeDictionary<IDocumentType> GetCachedDocTypes(string _bonId)
        {
            var toReturn = new BiomeDictionary<IDocumentType>();
            if (m_clientDocTypeCache.ContainsKey(m_keysetGuid))
            {
                var clientCache = m_clientDocTypeCache[m_keysetGuid];
                foreach (var type in clientCache.Values)
                {
                    if (type.BonIdentifier == _bonId)
                    {
                        toReturn.Add(type);
                    }
                }
            }

            return toReturn;
        }

        private void AddCachedDocType(IDocumentType _docType)
        {
            // Creates the keyset's inner dictionary the first time a type of that keyset is
            // stored.
            if (!m_clientDocTypeCache.ContainsKey(m_keysetGuid))
            {
                m_clientDocTypeCache.Add(m_keysetGuid, new BiomeDictionary<IDocumentType>());
            }

            // Stored under the type's Guid, the key GetCachedDocType looks up.
            m_clientDocTypeCache[m_keysetGuid][_docType.Guid] = _docType;
        }

        #endregion

        #region Overrides

        // check cache for valid document type before calling base version
        public override IDocumentType GetDocumentType(Guid _documentTypeGuid)
        {
            var cachedDocType = GetCachedDocType(_documentTypeGuid);
            if (cachedDocType == null)
            {
                // A null from the base is not cached, so a guid with no matching type is queried
                // on the server again on every call.
                cachedDocType = base.GetDocumentType(_documentTypeGuid);
                if (cachedDocType != null)
                {
                    AddCachedDocType(cachedDocType);
                }
            }

            return cachedDocType;
        }

        // check cache for valid document types before calling base version
        public override BiomeDictionary<IDocumentType> GetDocumentTypesByBonId(string _id)
        {
            var cachedDocTypes = GetCachedDocTypes(_id);
            // Any cached match counts as a hit. If only one of several types sharing this id was
            // cached earlier, for example through GetDocumentType, only that one is returned and
            // the base query is skipped.
            if ((cachedDocTypes == null) || (cachedDocTypes.Count == 0))
            {
                cachedDocTypes = base.GetDocumentTypesByBonId(_id);
                if ((cachedDocTypes != null) && (cachedDocTypes.Count > 0))
                {
                    // Each returned type is cached under its own guid, so later GetDocumentType
                    // calls for any of them are answered from the cache.
                    foreach (var val in cachedDocTypes.Values)
                    {
                        AddCachedDocType(val);
                    }
                }
            }

            return cachedDocTypes;
        }

        #endregion
    }
}
