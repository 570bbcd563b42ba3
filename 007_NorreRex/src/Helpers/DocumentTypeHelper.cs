/*
 * Keeps the metadata of a client's document-type tree. It ORs "same level" or "child level" flags
 * up from each item, inspection and form type into its ancestor types and groups. It derives a
 * reporting name that is unique across the whole tree and not reserved. It reads media-skip lists
 * from a party's identifiers. It parses and joins comma-separated child sort expressions and
 * applies them to data objects. For that it turns descriptor strings into double sort keys, with a
 * newest-first order as the fallback.
 */
using System;
using System.Text;
using System.Linq;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Enums;

namespace NorreRex.Helpers
{
	public static class DocumentTypeHelper
	{
		/// <summary>
		/// `IsNameReserved` compares against these names with invariant culture and ignoring case.
		/// Any match makes `IsReportNameValid` reject a reporting name.
		/// </summary>
		public static readonly string[] ReservedNames = { "Answer", 
														  "Document", 
														  "DocumentType", 
														  "ListTypes", 
														  "ListValues", 
														  "Media", 
														  "ObjectTag", 
														  "Party", 
														  "Person", 
														  "Position",
														  "Question", 
														  "QuestionType", 
														  "ReportingPersistLog" };

		// Child sorts
		public const string CS_OD1_ASC = "Descriptor 1 Asc";
		/// <summary>
		/// Each of these strings does two jobs. `GetDescriptorFunc` matches the whole string to
		/// pick which descriptor to read, and `OrderByDescriptors` reads its suffix to choose the
		/// direction.
		/// </summary>
		public const string CS_OD1_DESC = "Descriptor 1 Desc";
		
		public const string CS_OD2_ASC = "Descriptor 2 Asc";
		public const string CS_OD2_DESC = "Descriptor 2 Desc";
		
		public const string CS_OD3_ASC = "Descriptor 3 Asc";
		public const string CS_OD3_DESC = "Descriptor 3 Desc";
		
		public const string CS_OD4_ASC = "Descriptor 4 Asc";
		public const string CS_OD4_DESC = "Descriptor 4 Desc";
		
		public const string CS_OD5_ASC = "Descriptor 5 Asc";
		public const string CS_OD5_DESC = "Descriptor 5 Desc";
		
		public const string CS_OD6_ASC = "Descriptor 6 Asc";
		public const string CS_OD6_DESC = "Descriptor 6 Desc";
		
		public const string CS_OD7_ASC = "Descriptor 7 Asc";
		public const string CS_OD7_DESC = "Descriptor 7 Desc";
		
		public const string CS_OD8_ASC = "Descriptor 8 Asc";
		public const string CS_OD8_DESC = "Descriptor 8 Desc";

		/// <summary>
		/// `OrderByDescriptors` tests only whether the string ends with `ASC`, so any string
		/// without that suffix sorts descending.
		/// </summary>
		private const string ASC = "Asc";
		private const string DESC = "Desc";
		
		/// <summary>
		/// Runs the per-type flagging for every item type, then every inspection type, then every
		/// form type. Flags are only ever ORed in here and never cleared, so the order of the three
		/// loops doesn't change the final flags.
		/// </summary>
		public static void SetBiomeObjectTypeFlags(Client _client)
		{
			foreach(IDocumentType itemType in _client.AllItemTypes.Values)
			{
				SetBiomeObjectTypeFlags(_client, itemType);
			}
			
			foreach(IDocumentType inspectionType in _client.AllInspectionTypes.Values)
			{
				SetBiomeObjectTypeFlags(_client, inspectionType);
			}

			foreach (IDocumentType formType in _client.AllFormTypes.Values) 
			{
				SetBiomeObjectTypeFlags(_client, formType);
			}
		}

		/// <summary>
		/// A null document or party means nothing is skipped. Otherwise the document's
		/// `BonIdentifier` is checked against the party's skip list.
		/// </summary>
		public static bool IsMediaSkipped( IDocument _document, Party _party ) 
		{
			if ( _document == null || _party == null ) 
			{
				return false;
			}

			return IsMediaSkipped( _document.BonIdentifier, _party );
		}

		/// <summary>
		/// The skip list is read from the party's "SkipPhotos" identifier. A party without that key
		/// skips nothing.
		/// </summary>
		public static bool IsMediaSkipped( string _bonId, Party _party ) 
		{
            if (_party.Identifiers.ContainsKey("SkipPhotos"))
            {
                return IsMediaSkipped(_bonId, _party.Identifiers["SkipPhotos"]);
            }
            return false;
		}

