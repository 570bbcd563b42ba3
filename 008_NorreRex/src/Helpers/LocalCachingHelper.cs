/*
 * Writes the cached client and document-type objects to local storage through DataCacheManager.
 * Each object is stored under its object type ID and a parent GUID. Most overloads hold a shared
 * static lock while persisting. The IDocumentType overload dispatches on the runtime type. The
 * IDocumentTypeGroup overload falls back to the current client's GUID when the group has no
 * parent.
 */
using System;
using NorreRex.Controllers;
using NorreRex.LocalStorage.Managers;
using NorreRex.Objects;
using NorreRex.Enums;
using NorreRex.Objects.Constants;
using NorreRex.Interfaces;


namespace NorreRex.Helpers
{
	public static class LocalCachingHelper
	{
		/// <summary>
		/// Shared by the locking overloads, so only one of them persists at a time across threads.
		/// </summary>
		static readonly object 			m_LockObject = new object();
		
		/// <summary>
		/// The client is stored under the fixed GuidConstants.CachedClient key rather than under a
		/// parent object.
		/// </summary>
		internal static void Persist(DataCacheManager _dataCacheManager , Client _client)
		{
			try
			{
				// Exit sits in the finally block, so the lock is released even when Persist
				// throws.
				System.Threading.Monitor.Enter(m_LockObject);
				_dataCacheManager.Persist(null , BiomeObjectTypeID.SystemUser, _client, GuidConstants.CachedClient);
			}
			finally
			{
				System.Threading.Monitor.Exit(m_LockObject);
			}
		}

		internal static void Persist(DataCacheManager _dataCacheManager , DocumentTypeGroup _documentGroup)
		{
			try
			{
				System.Threading.Monitor.Enter(m_LockObject);
				_dataCacheManager.Persist(null , BiomeObjectTypeID.DocumentTypeGroup, _documentGroup , _documentGroup.ParentObjectGuid);
			}
			finally
			{
				System.Threading.Monitor.Exit(m_LockObject);
			}
		}

		/// <summary>
		/// The type ID is taken from the group's runtime type. An empty or null parent is replaced
		/// by the current client's GUID.
		/// </summary>
		internal static void Persist(DataCacheManager _dataCacheManager , IDocumentTypeGroup _documentTypeGroup)
		{
			BiomeObjectTypeID eGroupType = BiomeTypeHelper.GetBiomeObjectTypeID(_documentTypeGroup.GetType());
			if (GuidHelper.IsNullOrEmpty(_documentTypeGroup.ParentObjectGuid))
			{
				Guid clientGuid = MobileCoreController.GetInstance().MemoryCachedObjects.CurrentClientGuid;
				_dataCacheManager.Persist(null , eGroupType, _documentTypeGroup, clientGuid);
			}
			else
			{
				_dataCacheManager.Persist(null , eGroupType, _documentTypeGroup, _documentTypeGroup.ParentObjectGuid);
			}
		}

		internal static void Persist(DataCacheManager _dataCacheManager , ItemType _itemType)
		{
			try
			{
				System.Threading.Monitor.Enter(m_LockObject);
				_dataCacheManager.Persist(BiomeObjectTypeID.ItemType, _itemType, _itemType.ParentObjectGuid);
			}
			finally
			{
				System.Threading.Monitor.Exit(m_LockObject);
			}
		}

		/// <summary>
		/// The casts choose the concrete overloads at compile time. A type that matches none of the
		/// three checks is silently ignored.
		/// </summary>
		internal static void Persist(DataCacheManager _dataCacheManager , IDocumentType _documentType)
		{
			if (_documentType is ItemType)
			{
				Persist(_dataCacheManager , _documentType as ItemType);
			}
			if (_documentType is FormType)
			{
				Persist(_dataCacheManager , _documentType as FormType);
			}
			if (_documentType is InspectionType)
			{
				Persist(_dataCacheManager, _documentType as InspectionType);
			}
		}

		internal static void Persist(DataCacheManager _dataCacheManager , InspectionType _inspectionType)
		{
			try
			{
				System.Threading.Monitor.Enter(m_LockObject);
				_dataCacheManager.Persist(null , BiomeObjectTypeID.InspectionType, _inspectionType, _inspectionType.ParentObjectGuid);
			}
			finally
			{
				System.Threading.Monitor.Exit(m_LockObject);
			}
		}

		internal static void Persist(DataCacheManager _dataCacheManager , FormType _formType)
		{
			try
			{
				System.Threading.Monitor.Enter(m_LockObject);
				_dataCacheManager.Persist(null , BiomeObjectTypeID.FormType, _formType, _formType.ParentObjectGuid);
			}
			finally
			{
				System.Threading.Monitor.Exit(m_LockObject);
			}

		}
	}
}
