/*
 * Combines child conditions into one condition, so collections can nest into a tree of boolean
 * expressions. Evaluation folds each child's result from left to right with one operator for the
 * whole collection, and may then negate the result. Both evaluation overloads use the same fold.
 * ToConditionString renders the tree as text, wrapping nested collections in parentheses. The
 * queued form stores the negation flag, the operator and the child list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Timers;
using System.Linq;
using System.Text;
using NorreRex.Enums;
using NorreRex.Interfaces;
using NorreRex.Helpers;
using NorreRex.Objects.Constants;

namespace NorreRex.Objects
{
    [Serializable]
    public class ConditionCollection : List<ICondition>, ICondition, IQueueSerializable
    {
        /// <summary>
        /// And is the default, so a new collection requires every child to hold.
        /// </summary>
        public ConditionCollection()
        {
            BooleanOperator = BooleanOperators.And;
        }


        public bool IsConditionNot          { get; set; }
        public BooleanOperators BooleanOperator { get; set; }

        /// <summary>
        /// Seeds the result with the first child, then merges each later child: And and Nand use
        /// &amp;, Or and Nor use |, and any other operator keeps the value reached so far. Nand and
        /// Nor are not inverted here; only IsConditionNot negates. Every child is evaluated, with
        /// no short-circuit. Example: children true, false, true under Or give true, and false once
        /// IsConditionNot is set.
        /// </summary>
        public bool IsConditionSatisfied(IList _values, IDocument _document)
        {
            bool?                   result          = null;

            foreach (ICondition condition in this)
            {
                bool tmp = condition.IsConditionSatisfied(_values, _document);

                if (result == null)
                {
                    result = tmp;
                }
                else
                {
                    if (BooleanOperator == BooleanOperators.And || BooleanOperator == BooleanOperators.Nand)
                    {
                        result = result & tmp;
                    }
                    else if (BooleanOperator == BooleanOperators.Or || BooleanOperator == BooleanOperators.Nor)
                    {
                        result = result | tmp;
                    }
                }
            }

            // An empty collection yields false, whatever IsConditionNot says.
            if (result == null)
            {
                return false;
            }

            if (IsConditionNot)
            {
                return !result.Value;
            }
            return result.Value;
        }

        /// <summary>
        /// Same fold as the overload above, but each child receives the document type instead of
        /// the value list.
        /// </summary>
        public bool IsConditionSatisfied(IDocumentType _documentType, IDocument _document)
        {
            bool?                   result          = null;

            foreach (ICondition condition in this)
            {
                bool tmp = condition.IsConditionSatisfied(_documentType, _document);

                if (result == null)
                {
                    result = tmp;
                }
                else
                {
                    if (BooleanOperator == BooleanOperators.And || BooleanOperator == BooleanOperators.Nand)
                    {
                        result = result & tmp;
                    }
                    else if (BooleanOperator == BooleanOperators.Or || BooleanOperator == BooleanOperators.Nor)
                    {
                        result = result | tmp;
                    }
                }
            }

            if (result == null)
            {
                return false;
            }

            if (IsConditionNot)
            {
                return !result.Value;
            }
            return result.Value;
        }

        public Type ConditionTarget
        {
            get;
            set;
        }

        public Guid? ConditionTargetGuid
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public FilterOperator Operator
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// The children are written as a list under InternalConditions; ConditionTarget is not
        /// written.
        /// </summary>
        public QueuedObject GetQueuedObject()
        {
            var qo = new QueuedObject();
            qo.SetTypeName(GetType());
            qo.Add("IsConditionNot",    IsConditionNot);
            qo.Add("BooleanOperator",   BooleanOperator);
            qo.AddList("InternalConditions", this);

            return qo;
        }

        /// <summary>
        /// Clears the existing children before adding the loaded ones, so loading replaces the
        /// contents rather than appending to them.
        /// </summary>
        public void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            BooleanOperator = queuedObject.GetEnum<BooleanOperators>("BooleanOperator");
            var conditions  = queuedObject.GetList<ICondition>("InternalConditions");
            IsConditionNot  = queuedObject.GetBool("IsConditionNot");
            Clear();
            foreach (var condition in conditions)
            {
                Add(condition);
            }
        }

        /// <summary>
        /// Appends each child's text followed by the operator, and records in firstNonEmpty where
        /// the last child's text ends so the trailing operator can be cut off. Example, if the
        /// operator text is "op" and the children are x and y: the builder holds "x op y op " and
        /// firstNonEmpty is 6, so "x op y" is returned. With IsConditionNot set, "!(" goes in
        /// front, the end shifts to 8, ")" is inserted there, and taking 9 characters gives "!(x op
        /// y)".
        /// </summary>
        public string ToConditionString(BiomeDictionary<QuestionType> _allQuestionTypes)
        {
            StringBuilder sb = new StringBuilder();
            int firstNonEmpty = 0;

            foreach (ICondition condition in this)
            {
                if (condition is ConditionCollection)
                {
                    sb.Append("(");
                }
                
                sb.Append(condition.ToConditionString(_allQuestionTypes));

                if (condition is ConditionCollection)
                {
                    sb.Append(")");
                }

                firstNonEmpty = sb.Length;
                
                sb.Append(" ");
                sb.Append(OperatorHelper.ToString(BooleanOperator));
                sb.Append(" ");
            }

            // For an empty collection firstNonEmpty stays 0 and the empty builder is returned.
            if (firstNonEmpty > 0)
            {

                if (IsConditionNot)
                {
                    sb.Insert(0, "!(");
                    firstNonEmpty += 2;

                    sb.Insert(firstNonEmpty, ")");
                    ++firstNonEmpty;
                }

                return sb.ToString(0, firstNonEmpty);
            }

            return sb.ToString();
        }


        public void AddConstantValue(object _o)
        {
            throw new NotImplementedException();
        }

        public void SetConstantValues(object _o)
        {
            throw new NotImplementedException();
        }

        public List<object> GetConstantValues()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Always reads as an empty string and discards assignments.
        /// </summary>
        public string Format
        {
            get { return ""; }
            set { }
        }

        
    }
}