		/// <summary>
		/// The list is split on commas, empty entries are dropped, and each entry is trimmed. For
		/// example, "A, B ,,[All]" becomes A, B and [All]. "[All]" then matches every id. Other
		/// entries must equal the id exactly, case included. A null or empty list skips nothing.
		/// </summary>
		public static bool IsMediaSkipped( string _bonId, string _skipMedia ) 
		{
			if ( string.IsNullOrEmpty( _skipMedia ) )
			{
				return false;
			}

			List<string> lstSkip = _skipMedia.Split( new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries ).Select( x => x.Trim() ).ToList();

			return lstSkip.Any(x => x == _bonId) || lstSkip.Any( x => x == "[All]" );
		}
		
		/// <summary>
		/// A type without a parent guid is left unflagged. The parent guid is looked up first as a
		/// document type and then as a group. When neither is found, the client itself is used as
		/// the parent group.
		/// </summary>
		public static void SetBiomeObjectTypeFlags(Client _client, IDocumentType _documentType)
		{
			if (_documentType.ParentObjectGuid.HasValue)
			{
				IDocumentType parentDocType = _client.FindDocumentType((Guid)_documentType.ParentObjectGuid);

				if (parentDocType != null)
				{
					SetDocumentTypeBiomeObjectTypeFlags(parentDocType, _documentType);
				}
				else
				{
					IDocumentTypeGroup parentGroup = _client.FindDocumentGroup((Guid)_documentType.ParentObjectGuid);

					if (parentGroup == null)
					{
						parentGroup = _client;
					}

					SetDocumentTypeGroupBiomeObjectTypeFlags(_client, parentGroup, _documentType);
				}
			}
		}

		/// <summary>
		/// Passing a null root type makes the node's own runtime type the comparison type.
		/// </summary>
		public static BiomeObjectTypeFlags GetBiomeObjectTypeFlags(Client _client, IDocumentTypeGroup _node)
		{
			return GetBiomeObjectTypeFlags( _client, _node, null );
		}

		/// <summary>
		/// In the loop over child types the flag is assigned, not ORed. So the result of that loop
		/// comes from the last active child type enumerated: SameLevel if its runtime type equals
		/// `_rootType`, else ChildLevel. The active child groups are then searched recursively with
		/// the same root type, and their results are ORed in.
		/// </summary>
		public static BiomeObjectTypeFlags GetBiomeObjectTypeFlags(Client _client, IDocumentTypeGroup _node, Type _rootType)
		{
			if ( _rootType == null ) 
			{
				_rootType = _node.GetType();
			}
			BiomeObjectTypeFlags flags = BiomeObjectTypeFlags.None;

			foreach (IDocumentType child in _node.ChildDocumentTypes.Values)
			{
				if (child.Active == true)
				{
					if (child.GetType() == _rootType)
					{
						flags = BiomeObjectTypeFlags.SameLevel;
					}
					else
					{
						flags = BiomeObjectTypeFlags.ChildLevel;
					}
				}
			}
			foreach (IDocumentTypeGroup child in _node.ChildDocumentGroups.Values)
			{
				if (child.Active == true)
				{
					flags |= GetBiomeObjectTypeFlags(_client, child, _rootType);
				}
			}

			return flags;
		}

		/// <summary>
		/// The result is SameLevel only when the parent and child have exactly the same runtime
		/// type; otherwise it is ChildLevel. The value is ORed into the parent's `ChildObjectFlag`
		/// and also returned, so group callers can pass it further up.
		/// </summary>
		public static BiomeObjectTypeFlags SetDocumentTypeBiomeObjectTypeFlags(IDocumentType _parentDocumentType, IDocumentTypeGroup _child)
		{
			BiomeObjectTypeFlags childEnum = BiomeObjectTypeFlags.ChildLevel;
			if (_parentDocumentType.GetType() == _child.GetType())
			{
				childEnum = BiomeObjectTypeFlags.SameLevel;
			}
				
			_parentDocumentType.ChildObjectFlag |= childEnum;

			return childEnum;
		}

