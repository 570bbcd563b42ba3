/*
 * Holds the metadata for one stored media file and four MediaReference slots: original, original
 * thumbnail, drawing and drawing thumbnail. A pointer is built fresh through Initialize, copied
 * from another pointer, built from a DBBlob, read back from XML, or restored by
 * LoadFromQueuedObject. That method reads the keys GetQueuedObject writes plus several older key
 * layouts. The slots are reached by ImageStoreFileType through GetMediaReference and
 * SetMediaReference, and the incremental save path stored for each slot lets a restored pointer
 * pick up temp files still on disk. Dispose, also run by the finalizer, removes temp files and
 * then disposes the references.
 */
namespace NorreRex.Objects
{
	using System;
	using System.IO;
	using System.Xml.Serialization;
	using System.Collections.Generic;

	using NorreRex.Enums;
	using NorreRex.Helpers;
	using NorreRex.Interfaces;
	using NorreRex.Objects.Constants;
	using NorreRex.Objects.InputMethods;

	[XmlRoot(Namespace = "http://melvedex.com/")]
	public class BlobPointer : AbstractTrackedObject, IBiomeCopy<BlobPointer>, INamedObject, IDisposable, IKeyedIdentifier, IComparable
	{
		/// <summary>
		/// A blob pointer read back from its XML (as it is kept in a page's saved state); null for
		/// no XML.
		/// </summary>
		public static BlobPointer FromXML(string _xml)
		{
			// Null or empty XML gives null rather than an exception from the serializer.
			if (string.IsNullOrEmpty(_xml)) return null;
			using (var reader = new System.IO.StringReader(_xml))
			{
				// Only public read/write properties without XmlIgnore are read back, so the four
				// media references, DeleteOriginal, StampExpression and RecentlyCopiedFrom do not
				// come from the XML.
				return (BlobPointer)new XmlSerializer(typeof(BlobPointer)).Deserialize(reader);
			}
		}

		/// <summary>
		/// DOWNSCALE_LOW_RES is the size LoadFromQueuedObject assigns to records that carry only
		/// the legacy DrawingDownscaled flag.
		/// </summary>
		public const int DOWNSCALE_LOW_RES = 800;
		public const int DOWNSCALE_NONE = -2;
		/// <summary>
		/// DOWNSCALE_DEFAULT is the value Initialize gives every new pointer.
		/// </summary>
		public const int DOWNSCALE_DEFAULT = -1;
		/// <summary>
		/// COMPRESSED_QUALITY_DEFAULT is both the Initialize value and the fallback when a queued
		/// object has no CompressedQuality; MIN and MAX bound the range 0 to 100.
		/// </summary>
		public const int COMPRESSED_QUALITY_DEFAULT = -1;
		public const int COMPRESSED_QUALITY_MIN = 0;
		public const int COMPRESSED_QUALITY_MAX = 100;

#region MediaReferences

        /// <summary>
        /// Set by the first Dispose so that a later explicit call or the finalizer does not clean
        /// the references a second time.
        /// </summary>
        [XmlIgnore]
		private Boolean m_bDisposed = false;
		/// <summary>
		/// Controls whether GetQueuedObject writes the four incremental save paths; Initialize and
		/// the copy constructor both turn it on.
		/// </summary>
		public Boolean SaveMediaReferences { get; set; }

		/// <summary>
		/// The four slots are carried in a queued object only through their incremental save paths,
		/// never as whole references.
		/// </summary>
		[XmlIgnore]
		public MediaReference OriginalMediaReference { get; set; }
		[XmlIgnore]
		public MediaReference OriginalThumbnailMediaReference { get; set; }
		[XmlIgnore]
		public MediaReference DrawingMediaReference { get; set; }
		[XmlIgnore]
		public MediaReference DrawingThumbnailMediaReference { get; set; }
		[XmlIgnore]
		public Boolean DeleteOriginal { get; set; }
		/// <summary>
		/// Built by the SetConstraints overload that takes an input method.
		/// </summary>
		[XmlIgnore]
		public BonExpression StampExpression { get; set; }

