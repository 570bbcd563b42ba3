/*
 * Holds a skin's metadata tree and reads it from XML. A Skin carries a name, an app version and
 * top-level SkinSection nodes. Each SkinComponent describes one stored value by its Kind and by
 * StoreValueName, the archive entry key that SkinManager reads and writes. Skin.ReadXml hands each
 * SkinSection element to SkinSection.ReadXml, which in turn hands each component element to
 * SkinComponent.ReadXml.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace NorreRex.UI.ControlLayer.Skinning
{
	[Serializable]
    public class Skin
    {
        /// <summary>
        /// Archive entry name under which SkinManager stores and reads the serialized Skin.
        /// </summary>
        public const string STORE_NAME = "SKIN";

        public Skin()
        {
            Sections = new List<SkinSection>();
        }

        public string Name
		{
			get;
			set;
		}

		public string AppVersion
		{
			get;
			set;
		}
		
		public List<SkinSection> Sections
		{
			get;
			set;
		}
		
		public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Children must come in the order Name, AppVersion, Sections. An element in any other
		/// position is left unread, and the final ReadEndElement then throws on it.
		/// </summary>
		public void ReadXml(System.Xml.XmlReader reader)
		{
			reader.ReadStartElement();
			if (reader.Name == "Name")
			{
				Name = reader.ReadElementString();
			}
			if (reader.Name == "AppVersion")
			{
				AppVersion = reader.ReadElementString();
			}
			if (reader.Name == "Sections")
			{
				// An empty <Sections/> has no end tag, so the flag is read before ReadStartElement
				// moves past it, and the inner ReadEndElement is then skipped.
				bool wasEmpty = reader.IsEmptyElement;

				reader.ReadStartElement();
				if (!wasEmpty)
				{
					while (reader.Name == "SkinSection")
					{
						SkinSection item = new SkinSection();
						item.ReadXml(reader);
						Sections.Add(item);
					}
					reader.ReadEndElement();
				}
			}
			reader.ReadEndElement();
		}
	}

	[Serializable]
    public class SkinComponent
    {
        [NonSerialized]
        public object CopiedValue;

        /// <summary>
        /// Does not chain to the default constructor, so the copy takes the source's StoreValueName
        /// and shares its archive entry.
        /// </summary>
        public SkinComponent(SkinComponent _scOther)
        {
            CopyFrom(_scOther);
        }

        public string Name { get; set; }

        public string StoreValueName { get; set; }

        public SkinComponentType Kind { get; set; }

        public bool Set { get; set; }

        #region Constructors

        public SkinComponent()
        {
            StoreValueName = Guid.NewGuid().ToString();
        }

        #endregion

        #region Copy

        /// <summary>
        /// A non-null value is kept in CopiedValue and the key is replaced by a new GUID. The
        /// copy's value then gets its own archive entry rather than the source's.
        /// </summary>
        public void CopyFrom(SkinComponent _scOther, object _value)
        {
            Name = _scOther.Name;
            StoreValueName = _scOther.StoreValueName;
            Kind = _scOther.Kind;
            Set = _scOther.Set;

            //fix to delete trailing images!
            if (_value != null)
            {
                CopiedValue = _value;
                StoreValueName = Guid.NewGuid().ToString();
            }
        }

        public void CopyFrom(SkinComponent _scOther)
        {
            CopyFrom(_scOther, null);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Compares Kind, Name, Set and StoreValueName only, ignoring CopiedValue. The null checks
        /// use Object.Equals because == here would call this operator again. Two nulls are equal;
        /// one null is unequal.
        /// </summary>
        public static bool operator ==(SkinComponent _scComponentA, SkinComponent _scComponentB)
        {
            if (Object.Equals(_scComponentA, null) && Object.Equals(_scComponentB, null))
                return true;

            if ((Object.Equals(_scComponentA, null) && !Object.Equals(_scComponentB, null))
                || (Object.Equals(_scComponentB, null) && !Object.Equals(_scComponentA, null)))
            {
                return false;
            }

            if (_scComponentA.Kind == _scComponentB.Kind
                && _scComponentA.Name == _scComponentB.Name
                && _scComponentA.Set == _scComponentB.Set
                && _scComponentA.StoreValueName == _scComponentB.StoreValueName)
            {
                return true;
            }

            return false;
        }

        public static bool operator !=(SkinComponent _scComponentA, SkinComponent _scComponentB)
        {
            return !(_scComponentA == _scComponentB);
        }

        #endregion

        #region Serialization Support

        public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(System.Xml.XmlReader reader)
		{
			reader.ReadStartElement();
			if (reader.Name == "Name")
			{
				Name = reader.ReadElementString();
			}
			if (reader.Name == "StoreValueName")
			{
				StoreValueName = reader.ReadElementString();
			}
			if (reader.Name == "Kind")
			{
				// Enum.Parse throws unless the text names a SkinComponentType member.
				Kind = (SkinComponentType)Enum.Parse(typeof(SkinComponentType), reader.ReadElementString());
			}
			if (reader.Name == "Set")
			{
				Set = bool.Parse(reader.ReadElementString());
			}
			reader.ReadEndElement();
		}

        #endregion
    }
}
