/*
 * A SkinSection is one node of the skin tree, holding components and child sections. Name lookups
 * ignore case and return the first match. CopyFrom builds a deep copy whose components get their
 * values through a SkinManager. ReadXml fills the lists from XML written as Name, Components,
 * Sections.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace NorreRex.UI.ControlLayer.Skinning
{
	[Serializable]
    public class SkinSection
    {
		public SkinSection()
		{
			Components = new List<SkinComponent>();
			Sections = new List<SkinSection>();
		}

        public string Name { get; set; }
        
		public List<SkinComponent> Components { get; set; }

        public List<SkinSection> Sections { get; set; }

        #region Get Functions

        /// <summary>
        /// Compares upper-cased names, so header finds Header. With duplicate names the first in
        /// list order wins, and no match gives null.
        /// </summary>
        public SkinSection GetSection(string _strName)
        {
            if (Sections != null)
            {
                foreach (var _sectionChild in Sections)
                {
                    if (_sectionChild.Name.ToUpper() == _strName.ToUpper())
                    {
                        return _sectionChild;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Uses the same matching rule as GetSection, applied to Components.
        /// </summary>
        public SkinComponent GetComponent(string _strName)
        {
            if (Components != null)
            {
                foreach (var _sectionChild in Components)
                {
                    if (_sectionChild.Name.ToUpper() == _strName.ToUpper())
                    {
                        return _sectionChild;
                    }
                }
            }

            return null;
        }

        #endregion

        #region Copy

        /// <summary>
        /// Replaces both lists and recurses into child sections. Each component's value is loaded
        /// through the manager and passed to SkinComponent.CopyFrom, so a found value gives the
        /// copy a new key. When the value is null, the copy keeps the source's StoreValueName and
        /// shares its entry.
        /// </summary>
        public void CopyFrom(SkinSection _source, SkinManager _skinManager)
        {
            Sections = new List<SkinSection>();
            Components = new List<SkinComponent>();

            //copy the sections
            foreach (SkinSection _scOldSection in _source.Sections)
            {
                SkinSection _scNewChildSection = new SkinSection();
                _scNewChildSection.CopyFrom(_scOldSection, _skinManager);

                Sections.Add(_scNewChildSection);
            }

            //copy the components
            foreach (SkinComponent _scOldComponent in _source.Components)
            {
                SkinComponent _scNewChildComponent = new SkinComponent();
                Object _objValue = _skinManager.LoadComponentValue(_scOldComponent);
                _scNewChildComponent.CopyFrom(_scOldComponent, _objValue);

                Components.Add(_scNewChildComponent);
            }

            // string.Copy throws when the source name is null.
            Name = string.Copy(_source.Name);
        }

        #endregion

        #region Serialization Support

        public System.Xml.Schema.XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Uses the same element order and empty-element handling as Skin.ReadXml. An empty
		/// &lt;Components/&gt; or &lt;Sections/&gt; has no end tag, which is why the flag is read
		/// before ReadStartElement.
		/// </summary>
		public void ReadXml(System.Xml.XmlReader reader)
		{
			reader.ReadStartElement();
			if (reader.Name == "Name")
			{
				Name = reader.ReadElementString();
			}
			if (reader.Name == "Components")
			{
				bool wasEmpty = reader.IsEmptyElement;

				reader.ReadStartElement();
				if (!wasEmpty)
				{
					while (reader.Name == "SkinComponent")
					{
						SkinComponent item = new SkinComponent
						();
						item.ReadXml(reader);
						Components.Add(item);
					}
					reader.ReadEndElement();
				}
			}
			if (reader.Name == "Sections")
			{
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

        #endregion
    }
}