		/// <summary>
		/// Drawing and any value not named below land in the drawing slot, matching
		/// GetMediaReference.
		/// </summary>
		public void SetMediaReference(ImageStoreFileType _blobType, MediaReference _mediaRef)
		{
			switch (_blobType)
			{
				case ImageStoreFileType.Original:
					OriginalMediaReference = _mediaRef;
					break;
				case ImageStoreFileType.OriginalThumbnail:
					OriginalThumbnailMediaReference = _mediaRef;
					break;
				case ImageStoreFileType.DrawingThumbnail:
					DrawingThumbnailMediaReference = _mediaRef;
					break;
				default:
					DrawingMediaReference = _mediaRef;
					break;
			}
		}

		/// <summary>
		/// Yields lazily in the fixed order original, original thumbnail, drawing, drawing
		/// thumbnail, and skips null slots; the sequence is empty when no slot is set.
		/// </summary>
		public IEnumerable<MediaReference> GetAllMediaReferences()
		{
			if (OriginalMediaReference != null)
			{
				yield return OriginalMediaReference;
			}
			if (OriginalThumbnailMediaReference != null)
			{
				yield return OriginalThumbnailMediaReference;
			}
			if (DrawingMediaReference != null)
			{
				yield return DrawingMediaReference;
			}
			if (DrawingThumbnailMediaReference != null)
			{
				yield return DrawingThumbnailMediaReference;
			}
		}

		/// <summary>
		/// Unknown types fall back to the drawing slot, as in SetMediaReference.
		/// </summary>
		public MediaReference GetMediaReference(ImageStoreFileType _type)
		{
			MediaReference mediaReference;
			switch (_type)
			{
				case ImageStoreFileType.Original:
					mediaReference = OriginalMediaReference;
					break;
				case ImageStoreFileType.OriginalThumbnail:
					mediaReference = OriginalThumbnailMediaReference;
					break;
				case ImageStoreFileType.DrawingThumbnail:
					mediaReference = DrawingThumbnailMediaReference;
					break;
				default:
					mediaReference = DrawingMediaReference;
					break;
			}
			return mediaReference;
		}

		/// <summary>
		/// Disposes each slot through the null-tolerant CleanMediaReference; the properties keep
		/// pointing at the disposed objects.
		/// </summary>
		public void CleanMediaReferences()
		{
			CleanMediaReference(OriginalMediaReference);
			CleanMediaReference(OriginalThumbnailMediaReference);
			CleanMediaReference(DrawingMediaReference);
			CleanMediaReference(DrawingThumbnailMediaReference);
		}

		/// <summary>
		/// Requires all four slots to be non-null, as Initialize and LoadFromQueuedObject leave
		/// them. A null slot throws NullReferenceException partway through, with the earlier slots
		/// already stripped.
		/// </summary>
		public void RemoveAllButFileLocation()
		{
			OriginalMediaReference.RemoveAllButFileLocation();
			OriginalThumbnailMediaReference.RemoveAllButFileLocation();
			DrawingMediaReference.RemoveAllButFileLocation();
			DrawingThumbnailMediaReference.RemoveAllButFileLocation();
		}
#endregion
		public Position ExifPosition { get; set; }
		public AnswerSource ExifPositionSource { get; set; }
		public DateTime? ExifDateTime { get; set; }
		public Position Position { get; set; }

		/// <summary>
		/// FileBlobGuid names the stored file and is what CompareTo matches on and the copy
		/// constructor shares; the inherited Guid names this pointer object.
		/// </summary>
		public Guid FileBlobGuid { get; set; }

		public int DownscaleSize { get; set; }
		public int CompressedQuality { get; set; }
		public Boolean HasBeenStamped { get; set; }
		public Boolean HasBeenAdjusted { get; set; }

		public MIMETypes MIMEType
		{
			get { return m_mimeType; }
			set { m_mimeType = value; }
		}

