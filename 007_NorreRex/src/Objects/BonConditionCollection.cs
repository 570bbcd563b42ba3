using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Handlers;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
	/// <summary>
	/// A group of conditions joined by one boolean operator. Because it is itself a BonCondition,
	/// groups can nest. The inherited expressions and operator are not used by evaluation or text
	/// here.
	/// </summary>
	[Serializable]
	public class BonConditionCollection : BonCondition, IList<BonCondition>, IQueueSerializable
	{
		#region Protected/Private Variables
		protected List<BonCondition> m_internalList = null;
		#endregion

		#region Constructor
		public BonConditionCollection()
		{
			// New groups combine with And until told otherwise.
			this.BooleanOperator = BooleanOperators.And;

			this.m_internalList = new List<BonCondition>();
		}
		#endregion
		#region Public Properties

		/// <summary>
		/// Gets or sets the boolean operators.
		/// </summary>
		/// <value>The boolean operators.</value>
		public BooleanOperators BooleanOperator { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [is condition not].
		/// </summary>
		/// <value><c>true</c> if [is condition not]; otherwise, <c>false</c>.</value>
		public bool IsConditionNot { get; set; }


		#endregion

		/// <summary>
		/// Results are folded from the first child onward. Nand and Nor fold exactly like And and
		/// Or; negation comes only from IsConditionNot. Only plain And stops early, so Or, Nand and
		/// Nor evaluate every child. An empty group is true even when IsConditionNot is set.
		/// </summary>
		public override bool IsConditionSatisfied(BONHandler _bonHandler, Dictionary<string, IBiomeObject> _memoryReferences)
		{
			bool? IsConditionSatisfied = null;

			// Loop through each condition in this collection                       
			foreach (BonCondition condition in this)
			{
				// Check if this condition is satisfied
				bool conditionPassed = condition.IsConditionSatisfied(_bonHandler, _memoryReferences);

				// Check this condition against all previous conditions
				if (IsConditionSatisfied == null)
				{
					// Set the condition as satisfied if this is the first test
					IsConditionSatisfied = conditionPassed;
				}
				else if (this.BooleanOperator == BooleanOperators.And || this.BooleanOperator == BooleanOperators.Nand)
				{
					// AND the two results together
					IsConditionSatisfied &= conditionPassed;
				}
				else if (this.BooleanOperator == BooleanOperators.Or || this.BooleanOperator == BooleanOperators.Nor)
				{
					// OR the two results together
					IsConditionSatisfied |= conditionPassed;
				}

				// No point in continued testing if we're AND and we have one failure
				if (this.BooleanOperator == BooleanOperators.And && IsConditionSatisfied == false)
				{
					// Later children are skipped, so any side effects of evaluating them do not
					// happen.
					break;
				}
			}

			// Verify we tested at least one condition
			if (IsConditionSatisfied != null)
			{
				// Check for NOT
				if (this.IsConditionNot == true)
				{
					// Negation is applied once, after all children are combined.
					return !((bool)IsConditionSatisfied);
				}

				return (bool)IsConditionSatisfied;
			}

			// Default return true if no conditions exist
			return true;
		}

        /// <summary>
        /// The base call also writes the inherited BonCondition fields before the group's own keys.
        /// </summary>
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject BonConditionCollectionQueuedObject = base.GetQueuedObject();
            BonConditionCollectionQueuedObject.SetTypeName(this.GetType());

            BonConditionCollectionQueuedObject.Add("IsConditionNot", this.IsConditionNot);

            BonConditionCollectionQueuedObject.AddList<BonCondition>("InternalConditions", this.m_internalList);

            BonConditionCollectionQueuedObject.Add("BooleanOperator", this.BooleanOperator);

            return BonConditionCollectionQueuedObject;
        }

        /// <summary>
        /// Unlike the base class, these keys are read without presence checks.
        /// </summary>
        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);

            this.BooleanOperator = queuedObject.GetEnum<BooleanOperators>("BooleanOperator");

            List<BonCondition> listBonConditions = queuedObject.GetList<BonCondition>("InternalConditions");

            this.IsConditionNot = queuedObject.GetBool("IsConditionNot");

            // Existing children are dropped first, so loading into a reused instance does not
            // append duplicates.
            this.Clear();

            foreach (BonCondition bonCondition in listBonConditions)
            {
                this.Add(bonCondition);
            }
        }

		#region ToString Methods
		/// <summary>
		/// length marks the end of the last child's text, so the trailing " operator " is cut off.
		/// Children "a" and "b" give "a &lt;op&gt; b". With IsConditionNot, "!(" is inserted at 0
		/// and ")" at the shifted end. For example, "a &lt;op&gt; b" of length 8 becomes "!(a
		/// &lt;op&gt; b)" of length 11.
		/// </summary>
		public override string ToConditionString()
		{
			StringBuilder builder = new StringBuilder();

			// Keep track of where we are in the output builder
			int length = 0;

			foreach (BonCondition condition in this)
			{
				// Add an open paren if this is a condition collection
				if (condition is BonConditionCollection)
				{
					builder.Append("(");
				}

				// Insert our condition string
				builder.Append(condition.ToConditionString());

				// Close parenthesis if this was a condition collection
				if (condition is BonConditionCollection)
				{
					builder.Append(")");
				}

				// Save this length in case we have an 'IsConditionNot'
				length = builder.Length;

				// Add our operator
				builder.Append(" ");
				builder.Append(OperatorHelper.ToString(this.BooleanOperator));
				builder.Append(" ");
			}

			// Should we snag anything?
			if (length > 0)
			{
				// Add a NOT portion in if we're a NOT
				if (this.IsConditionNot == true)
				{
					builder.Insert(0, "!(");

					// Make room for our extra text
					length += 2;

					builder.Insert(length, ")");

					// Make room for our extra text
					length += 1;
				}

				// Returns only up to the saved length, dropping the final operator text.
				return builder.ToString(0, length);
			}
			else if (this.m_internalList.Count > 0)
			{
				// There weren't any conditions with text complete
				return builder.ToString();
			}

			// Return 'any' instead of an empty string
			return "Any";
		}
		#endregion

		#region IList and ICollection Members
		/// <summary>
		/// Gets or sets the format.
		/// </summary>
		/// <value>The format.</value>
		public string Format
		{
			// Format always reads as empty, and assignments are discarded.
			get { return ""; }
			set { }
		}

		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
		/// </returns>
		/// <exception cref="T:System.InvalidOperationException">The collection was modified after the enumerator was created. </exception>
		/// <filterpriority>1</filterpriority>
		public IEnumerator<BonCondition> GetEnumerator()
		{
			return m_internalList.GetEnumerator();
		}

		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
		/// </returns>
		/// <exception cref="T:System.InvalidOperationException">The collection was modified after the enumerator was created. </exception>
		/// <filterpriority>1</filterpriority>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		/// <summary>
		/// Adds an item to the <see cref="T:System.Collections.Generic.ICollection`1"/>.
		/// </summary>
		/// <param name="item">The object to add to the <see cref="T:System.Collections.Generic.ICollection`1"/>.</param>
		/// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only.</exception>
		public void Add(BonCondition item)
		{
			m_internalList.Add(item);
		}

		/// <summary>
		/// Removes all items from the <see cref="T:System.Collections.Generic.ICollection`1"/>.
		/// </summary>
		/// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only.</exception>
		public void Clear()
		{
			m_internalList.Clear();
		}

		/// <summary>
		/// Determines whether the <see cref="T:System.Collections.Generic.ICollection`1"/> contains a specific value.
		/// </summary>
		/// <param name="item">The object to locate in the <see cref="T:System.Collections.Generic.ICollection`1"/>.</param>
		/// <returns>
		/// true if <paramref name="item"/> is found in the <see cref="T:System.Collections.Generic.ICollection`1"/>; otherwise, false.
		/// </returns>
		public bool Contains(BonCondition item)
		{
			return m_internalList.Contains(item);
		}

		/// <summary>
		/// Copies to.
		/// </summary>
		/// <param name="array">The array.</param>
		/// <param name="arrayIndex">Index of the array.</param>
		public void CopyTo(BonCondition[] array, int arrayIndex)
		{
			m_internalList.CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// Removes the specified item.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns></returns>
		public bool Remove(BonCondition item)
		{
			return m_internalList.Remove(item);
		}

		/// <summary>
		/// Gets the number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"/>.
		/// </summary>
		/// <returns>
		/// The number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"/>.
		/// </returns>
		public int Count
		{
			get { return m_internalList.Count; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance is read only.
		/// </summary>
		/// <value>
		///     <c>true</c> if this instance is read only; otherwise, <c>false</c>.
		/// </value>
		public bool IsReadOnly { get; private set; }

		/// <summary>
		/// Determines the index of a specific item in the <see cref="T:System.Collections.Generic.IList`1"/>.
		/// </summary>
		/// <param name="item">The object to locate in the <see cref="T:System.Collections.Generic.IList`1"/>.</param>
		/// <returns>
		/// The index of <paramref name="item"/> if found in the list; otherwise, -1.
		/// </returns>
		public int IndexOf(BonCondition item)
		{
			return m_internalList.IndexOf(item);
		}

		/// <summary>
		/// Inserts the specified index.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <param name="item">The item.</param>
		public void Insert(int index, BonCondition item)
		{
			m_internalList.Insert(index, item);
		}

		/// <summary>
		/// Removes at.
		/// </summary>
		/// <param name="index">The index.</param>
		public void RemoveAt(int index)
		{
			m_internalList.RemoveAt(index);
		}

		public BonCondition this[int index]
		{
			get { return m_internalList[index]; }
			set { m_internalList[index] = value; }
		}
		#endregion
	}
}