		/// <summary>
		/// Walks up from a group until it reaches a document type, passing the same `_child` at
		/// each step. The flag worked out at that ancestor type is then ORed into every group on
		/// the way back down. For example: form F sits in group G1, G1 in G2, and G2 under form
		/// type P. Then P, G2 and G1 all get SameLevel. A group without a parent guid gets
		/// ChildLevel. A parent guid that resolves to nothing also ORs ChildLevel into the client.
		/// </summary>
		public static BiomeObjectTypeFlags SetDocumentTypeGroupBiomeObjectTypeFlags(Client _client, IDocumentTypeGroup _parentDocumentTypeGroup, IDocumentTypeGroup _child)
		{
			BiomeObjectTypeFlags parentChildEnum = BiomeObjectTypeFlags.ChildLevel;

			if (_parentDocumentTypeGroup.ParentObjectGuid.HasValue)
			{
				IDocumentType parentDocType = _client.FindDocumentType((Guid)_parentDocumentTypeGroup.ParentObjectGuid);

				if (parentDocType != null)
				{
					parentChildEnum = SetDocumentTypeBiomeObjectTypeFlags(parentDocType, _child);
				}
				else
				{
					IDocumentTypeGroup parentGroup = _client.FindDocumentGroup((Guid)_parentDocumentTypeGroup.ParentObjectGuid);

					if (parentGroup != null)
					{
						parentChildEnum = SetDocumentTypeGroupBiomeObjectTypeFlags(_client, parentGroup, _child);
					}
					else
					{						
						parentChildEnum = BiomeObjectTypeFlags.ChildLevel;

						_client.ChildObjectFlag |= parentChildEnum;						
					}
				}
			}

			_parentDocumentTypeGroup.ChildObjectFlag |= parentChildEnum;

			return parentChildEnum;
		}

		/// <summary>
		/// FormType is tested first, then InspectionType. Any other type, null included, gives
		/// Asset.
		/// </summary>
		public static DocTypeEnum GetDocTypeEnum(IDocumentType _documentType)
		{
			if (_documentType is FormType)
			{
				return DocTypeEnum.Form;
			}
			else if (_documentType is InspectionType)
			{
				return DocTypeEnum.Inspection;
			}
			else
			{
				return DocTypeEnum.Asset;
			}
		}

		/// <summary>
		/// When the name is taken or reserved, numeric suffixes are tried from 1 upward. For
		/// example, "Pump" taken and "Pump1" taken gives "Pump2". `BonIdentifier` is rebuilt only
		/// when there was no reporting name before, or when it still equals the cleaned form of the
		/// old reporting name, so a customised identifier is kept. The check reads the old
		/// `ReportingName`, so it must run before the new name is assigned.
		/// </summary>
		public static void SetReportingName(IDocumentType _documentType, Client _client)
		{
			string name = _documentType.Name;
			
			if (IsReportNameValid(_documentType.Guid, name, _client) == false)
			{
				int i = 1;
				while (IsReportNameValid(_documentType.Guid, name + i.ToString(), _client) == false)
				{
					i++;
				}
				name += i.ToString();
			}

			if ((_documentType.ReportingName == null) || (_documentType.BonIdentifier == BONHelper.GetCleanIdentifierString(_documentType.ReportingName)))
			{
				_documentType.BonIdentifier = BONHelper.GetCleanIdentifierString(name);
			}

			_documentType.ReportingName = name;
		}

		/// <summary>
		/// Public entry point. It starts the tree search at the client, viewed as the root group.
		/// </summary>
		public static bool IsReportNameValid(Guid _documentTypeGuid, string _reportName, Client _client)
		{
			return IsReportNameValid(_documentTypeGuid, _reportName, (IDocumentTypeGroup)_client);
		}

		/// <summary>
		/// Each child document type is compared with its reporting name, lower-cased, and is then
		/// searched itself as a group, so nested types and groups are covered. The type whose guid
		/// is `_documentTypeGuid` never conflicts with itself, so re-checking its current name
		/// passes. Types with an empty reporting name are ignored.
		/// </summary>
		private static bool IsReportNameValid(Guid _documentTypeGuid, string _reportName, IDocumentTypeGroup _parentDocumentTypeGroup)
		{
			if (IsNameReserved(_reportName) == true)
			{
				return false;
			}

			foreach (IDocumentType documentType in _parentDocumentTypeGroup.ChildDocumentTypes.Values)
			{
				if (_documentTypeGuid != documentType.Guid &&
					 !string.IsNullOrEmpty(documentType.ReportingName) &&
					documentType.ReportingName.ToLower() == _reportName.ToLower())
				{
					return false;
				}
				else
				{
					if (IsReportNameValid(_documentTypeGuid, _reportName, documentType) == false)
					{
						return false;
					}
				}
			}

			foreach (IDocumentTypeGroup documentTypeGroup in _parentDocumentTypeGroup.ChildDocumentGroups.Values)
			{
				if (IsReportNameValid(_documentTypeGuid, _reportName, documentTypeGroup) == false)
				{
					return false;
				}
			}

			return true;
		}