		public string Name { get; set; }
		public long Size { get; set; }
		public bool AutoDownload { get; set; }
		public bool CacheData { get; set; }
		public string Description { get; set; }
		public MediaSource MediaSource { get; set; }
		/// <summary>
		/// False after Initialize; a queued object without this key loads as true.
		/// </summary>
		public bool HasEverBeenPersisted { get; set; }
		[XmlIgnore]
		public Guid RecentlyCopiedFrom { get; set; }
		public Guid PersistSourceGuid { get; set; }
		public Guid SecondaryPersistSourceGuid { get; set; }
		public Guid AnswerGuid { get; set; }
		public BiomeObjectTypeID PersistSourceTypeId { get; set; }
		public BiomeObjectTypeID SecondaryPersistSourceTypeId { get; set; }
		public String OriginalHash { get; set; }
		public String DrawingHash { get; set; }

		private MIMETypes m_mimeType;

		public BlobPointer(MIMETypes _mimeType)
		{
			Initialize(_mimeType);
		}

		/// <summary>
		/// FileInfo.Extension keeps its leading dot, such as ".png", and that is what
		/// ExtensionToMIMEType receives. When the file does not exist, Initialize never runs, so
		/// the slots stay null and both guids stay empty.
		/// </summary>
		public BlobPointer(string _originalFileLocation)
		{
			FileInfo l_info = new FileInfo(_originalFileLocation);
			if (l_info.Exists)
			{
				Initialize(MIMETypeHelper.ExtensionToMIMEType(l_info.Extension));
				OriginalMediaReference.FileLocation = _originalFileLocation;
				Name = l_info.Name;
				Size = l_info.Length;
			}
		}

		/// <summary>
		/// The parameterless constructor defaults the MIME type to JPG.
		/// </summary>
		internal BlobPointer()
		{
			Initialize(MIMETypes.JPG);
		}

		/// <summary>
		/// The finalizer routes through Dispose, whose flag skips the work if Dispose already ran.
		/// </summary>
		~BlobPointer()
		{
			this.Dispose();
		}

		/// <summary>
		/// Gives 0 only for a BlobPointer with the same FileBlobGuid, 1 for any other BlobPointer,
		/// and -1 for null or another type. It separates a match from a mismatch and yields no
		/// ordering.
		/// </summary>
		public int CompareTo(object obj)
		{
			BlobPointer l_blobPointer = obj as BlobPointer;
			if (l_blobPointer != null)
			{
				if (l_blobPointer.FileBlobGuid == FileBlobGuid)
				{
					return 0;
				}
				return 1;
			}
			return -1;
		}

		/// <summary>
		/// Gives the pointer a new identity: a new FileBlobGuid and object Guid, UTC creation and
		/// modification times, and this device as creator and modifier. The slots are set up last
		/// so each one gets the MIME type just stored.
		/// </summary>
		protected void Initialize(MIMETypes _mimeType)
		{
			AnswerGuid = Guid.Empty;
			PersistSourceGuid = Guid.Empty;
			SecondaryPersistSourceGuid = Guid.Empty;
			AutoDownload = true;
			this.MIMEType = _mimeType;
			FileBlobGuid = Guid.NewGuid();
			DownscaleSize = DOWNSCALE_DEFAULT;
			CompressedQuality = COMPRESSED_QUALITY_DEFAULT;
			this.Active = true;
			Guid = System.Guid.NewGuid();
			CreatedDateTime = System.DateTime.UtcNow;
			LastModifiedDateTime = System.DateTime.UtcNow;
			CreatedByDeviceId = DeviceHelper.GetDeviceID();
			LastModifiedByDeviceId = DeviceHelper.GetDeviceID();
			HasEverBeenPersisted = false;
			ExifPositionSource = AnswerSource.SetByExternalProvider;
			Identifiers = new Dictionary<String, String>();
			SaveMediaReferences = true;
			SetupMediaReferences(_mimeType);
		}

