/*
 * Represents one named node in a skin's section tree, holding child sections and components.
 * Lookups match names case-insensitively. CopyFrom makes a deep copy and reads each component's
 * value through a SkinManager, and ReadXml rebuilds the tree from XML. The constructor creates
 * both lists empty, so CopyFrom and ReadXml can append to them without null checks.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;

namespace NorreRex.UI.ControlLayer.Skinning
{
    [Serializable]
    public class SkinSection
    {
        #region Public Methods and Properties

        // Constructors
        public SkinSection()
        {
            this.Components = new List<SkinComponent>();
            this.Sections = new List<SkinSection>();
        }

        // Properties

        public string Name { get; set; }
        public List<SkinComponent> Components { get; set; }
        public List<SkinSection> Sections { get; set; }

        /// <summary>
        /// Returns the first child section whose name equals _strName after both are upper-cased,
        /// so "Buttons" finds "BUTTONS"; returns null when none matches.
        /// </summary>
        public SkinSection GetSection(string _strName)
        {
            if (this.Sections != null)
            {
                foreach (SkinSection ss in this.Sections)
                {
                    if (ss.Name.ToUpper() == _strName.ToUpper())
                        return ss;
                }
            }

            return null;
        }

        /// <summary>
        /// Uses the same case-insensitive, first-match search as GetSection, over components.
        /// </summary>
        public SkinComponent GetComponent(string _strName)
        {
            if (this.Components != null)
            {
                foreach (SkinComponent sc in this.Components)
                {
                    if (sc.Name.ToUpper() == _strName.ToUpper())
                        return sc;
                }
            }

            return null;
        }

        /// <summary>
        /// Both lists are replaced, so anything this section held before is dropped; subsections
        /// are copied recursively, and each component gets its value read from _skinManager's
        /// archive.
        /// </summary>
        public void CopyFrom(SkinSection _source, SkinManager _skinManager)
        {
            this.Sections = new List<SkinSection>();
            this.Components = new List<SkinComponent>();

            foreach (SkinSection ss in _source.Sections)
            {
                SkinSection ssNew = new SkinSection();
                ssNew.CopyFrom(ss, _skinManager);
                Sections.Add(ssNew);
            }

            foreach (SkinComponent sc in _source.Components)
            {
                SkinComponent scNew = new SkinComponent();

                // This is null when the component has no stored value or the value fails to
                // convert; the null is still passed to the new component.
                object objData = _skinManager.LoadComponentValue(sc);
                scNew.CopyFrom(sc, objData);
                Components.Add(scNew);
            }
            Name = String.Copy(_source.Name);
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Child elements are expected in the order Name, Components, Sections; a missing one is
        /// skipped, but one that appears out of that order is not read.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            reader.ReadStartElement();

            if (reader.Name == "Name")
            {
                Name = reader.ReadElementString();
            }

            if (reader.Name == "Components")
            {
                // ReadStartElement consumes an empty <Components/> element whole and leaves no end
                // tag, so the empty case must skip both the loop and ReadEndElement.
                bool bWasEmpty = reader.IsEmptyElement;
                reader.ReadStartElement();

                if (!bWasEmpty)
                {
                    // The loop runs while the reader sits on a SkinComponent element and relies on
                    // each ReadXml call to move past it.
                    while (reader.Name == "SkinComponent")
                    {
                        SkinComponent scComponent = new SkinComponent();
                        scComponent.ReadXml(reader);
                        Components.Add(scComponent);
                    }
                    reader.ReadEndElement();
                }

            }

            if (reader.Name == "Sections")
            {
                bool bWasEmpty = reader.IsEmptyElement;
                reader.ReadStartElement();

                if (!bWasEmpty)
                {
                    while (reader.Name == "SkinSection")
                    {
                        SkinSection ssSection = new SkinSection();
                        ssSection.ReadXml(reader);
                        Sections.Add(ssSection);
                    }
                    reader.ReadEndElement();
                }
            }

            // Closes this section's own element, which the first ReadStartElement opened.
            reader.ReadEndElement();
        }
        #endregion

        #endregion
    }
}
