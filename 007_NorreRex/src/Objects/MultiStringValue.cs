/*
 * Wraps a list of strings so it can be queued and enumerated directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// This object is used on the control side to map to the Editor.
    /// </summary>
	public class MultiStringValue : IQueueSerializable, IEnumerable<string>
	{
		public List<String> Values { get; set; }

		#region Constructors
		/// <summary>
		/// Values stays null here, so it must be assigned or loaded before enumerating.
		/// </summary>
		public MultiStringValue()
		{
		}

		public MultiStringValue(IEnumerable<String> _values)
		{
            // Copies the input into a new list, so later changes to the source sequence do not
            // show here.
            this.Values = new List<String>(_values);
		}
		#endregion

		#region IQueueSerializable Members

		public QueuedObject GetQueuedObject()
		{
			QueuedObject qo = new QueuedObject();
			qo.SetTypeName(this.GetType());
			qo.AddList("Values", this.Values);
			return qo;
		}

		public void LoadFromQueuedObject(QueuedObject _queuedObject)
		{
			this.Values = _queuedObject.GetList<String>("Values");
		}

		#endregion

		#region IEnumerable<string> Members

		public IEnumerator<string> GetEnumerator()
		{
			return this.Values.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		/// <summary>
		/// Non-generic enumeration routes through the generic enumerator over Values.
		/// </summary>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		#endregion
	}
}
