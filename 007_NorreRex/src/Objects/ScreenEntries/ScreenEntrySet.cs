using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using NorreRex.Interfaces;

namespace NorreRex.Objects.ScreenEntries
{
    /// <summary>
    /// The entries of a custom home screen, in order (the value of a screen-entry setting).
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://melvedex.com/")]
    public class ScreenEntrySet : IQueueSerializable
    {
        public ScreenEntrySet()
        {
            ScreenEntries = new List<ScreenEntry>();
        }

        public List<ScreenEntry> ScreenEntries { get; set; }

        /// <summary>
        /// Drops the entries whose button the tenant hides (an entry's button is named by its
        /// entry type).
        /// </summary>
        public void FilterOutHiddenScreenEntries(HideButtonSet _hideButtons)
        {
            if (_hideButtons == null) return;
            ScreenEntries.RemoveAll(entry => _hideButtons.ShouldHideButton(entry.EntryType));
        }

        public QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = new QueuedObject();
            queuedObject.SetTypeName(GetType());
            queuedObject.AddList("ScreenEntries", ScreenEntries);
            return queuedObject;
        }

        public void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            ScreenEntries = _queuedObject.GetList<ScreenEntry>("ScreenEntries");
        }
    }
}
