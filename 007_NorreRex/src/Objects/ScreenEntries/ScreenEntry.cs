/*
 * Base screen entry that holds an entry type and optional text, saves both to a QueuedObject after
 * the base fields and reads them back under the same keys, and builds the label shown for the
 * entry. The XmlInclude attributes let the XML serializer recognise the five listed subclasses
 * wherever a ScreenEntry is expected.
 */
using NorreRex.Enums;
using NorreRex.Interfaces;
using System;
using System.Xml.Serialization;

namespace NorreRex.Objects.ScreenEntries
{
  [Serializable]
  [XmlInclude(typeof(ScreenEntryCreateAsset))]
  [XmlInclude(typeof(ScreenEntryExecutable))]
  [XmlInclude(typeof(ScreenEntryString))]
  [XmlInclude(typeof(ScreenEntryGuid))]
  [XmlInclude(typeof(ScreenEntryQuery))]
  [XmlRoot(Namespace = "http://melvedex.com/")]
  public class ScreenEntry : AbstractObject, IQueueSerializable
  {
    public string EntryType { get; set; }
    public string Text { get; set; }

    #region IQueueSerializable Members

    public virtual QueuedObject GetQueuedObject()
    {
      QueuedObject queuedObject = base.GetQueuedObject();
      // Uses the runtime type, so a subclass that relies on this method is still recorded under
      // its own type name.
      queuedObject.SetTypeName(GetType());
      queuedObject.Add("EntryType", EntryType);
      queuedObject.Add("Text", Text);
      return queuedObject;
    }

    public virtual void LoadFromQueuedObject(QueuedObject queuedObject)
    {
      base.LoadFromQueuedObject(queuedObject);
      EntryType = queuedObject.GetString("EntryType");
      Text = queuedObject.GetString("Text");
    }

    #endregion IQueueSerializable Members

    #region General Functions

    //This function is the main function that returns the "tag" that appears in admin for the ScreenEntry
    public virtual string GetDisplayName()
    {
      if (String.IsNullOrEmpty(Text))
      {
        return ScreenEntryTypes.GetDisplayName(EntryType);
      }
      // With text, the label becomes "<type name> (<text>)", and every CRLF in it becomes a pipe
      // so the label stays on one line, e.g. text "A\r\nB" gives "<type name> (A|B)".
      return String.Format("{0} ({1})", ScreenEntryTypes.GetDisplayName(EntryType), Text).Replace("\r\n", "|");
    }

    #endregion General Functions
  }
}
