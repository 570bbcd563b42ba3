/*
 * Copies one list type, together with its list values and every list type group above it, from the
 * client data provider into XML files next to the chosen file location. Export writes the list
 * type file first, then walks the ParentObjectGuid chain through HandleListTypeGroup, which writes
 * one file per group. File paths come from GetListTypeFileLocation keyed by each object's guid.
 * Exceptions are passed to OnError instead of being rethrown.
 */
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;
using System;
using System.Collections.Generic;
using System.IO;

namespace NorreRex.Data
{
	public class ListTypeExporter : DataTranslator
	{
		private IClientDataProvider m_dataProvider;
		private IDocumentType m_documentType;
		private string m_fileLocation;
		/// <summary>
		/// Every export file goes in the directory of m_fileLocation, not at m_fileLocation itself.
		/// </summary>
		private string m_folderLocation { get { return Path.GetDirectoryName(m_fileLocation); } }
		private bool m_overwriteListTypes;

		public ListTypeExporter(IClientDataProvider _dataProvider, string _fileLocation, bool _overwriteListTypes)
		{
			m_dataProvider = _dataProvider;
			m_fileLocation = _fileLocation;
			m_overwriteListTypes = _overwriteListTypes;
		}

		/// <summary>
		/// Returns false only when the file already exists and overwriting is off; after an
		/// exception it still returns true, so callers must use OnError to detect failures.
		/// </summary>
		public bool Export(Guid _listTypeGuid)
		{
			try
			{
				ListType listType = m_dataProvider.GetListType(_listTypeGuid);

				BiomeDictionary<ListValue> listValues = m_dataProvider.GetAllListValues(_listTypeGuid);

				// ** Export List Type

				//GetFileLocations
				string listTypeLocation = GetListTypeFileLocation(m_folderLocation, _listTypeGuid);

				//BuildFolders if missing
				FileSystem.BuildFolderIfMissing(listTypeLocation);

				//delete existing if needed
				if (File.Exists(listTypeLocation))
				{
					if (m_overwriteListTypes)
						File.Delete(listTypeLocation);
					else
						return false;
				}

				QueuedObject ql = listType.GetQueuedObject();
				// The list values travel inside the list type's queued object under the LISTVALUES
				// key, so one file holds both.
				ql.AddDictionary<ListValue>(LISTVALUES, listValues);



				using (StreamWriter writer = new StreamWriter(listTypeLocation))
				{
					string content = XmlSerializationHelper.SerializeObject<QueuedObject>(ql, true, false);
					writer.Write(content);
				}

				// A list type with no parent, or whose parent group cannot be found, is still
				// exported, but only a warning is raised.
				if (listType.ParentObjectGuid.HasValue)
				{
					ListTypeGroup listGroupType = m_dataProvider.GetListTypeGroup(listType.ParentObjectGuid.Value);
					if (listGroupType != null)
					{
						HandleListTypeGroup(listGroupType);
					}
					else
					{
						OnWarning(string.Format("List type group for list {0} was not found imported list will exist but not be visible in list manager", listType.Name));
					}
				}
				else
				{
					OnWarning(string.Format("List type {0} does not have list type group imported list will exist but not be visible in list manager", listType.Name));
				}

			}
			catch (Exception ex)
			{
				OnError(ex);
			}

			return true;
		}

		/// <summary>
		/// Recurses up the chain of parents and stops when a group has no ParentObjectGuid or the
		/// provider returns null for it; exceptions end the climb at that level.
		/// </summary>
		private void HandleListTypeGroup(ListTypeGroup _listTypeGroup)
		{
			try
			{
				string parentGroupLocation = GetListTypeFileLocation(m_folderLocation, _listTypeGroup.Guid);

				QueuedObject ql = _listTypeGroup.GetQueuedObject();
				// StreamWriter replaces any existing group file here, whatever
				// m_overwriteListTypes says.
				using (StreamWriter writer = new StreamWriter(parentGroupLocation))
				{
					string content = XmlSerializationHelper.SerializeObject<QueuedObject>(ql, true, false);
					writer.Write(content);
				}


				if (_listTypeGroup.ParentObjectGuid.HasValue)
				{
					ListTypeGroup listGroupType = m_dataProvider.GetListTypeGroup(_listTypeGroup.ParentObjectGuid.Value);
					if (listGroupType != null)
					{
						HandleListTypeGroup(listGroupType);
					}
				}

			}
			catch (Exception ex)
			{
				OnError(ex);
			}
		}
	}
}
