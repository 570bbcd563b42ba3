/*
 * Holds a BON expression string with its property usage and expected result types, raising
 * PropertyChanged when the text changes. GetQueuedObject stores types as portable name strings and
 * LoadFromQueuedObject turns them back into Type objects through TypeFactory. InMemoryReferences
 * is excluded from XML serialization and is not written to the queued object.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Factories;
using System.ComponentModel;
using System.Xml.Serialization;
namespace NorreRex.Objects
{
	[Serializable]
	public class BonExpression : IExpression, IQueueSerializable, INotifyPropertyChanged
	{
		#region Public Properties
		/// <summary>
		/// Gets or sets the expression.
		/// </summary>
		/// <value>The expression.</value>
		private String m_Expression;
		public String Expression
		{
			get { return this.m_Expression; }
			// Only the Expression setter raises PropertyChanged; changing the other properties
			// raises no event.
			set { this.m_Expression = value;
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs("Expression"));
			}
		}


		/// <summary>
		/// Gets or sets a value indicating which type of properties (static/dynamic) can be used in this expression.
		/// </summary>
		/// <value>The property usage</value>
		private PropertyUsage m_PropertyUsage;
		public PropertyUsage PropertyUsage
		{
			get { return this.m_PropertyUsage; }
			set { this.m_PropertyUsage = value; }
		}


		public Type ExpectedDataType { get; set; }

		public List<Type> OptionalExpectedTypes { get; set; }

		[XmlIgnore]
		public Dictionary<String, IBiomeObject> InMemoryReferences { get; set; }
		#endregion
		#region Constructor

		public BonExpression()
		{
			// Starts as an empty string and an empty type list, so ToString and the serializer see
			// non-null values on a fresh instance.
			this.Expression = string.Empty;

			this.OptionalExpectedTypes = new List<Type>();
		}
		#endregion
		#region Overridden Methods
		/// <summary>
		/// Returns a <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
		/// </returns>
		/// <filterpriority>2</filterpriority>
		public override string ToString()
		{
			return this.Expression;
		}
		#endregion

		#region IQueueSerializable Members

		public QueuedObject GetQueuedObject()
		{
			QueuedObject BonExpressionQueuedObject = new QueuedObject();
			BonExpressionQueuedObject.SetTypeName(this.GetType());

			BonExpressionQueuedObject.Add("Expression", this.Expression);

			BonExpressionQueuedObject.Add("PropertyUsage", this.PropertyUsage);

			// Types are stored as portable names rather than Type objects, and
			// LoadFromQueuedObject resolves those names through TypeFactory.
			BonExpressionQueuedObject.Add("ExpectedDataType", TypeHelper.GetPortableTypeName(this.ExpectedDataType));

			// A null list is written as an explicit null entry instead of an empty list.
			if (this.OptionalExpectedTypes == null)
			{
				BonExpressionQueuedObject.Add("OptionalExpectedTypes", (IQueueSerializable)null);
			}
			else
			{
				List<string> listExpectedDataTypeNames = new List<string>();
				foreach (Type type in this.OptionalExpectedTypes)
				{
					listExpectedDataTypeNames.Add(TypeHelper.GetPortableTypeName(type));
				}
				BonExpressionQueuedObject.AddList<string>("OptionalExpectedTypes", listExpectedDataTypeNames);
			}
		  
			return BonExpressionQueuedObject;
		}

		public void LoadFromQueuedObject(QueuedObject _queuedObject)
		{
			this.Expression = _queuedObject.GetString("Expression");

			this.PropertyUsage = _queuedObject.GetObject<PropertyUsage>("PropertyUsage");

			// A missing or empty type name is read back as typeof(object).
			if (string.IsNullOrEmpty(_queuedObject.GetString("ExpectedDataType")))
			{
				this.ExpectedDataType = typeof(object);
			}
			else
			{
				this.ExpectedDataType = TypeFactory.GetType(_queuedObject.GetString("ExpectedDataType"));
			}

			List<string> listTypeNames = _queuedObject.GetList<string>("OptionalExpectedTypes");

			// When no list was stored, the existing list, such as the empty one from the
			// constructor, stays in place.
			if (listTypeNames != null)
			{
				this.OptionalExpectedTypes = new List<Type>();
				foreach (string typeName in listTypeNames)
				{
					this.OptionalExpectedTypes.Add(TypeFactory.GetType(typeName));
				}
			}
		}

		# endregion

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;
		#endregion
	}
}