		/// <summary>
		/// Stores both values as given, with no check against the DOWNSCALE_ and
		/// COMPRESSED_QUALITY_ constants.
		/// </summary>
		public void SetConstraints(int _downscaleSize, int _compressedQuality)
		{
			DownscaleSize = _downscaleSize;
			CompressedQuality = _compressedQuality;
		}
		/// <summary>
		/// Acts only when the question type's input method implements IScaledMediaInputMethod;
		/// otherwise every constraint keeps its value.
		/// </summary>
		public void SetConstraints(QuestionType _questionType, AbstractDocument _doc, AbstractDocumentType _docType)
		{
			if (_questionType != null && _questionType.BiomeDataType != null && _questionType.BiomeDataType.InputMethod is IScaledMediaInputMethod)
			{
				SetConstraints(_questionType.BiomeDataType.InputMethod as IScaledMediaInputMethod, _doc, _docType);
			}
		}
		/// <summary>
		/// Copies both constraints from the input method and wraps its stamp expression in a
		/// BonExpression that expects a string. The document, the document type and this pointer
		/// are reachable in it under "Doc", "InMemoryDocType" and "BlobPointer".
		/// </summary>
		public void SetConstraints(IScaledMediaInputMethod _inputMethod, AbstractDocument _doc,
		                           AbstractDocumentType _docType)
		{
			DownscaleSize = _inputMethod.DownscaleSize;
			CompressedQuality = _inputMethod.CompressedQuality;
			StampExpression = new BonExpression {Expression = _inputMethod.StampExpression, ExpectedDataType = typeof (string), PropertyUsage = new PropertyUsage(),
				                            InMemoryReferences = new Dictionary<string, IBiomeObject>
					                                                 {
						                                                 {"Doc", _doc},
						                                                 {"InMemoryDocType", _docType},
						                                                 {"BlobPointer", this}
					                                                 }
			                };
		}

		/// <summary>
		/// Replaces all four slots with new references of the given MIME type.
		/// </summary>
		private void SetupMediaReferences(MIMETypes _mimeType)
		{
			OriginalMediaReference = new MediaReference(_mimeType);
			OriginalThumbnailMediaReference = new MediaReference(_mimeType);
			DrawingMediaReference = new MediaReference(_mimeType);
			DrawingThumbnailMediaReference = new MediaReference(_mimeType);
		}

		/// <summary>
		/// The copy shares FileBlobGuid, so it points at the same stored file and compares equal to
		/// the source, but it gets its own object Guid. Answer and persist-source guids are reset
		/// to empty, and type ids, hashes and StampExpression are not taken. The four slots are not
		/// created here and stay null.
		/// </summary>
		public BlobPointer(BlobPointer source)
		{
			AnswerGuid = Guid.Empty;
			PersistSourceGuid = Guid.Empty;
			SecondaryPersistSourceGuid = Guid.Empty;
			AutoDownload = source.AutoDownload;
			Active = source.Active;
			this.MIMEType = source.MIMEType;
			FileBlobGuid = source.FileBlobGuid;
			Guid = System.Guid.NewGuid();
			DownscaleSize = source.DownscaleSize;
			HasBeenStamped = source.HasBeenStamped;
			HasBeenAdjusted = source.HasBeenAdjusted;
			CompressedQuality = source.CompressedQuality;
			HasEverBeenPersisted = source.HasEverBeenPersisted;
			
			Name = source.Name;
			Size = source.Size;
			Description = source.Description;
			MediaSource = source.MediaSource;
			HasEverBeenPersisted = source.HasEverBeenPersisted;
			ExifDateTime = source.ExifDateTime;
			// ExifPosition is assigned by reference and stays shared with the source, unlike
			// Position below.
			ExifPosition = source.ExifPosition;
			ExifPositionSource = source.ExifPositionSource;
			// Copied into a new dictionary so that later edits to either pointer stay apart;
			// source.Identifiers must be non-null.
			Identifiers = new Dictionary<String, String>(source.Identifiers);
			CacheData = source.CacheData;
			
			if (source.Position != null)
			{
				// Position is deep-copied through Copy, and null stays null.
				this.Position = source.Position.Copy();
			}
			else
			{
				this.Position = null;
			}
			SaveMediaReferences = true;
		}

