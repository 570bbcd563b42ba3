/*
 * Rebuilds a list type from an exported XML file and brings in its list values and list type
 * groups, giving them guids from the shared BiDictionary. Import finds the file through the
 * reverse side of m_guidRemap, deserializes it, and runs two Traverse passes: the first collects
 * guids into the map and the second replaces them. The list values and groups it finds are added
 * to dictionaries owned by the caller. HandleListTypeGroup then follows parent groups through the
 * same steps. Problems are reported through OnWarning or OnError, and the method returns null.
 */
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace NorreRex.Data
{
	public class ListTypeImporter : DataTranslator
	{
		private IClientDataProvider m_dataProvider;
		private Guid m_listTypeGuid;
		private string m_fileLocation;
		private string m_folderLocation { get { return Path.GetDirectoryName(m_fileLocation); } }

		private bool m_overwriteListTypes;
		private bool m_includeMedia;
		private bool m_overwriteMedia;

		/// <summary>
		/// Shared with the caller and updated during import, so later importers that use the same
		/// instance see the guids collected here.
		/// </summary>
		private BiDictionary<Guid, Guid> m_guidRemap;

		public ListTypeImporter(IClientDataProvider _dataProvider, Guid listTypeGuid, string _fileLocation, BiDictionary<Guid, Guid> _guidRemap)
		{
			m_dataProvider = _dataProvider;
			m_listTypeGuid = listTypeGuid;
			m_fileLocation = _fileLocation;
			m_guidRemap = _guidRemap;
		}

		/// <summary>
		/// Returns the rebuilt list type, or null when the guid is not mapped, the file is missing
		/// or an exception occurs; in those cases the two dictionaries are left as they were.
		/// </summary>
		public ListType Import(BiomeDictionary<ListValue> _listValues, BiomeDictionary<ListTypeGroup> _listTypeGroups)
		{
			try
			{

				if (!m_guidRemap.Reverse.ContainsKey(m_listTypeGuid))
				{
					OnWarning("List Type old guid not found list was not imported");
					return null;
				}
				else
				{
					Guid newGuid = m_guidRemap.Reverse[m_listTypeGuid];
					QueuedObject ql;

					// The file is named by the guid that the reverse map returns for
					// m_listTypeGuid, which matches how the exporter named files by guid.
					string listValuesLocation = GetListTypeFileLocation(m_folderLocation, newGuid);

					FileSystem.BuildFolderIfMissing(Path.GetDirectoryName(listValuesLocation));

					if (File.Exists(listValuesLocation))
					{
						//read file and import list type
						using (StreamReader reader = new StreamReader(listValuesLocation))
						{
							
							//get the list elements
							ql = XmlSerializationHelper.DeSerializeObject<QueuedObject>(reader.ReadToEnd(), true);
						}

						//Build lookup to orginal guid from file
						QueuedObjectHelper.Traverse(ql, QueuedObjectHelper.CollectGuidsOperation, m_guidRemap);
						// This pass comes after the collecting pass so that the map already holds
						// every guid found in the file when replacement runs.
						QueuedObjectHelper.Traverse(ql, QueuedObjectHelper.ReplaceGuids, m_guidRemap);

						ListType newListType = QueuedObject.GetObject<ListType>(ql);

						_listValues.AddRange(ql.GetDictionary<ListValue>(LISTVALUES));
						HandleListTypeGroup(newListType.ParentObjectGuid, _listTypeGroups);

						return newListType;
					}
					else
					{
						OnWarning(string.Format("List Type file {0} does not exist list was not imported", listValuesLocation));
					}
				}
			}
			catch (Exception ex)
			{
				OnError(ex);
			}

			return null;
		}

		/// <summary>
		/// Stops when the guid is null, is absent from the reverse map, has no file, or is already
		/// in _results; that last check keeps a shared parent from being loaded twice.
		/// </summary>
		private void HandleListTypeGroup(Guid? _listGroupGuid, BiomeDictionary<ListTypeGroup> _results)
		{
			if(_listGroupGuid.HasValue)
			{
				if(m_guidRemap.Reverse.ContainsKey(_listGroupGuid.Value))
				{
					string listGroupLocation = GetListTypeFileLocation(m_folderLocation, m_guidRemap.Reverse[_listGroupGuid.Value]);

					if(File.Exists(listGroupLocation))
					{
						using(StreamReader reader = new StreamReader(listGroupLocation))
						{
							QueuedObject ql = XmlSerializationHelper.DeSerializeObject<QueuedObject>(reader.ReadToEnd(), true);

							QueuedObjectHelper.Traverse(ql, QueuedObjectHelper.CollectGuidsOperation, m_guidRemap);
							QueuedObjectHelper.Traverse(ql, QueuedObjectHelper.ReplaceGuids, m_guidRemap);

							ListTypeGroup newListTypeGroup = QueuedObject.GetObject<ListTypeGroup>(ql);

							if(!_results.ContainsKey(newListTypeGroup.Guid))
							{
								_results.Add(newListTypeGroup);

								//now recursively process the parent groups (do not process if the top parent)
								if (!newListTypeGroup.ParentObjectGuid.HasValue || (newListTypeGroup.ParentObjectGuid.GetValueOrDefault() != m_dataProvider.GetClientGuid()))
									HandleListTypeGroup(newListTypeGroup.ParentObjectGuid, _results);
							}
							
						}
					}
					else
					{
						OnWarning("List type group file at {0} is not present not imported", new string[] {listGroupLocation});
					}

				}
				else
				{
					OnWarning("List type group was not found in guid lookup unable to track to original guid");
				}
			}
		}
	}
}
