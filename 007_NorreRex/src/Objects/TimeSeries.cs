/*
 * Time-ordered list of numeric readings keyed by their timestamp. The add helper takes the key
 * from the value itself. Because SortedList keys are unique, adding a second value with the same
 * DateTime throws ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;

namespace NorreRex.Objects
{
  [Serializable]
  public class TimeSeries : SortedList<DateTime, TimeSeriesValue>, IXmlSerializable
  {
    public void add(TimeSeriesValue value)
    {
      base.Add(value.DateTime, value);
    }

    #region IXmlSerializable Members

    public XmlSchema GetSchema()
    {
      throw new NotImplementedException();
    }

    public void ReadXml(XmlReader reader)
    {
      throw new NotImplementedException();
    }

    public void WriteXml(XmlWriter writer)
    {
      throw new NotImplementedException();
    }

    #endregion IXmlSerializable Members
  }
}
