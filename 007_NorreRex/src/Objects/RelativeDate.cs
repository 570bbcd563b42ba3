/*
 * Describes a date as a reference point (today, now, tomorrow or yesterday) plus an offset in
 * days, hours and minutes. It computes the resulting DateTime on demand and round-trips its five
 * settings through a QueuedObject.
 */
using System;
using NorreRex.Enums;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
	
	public class RelativeDate : IQueueSerializable, ICalculatedValue<DateTime?>, ICalcuatedValue
	{
		
		public RelativeDateEnum ReferenceDate { get; set;}
		public Operators Operator { get; set;}
		public int Days { get; set;}
		public int Hours { get; set;}
		public int Minutes { get; set;}
		
		public RelativeDate()
		{}
		
		public  NorreRex.Objects.QueuedObject GetQueuedObject ()
		{
			NorreRex.Objects.QueuedObject _queuedObject = new NorreRex.Objects.QueuedObject ();
			
			_queuedObject.SetTypeName (this.GetType ());
			
			_queuedObject.Add("ReferenceDate", this.ReferenceDate);
			_queuedObject.Add("Operator", this.Operator);
			_queuedObject.Add("Days", this.Days);
			_queuedObject.Add("Hours", this.Hours);
			_queuedObject.Add("Minutes", this.Minutes);
			
			return _queuedObject;
		}
		
		public  void LoadFromQueuedObject (NorreRex.Objects.QueuedObject _queuedObject)
		{
			this.ReferenceDate = _queuedObject.GetEnum<RelativeDateEnum>("ReferenceDate");
			this.Operator = _queuedObject.GetEnum<Operators>("Operator");
			this.Days = _queuedObject.GetInt("Days");
			this.Hours = _queuedObject.GetInt("Hours");
			this.Minutes = _queuedObject.GetInt("Minutes");
		}
		
		#region ICalculatedValue Members
		public DateTime? GetTypedCalculatedValue ()
		{
			DateTime? retVal = null;
			// Today, Tomorrow and Yesterday start at midnight, while Now keeps the current time of
			// day. Any other ReferenceDate leaves retVal null, and the offset is then skipped.
			switch (ReferenceDate)
			{
			case RelativeDateEnum.Today: retVal = DateTime.Today; break;
			case RelativeDateEnum.Now: retVal = DateTime.Now; break;
			case RelativeDateEnum.Tomorrow: retVal = DateTime.Today.AddDays(1); break;
			case RelativeDateEnum.Yesterday: retVal = DateTime.Today.AddDays(-1); break;
			}
			if (retVal.HasValue)
				retVal = retVal.Value.Add (new TimeSpan (Days, Hours, Minutes, 0));

			return retVal;
		}
		
		/// <summary>
		/// Explicit implementation of the untyped interface. The nullable result is boxed, so a
		/// null result stays a null reference.
		/// </summary>
		object ICalcuatedValue.GetCalculatedValue ()
		{
			return GetTypedCalculatedValue();
		}
		#endregion
	}
}
