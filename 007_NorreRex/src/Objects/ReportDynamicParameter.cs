/*
 * Parameter whose choices come from a request text, with name and value field mappings and the
 * name of a parent parameter it depends on. It round-trips six string properties through a
 * QueuedObject.
 */
using System;
using NorreRex.Interfaces;
using NorreRex.Data;

namespace NorreRex.Objects
{

	public class ReportDynamicParameter : IQueueSerializable
	{
		public string RequestText {get;set;}
		public string NameField {get;set;}
		public string NameFieldMapping {get;set;}
		public string ValueField {get;set;}
		public string ValueFieldMapping {get;set;}
		public string ParentParameterName {get;set;}

		public void InjectDependantValue(string _value)
		{
			this.RequestText = this.RequestText.Replace("@" + this.ParentParameterName, _value);
		}

		public ReportDynamicParameter ()
		{
		}
		
		#region IQueueSerializable implementation
		public  NorreRex.Objects.QueuedObject GetQueuedObject ()
		{
			NorreRex.Objects.QueuedObject _queuedObject = new NorreRex.Objects.QueuedObject();
			
			_queuedObject.SetTypeName(this.GetType());
			
			_queuedObject.Add("RequestText", this.RequestText);
			_queuedObject.Add("NameField", this.NameField);
			_queuedObject.Add("NameFieldMapping", this.NameFieldMapping);
			_queuedObject.Add("ValueField", this.ValueField);
			_queuedObject.Add("ValueFieldMapping", this.ValueFieldMapping);
			_queuedObject.Add("ParentParameterName", this.ParentParameterName);
			
			return _queuedObject;
		}
		
		public  void LoadFromQueuedObject (NorreRex.Objects.QueuedObject _queuedObject)
		{
			this.RequestText = _queuedObject.GetString("RequestText");
			this.NameField = _queuedObject.GetString("NameField");
			this.NameFieldMapping = _queuedObject.GetString("NameFieldMapping");
			this.ValueField = _queuedObject.GetString("ValueField");
			this.ValueFieldMapping = _queuedObject.GetString("ValueFieldMapping");
			this.ParentParameterName = _queuedObject.GetString("ParentParameterName");
		}
		#endregion
	}
}
