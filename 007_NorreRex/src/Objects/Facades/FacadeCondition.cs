/*
 * Carries a trigger in a form that can travel between systems. The constructor flattens a
 * BiomeTrigger into operator text, constant values as strings, and FacadeQuestionTypes built from
 * its question actions. Convert goes the other way: it looks for the FilterOperator whose
 * OperatorHelper text equals Operator, builds a condition on the given question type, and attaches
 * a QuestionAction holding the converted question types.
 */
using System;
using System.Collections.Generic;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Interfaces.Actions;

namespace NorreRex.Objects.Facades {
    /// <summary>
    /// Portable copy of a question type's trigger: the operator of its condition (as OperatorHelper
    /// names it, e.g. "Is Answered"), the values it compares with, and the question types it shows
    /// when it holds.
    /// </summary>
    [Serializable]
    public class FacadeCondition {
        public string Operator { get; set; }
        public List<string> Values { get; set; }
        public List<FacadeQuestionType> QuestionTypes { get; set; }

        public FacadeCondition() {
            Values = new List<string>();
            QuestionTypes = new List<FacadeQuestionType>();
        }

        public FacadeCondition(BiomeTrigger _trigger, IClientDataProvider _dataProvider, FacadeOptions _options)
            : this() {
            // Only the first condition that is not a ConditionCollection is kept and the rest are
            // ignored. If every condition is a collection, Operator stays null and Values stays
            // empty.
            foreach (ICondition condition in _trigger.Conditions) {
                if (condition is ConditionCollection)
                    continue;
                Operator = OperatorHelper.ToString(condition.Operator);
                foreach (object value in condition.GetConstantValues()) {
                    // Using the invariant culture keeps the text independent of locale, so 1.5
                    // becomes "1.5", never "1,5", and the value survives Convert.
                    Values.Add(System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
                }
                break;
            }
            // Actions that are not QuestionActions are dropped. The question types of all
            // QuestionActions end up in this one list.
            foreach (IAction action in _trigger.Actions) {
                QuestionAction questionAction = action as QuestionAction;
                if (questionAction == null)
                    continue;
                foreach (QuestionType qt in questionAction.QuestionTypes.Values) {
                    QuestionTypes.Add(new FacadeQuestionType(qt, _dataProvider, _options));
                }
            }
        }

        /// <summary>
        /// A trigger on _questionType whose condition compares its answers, and whose action shows
        /// the converted question types.
        /// </summary>
        public BiomeTrigger Convert(QuestionType _questionType, IClientDataProvider _dataProvider) {
            BiomeTrigger trigger = new BiomeTrigger();
            trigger.ParentObjectGuid = _questionType.Guid;

            // NotNull is the fallback when no operator's text matches, for example when Operator
            // is null.
            FilterOperator filterOperator = FilterOperator.NotNull;
            foreach (FilterOperator op in Enum.GetValues(typeof(FilterOperator))) {
                if (OperatorHelper.ToString(op) == Operator) {
                    filterOperator = op;
                    break;
                }
            }
            // If no condition can be built for this question type, the trigger has no condition
            // but still gets the action.
            ICondition condition = QuestionHelper.GetNewConditionFromQuestionType(_questionType, filterOperator);
            if (condition != null) {
                foreach (string value in Values) {
                    condition.AddConstantValue(value);
                }
                trigger.Conditions.Add(condition);
            }

            QuestionAction action = new QuestionAction();
            // Parent links run from the question type to the trigger, the trigger to the action,
            // and the action's Guid to each converted question type.
            action.ParentObjectGuid = trigger.Guid;
            foreach (FacadeQuestionType qt in QuestionTypes) {
                action.QuestionTypes.Add(qt.Convert(action.Guid, _dataProvider));
            }
            trigger.Actions.Add(action);
            return trigger;
        }
    }
}
