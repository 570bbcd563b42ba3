/*
 * Models a skin as a name, an app version and a list of sections, and reads it from XML element by
 * element in a fixed order, handing each section to SkinSection. SkinComponent describes one
 * skinned item. Its == compares name, kind, set flag and store value name, and a copy that takes a
 * new value also gets a new store value name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.Win32;
using NorreRex.LocalStorage;

namespace NorreRex.UI.ControlLayer.Skinning
{
    [Serializable]
    public class Skin
    {
        #region Constants
        public const string STORE_NAME = "SKIN";
        #endregion

        #region Properties
        /// <summary>
        /// Gets/Sets the name of this skin.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Gets/Sets the app version.
        /// </summary>
        public string AppVersion { get; set; }
        /// <summary>
        /// Current sections.
        /// </summary>
        public List<SkinSection> Sections { get; set; }
        #endregion

        #region Constructor

        /// <summary>
        /// Sections starts empty so ReadXml can add to it directly; reading into an existing Skin
        /// appends to the sections already there.
        /// </summary>
        public Skin()
        {
            Sections = new List<SkinSection>();
        }
        #endregion

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Child elements are optional but must come in the order Name, AppVersion, Sections. An
        /// element out of that order is not read, and the final ReadEndElement then throws.
        /// </summary>
        public void ReadXml(XmlReader reader)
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
                // This is captured before ReadStartElement moves past the element. A self-closing
                // Sections element has no end tag, so ReadEndElement is called only for the
                // non-empty form.
                bool bEmpty = reader.IsEmptyElement;
                reader.ReadStartElement();
                if (!bEmpty)
                {
                    // Each SkinSection.ReadXml has to move the reader past its own element, or
                    // this loop would see the same element again.
                    while (reader.Name == "SkinSection")
                    {
                        SkinSection ss = new SkinSection();
                        ss.ReadXml(reader);
                        Sections.Add(ss);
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
        #region Properties
        public string Name { get; set; }
        public string StoreValueName { get; set; }
        public SkinComponentType Kind { get; set; }
        public bool Set { get; set; }

        [NonSerialized]
        public object CopiedValue;
        #endregion

        #region Constructor
        /// <summary>
        /// Copy Constructor.
        /// </summary>
        /// <param name="_scOther">The other object to copy values from.</param>
        public SkinComponent(SkinComponent _scOther)
        {
            CopyFrom(_scOther);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public SkinComponent()
        {
            // A fresh GUID string gives each new component its own store value name, so two
            // components built this way are not equal under ==.
            StoreValueName = Guid.NewGuid().ToString();
        }
        #endregion

        /// <summary>
        /// Copies the four properties. A non-null value goes into CopiedValue and replaces the
        /// store value name with a new GUID. A null value leaves CopiedValue as it was and keeps
        /// the source's name, so the copy still equals the source.
        /// </summary>
        public void CopyFrom(SkinComponent _scOther, object _value)
        {
            Name = _scOther.Name;
            StoreValueName = _scOther.StoreValueName;
            Kind = _scOther.Kind;
            Set = _scOther.Set;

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

        public static bool operator ==(SkinComponent _scComponentA, SkinComponent _scComponentB)
        {
            // object.Equals is used for the null checks because == here would call this operator
            // again.
            if (object.Equals(_scComponentA, null) && object.Equals(_scComponentB, null))
            {
                return true;
            }

            if ((object.Equals(_scComponentA, null) && !object.Equals(_scComponentB, null)) ||
                (object.Equals(_scComponentB, null) && !object.Equals(_scComponentA, null)))
            {
                return false;
            }

            // CopiedValue takes no part in equality.
            if (_scComponentA.Kind == _scComponentB.Kind &&
                _scComponentA.Name == _scComponentB.Name &&
                _scComponentA.Set == _scComponentB.Set &&
                _scComponentA.StoreValueName == _scComponentB.StoreValueName)
            {
                return true;
            }

            return false;
        }

        public static bool operator !=(SkinComponent _scComponentA, SkinComponent _scComponentB)
        {
            return !(_scComponentA == _scComponentB);
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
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
                // Enum.Parse throws when the text names no SkinComponentType member.
                Kind = (SkinComponentType)Enum.Parse(typeof(SkinComponentType), reader.ReadElementString());
            }
            if (reader.Name == "Set")
            {
                // bool.Parse accepts True or False in any letter case and throws on anything else.
                Set = bool.Parse(reader.ReadElementString());
            }
            reader.ReadEndElement();
        }
    }
}
