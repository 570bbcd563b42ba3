/*
 * Reads, builds, searches and formats questionnaire questions, their answers and the question
 * types that define them. Question types nest in two ways: inside question type groups, and inside
 * the QuestionAction actions of a question type's triggers, which is how child questions hang
 * under a parent. Most search and listing methods walk both kinds of nesting recursively. Several
 * of the listing methods also write IsRootQuestionType and CalculatedParentQuestionType onto the
 * types they visit. Lookups through GetByAlternativeKey use question type Guids, and those indexes
 * are built by ReIndexAlternativeKeys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Enums;
using NorreRex.Interfaces.Actions;
using NorreRex.Objects.InputMethods;
namespace NorreRex.Helpers
{
    public static class QuestionHelper
    {
        /// <summary>
        /// Returned whenever a question has nothing to render, and passed down as the default
        /// format string by the shorter QuestionToString overloads.
        /// </summary>
        private const String STR_RET = "";
        /// <summary>
        /// Each shorter QuestionToString overload fills in one more default and calls the next:
        /// separator ", ", then the STR_RET format, then AnswerValueTypes.Value, ending in the
        /// five-argument version.
        /// </summary>
        public static String QuestionToString(QuestionType _questionType, Question _question, String _separator)
        {
            return QuestionToString(_questionType, _question, _separator, STR_RET);
        }
        public static String QuestionToString(QuestionType _questionType, Question _question, String _separator, String _formatString)
        {
            return QuestionToString(_questionType, _question, _separator, _formatString, AnswerValueTypes.Value);
        }
        public static String GetBONQuestionTypeDisplayName(int _depth, QuestionType _questionType)
        {
            return "     (" + GetBONQuestionTypeVariable(_depth, _questionType) + ") " + _questionType.Name;
        }
        public static String GetBONQuestionTypeVariable(int _depth, QuestionType _questionType)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("@");
            for (int i = 0; i < _depth; i++) sb.Append("pd.");
            sb.Append("Q" + _questionType.SequenceNumber.ToString());
            return sb.ToString();
        }
        /// <summary>
        /// Same layout as GetBONQuestionTypeDisplayName, but for entries that have no QuestionType,
        /// so the caller supplies both the description and the variable part.
        /// </summary>
        public static String GetBONStaticQuestionTypeDisplayName(int _depth, String _description, String _variablePart)
        {
            return "     (" + GetBONStaticQuestionTypeVariable(_depth, _variablePart) + ") " + _description;
        }
        public static String GetBONStaticQuestionTypeVariable(int _depth, String _variablePart)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("@");
            for (int i = 0; i < _depth; i++) sb.Append("pd.");
            sb.Append(_variablePart);
            return sb.ToString();
        }
        /// <summary>
        /// Tries three cases in order. A question with no usable first answer gives STR_RET. A
        /// related-document question gives a count of its answers. Everything else is handed to
        /// QuestionAnswerHelper.AnswersToString with the type's data type.
        /// </summary>
        public static String QuestionToString(QuestionType _questionType, Question _question, String _separator, String _formatString, AnswerValueTypes _valType)
        {
            if (!HasAnswer(_question)) return STR_RET;
            // Only the first answer is examined. A blob value is rendered only when the question's
            // input method is a FileBucketInputMethod; for other input methods, or with no type
            // given, the result is STR_RET.
            if (_question.Answers.First().Value.Value is BlobPointer)
            {
                if (_questionType == null || !(_questionType.BiomeDataType.InputMethod is FileBucketInputMethod)) return STR_RET;
            }
            // Related-document answers are summarised rather than listed. For example, three
            // selected documents give "3 Selected".
            if(_questionType.BiomeDataType.InputMethod is AbstractRelatedDocumentInputMethod)
            {
                return (_question.Answers.Count > 0 ? _question.Answers.Count.ToString() : "None") + " Selected";
            }
            return QuestionAnswerHelper.AnswersToString(_question.Answers, _questionType.BiomeDataType, _separator, _formatString, _valType);
        }
        public static String QuestionToString(QuestionType _questionType, Question _question)
        {
            return QuestionToString(_questionType, _question, ", ");
        }
        /// <summary>
        /// Returns null when the question is null, has no answers, or its first answer holds null
        /// or DBNull; otherwise it returns the raw value of the first entry in the Answers
        /// enumeration.
        /// </summary>
        public static Object GetFirstQuestionAnswerValue(Question _question)
        {
            if (!HasAnswer(_question)) return null;
            return _question.Answers.First().Value.Value;
        }
        /// <summary>
        /// Unlike GetFirstQuestionAnswerValue, this does not check for a null question, and it
        /// returns the first Answer even if that answer's Value is null.
        /// </summary>
        public static Answer GetFirstQuestionAnswer(Question _question)
        {
            if (_question.Answers.Count == 0) return null;
            return _question.Answers.First().Value;
        }
        /// <summary>
        /// Two missing values count as equal, and one missing value counts as unequal. Otherwise
        /// equality is decided by CompareTo returning 0, so an Int32 5 compared with an Int64 5
        /// depends on how Int32.CompareTo handles a boxed long.
        /// </summary>
        public static bool IsFirstAnswerEqual(Question _question, object _compareTo)
        {
            object val = GetFirstQuestionAnswerValue(_question);
            if (val == null && _compareTo == null) return true;
            if (val == null || _compareTo == null) return false;

            // The first answer's value must implement IComparable; a value that does not will make
            // this cast throw InvalidCastException.
            return ((IComparable)val).CompareTo(_compareTo) == 0;
        }        
        /// <summary>
        /// Photo, signature and photo-math input methods always qualify.
        /// ViewedSinglePhotoInputMethod qualifies only when _bInfoPhoto is true.
        /// </summary>
        public static bool IsPhotoQuestion(QuestionType _questionType, bool _bInfoPhoto = false)
        {
            if (_bInfoPhoto && _questionType.BiomeDataType.InputMethod is ViewedSinglePhotoInputMethod) return true;
            if (_questionType.BiomeDataType.InputMethod is AbstractPhotoInputMethod || _questionType.BiomeDataType.InputMethod is AbstractSignatureInputMethod || _questionType.BiomeDataType.InputMethod is PhotoMathInputMethod) return true;
            return false;
        }
        /// <summary>
        /// Covers the same photo, signature and photo-math methods as IsPhotoQuestion and also file
        /// input methods, but does not include ViewedSinglePhotoInputMethod.
        /// </summary>
        public static bool IsBlobQuestion(QuestionType _questionType)
        {
            if (_questionType.BiomeDataType.InputMethod is AbstractPhotoInputMethod ||
                _questionType.BiomeDataType.InputMethod is AbstractSignatureInputMethod ||
                _questionType.BiomeDataType.InputMethod is AbstractFileInputMethod ||
                _questionType.BiomeDataType.InputMethod is PhotoMathInputMethod) return true;
            return false;
        }
        /// <summary>
        /// Only the first answer decides the result. Later answers with values do not count if the
        /// first one holds null or DBNull.
        /// </summary>
        public static bool HasAnswer(Question _aqQuestion)
        {
            if (_aqQuestion != null && _aqQuestion.Answers.Count > 0)
            {
                if (_aqQuestion.Answers.First().Value.Value != null)
                {
                    if (_aqQuestion.Answers.First().Value.Value != DBNull.Value) return true;
                }
            }
            return false;
        }
        /// <summary>
        /// True only when HasAnswer passes and the first answer's value is a BlobPointer.
        /// </summary>
        public static bool HasBlobAnswer(Question _aqQuestion)
        {
            if (HasAnswer(_aqQuestion))
            {
                if (_aqQuestion.Answers.First().Value.Value is BlobPointer) return true;
            }
            return false;
        }
        /// <summary>
        /// Requires AnswerSource to be SetByDefault and the first answer to be non-null. Unlike
        /// HasAnswer, a DBNull first value still counts as answered here.
        /// </summary>
        public static bool HasDefaultAnswer(Question _aqQuestion)
        {
            if (_aqQuestion != null && _aqQuestion.Answers.Count > 0 && _aqQuestion.AnswerSource == AnswerSource.SetByDefault)
            {

                if (_aqQuestion.Answers.First().Value.Value != null)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// This returns whether the question has at least the default number of answers set by default.
        /// Default number of answers is 2.
        /// </summary>
        /// <param name="_aqQuestion"></param>
        /// <returns></returns>
        public static bool HasDefaultAnswers(Question _aqQuestion)
        {
            return HasDefaultAnswers(_aqQuestion, 2);
        }
        /// <summary>
        /// For example, with _nNumAnswers 2, a SetByDefault question with three non-null answers
        /// passes, while one with two answers where one is null fails. A question whose source is
        /// not SetByDefault always fails.
        /// </summary>
        public static bool HasDefaultAnswers(Question _aqQuestion, int _nNumAnswers)
        {
            if (_aqQuestion != null && _aqQuestion.Answers.Count >= _nNumAnswers && _aqQuestion.AnswerSource == AnswerSource.SetByDefault)
            {
                foreach (Answer x in _aqQuestion.Answers.Values)
                {
                    if (x.Value == null) return false; // if it has the correct number of answers and any one is null, return false.
                }
                //Only get here if it has the correct number of answers, and none of them are null.
                return true;
            }
            return false;
        }
        /// <summary>
        /// This returns whether the question has at least the default number of answers.
        /// Default number of answers is 2.
        /// </summary>
        /// <param name="_aqQuestion"></param>
        /// <returns></returns>
        public static bool HasAnswers(Question _aqQuestion)
        {
            return HasAnswers(_aqQuestion, 2);
        }
        /// <summary>
        /// Same count and non-null rule as HasDefaultAnswers, without the answer-source condition.
        /// Here DBNull counts as a value.
        /// </summary>
        public static bool HasAnswers(Question _aqQuestion, int _nNumAnswers)
        {
            if (_aqQuestion != null && _aqQuestion.Answers.Count >= _nNumAnswers)
            {
                foreach (Answer x in _aqQuestion.Answers.Values)
                {
                    if (x.Value == null) return false; // if it has the correct number of answers and any one is null, return false.
                }
                //Only get here if it has the correct number of answers, and none of them are null.

                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true as soon as any question type directly in the group has an answered
        /// question. The lookup relies on _dicQuestions having its alternative key indexed by
        /// QuestionTypeGuid, as ReIndexAlternativeKeys sets up. Nested groups are not searched.
        /// </summary>
        public static bool HasAnswer(QuestionTypeGroup _grpQuestionGroup, BiomeDictionary<Question> _dicQuestions)
        {
            foreach (QuestionType qtChild in _grpQuestionGroup.QuestionTypes.Values)
            {
                Question qChild = _dicQuestions.GetByAlternativeKey(qtChild.Guid);
                if (qChild != null && HasAnswer(qChild))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds the Question from its type, then fills in the creation stamps, and defaults if
        /// requested, through the ref overload.
        /// </summary>
        public static Question CreateQuestion(QuestionType _questionType, bool _bSetDefaults, Guid _currentUser)
        {
            Question ret = new Question(_questionType);
            CreateQuestion(_questionType, _bSetDefaults, _currentUser, ref ret);
            return ret;
        }
        /// <summary>
        /// Creation stamps are always written. Default answers are copied only when _bSetDefaults
        /// is true and the type defines at least one default.
        /// </summary>
        public static void CreateQuestion(QuestionType _questionType, bool _bSetDefaults, Guid _currentUser, ref Question _question)
        {
            CreateQuestion(_questionType.Guid, _currentUser, _questionType.BonIdentifier, ref _question);
            if (_bSetDefaults)
            {
                // Marks the question as SetByDefault and stamps it as modified now in UTC by
                // _currentUser on this device, with no position, so that HasDefaultAnswer and
                // HasDefaultAnswers recognise it.
                if (_questionType.DefaultAnswers.Count > 0)
                {
                    _question.LastModifiedPosition = null;
                    _question.AnswerSource = AnswerSource.SetByDefault;
                    QuestionAnswerHelper.CopyAnswers(_questionType.DefaultAnswers, _question.Answers);
                    _question.LastModifiedBySystemUserGuid = _currentUser;
                    _question.LastModifiedByDeviceId = DeviceHelper.GetDeviceID();
                    _question.LastModifiedDateTime = DateTime.UtcNow;
                }                
            }
        }

        /// <summary>
        /// Writes only the type link, the BON identifier and the creation stamps. Creation time is
        /// taken in UTC and the device comes from DeviceHelper.
        /// </summary>
        public static void CreateQuestion(Guid _questionTypeGuid, Guid _currentUser, string _bonId, ref Question _question)
        {
            _question.QuestionTypeGuid = _questionTypeGuid;
            _question.BonIdentifier = _bonId;
            _question.CreatedDateTime = DateTime.UtcNow;
            _question.CreatedBySystemUserGuid = _currentUser;
            _question.CreatedByDeviceId = DeviceHelper.GetDeviceID();
        }

        /// <summary>
        /// Both branches build the same Question carrying only the type Guid, with no creation
        /// stamps and no default answers.
        /// </summary>
        public static Question CreateQuestion(IDocument _doc, Guid _questionTypeGuid)
        {
            if (_doc is Form)
            {
                return new Question() { QuestionTypeGuid = _questionTypeGuid };
            }
            else
            {
                return new Question() { QuestionTypeGuid = _questionTypeGuid };
            }
        }

        /// <summary>
        /// Looks in the container's direct question types first, then in each group's types. Each
        /// of those searches also descends into QuestionAction children through the private
        /// overload.
        /// </summary>
        public static QuestionType FindQuestionType(IQuestionTypeContainer _cont, Guid _questionGuid)
        {
            QuestionType qt = null;
            if (FindQuestionType(_cont.QuestionTypes, _questionGuid, ref qt)) return qt;
            foreach (QuestionTypeGroup qg in _cont.QuestionTypeGroups.Values)
            {
                if (FindQuestionType(qg.QuestionTypes, _questionGuid, ref qt)) return qt;
            }
            return null;
        }
        /// <summary>
        /// Find Question Type by name, ignoring case.
        /// </summary>
        public static QuestionType FindQuestionType(this IQuestionTypeContainer _questionTypeContainer, string _questionName)
        {
            // Searches AllQuestionTypes rather than QuestionTypes, so the match can come from
            // anywhere that property covers.
            return FindQuestionType(_questionTypeContainer.AllQuestionTypes, _questionName);
        }

        /// <summary>
        /// Find Question Type by name, ignoring case.
        /// </summary>
        public static QuestionType FindQuestionType(BiomeDictionary<QuestionType> _questionTypes, string _questionName)
        {
            // Returns the first case-insensitive name match in enumeration order. When two types
            // share a name, only that first one is returned.
            QuestionType qt = null;
            foreach (KeyValuePair<Guid, QuestionType> kvp in _questionTypes)
            {
                QuestionType qtChild = kvp.Value;
                if (qtChild.Name.Equals(_questionName, StringComparison.OrdinalIgnoreCase))
                {
                    qt = qtChild;
                    break;
                }
            }
            return qt;
        }

        /// <summary>
        /// Starts from the container's direct QuestionTypes only; groups are not searched here.
        /// </summary>
        public static QuestionType FindQuestionTypeByBONIdentifier(this IQuestionTypeContainer _questionTypeContainer, string _bonIdentifier)
        {
            return FindQuestionTypeByBONIdentifier(_questionTypeContainer.QuestionTypes, _bonIdentifier);
        }
        /// <summary>
        /// Returns null if no type carries the identifier, if no question of that type exists, or
        /// if the question has no usable first answer.
        /// </summary>
        public static Object FindQuestionAnswerValueByBONIdentifier(IQuestionTypeContainer _questionTypeContainer, IQuestionContainer _questionContainer, string _bonIdentifier)
        {
            QuestionType qt = FindQuestionTypeByBONIdentifier(_questionTypeContainer, _bonIdentifier);
            if (qt == null) return null;
            return GetFirstQuestionAnswerValue(FindQuestionByType(_questionContainer.Questions, qt.Guid));
        }

        /// <summary>
        /// Does nothing when either the type or the question cannot be found. Otherwise every
        /// existing answer is replaced by a single new answer holding _value.
        /// </summary>
        public static void SetQuestionAnswerValueByBONIdentifier(IQuestionTypeContainer _questionTypeContainer, IQuestionContainer _questionContainer, string _bonIdentifier, Object _value)
        {
            QuestionType qt = FindQuestionTypeByBONIdentifier(_questionTypeContainer, _bonIdentifier);
            if (qt == null) return;
            Question q = FindQuestionByType(_questionContainer.Questions, qt.Guid);
            if (q == null) return;
            q.Answers.Clear();
            QuestionAnswerHelper.CreateAnswerAndAddtoQuestion(q, _value);
        }

        /// <summary>
        /// Matching ignores case, and the direct types are scanned before anything nested. Only if
        /// none matches are the QuestionAction children searched, recursively, in type, trigger and
        /// action order. Active flags are not checked anywhere in this search.
        /// </summary>
        public static QuestionType FindQuestionTypeByBONIdentifier(BiomeDictionary<QuestionType> _questionTypes, string _bonIdentifier)
        {
            QuestionType qt = null;
            foreach (KeyValuePair<Guid, QuestionType> kvp in _questionTypes)
            {
                QuestionType qtChild = kvp.Value;
                if (qtChild.BonIdentifier.Equals(_bonIdentifier, StringComparison.OrdinalIgnoreCase))
                {
                    qt = qtChild;
                    break;
                }
            }
            if (qt == null)
            {
                // Need to search the actions too.
                foreach (QuestionType qtChild in _questionTypes.Values)
                {
                    foreach (BiomeTrigger trig in qtChild.Triggers.Values)
                    {
                        foreach (IAction act in trig.Actions)
                        {
                            if (act is QuestionAction)
                            {
                                // Only the action's direct QuestionTypes are searched; question
                                // type groups inside the action are not.
                                qt = FindQuestionTypeByBONIdentifier((act as QuestionAction).QuestionTypes, _bonIdentifier);
                                if (qt != null) return qt;
                            }
                        }
                    }
                }
            }
            return qt;
        }
        /// <summary>
        /// Tries a direct key lookup first. On a miss it recurses through every QuestionAction
        /// under these types, reusing the public container overload, so both groups and deeper
        /// actions are covered. Returns true and sets the ref output on the first hit.
        /// </summary>
        private static bool FindQuestionType(BiomeDictionary<QuestionType> _questionTypes, Guid _questionGuid, ref QuestionType _questionTypeOutput)
        {
            if (_questionTypes.ContainsKey(_questionGuid))
            {
                _questionTypeOutput = _questionTypes[_questionGuid];
                return true;
            }
            else
            {
                foreach (QuestionType qt in _questionTypes.Values)
                {
                    foreach (BiomeTrigger trig in qt.Triggers.Values)
                    {
                        foreach (IAction act in trig.Actions)
                        {
                            if (act is QuestionAction)
                            {
                                // Assumes every QuestionAction is also an IQuestionTypeContainer,
                                // which the as-cast depends on.
                                _questionTypeOutput = FindQuestionType(act as IQuestionTypeContainer, _questionGuid);
                                if (_questionTypeOutput != null) return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Types reached through groups are gathered first, then the container's direct types. Both
        /// paths skip inactive types and set the parent and root markers on every type they return.
        /// </summary>
        public static BiomeDictionary<QuestionType> GetAllQuestionTypes(IQuestionTypeContainer _questionContainer, Guid? _parentQuestionType = null)
        {
            BiomeDictionary<QuestionType> qts = new BiomeDictionary<QuestionType>();
            // RecursiveGetQuestionTypes skips inactive triggers and follows only QuestionAction
            // actions. The direct-type path below checks neither trigger activity nor the kind of
            // action beyond IQuestionTypeContainer.
            qts.AddRange(RecursiveGetQuestionTypes(_questionContainer.QuestionTypeGroups, _parentQuestionType));
            qts.AddRange(GetAllQuestionTypes(_questionContainer.QuestionTypes, _parentQuestionType));
            return qts;
        }

        /// <summary>
        /// Sets CalculatedParentQuestionType on each active type it visits. With no parent it also
        /// marks the type as root, but IsRootQuestionType is never set back to false here.
        /// </summary>
        public static BiomeDictionary<QuestionType> GetAllQuestionTypes(BiomeDictionary<QuestionType> _questionTypes, Guid? _parentQuestionType = null)
        {
            BiomeDictionary<QuestionType> qts = new BiomeDictionary<QuestionType>();
            foreach (QuestionType qt in _questionTypes.Values)
            {
                if (qt.Active)
                {
                    if (_parentQuestionType == null)
                    {
                        qt.IsRootQuestionType = true;
                    }
                    qt.CalculatedParentQuestionType = _parentQuestionType;
                    qts.Add(qt);
                    
                    foreach (BiomeTrigger trig in qt.Triggers.Values)
                    {
                        foreach (IAction act in trig.Actions)
                        {
                            // Actions that are AbstractObjects and inactive are skipped. Actions
                            // that are not AbstractObjects are never filtered by activity.
                            if (act is AbstractObject && !((AbstractObject)act).Active) continue;
                            if (act is IQuestionTypeContainer)
                            {
                                // Recurses through the container overload, so the action's own
                                // groups and types are collected with this question type as their
                                // calculated parent.
                                qts.AddRange(GetAllQuestionTypes(act as IQuestionTypeContainer, qt.Guid));
                            }
                        }
                    }
                    
                }
            }
            return qts;
        }

        /// <summary>
        /// Produces a depth-first list in which groups and types are interleaved by sequence and
        /// each type is immediately followed by its trigger children. For example, Q1 with a child
        /// C1, then Q2, gives Q1, C1, Q2. Inactive groups, types, triggers and actions are left out
        /// together with everything under them.
        /// </summary>
        public static List<QuestionType> GetAllQuestionTypesOrderedByQuestionNumber(IQuestionTypeContainer _questionTypeContainer)
        {
            List<QuestionType> outputQuestionTypes = new List<QuestionType>();

            //Find all question types within this container, including question types nested inside of a Question Type Group
            foreach (ISequenceObject obj in ListHelper.GetListSortedBySequence<QuestionTypeGroup, QuestionType>(_questionTypeContainer.QuestionTypeGroups, _questionTypeContainer.QuestionTypes))
            {
                if(obj is QuestionTypeGroup)
                {
                    QuestionTypeGroup qtg = obj as QuestionTypeGroup;
                    if (!qtg.Active)
                        continue;
                    // A group contributes its own ordered contents in place; the group itself is
                    // not added.
                    outputQuestionTypes.AddRange(GetAllQuestionTypesOrderedByQuestionNumber(qtg));
                }
                else if(obj is QuestionType)
                {
                    QuestionType questiontype = obj as QuestionType;
                    if (!questiontype.Active)
                        continue;
                    
                    outputQuestionTypes.Add(questiontype);

                    foreach (BiomeTrigger trig in questiontype.Triggers.Values)
                    {
                        if (!trig.Active)
                            continue;

                        foreach (IAction act in trig.Actions)
                        {
                            if (act is AbstractObject && !((AbstractObject)act).Active) 
                                continue;
                            
                            if (act is IQuestionTypeContainer)
                            {
                                // Children are appended right after their parent, before the next
                                // sibling in sequence order.
                                outputQuestionTypes.AddRange(GetAllQuestionTypesOrderedByQuestionNumber(act as IQuestionTypeContainer));
                            }
                        }
                    }
                }
            }
            
            return outputQuestionTypes;
        }
        /// <summary>
        /// Marks the container's direct types and the types in all nested groups as root. Types
        /// inside trigger actions are not visited, and no flag is cleared.
        /// </summary>
        public static void CalculateRootQuestionTypes(IQuestionTypeContainer _questionTypeContainer)
        {
            foreach (QuestionType qt in _questionTypeContainer.QuestionTypes.Values)
            {
                qt.IsRootQuestionType = true;
            }
            foreach (QuestionTypeGroup qtg in _questionTypeContainer.QuestionTypeGroups.Values)
            {
                CalculateRootQuestionTypes(qtg);
            }
        }
        /// <summary>
        /// Groups pass _parentQuestionType through unchanged, so a group never becomes a parent.
        /// Only question types inside it do.
        /// </summary>
        private static IEnumerable<QuestionType> RecursiveGetQuestionTypes(BiomeDictionary<QuestionTypeGroup> _questionTypeGroups, Guid? _parentQuestionType = null)
        {
            List<QuestionType> ret = new List<QuestionType>();
            foreach (QuestionTypeGroup child in _questionTypeGroups.Values)
            {
                if (child.Active)
                {
                    ret.AddRange(RecursiveGetQuestionTypes(child.QuestionTypeGroups, _parentQuestionType));
                    ret.AddRange(RecursiveGetQuestionTypes(child.QuestionTypes, _parentQuestionType));
                }
            }
            return ret;
        }

        // Does not return inactive question types or actions.
        private static IEnumerable<QuestionType> RecursiveGetQuestionTypes(BiomeDictionary<QuestionType> _questions, Guid? _parentQuestionType = null)
        {
            // Each active type is added and then immediately followed by the types from its active
            // triggers' active QuestionActions, with this type's Guid as their calculated parent.
            List<QuestionType> ret = new List<QuestionType>();
            foreach (QuestionType child in _questions.Values)
            {
                if (child.Active)
                {
                    if (_parentQuestionType == null)
                    {
                        child.IsRootQuestionType = true;
                    }
                    child.CalculatedParentQuestionType = _parentQuestionType;
                    ret.Add(child);
                    if (child.Triggers.Count > 0)
                    {
                        // Goes through GetList() rather than Values, so trigger order follows
                        // whatever ordering that method supplies.
                        foreach (BiomeTrigger trig in child.Triggers.GetList())
                        {
                            if (trig.Active)
                            {
                                foreach (IAction act in trig.Actions)
                                {
                                    QuestionAction questionAction = act as QuestionAction;
                                    if (questionAction != null && questionAction.Active)
                                    {
                                        ret.AddRange(RecursiveGetQuestionTypes(questionAction.QuestionTypeGroups, child.Guid));
                                        ret.AddRange(RecursiveGetQuestionTypes(questionAction.QuestionTypes, child.Guid));
                                    }
                                }
                            }
                        }
                    }
                }
               
            }
            return ret;
        }
        /// <summary>
        /// This returns all top level questions, as well as any child questions deeply nested in questions.
        /// </summary>
        public static BiomeDictionary<Question> GetAllQuestions(IQuestionContainer _cont)
        {
            // Returns a flat dictionary of every question and its descendants, parents ahead of
            // their children.
            BiomeDictionary<Question> qs = new BiomeDictionary<Question>();
            GetAllQuestions(_cont.Questions, ref qs);
            return qs;
        }
        /// <summary>
        /// Adds each question before recursing into it, and follows ChildQuestions only when it is
        /// non-null.
        /// </summary>
        private static void GetAllQuestions(BiomeDictionary<Question> _dicQuestions, ref BiomeDictionary<Question> _dicOutput)
        {
            foreach (Question q in _dicQuestions.Values)
            {
                _dicOutput.Add(q);
                BiomeDictionary<Question> children = q.ChildQuestions;
                if (children != null)
                {
                    GetAllQuestions(children, ref _dicOutput);
                }
            }
        }
        /// <summary>
        /// Builds the complete type dictionary on every call, which also rewrites the root and
        /// parent markers. Any failure, including a missing or inactive type, is caught and
        /// returned as null.
        /// </summary>
        public static QuestionType GetQuestionType(IDocumentType _docType, Guid _questionTypeGuid)
        {
            try
            {
                BiomeDictionary<QuestionType> qts = GetAllQuestionTypes(_docType);
                return qts[_questionTypeGuid];
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Searches depth-first and pre-order: a question is checked before its children, and the
        /// children before the next sibling. Returns the first question of the type, or null.
        /// </summary>
        public static Question FindQuestionByType(BiomeDictionary<Question> _questions, Guid _questionTypeGuid)
        {
            foreach (Question q in _questions.Values)
            {
                if (q.QuestionTypeGuid == _questionTypeGuid)
                {
                    return q;
                }
                Question child = FindQuestionByType(q.ChildQuestions, _questionTypeGuid);
                if (child != null) return child;
            }
            return null;
        }

        /// <summary>
        /// Find Question by the name of its question type, ignoring case.
        /// </summary>
        public static Question FindQuestionByName(BiomeDictionary<Question> _questions, BiomeDictionary<QuestionType> _questionTypes, string _name)
        {
            // Returns null when no type has the name; the name match ignores case.
            QuestionType qt = FindQuestionType(_questionTypes, _name);
            if (qt != null) return FindQuestionByType(_questions, qt.Guid);
            return null;
        }
        /// <summary>
        /// The type is found by BON identifier, ignoring case and including types nested in
        /// actions; the question is then found depth-first by that type's Guid.
        /// </summary>
        public static Question FindQuestionByBONIdentifier(BiomeDictionary<Question> _questions, BiomeDictionary<QuestionType> _questionTypes, string _bonIdentifier)
        {
            QuestionType qt = FindQuestionTypeByBONIdentifier(_questionTypes, _bonIdentifier);
            if (qt == null) return null;
            return FindQuestionByType(_questions, qt.Guid);
        }
        /// <summary>
        /// Climbs ParentObjectGuid links until it reaches a container that is an IDocumentType. The
        /// current Guid is tried as a container, then as a trigger, then as a question type, and a
        /// failed climb along one map falls through to the next. Returns null when the Guid is in
        /// none of them.
        /// </summary>
        public static IDocumentType GetRootDocumentType(BiomeDictionary<IQuestionTypeContainer> _allQuestionTypeContainers, BiomeDictionary<BiomeTrigger> _allTriggers, BiomeDictionary<QuestionType> _allQuestionTypes, Guid? _directParentGuid)
        {
            if (_allQuestionTypeContainers.ContainsKey(_directParentGuid))
            {
                IQuestionTypeContainer qtc = _allQuestionTypeContainers[_directParentGuid];
                if (qtc is IDocumentType) return qtc as IDocumentType;
                // A non-document container, such as a group or an action, continues the climb from
                // its own parent.
                IDocumentType dt = QuestionHelper.GetRootDocumentType(_allQuestionTypeContainers, _allTriggers, _allQuestionTypes, qtc.ParentObjectGuid);
                if (dt != null) return dt;                
            }
            if (_allTriggers.ContainsKey(_directParentGuid))
            {
                BiomeTrigger trig = _allTriggers[_directParentGuid];
                IDocumentType dt = QuestionHelper.GetRootDocumentType(_allQuestionTypeContainers, _allTriggers, _allQuestionTypes, trig.ParentObjectGuid);
                if (dt != null) return dt;
            }
            if (_allQuestionTypes.ContainsKey(_directParentGuid))
            {
                QuestionType qt = _allQuestionTypes[_directParentGuid];
                IDocumentType dt = QuestionHelper.GetRootDocumentType(_allQuestionTypeContainers, _allTriggers, _allQuestionTypes, qt.ParentObjectGuid);
                if (dt != null) return dt;
            }
            return null;
        }
        /// <summary>
        /// Builds one synthetic question per static type and fills its single answer from a
        /// document property chosen by the type's Guid. A Guid that matches none of the constants
        /// still adds a question, with an Answer left as constructed.
        /// </summary>
        public static List<Question> GetStaticQuestions(IDocument _document, List<QuestionType> _staticQuestionTypes)
        {
            List<Question> ret = new List<Question>();
            foreach (QuestionType qt in _staticQuestionTypes)
            {
                // The last modifier is recorded as creator, and no defaults are applied, because
                // the answer is set directly below.
                Question q = QuestionHelper.CreateQuestion(qt, false, _document.LastModifiedBySystemUserGuid);
                Answer ans = new Answer();                
                Guid currGuid = qt.Guid;
                if (qt.Guid == GuidConstants.DOC_SP_CREATED_BY)
                {
                    ans.Value = _document.CreatedBySystemUserGuid;
                }
                else if (qt.Guid == GuidConstants.DOC_SP_CREATED_DATE_TIME)
                {
                    ans.Value = _document.CreatedDateTime;
                }
                else if (qt.Guid == GuidConstants.DOC_SP_LAST_MODIFIED_BY)
                {
                    ans.Value = _document.LastModifiedBySystemUserGuid;
                }
                else if (qt.Guid == GuidConstants.DOC_SP_CREATED_BY_DEVICE_ID)
                {
                    ans.Value = _document.CreatedByDeviceId;
                }
                else if (qt.Guid == GuidConstants.DOC_SP_LAST_MODIFIED_BY_DEVICE_ID)
                {
                    ans.Value = _document.LastModifiedByDeviceId;
                }
                else if (qt.Guid == GuidConstants.DOC_SP_LAST_MODIFIED_DATE_TIME)
                {
                    ans.Value = _document.LastModifiedDateTime;
                }
                else if (qt.Guid == GuidConstants.DOC_SP_POSITION)
                {
                    ans.Value = _document.SpatialObject;
                }
                else if (currGuid == GuidConstants.DOC_SP_STATUS)
                {
                    ans.Value = _document.Status;
                }
                else if (currGuid == GuidConstants.DOC_SP_START_DATE_TIME)
                {
                    ans.Value = _document.StartDateTime;
                }
                else if (currGuid == GuidConstants.DOC_SP_END_DATE_TIME)
                {
                    ans.Value = _document.EndDateTime;
                }
                else if (currGuid == GuidConstants.DOC_SP_TYPE)
                {
                    ans.Value = _document.TypeGuid;
                }
                else if (currGuid == GuidConstants.DOC_SP_VERSION)
                {
                    ans.Value = _document.VersionNumber;
                }
                else if (currGuid == GuidConstants.ACTIVE)
                {
                    // The ACTIVE and PARENT_GUID cases cast to AbstractDocument, so for these two
                    // types _document must be an AbstractDocument or the cast throws.
                    ans.Value = ((AbstractDocument)_document).Active;
                }
                else if (currGuid == GuidConstants.PARENT_GUID)
                {
                    ans.Value = ((AbstractDocument)_document).ParentObjectGuid;
                }
                q.Answers.Add(ans);
                ret.Add(q);
            }
            return ret;
        }

        /// <summary>
        /// Checks only direct parentage: an active parent, an active trigger, and an active
        /// QuestionAction whose own QuestionTypes include the child. Types in groups under the
        /// action, or in deeper levels, give false.
        /// </summary>
        public static bool IsParentQuestion(QuestionType _parent, QuestionType _child)
        {
            if (_parent.Active)
            {
                foreach (BiomeTrigger trig in _parent.Triggers.Values)
                {
                    if (trig.Active)
                    {
                        foreach (AbstractAction act in trig.Actions)
                        {
                            if (act is QuestionAction && act.Active && (act as QuestionAction).QuestionTypes.ContainsKey(_child.Guid)) return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Looks the question up by the fake location question type through the alternative key,
        /// removes it by its own Guid, and returns it, or null when there is none.
        /// </summary>
        public static Question RemoveFakeGeoQuestion(BiomeDictionary<Question> _dicQuestions)
        {
            Question q = _dicQuestions.GetByAlternativeKey(GuidConstants.DOC_FAKE_LOC_QUESTION_TYPE);
            if (q != null)
            {
                _dicQuestions.Remove(q.Guid);
            }
            return q;
        }
        /// <summary>
        /// Compares each non-null answer's runtime type with the type's declared data type and logs
        /// the first mismatch before returning false. For example, a decimal type accepts a double
        /// answer of 3.5, while an int type given the string "3" fails.
        /// </summary>
        public static bool VerifyTypeSafety(QuestionType _questionType, Question _question)
        {
            Type qtType = _questionType.BiomeDataType.DataType.Type;

            foreach (Answer ans in _question.Answers.Values)
            {
                if (ans.Value == null) continue;
                Type ansType = ans.Value.GetType();
                // An int question also accepts long and UInt64 answers; Int64 and long are the
                // same type.
                if (qtType == typeof(int) && (ansType == typeof(long) || ansType == typeof(Int64) || ansType == typeof(UInt64))) continue;
                // A decimal question also accepts double, float, long and UInt64 answers.
                if (qtType == typeof(decimal) && (ansType == typeof(double) || ansType == typeof(float) || ansType == typeof(long) || ansType == typeof(Int64) || ansType == typeof(UInt64))) continue;
                if (ansType != qtType)
                {
                    TraceFileHelper.Exception("VerifyTypeSafety Question Type #{0} with name '{1}'. Expected {2}, but found type {3}.", _questionType.SequenceNumber, _questionType.Name, qtType, ans.Value.GetType());
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Compares answers as an unordered multiset. For example, answers {A, B} and {B, A} match,
        /// while {A, A} and {A, B} do not.
        /// </summary>
        public static bool QuestionAnswerValuesEqual(Question _q1, Question _q2)
        {
            if (_q1.Answers == null && _q2.Answers == null) return true;
            if ((_q1.Answers == null && _q2.Answers != null) || (_q1.Answers != null && _q2.Answers == null)) return false;
            if (_q1.Answers.Count != _q2.Answers.Count) return false;
            List<Answer> ansList1 = _q1.Answers.Values.ToList<Answer>();
            List<Answer> ansList2 = _q2.Answers.Values.ToList<Answer>();
            while (ansList1.Count > 0)
            {
                // Takes the last remaining answer of the first list, removes it together with its
                // first match in the second list, and fails as soon as one has no match.
                int ndx1 = ansList1.Count - 1;
                int ndx2 = -1;
                for (ndx2 = 0; ndx2 < ansList2.Count; ndx2++)
                {
                    if (QuestionAnswerHelper.AnswerValuesEqual(ansList1[ndx1], ansList2[ndx2], false))
                    {
                        break;
                    }
                }
                if (ndx2 >= ansList2.Count) return false;
                ansList1.RemoveAt(ndx1);
                ansList2.RemoveAt(ndx2);
            }
            return true;
        }

        /// <summary>
        /// A name is taken when any other question type in the document type has the same reporting
        /// name after lowercasing and trimming. For example, "Depth " clashes with another type's
        /// "depth".
        /// </summary>
        public static Boolean IsReportNameValid(Guid questionTypeGuid, String _reportName, IDocumentType _documentType)
        {
            foreach (KeyValuePair<Guid, QuestionType> kvp in _documentType.AllQuestionTypes)
            {
                QuestionType qt = kvp.Value;
                // The type whose Guid is passed is ignored, so a type never clashes with its own
                // reporting name.
                if (questionTypeGuid != qt.Guid && !string.IsNullOrEmpty(qt.ReportingName) && qt.ReportingName.ToLower().Trim() == _reportName.ToLower().Trim())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Starts from the type's Name and, if that clashes, appends the smallest numeric suffix
        /// that is free. For example, Depth becomes Depth1, or Depth2 if Depth1 is also taken. The
        /// result is written to ReportingName and returned.
        /// </summary>
        public static String SetDefaultReportName(QuestionType _questionType, IDocumentType _documentType)
        {
            String _reportName = _questionType.Name;

            // Make sure it is valid requesting the same QuestionType guid.  This will prevent overwriting the
            // same QuestionType if it is valid.  Calling this function for every question type will slightly
            // increment the same question type to the same value.
            if (IsReportNameValid(_questionType.Guid, _reportName, _documentType) == false)
            {
                int suffix;
                for (suffix=1; IsReportNameValid(_questionType.Guid, _reportName + suffix.ToString(), _documentType) == false; suffix++);

                _reportName = _reportName + suffix.ToString();
            }

            // The BON identifier is regenerated from the new report name only while ReportingName
            // is null or the identifier still equals the cleaned form of the current reporting
            // name; any other identifier is left as it is.
            if (_questionType.ReportingName == null || _questionType.BonIdentifier == BONHelper.GetCleanIdentifierString(_questionType.ReportingName))
                _questionType.BonIdentifier = BONHelper.GetCleanIdentifierString(_reportName);
            _questionType.ReportingName = _reportName;

            return _reportName;
        }

        /// <summary>
        /// Maps the input method's AnswerType text to a condition over the matching value type,
        /// targeting Question with the type's Guid. An AnswerType not listed here yields null.
        /// </summary>
        public static ICondition GetNewConditionFromQuestionType(QuestionType _questionType, FilterOperator _filterOperator)
        {
            ICondition condition = null;

            switch (_questionType.BiomeDataType.InputMethod.AnswerType)
            {
                case "Boolean":
                case "Boolean_NA":
                case "Informational":
                case "Summary":
                    condition = new BiomeCondition<Tristate>() { Operator = _filterOperator, ConditionTarget = typeof(Question) };
                    break;

                // The literal is "Date\Time", with a single backslash.
                case "Date\\Time":
                    condition = new BiomeCondition<DateTime>() { Operator = _filterOperator, ConditionTarget = typeof(Question) };
                    break;

                case "Single Pick List":
                    condition = new BiomeCondition<string>() { Operator = _filterOperator, ConditionTarget = typeof(Question) };
                    break;

                case "Multi-Pick List":
                    condition = new BiomeCondition<String>() { Operator = _filterOperator, ConditionTarget = typeof(Question) };
                    break;

                case "Related Document by Query":
                    condition = new BiomeCondition<Guid>() { Operator = _filterOperator, ConditionTarget = typeof(Question) };
                    break;
                    
                case "User":
                    condition = new BiomeCondition<SystemUser>() { Operator = _filterOperator, ConditionTarget = typeof(Question) };
                    break;                
                    
                case "Numerical Value Entry":
                case "Math":
                    // Numeric and math answers are split by AnswerSubType: Integer gives int,
                    // Decimal gives double, the three date and time subtypes give DateTime, and
                    // any other subtype falls through to string.
                    if (_questionType.BiomeDataType.InputMethod.AnswerSubType == "Integer")
                    {
                        condition = new BiomeCondition<int>() { Operator = _filterOperator, ConditionTarget = typeof(Question) };
                        break;
                    }

                    if (_questionType.BiomeDataType.InputMethod.AnswerSubType == "Decimal")
                    {
                        condition = new BiomeCondition<double>() { Operator = _filterOperator, ConditionTarget = typeof(Question) };
                        break;
                    }

                    if (_questionType.BiomeDataType.InputMethod.AnswerSubType == "Date and Time" || _questionType.BiomeDataType.InputMethod.AnswerSubType == "Date only" || _questionType.BiomeDataType.InputMethod.AnswerSubType == "Time only")
                    {
                        condition = new BiomeCondition<DateTime>() { Operator = _filterOperator, ConditionTarget = typeof(Question) };
                        break;
                    }

                    condition = new BiomeCondition<string>() { Operator = _filterOperator, ConditionTarget = typeof(Question) };
                    break;

                case "Slider":
                case "Dial":
                    condition = new BiomeCondition<int>() { Operator = _filterOperator, ConditionTarget = typeof(Question) };
                    break;

                case "Text Entry":
                    condition = new BiomeCondition<String>() { Operator = _filterOperator, ConditionTarget = typeof(Question) };
                    break;

                case "Photograph":
                case "Signature":
                case "Free Draw":
                case "File":
                    condition = new BiomeCondition<BlobPointer>() { Operator = _filterOperator, ConditionTarget = typeof(Question) };
                    break;

                case "GPS Location":
                    condition = new BiomeCondition<GeoBox>() { Operator = _filterOperator, ConditionTarget = typeof(Question) };
                    break;

                case "Guid":
                    condition = new BiomeCondition<Guid>() { Operator = _filterOperator, ConditionTarget = typeof(Question) };
                    break;
                
                case "Custom":
                    condition = new BiomeCondition<Object>() {Operator = _filterOperator, ConditionTarget = typeof(Question)};
                    break;
            }

            // Only a created condition receives the target Guid.
            if (condition != null)
            {
                condition.ConditionTargetGuid = _questionType.Guid;
            }

            return condition;
        }

        /// <summary>
        /// Type mismatches will be ignored.
        /// </summary>
        public static void GetAllBlobPointersRecursive(BiomeDictionary<Question> _dicQuestions, ref List<BlobPointer> _ptrs)
        {
            // Collects blob pointers from active answers of active questions, descending through
            // children. An inactive question's children are skipped as well. Pointers are appended
            // to the caller's list, not replacing what is already there.
            foreach (Question q in _dicQuestions.Values)
            {
                if (q.Active)
                {
                    foreach (Answer ans in q.Answers.Values)
                    {
                        if (ans.Value != null && ans.Active && ans.Value is BlobPointer)
                        {
                            // Each collected pointer is stamped with the Guid of the answer that
                            // holds it before it is added.
                            BlobPointer blbPtr = (BlobPointer)ans.Value;
                            if (blbPtr != null)
                            {
                                // add the owning answer GUID to the blob pointer
                                blbPtr.AnswerGuid = ans.Guid;
                            }
                            _ptrs.Add(blbPtr);
                        }
                    }
                    GetAllBlobPointersRecursive(q.ChildQuestions, ref _ptrs);
                }
            }
        }

        /// <summary>
        /// Indexes each dictionary's alternative key by QuestionTypeGuid, recursing into every
        /// non-empty child dictionary. GetByAlternativeKey lookups such as those in HasAnswer and
        /// RemoveFakeGeoQuestion depend on this.
        /// </summary>
        public static void ReIndexAlternativeKeys(BiomeDictionary<Question> _questions)
        {
            _questions.SetAlternativeKeyIndex("QuestionTypeGuid", true);
            foreach (Question q in _questions.Values)
            {
                if (q.ChildQuestions != null && q.ChildQuestions.Count > 0)
                {
                    ReIndexAlternativeKeys(q.ChildQuestions);
                }
            }
        }

        /// <summary>
        /// Sets the type an expression's result must have. Pick-list and related-document questions
        /// expect a dictionary of answers or a single Answer. Numeric questions with a
        /// unit-of-measure list expect the data type or an Answer. Everything else expects only the
        /// data type.
        /// </summary>
        public static BonExpression CreateQuestionDefaultBonExpression(QuestionType _questionType, string _expressionText)
        {
            BonExpression ret = new BonExpression();
            AbstractInputMethod inputMethod = _questionType.BiomeDataType.InputMethod;
            if (inputMethod is AbstractPickListInputMethod || inputMethod is AbstractRelatedDocumentInputMethod)
            {
                ret.ExpectedDataType = typeof(BiomeDictionary<Answer>);
                ret.OptionalExpectedTypes.Add(typeof(Answer));
            }
            else if (inputMethod is AbstractNumericInputMethod && !((AbstractNumericInputMethod)inputMethod).UnitOfMeasureListTypeGuid.IsNullOrEmpty())
            {
                ret.ExpectedDataType = _questionType.BiomeDataType.DataType.Type;
                ret.OptionalExpectedTypes.Add(typeof(Answer));
            }
            else
            {
                ret.ExpectedDataType = _questionType.BiomeDataType.DataType.Type;
            }
            ret.Expression = _expressionText;
            return ret;
        }
        /// <summary>
        /// Returns 0 when the question has no first active value. Otherwise it sums every answer in
        /// the dictionary, active or not, after converting the chosen part of each answer to
        /// double.
        /// </summary>
        public static double SumAnswerValues(Question _question, AnswerValueTypes _valueType)
        {
            double ret = 0;
            if (_question.Answers.GetFirstActiveValue() != null)
            {
                foreach (Answer ans in _question.Answers.Values)
                {
                    Object val = null;
                    // The chosen value type picks what is summed: ExtendedValue, ReportInfo, or by
                    // default the plain Value.
                    if (_valueType == AnswerValueTypes.ExtendedValue)
                    {
                        val = TypeHelper.ConvertToType(ans.ExtendedValue, typeof(double), null);
                    }
                    else if (_valueType == AnswerValueTypes.ReportInfo)
                    {
                        val = TypeHelper.ConvertToType(ans.ReportInfo, typeof(double), null);
                    }
                    else 
                    {
                        val = TypeHelper.ConvertToType(ans.Value, typeof(double), null);
                    }
                    // A value whose conversion does not yield a double adds nothing. For example,
                    // answers 2 and 3.5 plus one that does not convert give 5.5.
                    if (val is double)
                    {
                        ret += (double)val;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Gets the answer for the question from the document using the BON identifier for an alternative key.
        /// </summary>
        public static Object GetAnswer(AbstractDocumentType _documentType, AbstractDocument _document, String _bonId, bool _throw = true)
        {
            // Matches the BON identifier exactly, including case, among active cached types.
            // SingleOrDefault throws InvalidOperationException if more than one active type has
            // the identifier.
            QuestionType questionType = _documentType.AllQuestionTypesCached.Values.SingleOrDefault(x => x.BonIdentifier == _bonId && x.Active);
            if (questionType == null)
            {
                if(_throw)
                    throw new Exception(String.Format("Unable to location question type {0} in document type {1} ({2})", _bonId, _documentType.Name, _documentType.Guid));
                return null;
            }

            // Searches the document's flattened AllQuestions for the single active question of
            // that type; more than one match throws here as well.
            Question question = _document.AllQuestions.Values.SingleOrDefault(x => x.QuestionTypeGuid == questionType.Guid && x.Active);
            if (question == null)
            {
                if(_throw)
                    throw new Exception(String.Format("Unable to location question {0} in document {1} ({2})", _bonId, _document.TypeName, _document.Guid));
                return null;
            }

            // An unanswered question logs a warning and returns null whatever _throw is set to;
            // _throw only affects a missing type or a missing question.
            if (QuestionHelper.HasAnswer(question))
            {
                return question.Answers.First().Value.Value;
            }
            else
            {
                TraceFileHelper.Warning(String.Format("Question {0} was not answered in document {1} ({2})", _bonId, _document.TypeName, _document.Guid));
                return null;
            }
        }
    }
}
