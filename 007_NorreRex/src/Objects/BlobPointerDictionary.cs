/*
 * Keeps BlobPointers in a BiomeDictionary together with the guid of their parent object, and looks
 * one up by tag.
 */
namespace NorreRex.Objects
{
	using System;
	using System.Xml.Serialization;
	using NorreRex.Objects;

    [Serializable]
    [XmlRoot(Namespace = "http://melvedex.com/")]
    public class BlobPointerDictionary : BiomeDictionary<BlobPointer>
    {
        private Guid mParentObjectGuid;

        public BlobPointerDictionary()
            : base()
        {
        }

        public Guid ParentObjectGuid
        {
            get { return mParentObjectGuid; }
            set { mParentObjectGuid = value; }
        }
        public void add(BlobPointer item)
        {
            this.Add((BlobPointer)item);
        }
        public BlobPointerDictionary(BlobPointerDictionary source)
            : base((BlobPointerDictionary)source)
        {
        }

        /// <summary>
        /// Returns the first active pointer, in Values order, whose Identifiers has the tag as a
        /// key, or null when none matches.
        /// </summary>
        public BlobPointer getByTag(String tag)
        {
            foreach (BlobPointer bloby in this.Values)
            {
                if (bloby.Identifiers.ContainsKey(tag) && bloby.Active)
                {
                    return bloby;
                }
            }

            return null;
        }
    }
}