		private static bool IsNameReserved(string _reportName)
		{
			foreach (string name in ReservedNames)
			{
				if (_reportName.Equals(name, StringComparison.InvariantCultureIgnoreCase))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// A null or empty expression gives null, not an empty array, and `SortChildren` uses null
		/// to choose its default order. Entries are not trimmed.
		/// </summary>
		public static string[] SplitExpressionIntoSortStrings(string _expression)
		{
			if (_expression != null && _expression.Length > 0)
			{
				return _expression.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
			}

			return null;
		}

		/// <summary>
		/// Each element is appended through its string form, followed by a comma, and the final
		/// comma is then removed. For example, {"Descriptor 1 Asc", "Descriptor 2 Desc"} gives
		/// "Descriptor 1 Asc,Descriptor 2 Desc". An empty sequence gives null, just like a null
		/// argument.
		/// </summary>
		public static string MergeIntoSortExpression(IEnumerable _strings)
		{
			if (_strings == null)
			{
				return null;
			}

			var builder = new StringBuilder();

			foreach (object str in _strings)
			{
				builder.Append(str);
				builder.Append(",");
			}

			if (builder.Length > 0)
			{
				builder.Remove(builder.Length - 1, 1);
			}
			else
			{
				return null;
			}
			return builder.ToString();
		}

		/// <summary>
		/// Returns a new array on each call, holding the ascending and descending strings for
		/// descriptors 1 to 8 in pairs.
		/// </summary>
		public static string[] GetAllChildSortStrings()
		{
			string[] items = { CS_OD1_ASC,
							   CS_OD1_DESC,
							   CS_OD2_ASC,
							   CS_OD2_DESC,
							   CS_OD3_ASC,
							   CS_OD3_DESC,
							   CS_OD4_ASC,
							   CS_OD4_DESC,
							   CS_OD5_ASC,
							   CS_OD5_DESC,
							   CS_OD6_ASC,
							   CS_OD6_DESC,
							   CS_OD7_ASC,
							   CS_OD7_DESC,
							   CS_OD8_ASC,
							   CS_OD8_DESC };

			return items;
		}

		/// <summary>
		/// With a sort expression, the first string becomes the primary key and each later string a
		/// tie-breaker, through `OrderByDescriptors`. Without one, objects are ordered newest first
		/// by modification time. The LINQ query is deferred, so sorting happens only when the
		/// caller enumerates the result.
		/// </summary>
		public static IEnumerable<DataObject> SortChildren(IDocumentType _parentDocType, BiomeDictionary<DataObject> _dataObjects)
		{
			IEnumerable<DataObject> sortedChildren = _dataObjects.GetList();
			string[] sortStrings = DocumentTypeHelper.SplitExpressionIntoSortStrings(_parentDocType.ChildSortExpression);

			if (sortStrings != null)
			{
				foreach (string sortString in sortStrings)
				{
					sortedChildren = OrderByDescriptors(sortedChildren, sortString);
				}
			}
			else
			{
				// Inspection objects use their aggregate modification time when it is set, and
				// fall back to their own `LastModifiedDateTime` otherwise.
				sortedChildren = sortedChildren.OrderByDescending(obj => {
																			if (obj.DataObjectType == typeof(Inspection))
																			{
																				if (obj.AggregateLastModifiedDateTime != null)
																				{
																					return obj.AggregateLastModifiedDateTime;
																				}
																			}

																			return obj.LastModifiedDateTime;
																		});
			}

			return sortedChildren;
		}

		/// <summary>
		/// A collection that is already ordered gets `ThenBy`/`ThenByDescending`, which keeps the
		/// earlier keys primary. An unordered one starts a new `OrderBy`/`OrderByDescending`.
		/// </summary>
		public static IOrderedEnumerable<DataObject> OrderByDescriptors(IEnumerable<DataObject> _collection, string _descriptor)
		{
			if (_collection is IOrderedEnumerable<DataObject>)
			{
				if (_descriptor.EndsWith(ASC))
				{
					return ((IOrderedEnumerable<DataObject>)_collection).ThenBy(GetDescriptorFunc(_descriptor));
				}
				else
				{
					return ((IOrderedEnumerable<DataObject>)_collection).ThenByDescending(GetDescriptorFunc(_descriptor));
				}
			}
			else
			{
				if (_descriptor.EndsWith(DocumentTypeHelper.ASC))
				{
					return _collection.OrderBy(GetDescriptorFunc(_descriptor));
				}
				else
				{
					return _collection.OrderByDescending(GetDescriptorFunc(_descriptor));
				}
			}
		}

		/// <summary>
		/// Maps both directions of a descriptor to the same key selector, which reads that
		/// descriptor through `ConvertStringToSortable`. An unknown string gives null, and LINQ's
		/// `OrderBy`/`ThenBy` throw `ArgumentNullException` on a null key selector.
		/// </summary>
		private static Func<DataObject, double> GetDescriptorFunc(string _descriptor)
		{
			switch (_descriptor)
			{
				case DocumentTypeHelper.CS_OD1_ASC:
				case DocumentTypeHelper.CS_OD1_DESC:
					return x => { return DocumentTypeHelper.ConvertStringToSortable(x.ObjectDescriptor1); };
					
				case DocumentTypeHelper.CS_OD2_ASC:
				case DocumentTypeHelper.CS_OD2_DESC:
					return x => { return DocumentTypeHelper.ConvertStringToSortable(x.ObjectDescriptor2); };

				case DocumentTypeHelper.CS_OD3_ASC:
				case DocumentTypeHelper.CS_OD3_DESC:
					return x => { return DocumentTypeHelper.ConvertStringToSortable(x.ObjectDescriptor3); };

				case DocumentTypeHelper.CS_OD4_ASC:
				case DocumentTypeHelper.CS_OD4_DESC:
					return x => { return DocumentTypeHelper.ConvertStringToSortable(x.ObjectDescriptor4); };

				case DocumentTypeHelper.CS_OD5_ASC:
				case DocumentTypeHelper.CS_OD5_DESC:
					return x => { return DocumentTypeHelper.ConvertStringToSortable(x.ObjectDescriptor5); };

				case DocumentTypeHelper.CS_OD6_ASC:
				case DocumentTypeHelper.CS_OD6_DESC:
					return x => { return DocumentTypeHelper.ConvertStringToSortable(x.ObjectDescriptor6); };

				case DocumentTypeHelper.CS_OD7_ASC:
				case DocumentTypeHelper.CS_OD7_DESC:
					return x => { return DocumentTypeHelper.ConvertStringToSortable(x.ObjectDescriptor7); };

				case DocumentTypeHelper.CS_OD8_ASC:
				case DocumentTypeHelper.CS_OD8_DESC:
					return x => { return DocumentTypeHelper.ConvertStringToSortable(x.ObjectDescriptor8); };
			}

			return null;
		}

		// Takes the string 'abcdef' and make it into a double from 
		//     'f' + 'e' << 8 + 'd' << 16 + 'c' << 24...
		// this results in a number that is sortable, but semantically different.  This should be fine, since its only used
		// for sorting.  The worse case scenario is that the items sort is weird, which, based on the data, is generally how they sort anyway.
		private static double ConvertStringToSortable(string _value)
		{
			// Numbers are tried first, then dates as ticks, then text. Null, empty input or any
			// exception gives `double.MinValue`, so those values sort first when ascending.
			try
			{
				if (!string.IsNullOrEmpty(_value))
				{
					// Is it a number
					double result;
					if (double.TryParse(_value, out result))
					{
						return result;
					}
					
					// Is it a date
					DateTime date;
					if (DateTime.TryParse(_value, out date))
					{
						return date.Ticks;
					}
					
					_value = _value.ToLower();
					// Padding to eight characters makes sure there are eight bytes, since
					// `ToUInt64` throws on fewer. The zero bytes then become the low-order bytes.
					if (_value.Length < 8)
					{
						// we need to make sure we have the bits of '\0', if its less than 8 characters
						_value = _value.PadRight(8, '\0');
					}
					
					// For "ab", the padded bytes 61 62 00 00 00 00 00 00 are reversed, and a
					// little-endian read gives 0x6162000000000000, so the first character is most
					// significant. With more than eight bytes, only the last eight bytes of the
					// string form the key.
					return BitConverter.ToUInt64(Enumerable.Reverse(Encoding.UTF8.GetBytes(_value)).ToArray(), 0);
				}
			}
			catch {}
			
			return double.MinValue;
		}
	}	
}
