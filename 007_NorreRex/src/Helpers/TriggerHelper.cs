using System;
using System.Collections.Generic;
using System.Linq;
using NorreRex.Objects;
using System.Collections;
using NorreRex.Interfaces.Actions;
using NorreRex.Interfaces;
using NorreRex.Handlers;

namespace NorreRex.Helpers
{
    /// <summary>
    /// Evaluates question triggers and finds or creates the QuestionAction that carries a trigger's
    /// question types.
    /// </summary>
    public static class TriggerHelper
    {

        /// <summary>
        /// Needs an exact runtime type match; subclasses of _actionType do not count.
        /// </summary>
        public static bool TriggerContainsActionType(BiomeTrigger _trigger, Type _actionType)
        {
            foreach (IAction action in _trigger.Actions)
            {
                if (action.GetType() == _actionType)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Date and time answers become formatted strings so conditions compare only the date part
        /// or only the time part. Any failure, such as a value that is not a DateTime, returns the
        /// value unchanged.
        /// </summary>
        private static object TrimValue(object _val, BiomeDataType _dataType)
        {
            try
            {
                if (_val != null)
                {
                    if (_dataType.InputMethod  is Objects.InputMethods.DateInputMethod)
                    {
                        return DateTimeHelper.GetDateOnlyFormatted((DateTime)_val);
                       
                    }
                    else if (_dataType.InputMethod  is Objects.InputMethods.TimeInputMethod)
                    {
                        return DateTimeHelper.GetTimeOnlyFormatted((DateTime)_val);

                    }
                }
            }
            catch { }

            return _val;
        }


        public static List<object> GetTrimmedValues(Question _aqQuestion, QuestionType _questionType)
        {
            List<object> lAnswers = new List<object>();

            foreach (Answer answer in _aqQuestion.Answers.Values)
            {
                lAnswers.Add(TrimValue(answer.Value, _questionType.BiomeDataType));
            }

            return lAnswers;
        }

        /// <summary>
        /// Every action is cast to AbstractAction, so an action of another type throws here.
        /// Inactive actions are left out and the rest come back in sequence order.
        /// </summary>
        public static IOrderedEnumerable<IAction> GetActiveTriggerActions(BiomeTrigger _trigger, Question _aqQuestion, QuestionType _questionType, IDocument _document, IDocumentType _docType, BONHandler _bonHandler)
        {
            List<IAction> iActions = new List<IAction>();

            if (_trigger.Active && _trigger.AreConditionsSatisfied(GetTrimmedValues(_aqQuestion, _questionType), _document, _docType, _bonHandler))
            {
                foreach (AbstractAction action in _trigger.Actions)
                {
                    if (action.Active == true)
                    {
                        iActions.Add(action);
                    }
                }
            }

            return ListHelper.GetListSortedBySequence(iActions);
        }

        //DYNGEN14020 Returns true if the trigger has conditions and they are satisfied by the attached document. IMPORTANT - each Question type which needs to be checked
        // which has an input type of validated, boolean, checkbox or range or where there is something written to the to test string field, needs to be inspected in this function.
        //this function determines what trimming to do on the answer. NOTE - trimming shouldnt need to be targeted. A lot of questions will need to be tested for this.

        public static bool AreTriggerQuestionsActive(BiomeTrigger _trigger, Question _aqQuestion, QuestionType _questionType, ref BiomeDictionary<QuestionType> _questionTypeDelta, IDocument _document, IDocumentType _docType, BONHandler _bonHandler)
        {
            return AreTriggerQuestionsActive(_trigger, (IList)GetTrimmedValues(_aqQuestion, _questionType), ref _questionTypeDelta, _document, _docType, _bonHandler);
        }

        /// <summary>
        /// Question types from active QuestionActions are added to the caller's delta before the
        /// conditions are checked, so the delta grows even when this returns false. A trigger with
        /// no such types always returns false.
        /// </summary>
        public static bool AreTriggerQuestionsActive(BiomeTrigger _trigger, IList _lAnswerValues, ref BiomeDictionary<QuestionType> _questionTypeDelta, IDocument _document, IDocumentType _docType, BONHandler _bonHandler)
        {
            //DYNGEN-35720 Get the questions from the trigger first, as some of them may allow settings to change based on condition checks performed in AreConditionsSatisfied
            foreach (IAction action in _trigger.Actions)
            {
                if (action is QuestionAction && (((QuestionAction)action).Active == true))
                {
                    _questionTypeDelta.AddRange((((QuestionAction)action).QuestionTypes));
                }
            }


            if (_questionTypeDelta.Count > 0 && _trigger.Active && _trigger.AreConditionsSatisfied(_lAnswerValues, _document, _docType, _bonHandler))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Returns the action's own dictionary, so changes to it change the trigger. Only the first
        /// QuestionAction is used.
        /// </summary>
        public static BiomeDictionary<QuestionType> GetTriggerQuestions(BiomeTrigger _trigger)
        {
            BiomeDictionary<QuestionType> _questionTypeDelta = new BiomeDictionary<QuestionType>();
            QuestionAction qaQuestions = GetTriggerQuestionAction(_trigger);
            if (qaQuestions != null)
            {
                _questionTypeDelta = qaQuestions.QuestionTypes;
            }
            return _questionTypeDelta;
        }

        public static QuestionAction GetTriggerQuestionAction(BiomeTrigger _trigger)
        {
            foreach (IAction action in _trigger.Actions)
            {
                if (action is QuestionAction)
                {
                    //this is the first one we've found. Return it.
                    return (QuestionAction)action as QuestionAction;
                }
            }
            return null;
        }

        /// <summary>
        /// Attaches the new action to the trigger, so repeated calls return the same instance.
        /// </summary>
        public static QuestionAction GetTriggerQuestionActionCreateIfNull(BiomeTrigger _trigger)
        {
            QuestionAction _act = GetTriggerQuestionAction(_trigger);
            if (_act == null)
            {
                _act = new QuestionAction();
                _act.ParentObjectGuid = _trigger.Guid;
                _trigger.Actions.Add(_act);
            }
            return _act;
        }
    }
}