		/// <summary>
		/// Initialize supplies fresh defaults and slots first. The database row then overrides
		/// activity, the file guid and the persist sources, while the object Guid stays newly
		/// generated.
		/// </summary>
		public BlobPointer(DBBlob source)
		{
			Initialize(MIMETypeHelper.StringToMIMEType(source.MIMEType));
			Active = source.Active;
			FileBlobGuid = source.Guid;
			PersistSourceGuid = source.PersistSourceGuid;
			PersistSourceTypeId = source.PersistSourceTypeId;
			SecondaryPersistSourceGuid = source.SecondaryPersistSourceGuid;
			SecondaryPersistSourceTypeId = source.SecondaryPersistSourceTypeId;
		}

		/// <summary>
		/// True when any slot holds a set reference still marked as temporary, such as one restored
		/// by LoadIncrementalSavePathFromQO; null slots count as nothing to persist.
		/// </summary>
		public virtual bool HasSomethingToPersist()
		{
			if (OriginalMediaReference != null && OriginalMediaReference.IsSet && OriginalMediaReference.IsTemp)
			{
				return true;
			}
			if (OriginalThumbnailMediaReference != null && OriginalThumbnailMediaReference.IsSet && OriginalThumbnailMediaReference.IsTemp)
			{
				return true;
			}
			if (DrawingMediaReference != null && DrawingMediaReference.IsSet && DrawingMediaReference.IsTemp)
			{
				return true;
			}
			if (DrawingThumbnailMediaReference != null && DrawingThumbnailMediaReference.IsSet && DrawingThumbnailMediaReference.IsTemp)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Goes through QueuedObjectHelper rather than the copy constructor.
		/// </summary>
		public BlobPointer Copy()
		{
			return QueuedObjectHelper.CopyObject<BlobPointer>(this);
		}

		public override QueuedObject GetQueuedObject()
		{
			QueuedObject queuedObject = base.GetQueuedObject();
			queuedObject.SetTypeName(base.GetType());
			queuedObject.Add("AnswerGuid", AnswerGuid);
			queuedObject.Add("Position", Position);
			queuedObject.Add("FileBlobGuid", FileBlobGuid);
			// The MIME type is written as an enum under "FileMIMEType", which LoadFromQueuedObject
			// reads only when "MIMEType" and "MIMETypeEnum" are absent.
			queuedObject.Add("FileMIMEType", MIMEType);
			queuedObject.Add("Name", Name);
			queuedObject.Add("Size", Size);

			queuedObject.Add("Description", Description);
			queuedObject.Add("MediaSource", MediaSource );
			queuedObject.Add("DownscaleSize", DownscaleSize);
			queuedObject.Add("CompressedQuality", CompressedQuality);
			queuedObject.Add("HasEverBeenPersisted", HasEverBeenPersisted);
			queuedObject.Add("AutoDownload", AutoDownload);

			queuedObject.Add("PersistSourceGuid", PersistSourceGuid);
			queuedObject.Add("SecondaryPersistSourceGuid", SecondaryPersistSourceGuid);
			queuedObject.Add("PersistSourceTypeId", PersistSourceTypeId);
			queuedObject.Add("SecondaryPersistSourceTypeId", SecondaryPersistSourceTypeId);

			queuedObject.Add("HasBeenStamped", HasBeenStamped);
			queuedObject.Add("HasBeenAdjusted", HasBeenAdjusted);

			queuedObject.Add("ExifDateTime", ExifDateTime);
			queuedObject.Add("ExifPosition", ExifPosition);
			queuedObject.Add("ExifPositionSource", ExifPositionSource);

			queuedObject.Add("OriginalHash", OriginalHash);
			queuedObject.Add("DrawingHash", DrawingHash);
			queuedObject.AddDictionary("Identifiers", Identifiers);
			queuedObject.Add("CacheData", CacheData);
			// Path keys are written only when SaveMediaReferences is set.
			if (SaveMediaReferences)
			{
				SetIncrementalSavePathToQO(ImageStoreFileType.Original, queuedObject);
				SetIncrementalSavePathToQO(ImageStoreFileType.OriginalThumbnail, queuedObject);
				SetIncrementalSavePathToQO(ImageStoreFileType.Drawing, queuedObject);
				SetIncrementalSavePathToQO(ImageStoreFileType.DrawingThumbnail, queuedObject);
			}
			return queuedObject;
		}


		/// <summary>
		/// The key is "IncrementalSavePath" plus the enum name, such as
		/// "IncrementalSavePathOriginal". A null slot writes nothing, while a present slot writes
		/// its path even when that path is null.
		/// </summary>
		protected void SetIncrementalSavePathToQO(ImageStoreFileType _type, QueuedObject _queuedObject)
		{
			MediaReference mediaReference = GetMediaReference(_type);
			if (mediaReference != null)
			{
				_queuedObject.Add("IncrementalSavePath" + Enum.GetName(typeof(ImageStoreFileType), _type), mediaReference.IncrementalSavePath);
			}
		}
		
		public override void LoadFromQueuedObject(QueuedObject queuedObject)
		{
			base.LoadFromQueuedObject(queuedObject);
			if (queuedObject.ContainsKey("AnswerGuid"))
			{
				AnswerGuid = queuedObject.GetGuid("AnswerGuid");
			}
			// Position and FileBlobGuid are read without a key check, unlike most fields below,
			// which keep or default their value when the key is missing.
			Position = queuedObject.GetObject<Position>("Position");
			FileBlobGuid = queuedObject.GetGuid("FileBlobGuid");
			if (queuedObject.ContainsKey("AutoDownload"))
			{
				AutoDownload = queuedObject.GetBool("AutoDownload");
			}
			else
			{
				AutoDownload = true;
			}

			// MIME type lookup order: the string "MIMEType", then legacy "MIMETypeEnum", then
			// "FileMIMEType" as GetQueuedObject writes it, and finally UNKNOWN.
			String l_mimeTypeStr = queuedObject.GetString("MIMEType");
			if (l_mimeTypeStr != null)
			{
				MIMEType = MIMETypeHelper.StringToMIMEType(l_mimeTypeStr);
			}
			else
			{
				// Pre BiomeVCore v8.1.1
				if (queuedObject.ContainsKey("MIMETypeEnum"))
				{
					MIMETypes l_mimeType = queuedObject.GetEnum<MIMETypes>("MIMETypeEnum");
					// In the legacy layout, a non-image enum value becomes JPG.
					if (!MIMETypeHelper.IsImageMIMEType(l_mimeType))
					{
						MIMEType = MIMETypes.JPG;
					}
				}
				else if (queuedObject.ContainsKey("FileMIMEType"))
				{
					MIMEType = queuedObject.GetEnum<MIMETypes>("FileMIMEType");
				}
				else
				{
					MIMEType = MIMETypes.UNKNOWN;
				}
			}
			
			// Legacy "Tags" entries and a single "Tag" are merged into Identifiers. Dictionary.Add
			// throws on a key that is already present, so a tag duplicated across these sources
			// stops the load.
			Identifiers = queuedObject.GetDictionary<String, String>("Identifiers");
			var l_tags = queuedObject.GetDictionary<String, String>("Tags");
			if (l_tags != null)
			{
				foreach (var l_tag in l_tags)
				{
					Identifiers.Add(l_tag.Key, l_tag.Value);
				}
			}
			if (queuedObject.ContainsKey("Tag") && queuedObject["Tag"] != null)
			{
				// A lone tag becomes an entry whose key and value are both the tag string.
				Identifiers.Add(queuedObject.GetString("Tag"), queuedObject.GetString("Tag"));
			}

			Name = queuedObject.GetString("Name");
			// Without "Size", Size keeps its current value.
			if (queuedObject.ContainsKey("Size"))
			{
				Size = queuedObject.GetLong("Size");
			}

			Description = queuedObject.GetString("Description");
			MediaSource = queuedObject.GetEnum<MediaSource>("MediaSource", MediaSource.FileSystem );
			
			// For legacy images, MVP-469 sets the DrawingDownscaled to true. 
			// MVP-661 starts using DownscaleSize which sets DownscaleSize last instead of DrawingDownscaled.
			// Since DownScaleSize is first only look for the legacy DrawingDownscaled if DownScaleSize
			// isn't found.
			if ( !queuedObject.ContainsKey("DownscaleSize"))
			{
				// For example, a record with DrawingDownscaled true and no DownscaleSize loads
				// with DownscaleSize 800. If DrawingDownscaled is false or absent, DownscaleSize
				// is left unchanged.
				if ( queuedObject.ContainsKey("DrawingDownscaled") && ((bool) queuedObject.Get("DrawingDownscaled")) )
				{
					DownscaleSize = DOWNSCALE_LOW_RES;
				}
			}
			else
			{
				DownscaleSize = queuedObject.GetInt("DownscaleSize");
			}
			
			// Missing keys default as follows: CompressedQuality -1, HasEverBeenPersisted true,
			// HasBeenStamped false, HasBeenAdjusted true and CacheData false.
			CompressedQuality = queuedObject.GetInt("CompressedQuality", COMPRESSED_QUALITY_DEFAULT);
			HasEverBeenPersisted = queuedObject.GetBool("HasEverBeenPersisted", true);
			if (queuedObject.ContainsKey("PersistSourceGuid"))
			{
				PersistSourceGuid = queuedObject.GetGuid("PersistSourceGuid");
			}
			if (queuedObject.ContainsKey("PersistSourceTypeId"))
			{
				PersistSourceTypeId = queuedObject.GetEnum<BiomeObjectTypeID>("PersistSourceTypeId");
			}
			if (queuedObject.ContainsKey("SecondaryPersistSourceGuid"))
			{
				SecondaryPersistSourceGuid = queuedObject.GetGuid("SecondaryPersistSourceGuid");
			}
			if (queuedObject.ContainsKey("SecondaryPersistSourceTypeId"))
			{
				SecondaryPersistSourceTypeId = queuedObject.GetEnum<BiomeObjectTypeID>("SecondaryPersistSourceTypeId");
			}

			HasBeenStamped = queuedObject.GetBool("HasBeenStamped", false);
			HasBeenAdjusted = queuedObject.GetBool("HasBeenAdjusted", true);
			
			ExifDateTime = queuedObject.GetNullableDate("ExifDateTime");
			ExifPosition = queuedObject.GetObject<Position>("ExifPosition");
			ExifPositionSource = queuedObject.GetEnum<AnswerSource>("ExifPositionSource", AnswerSource.SetByExternalProvider);

			OriginalHash = queuedObject.GetString("OriginalHash");
			DrawingHash = queuedObject.GetString("DrawingHash");
			CacheData = queuedObject.GetBool("CacheData", false);
			// The slots are rebuilt only after MIMEType is settled, so they carry it. This must
			// come before the path loads, which write into the slots without a null check.
			SetupMediaReferences(MIMEType);
			LoadIncrementalSavePathFromQO(ImageStoreFileType.Original, queuedObject);
			LoadIncrementalSavePathFromQO(ImageStoreFileType.OriginalThumbnail, queuedObject);
			LoadIncrementalSavePathFromQO(ImageStoreFileType.Drawing, queuedObject);
			LoadIncrementalSavePathFromQO(ImageStoreFileType.DrawingThumbnail, queuedObject);
		}

		/// <summary>
		/// Restores one slot's temp file. The stored path is resolved through FindBestTempBlobPath;
		/// if a file exists there, it becomes the slot's FileLocation and is marked temp, which
		/// HasSomethingToPersist then reports. Otherwise the path is cleared. Requires the slot to
		/// be non-null.
		/// </summary>
		protected void LoadIncrementalSavePathFromQO(ImageStoreFileType _type, QueuedObject _queuedObject)
		{
			MediaReference mediaReference = GetMediaReference(_type);
			
			mediaReference.IncrementalSavePath = _queuedObject.GetString("IncrementalSavePath" + Enum.GetName(typeof(ImageStoreFileType), _type));
			if (mediaReference.IncrementalSavePath != null)
			{
				mediaReference.IncrementalSavePath = FileSystem.FindBestTempBlobPath(mediaReference.IncrementalSavePath);
				if (File.Exists(mediaReference.IncrementalSavePath))
				{
					mediaReference.FileLocation = mediaReference.IncrementalSavePath;
					mediaReference.IsTemp = true;
				}
				else
				{
					mediaReference.IncrementalSavePath = null;
				}

			}
		}

		/// <summary>
		/// Tolerates null slots and clears only the paths, leaving file locations and temp flags as
		/// they are.
		/// </summary>
		public void ClearIncrementalSavePaths()
		{
			if (OriginalMediaReference != null)
			{
				OriginalMediaReference.IncrementalSavePath = null;
				
			}
			if (OriginalThumbnailMediaReference != null)
			{
				OriginalThumbnailMediaReference.IncrementalSavePath = null;
			}
			if (DrawingMediaReference != null)
			{
				DrawingMediaReference.IncrementalSavePath = null;
			}
			if (DrawingThumbnailMediaReference != null)
			{
				DrawingThumbnailMediaReference.IncrementalSavePath = null;
			}
		}

		/// <summary>
		/// The flag is set first, so a repeated call never repeats the cleanup. Temp files are
		/// removed before the references are disposed.
		/// </summary>
		public void Dispose()
		{
			if (!m_bDisposed)
			{
				m_bDisposed = true;
				CleanTempFiles();
				CleanMediaReferences();
			}
		}

		public void CleanMediaReference(MediaReference _mediaReference)
		{
			if (_mediaReference != null)
			{
				_mediaReference.Dispose();
			}
		}

		/// <summary>
		/// Types other than the four listed do nothing, unlike GetMediaReference, which falls back
		/// to the drawing slot.
		/// </summary>
		public void CleanMediaReference(ImageStoreFileType _fileType)
		{
			switch (_fileType)
			{
				case ImageStoreFileType.Drawing:
					CleanMediaReference(DrawingMediaReference);
					break;
				case ImageStoreFileType.DrawingThumbnail:
					CleanMediaReference(DrawingThumbnailMediaReference);
					break;
				case ImageStoreFileType.Original:
					CleanMediaReference(OriginalMediaReference);
					break;
				case ImageStoreFileType.OriginalThumbnail:
					CleanMediaReference(OriginalThumbnailMediaReference);
					break;
			}
		}

		/// <summary>
		/// A null-tolerant wrapper; the reference itself is not disposed here.
		/// </summary>
		public void CleanTempFile(MediaReference _mediaReference)
		{
			if (_mediaReference != null)
			{
				_mediaReference.CleanTempFile();
			}
		}

		public void CleanTempFiles()
		{
			this.CleanTempFile(OriginalMediaReference);
			this.CleanTempFile(OriginalThumbnailMediaReference);
			this.CleanTempFile(DrawingMediaReference);
			this.CleanTempFile(DrawingThumbnailMediaReference);
		}
		/// <summary>
		/// Initialize sets this to an empty dictionary; getByTag in BlobPointerDictionary searches
		/// its keys.
		/// </summary>
		public Dictionary<String, String> Identifiers { get; set; }
	}
}
