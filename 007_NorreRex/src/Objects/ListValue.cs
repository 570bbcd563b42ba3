/*
 * List answer that points at a ListType, a column, an image and a parent, and carries attached
 * files as a dictionary of blob pointers. The Guid property is redeclared so that changing the
 * answer's Guid also stamps the same value as ParentObjectGuid on the blob pointer dictionary.
 * Clone, GetQueuedObject and LoadFromQueuedObject each extend the Answer base versions with the
 * fields added here.
 */
using System;
using System.Text;
using NorreRex.Interfaces;
using NorreRex.Enums;
using NorreRex.Helpers;

namespace NorreRex.Objects
{
	/// <summary>
	/// Simple object that represents a list answer. 
	/// These objects contains a reference to a <see cref="ListType"/> and therefore reflect an
	/// answer from a list and not from free text.
	/// </summary>
    [Serializable]
	public class ListValue : Answer, IAttachableObject, IHasParent
	{
        /// <summary>
        /// Created lazily by BlobPointers, so the getter never returns null.
        /// </summary>
        private BlobPointerDictionary m_blobPointers;

        /// <summary>
        /// Associated Files that have been attached to the ListValue
        /// </summary>
        public BlobPointerDictionary BlobPointers 
        {
            get 
            {
                if (m_blobPointers == null)
                {
                    m_blobPointers = new BlobPointerDictionary();
                }
                return m_blobPointers;
            }
            set { m_blobPointers = value; }
        }

        /// <summary>
        /// Gets/Sets the Guid for the Answer
        /// </summary>
        public new Guid Guid
        {
            get
            {
                return base.Guid;
            }
            set
            {
                // Keeps the attached pointers tied to this answer: their ParentObjectGuid follows
                // every Guid change made through this property.
                base.Guid = value;
                if (this.BlobPointers != null)
                {
                    BlobPointers.ParentObjectGuid = value;
                }
            }
        }

        /// <summary>
        /// Gets/Sets the ListType guid that this value is associated with
        /// </summary>
        public Guid? ListTypeGuid { get; set; }
		
		public Guid? ParentObjectGuid { get; set; }

		public Guid? ListColumnGuid { get; set; }

		public Guid? ImageGuid { get; set; }

		public bool HasChildren { get; set; }

        public string Path { get; set; }
		
		/// <summary>
		/// Initializes a new instance of the ListValue class.
		/// </summary>
		public ListValue()
		{
            // BonIdentifier starts as an empty string rather than null.
            BlobPointers = new BlobPointerDictionary();
            BonIdentifier = String.Empty;
        }

        /// <summary>
        /// The copy is handed the same BlobPointers object instead of a clone of it. Value and
        /// ExtendedValue are cloned when they implement ICloneable and are otherwise shared.
        /// </summary>
        public override object Clone()
        {
            // Guid is assigned before BlobPointers in this initializer, so the Guid setter stamps
            // the default dictionary, which the source's dictionary then replaces.
            ListValue newListValue = new ListValue() {
                Active = this.Active,
                Description = this.Description,
                Guid = this.Guid,
                ListTypeGuid = this.ListTypeGuid,
                QuestionGuid = this.QuestionGuid,
                SequenceNumber = this.SequenceNumber,
                UnitOfMeasureValueGuid = this.UnitOfMeasureValueGuid,
                ParentObjectGuid = this.ParentObjectGuid,
                ExtendedValue = this.ExtendedValue,
                ReportInfo = this.ReportInfo,
                ImageGuid = this.ImageGuid,
                ListColumnGuid = this.ListColumnGuid,
                UnitOfMeasureValue = this.UnitOfMeasureValue,
                ExternalIdentifier = this.ExternalIdentifier,
                ExtendedValueTypeID = this.ExtendedValueTypeID,
                HasChildren = this.HasChildren,
                BlobPointers = this.BlobPointers,
                Path = this.Path,
                ListValueGuid = this.ListValueGuid
            };
            if (this.Value != null && this.Value is ICloneable)
            {
                newListValue.Value = ((ICloneable)this.Value).Clone();
            }
            else
            {
                newListValue.Value = this.Value;

            }
            // Replaces the ExtendedValue copied in the initializer with a clone when possible.
            if (this.ExtendedValue != null && this.ExtendedValue is ICloneable)
            {
                newListValue.ExtendedValue = ((ICloneable)this.ExtendedValue).Clone();
            }
            else
            {
                newListValue.ExtendedValue = this.ExtendedValue;

            }
            return newListValue;
        }

        /// <summary>
        /// Returns a queued object.
        /// </summary>
        /// <returns></returns>
        public override QueuedObject GetQueuedObject()
        {
            // Keys added here must match the keys read in LoadFromQueuedObject below.
            QueuedObject returnObject = base.GetQueuedObject();
            returnObject.SetTypeName(GetType());
            returnObject.Add("ListTypeGuid", ListTypeGuid);
            returnObject.Add("ParentObjectGuid", ParentObjectGuid);
            returnObject.Add("ListColumnGuid", ListColumnGuid);
            returnObject.Add("ImageGuid", ImageGuid);
            returnObject.Add("HasChildren", HasChildren);
            // Attached pointers are saved as a dictionary under BlobPointers and read back with
            // GetBlobPointerDictionary.
            returnObject.AddDictionary("BlobPointers", BlobPointers);
            returnObject.Add("Path", Path);
            return returnObject;
        }

        /// <summary>
        /// Loads the object from the queued object.
        /// </summary>
        /// <param name="queuedObject"></param>
        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            // The base answer fields load first, and the fields below then overwrite only this
            // class's own members.
            base.LoadFromQueuedObject(queuedObject);
            this.ListTypeGuid = queuedObject.GetNullableGuid("ListTypeGuid");
            this.ParentObjectGuid = queuedObject.GetNullableGuid("ParentObjectGuid");
            this.ListColumnGuid = queuedObject.GetNullableGuid("ListColumnGuid");
            this.ImageGuid = queuedObject.GetNullableGuid("ImageGuid");
            this.HasChildren = queuedObject.GetBool("HasChildren");
            // Assigning the dictionary here does not run the Guid setter, so its ParentObjectGuid
            // is not re-stamped with this answer's Guid.
            this.BlobPointers = queuedObject.GetBlobPointerDictionary("BlobPointers");
            this.Path = queuedObject.GetString("Path");
        }

    }
}
