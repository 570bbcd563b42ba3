/*
 * Runs a document's questions against its document type. Each Update call walks the type's
 * question groups and question types in sequence order and gives every active type one question:
 * the caller's edited answer, a computed value, a default or a blank. It then recurses into child
 * questions that triggers switch on. Passes repeat while anything changed or an action injected
 * answers, up to a cap. After that, queued post-process actions run once, the document's audit
 * fields are stamped and an incremental-save hook is called. The passes share the viewable maps,
 * the question index, answer-change snapshots, depleted list values and the related-query
 * dependency map. Subclasses supply users, position, blob copying, list lookups, queries and
 * action handling through the abstract members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using NorreRex.Enums;
using NorreRex.Handlers;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Interfaces.Actions;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using NorreRex.Objects.InputMethods;


namespace NorreRex.Controllers
{
	/// <summary>
	/// Stateful controller bound to one document at a time; the first Update after construction
	/// binds the document, and later parameterless or single-question Update calls reprocess that
	/// same document.
	/// </summary>
	public abstract class AbstractDocumentController : IDisposable
	{
        /// <summary>
        /// Signature shared by the progression events, which report the question type together with
        /// the concrete question that was added or removed.
        /// </summary>
        public delegate void QuestionActionDelagate(QuestionType _questionType, Question _question);
        /// <summary>
        /// Raised from UpdateQuestion only for child questions (a parent question is present) whose
        /// type was not viewable when the current Update began.
        /// </summary>
        public event QuestionActionDelagate OnProgressionQuestionAdd;
        /// <summary>
        /// Raised from CheckFrequentActions when an inactive trigger removes an existing child
        /// question whose type was viewable when the current Update began.
        /// </summary>
        public event QuestionActionDelagate OnProgressionQuestionRemove;

        /// <summary>
        /// Read once in the constructor from the "ExtendedDCLogging" setting; it gates only the
        /// verbose trace calls and never changes processing.
        /// </summary>
        private bool m_extendedLogging;

        /// <summary>
        /// Keyed by the BonIdentifier that a related-document-query input method lists as a
        /// dependency; each value holds the question type guids to clear when that identifier's
        /// answer changes. A null value means the map has not been built yet.
        /// </summary>
        private Dictionary<string, HashSet<Guid>> Dependencies;
        /// <summary>
        /// Question type guids already registered in Dependencies, so UpdateQuestion can register a
        /// related-query type it meets later without registering it twice.
        /// </summary>
        private HashSet<Guid> Tracked;


        /// <summary>
        /// Copy of ViewableQuestionTypes taken once at the start of Update, before the passes
        /// rebuild it, so the add and remove events can compare against the state the caller last
        /// saw.
        /// </summary>
        protected BiomeDictionary<QuestionType> m_preProcessViewableQuestionTypes;
		/// <summary>
		/// Rebuilt empty at the top of every pass and filled by UpdateQuestion, so after Update it
		/// holds only the questions of types that were active and reached in the last pass.
		/// </summary>
		public BiomeDictionary<Question> ViewableQuestions { get; set; }
		public BiomeDictionary<QuestionType> ViewableQuestionTypes { get; set; }

        /// <summary>
        /// Built from the document at the start of each Update and replaced by ViewableQuestions
        /// after every pass. UpdateQuestion inserts or replaces by question guid. Dependency
        /// clearing, scan pushes and question injection look questions up here by question type
        /// guid.
        /// </summary>
        protected BiomeDictionary<Question> m_allQuestions;

        /// <summary>
        /// Null while an Update is running until its first RecreateResult call; after Update
        /// returns it is the result of the final pass.
        /// </summary>
        public DocumentProcessResult LastProcessResult {
            get { return m_lastProcessResult; }
        }
        /// <summary>
        /// Loaded from the document type on the first Update only and then reused by every later
        /// Update until Dispose clears it.
        /// </summary>
        protected BiomeDictionary<QuestionType> m_allQuestionTypes;


        public BiomeDictionary<QuestionType> AllQuestionTypes {
            get { return m_allQuestionTypes; }
        }

        /// <summary>
        /// Filled by AddQuestionAnswerChangeIDs, which keys it by the question's QuestionTypeGuid
        /// and stores the ChangeGuid of each answer; DidAnswersChange compares against it.
        /// </summary>
        protected Dictionary<Guid, HashSet<Guid>> m_dicQuestionChanges; //Key is Question Id and Value is HashSet answer Ids
        /// <summary>
        /// Recreated empty at the start of every pass, so depletion only reflects questions already
        /// processed in the current pass.
        /// </summary>
        protected Dictionary<Guid, Dictionary<string, List<Guid>>> m_depletedListValues; //holds the list value guids that have been used in depleting inputmethods. Outer dictionary is keyed by listguid, inner dictionary is keyed by depletionID

        /// <summary>
        /// Created fresh in each Update; actions are enqueued with their guid as the key and are
        /// run by PostProcess after the passes finish.
        /// </summary>
        protected UniqueQueue<IAction> m_postProcessActionQueue;
        /// <summary>
        /// Questions whose answers were injected by pull or scan-lookup actions, enqueued with
        /// their question type guid as the key and drained by ProcessActionAddedQuestions after
        /// each pass.
        /// </summary>
        protected UniqueQueue<Question> m_actionAddedQuestionsQueue;


        /// <summary>
        /// Reset at the start of every pass and set by any question change, answer injection or
        /// child removal; Update loops again while it is true.
        /// </summary>
        protected bool m_bReprocess;

        /// <summary>
        /// Together with m_updatedQuestionGuid this makes the caller's edit apply in exactly one
        /// pass. Once a pass has applied it, Update drops the edited question and clears both
        /// fields, so later passes do not reapply stale answers over recalculated ones.
        /// </summary>
        protected bool m_updatedQuestionProcessed;
        protected Guid m_updatedQuestionGuid = Guid.Empty;

        protected DocumentProcessResult m_lastProcessResult;

        public IDocument Document { get; protected set; }
        public IDocumentType DocumentType { get; protected set; }

        /// <summary>
        /// Last document fetched by PerformPullAction, reused while later pull actions ask for the
        /// same document type.
        /// </summary>
        protected IDocument m_cachedParentLookup;

        /// <summary>
        /// When true, Update leaves Document.Status untouched instead of writing Complete or
        /// Incomplete after each pass.
        /// </summary>
        public bool SkipDocStatus { get; set; }
        public bool SkipAnswerTypeValidation { get; set; }

        /// <summary>
        /// Type id of the current document's runtime type, recomputed on each Update and stamped
        /// onto blob pointers that have no source yet.
        /// </summary>
        protected BiomeObjectTypeID m_docTypeId;

        #region Incremental Save
        /// <summary>
        /// ClearIncrementalSave deletes saved files only when this path is non-empty, and then
        /// resets it to null.
        /// </summary>
        protected String m_incrementalSavePath = null;
        private bool m_enableIncrementalSave = true;
        /// <summary>
        /// When false, Update skips the IncrementalSave hook; documents that are an Inspection skip
        /// it whatever this value is.
        /// </summary>
        public bool EnableIncrementalSave
        {
            get
            {
                return m_enableIncrementalSave;
            }
            set
            {
                m_enableIncrementalSave = value;
            }
        }

        /// <summary>
        /// Static with a count of one, so every controller instance in the process shares the same
        /// lock around incremental-save work.
        /// </summary>
        private static SemaphoreSlim m_incSaveMutex = new SemaphoreSlim(1, 1);
        public static SemaphoreSlim IncrementalSaveLock { get { return m_incSaveMutex; } }
        #endregion

		/// <summary>
		/// Only reads the logging flag; the BON handler, question types and dependency map are all
		/// created lazily by the first Update.
		/// </summary>
		public AbstractDocumentController()
		{
            m_extendedLogging = Config.GetBoolean("ExtendedDCLogging", false);
		}

        #region Dependency Tracking and cleansing
        /// <summary>
        /// Registers one related-query question type under each BonIdentifier it depends on. For
        /// example, a type Q that depends on "SITE" and "ZONE" ends up in Dependencies["SITE"] and
        /// Dependencies["ZONE"], with Q added to Tracked. The caller must pass a type whose input
        /// method is an AbstractRelatedDocumentQueryInputMethod, because the as-cast is
        /// dereferenced without a null check.
        /// </summary>
        private void LoadRelatedQueryDependencies(QuestionType _questionType)
        {
            // Guard for callers that reach this before the bulk overload has created the maps; it
            // logs and skips the registration.
            if(Dependencies == null || Tracked == null)
            {
                TraceFileHelper.Warning("Dependency list is null");
                return;
            }
            foreach (string item in (_questionType.BiomeDataType.InputMethod as AbstractRelatedDocumentQueryInputMethod).DependentQuestions)
            {
                if (!Dependencies.ContainsKey(item))
                {
                    Dependencies.Add(item, new HashSet<Guid>());
                }

                Dependencies[item].Add(_questionType.Guid);

                if (!Tracked.Contains(_questionType.Guid))
                {
                    Tracked.Add(_questionType.Guid);
                }
            }
        }

        /// <summary>
        /// Builds the dependency map once per controller: it returns at once if Dependencies
        /// already exists, then registers every type whose related-query input method lists at
        /// least one dependent question.
        /// </summary>
        private void LoadRelatedQueryDependencies(BiomeDictionary<QuestionType> _questionTypes)
        {
            if (_questionTypes == null || Dependencies != null)
            {
                return;
            }

            // An empty type collection returns before the maps are created, so a later Update
            // tries again; a non-empty collection with no qualifying types still creates empty
            // maps.
            if( _questionTypes == null || _questionTypes.Values.Count == 0)
            {
                return;
            }

            // Keeps only types whose input method is a related-document query with at least one
            // dependency; all other input methods yield a null cast and are dropped.
            List<QuestionType> qts = _questionTypes.Values.Where(x => 
            {
                var iM = x.BiomeDataType.InputMethod as AbstractRelatedDocumentQueryInputMethod;
                return iM != null && iM.DependentQuestions.Count > 0;
            }).ToList();

            // Created before the loop so that the per-type overload's null guard lets each
            // registration through.
            Dependencies = new Dictionary<string, HashSet<Guid>>();
            Tracked = new HashSet<Guid>();

            foreach (QuestionType qt in qts)
            {
                LoadRelatedQueryDependencies(qt);
            }
        }
        #endregion

        /// <summary>
        /// Reprocesses the already bound document and type, applying the caller's edited question
        /// in the first pass that reaches its type.
        /// </summary>
        public DocumentProcessResult Update(Question _question)
        {
            return Update(Document, DocumentType, _question);
        }

        /// <summary>
        /// Reprocesses the bound document with no user edit, for example after ToggleDoc changes an
        /// answer.
        /// </summary>
        public DocumentProcessResult Update()
        {
            return Update(null);
        }

		/// <summary>
		/// Binds a new document and type, or reprocesses them, without a user edit.
		/// </summary>
		public DocumentProcessResult Update(IDocument _doc, IDocumentType _docType)
		{
            return Update(_doc, _docType, null);
        }

		/// <summary>
		/// Main entry point. It binds the document, primes the BON handler cache, and stamps
		/// creation and version fields on the first pass or for a new binding. It then repeats tree
		/// passes until nothing changes, runs post-process actions and stamps end and modification
		/// fields. After Dispose it returns a result with Processed false and does nothing else.
		/// </summary>
		public DocumentProcessResult Update(IDocument _doc, IDocumentType _docType, Question _question)
		{
            if (m_bDisposed)
            {
                return new DocumentProcessResult() { Processed = false };
            }

            // True only when no document was bound yet, which is the first Update on this
            // controller; it controls the version bump and the nested-state repair below.
            bool bNewDoc = Document == null;

            // Cleared first so that LastProcessResult never exposes the previous call's result
            // while this one runs.
            m_lastProcessResult = null;
			Document = _doc;
            // Computed from the document's runtime type; this dereferences the document, so _doc
            // must not be null.
            m_docTypeId = BiomeTypeHelper.GetBiomeObjectTypeID(Document.GetType());
			DocumentType = _docType;

            m_updatedQuestionProcessed = false;

            // The handler comes from the subclass on the first Update and is reused by later calls
            // unless replaced through the BonHandler property.
            if (m_bonHandler == null)
                m_bonHandler = GetBONHandler();

            // Registers the document, its type, the current user and the user's party in the
            // handler's smart cache, the document and type under fixed keys and the user and party
            // under their guid strings, so expressions evaluated during the passes can reach them.
            m_bonHandler.SmartCacheHeavyObjects = true;
            m_bonHandler.AddToSmartCache("Primer", _doc);
            m_bonHandler.AddToSmartCache("DocType", _docType);


            SystemUser user = GetCurrentSystemUser();
            if (user != null)
            {
                m_bonHandler.AddToSmartCache(user.Guid.ToString(), user);
            }
            Party party = GetCurrentUserParty();
            if (party != null)
            {
                m_bonHandler.AddToSmartCache(party.Guid.ToString(), party);
            }

            //if it's the first time through the process (from within the DocumentController, track the values we don't want to lose if we reprocess.
			bool bFirstPass = (Document.CreatedBySystemUserGuid == Guid.Empty);
			
            if (bFirstPass)
			{
                Document.StartDateTime = DateTime.UtcNow;
                Document.StartPosition = GetPosition();
                Document.CreatedBySystemUserGuid = GetCurrentSystemUserGuid();
                Document.CreatedDateTime = DateTime.UtcNow;
                Document.CreatedByDeviceId = DeviceHelper.GetDeviceID();
                Document.BonIdentifier = DocumentType.BonIdentifier;
            }

            // Each controller's first Update opens a new version: for example VersionNumber 3
            // becomes 4 and the version start time and position are recorded.
            if (bNewDoc)
            {
                Document.VersionStartTime = DateTime.UtcNow;
                Document.VersionStartPosition = GetPosition();
                Document.VersionNumber += 1;
            }

            // Groups and top-level question types go into one list so that sorting by Sequence
            // interleaves them in the order the document type defines.
            List<ISequenceObject> lAllTypes = new List<ISequenceObject>();
            if (_docType.QuestionTypeGroups != null)
            {
                foreach (ISequenceObject studyqtg in _docType.QuestionTypeGroups.Values)
                {
                    lAllTypes.Add(studyqtg);
                }
            }
            if (_docType.QuestionTypes != null)
            {
                foreach (ISequenceObject studyqt in _docType.QuestionTypes.Values)
                {
                    lAllTypes.Add(studyqt);
                }
            }

            IOrderedEnumerable<ISequenceObject> lSortedTypes = ListHelper.GetListSortedBySequence(lAllTypes);

            _doc.IndexQuestionsByQuestionType();

            // Limits the loop below to at most 501 passes, because the count is checked with "less
            // than or equal" after each pass.
            int MAX_REPROCESS = 500;
            int iReProcessCount = 0;
            //for each group, sorted by sequence
            //	for each questiontype in the group, sorted by sequence
            //		if the question type is active and a question does not already exist, create it
            //		if the question type is active and a question does exist, update it
            //	foreach question type in the group
            //		update the question 
            //		process triggers
            //		add the child questions of active triggers, remove those of inactive ones

            m_preProcessViewableQuestionTypes = new BiomeDictionary<QuestionType>();

            // Both queues are recreated for each Update, so actions or injections left over from
            // an earlier call are discarded.
            m_postProcessActionQueue = new UniqueQueue<IAction>();
            m_actionAddedQuestionsQueue = new UniqueQueue<Question>();

            if (ViewableQuestionTypes != null)
            {
                m_preProcessViewableQuestionTypes.AddRange(ViewableQuestionTypes);
            }

            // Only the question's type guid is recorded, because UpdateQuestion matches the edit
            // to a type rather than to a question instance; the document's current question type
            // is moved to it as well.
            if (_question != null)
            {
                m_updatedQuestionGuid = _question.QuestionTypeGuid; //mark that we need to process for this question, but only once
                _doc.CurrentQuestionTypeGuid = _question.QuestionTypeGuid;
            }
            else
            {
                m_updatedQuestionGuid = Guid.Empty;
            }

            // Rebuilt from the document on every call and indexed by QuestionTypeGuid so that
            // later lookups can find a question by its type.
            m_allQuestions = QuestionHelper.GetAllQuestions(_doc);
            m_allQuestions.SetAlternativeKeyIndex("QuestionTypeGuid", false);

            // Loaded once and kept across calls, including calls that pass another document type.
            if(m_allQuestionTypes == null)
            {
                m_allQuestionTypes = QuestionHelper.GetAllQuestionTypes(_docType);
            }

            // Builds the dependency map on the first call only; later calls return immediately
            // because the map already exists.
            LoadRelatedQueryDependencies(m_allQuestionTypes);

            // Seeds the answer-change snapshot once, from every question in the document at the
            // first Update, so DidAnswersChange has a baseline before any edit.
            if (m_dicQuestionChanges == null)
            {
                m_dicQuestionChanges = new Dictionary<Guid, HashSet<Guid>>();
                foreach (Question item in m_allQuestions.Values)
                {
                    AddQuestionAnswerChangeIDs(item);
                }
            }

            // Repair of root-level questions runs only for a new binding, before any pass reads
            // the question tree.
            if (bNewDoc)
            {
                VerifyNestedQuestionState();
            }

            // An inactive document creates the result before the loop and marks it changed;
            // RecreateResult carries SomethingChanged forward, so the final result still reports a
            // change and the end fields get stamped.
            var activeObj = Document as IActive;

            if (activeObj != null && !activeObj.Active)
            {
                RecreateResult(ref m_lastProcessResult);
                m_lastProcessResult.SomethingChanged = true;
            }

			// Each pass rebuilds the viewable sets and depletion lists and clears the reprocess
			// flag, so what is viewable after the loop reflects only the last pass.
			do
			{
                ViewableQuestions = new BiomeDictionary<Question>();
                ViewableQuestions.SetAlternativeKeyIndex("QuestionTypeGuid", false);
                ViewableQuestionTypes = new BiomeDictionary<QuestionType>();
                m_depletedListValues = new Dictionary<Guid, Dictionary<string, List<Guid>>>();
                m_bReprocess = false;


                // Zeroes the required and non-required counters for this pass while keeping any
                // SomethingChanged already seen, so the final counts describe the last pass and
                // the change flag covers all passes.
                RecreateResult(ref m_lastProcessResult);

                // Walks the whole tree from the document's root questions, starting a fresh
                // question number so numbering restarts every pass.
                UpdateGroupAndQuestions(_doc.Questions, lSortedTypes, _question, null, null, ref m_lastProcessResult, true);

                // Once a pass has applied the caller's edit, it is dropped so the following passes
                // work from the stored answers.
                if (m_updatedQuestionProcessed)
                {
                    _question = null;
                    m_updatedQuestionGuid = Guid.Empty;
                    m_updatedQuestionProcessed = false;
                }

                // Applies answers injected by actions during this pass; if the injection cap is
                // exceeded the loop stops at once, without setting the document status or counting
                // the pass.
                if (!ProcessActionAddedQuestions(m_lastProcessResult, lSortedTypes))
                    break;

                // From now on lookups see only questions reached in this pass, so questions of
                // inactive or switched-off types stop taking part in dependency clearing and
                // injection.
                m_allQuestions = ViewableQuestions;

                if (!this.SkipDocStatus)
                {
                    SetDocStatus(m_lastProcessResult);
                }

                // The pass count is incremented before the loop condition reads it, so with the
                // limit of 500 the loop ends after the 501st pass at the latest.
                iReProcessCount++;
                if (m_extendedLogging)
                {
                    TraceFileHelper.Verbose("Document Controller is reprocessing {0} on current iteration {1}", m_bReprocess, iReProcessCount);
                }
            } while (m_bReprocess && iReProcessCount <= MAX_REPROCESS);


			if (iReProcessCount > MAX_REPROCESS)
			{
				TraceFileHelper.Exception("Document controller failed to process document {0} in {1} passes.", _docType.Name, MAX_REPROCESS);
			}

            // Post-process actions run once, after the passes have settled, against the final
            // result.
            PostProcess(m_lastProcessResult);

            //only update end position for final result
            if (bFirstPass || m_lastProcessResult.SomethingChanged)
            {
                Document.VersionEndPosition = GetPosition();
                Document.EndPosition = Document.VersionEndPosition;
                Document.VersionEndTime = DateTime.UtcNow;
                Document.LastModifiedDateTime = DateTime.UtcNow;
                Document.LastModifiedBySystemUserGuid = GetCurrentSystemUserGuid();
                Document.LastModifiedByDeviceId = DeviceHelper.GetDeviceID();
                Document.EndDateTime = DateTime.UtcNow;
            }

            // Set last, after post-processing, so Processed is true even when PostProcess recorded
            // an exception.
            m_lastProcessResult.Processed = true;

            // Inspection documents never reach the incremental-save hook.
            if (!(Document is Inspection) && this.EnableIncrementalSave)
            {
                IncrementalSave();
            }

            return m_lastProcessResult;
		}

        /// <summary>
        /// Repairs the document's root question collection. Questions whose type is unknown are
        /// removed. Questions whose type is not a root type are moved under the question of their
        /// calculated parent type, found through m_allQuestions. Finding a second child of the same
        /// type under that parent throws and aborts the Update.
        /// </summary>
        private void VerifyNestedQuestionState()
        {
            // Check question type correctness up to first child level
            List<Question> lQuestions = new List<Question>();
            // Questions to remove are collected first and removed after the loop, so the
            // collection is not changed while its Values are being enumerated.
            foreach (var item in Document.Questions.Values)
            {
                QuestionType questionType = null;
                if (!AllQuestionTypes.ContainsKey(item.QuestionTypeGuid))
                {
                    TraceFileHelper.Warning("Found Question {0} without a question type {1}. Will remove Question from document {2}.", item.Guid, item.QuestionTypeGuid, Document.Guid);
                    lQuestions.Add(item);
                    continue;
                }
                questionType = AllQuestionTypes[item.QuestionTypeGuid];
                if (!questionType.IsRootQuestionType)
                {
                    TraceFileHelper.Warning("Moving Question {0}({1}) to the proper nested location. Likely incorrectly integrated data.", questionType.Name, questionType.Guid);
                    // The parent is found through the QuestionTypeGuid index that Update set on
                    // m_allQuestions before calling this.
                    var parentQ = m_allQuestions.GetByAlternativeKey(questionType.CalculatedParentQuestionType.Value);
                    // Indexing the parent's children by type guid lets the duplicate check below
                    // look children up by question type.
                    parentQ.ChildQuestions.SetAlternativeKeyIndex("QuestionTypeGuid", false);
                    if(parentQ.ChildQuestions.ContainsAlternativeKey(questionType.Guid))
                    {
                        throw new InvalidOperationException(string.Format("Found multiple Question instances for QuestionType {0}({1}) in Doc {2}. Document needs to be repaired.", questionType.Name, questionType.Guid, Document.Guid));
                    }

                    lQuestions.Add(item);
                    parentQ.ChildQuestions.Add(item);
                }
            }

            foreach (var item in lQuestions)
            {
                Document.Questions.Remove(item);
            }
        }

		/// <summary>
		/// Maps the pass result's Complete flag onto the document status; it runs after every pass
		/// unless SkipDocStatus is set.
		/// </summary>
		protected void SetDocStatus(DocumentProcessResult _result)
		{
			if (_result.Complete)
			{
				Document.Status = NorreRex.Objects.Constants.Status.Complete;
			}
			else
			{
				Document.Status = NorreRex.Objects.Constants.Status.Incomplete;
			}
		}

		/// <summary>
		/// Drains the injection queue. Each dequeued question is run through a full tree walk as
		/// the edited question, so UpdateQuestion applies its answers when it reaches the matching
		/// type. That processing can trigger further actions and enqueue more questions. The count
		/// is checked before each dequeue with "greater than", so up to 10001 questions are
		/// processed before it returns false.
		/// </summary>
		protected bool ProcessActionAddedQuestions(DocumentProcessResult _result, IOrderedEnumerable<ISequenceObject> _lSortedTypes)
		{
			int MAX_QUESTION_ADDS = 10000;
			int iQuestionAddCount = 0;
			while (m_actionAddedQuestionsQueue.Count > 0)
			{
				if (iQuestionAddCount > MAX_QUESTION_ADDS)
				{
					TraceFileHelper.Exception("Document controller failed to add dynamic questions for document {0} in {1} attempts, infinite loop?", DocumentType.Name, MAX_QUESTION_ADDS);
					return false;
				}

				Question _question = m_actionAddedQuestionsQueue.Dequeue();
				UpdateGroupAndQuestions(Document.Questions, _lSortedTypes, _question, null, null, ref _result, true);
				iQuestionAddCount++;
			}
			return true;
		}

		/// <summary>
		/// Runs queued actions in order: DoAction only when the action supports it, then OnAction
		/// for every action. The first exception logs the failure, flags the result, reports to the
		/// subclass and stops, leaving the remaining actions in the queue.
		/// </summary>
		protected void PostProcess(DocumentProcessResult _result)
		{
			while (m_postProcessActionQueue.Count > 0)
			{
				IAction action = m_postProcessActionQueue.Dequeue();
                try
                {
                    if (action.SupportsDoAction)
                    {
                        action.DoAction(this, _result);
                    }
                    OnAction(action, _result);
                }
                catch (Exception ex)
                {
                    TraceFileHelper.Exception("Failed to perform action {0} on doc {1}.", action.ToString(), Document.Guid);
                    TraceFileHelper.Exception(ex);

                    _result.Exception = true;

                    OnActionException(action, ex);

                    break;
                }
			}
		}

        /// <summary>
        /// Replaces the result with a new one that keeps only the SomethingChanged flag. For
        /// example, a result with SomethingChanged true and RequiredTotal 5 becomes one with
        /// SomethingChanged true and RequiredTotal 0.
        /// </summary>
        protected void RecreateResult(ref DocumentProcessResult _result)
        {
            bool somethingChanged = false;
            if (_result != null)
            {
                somethingChanged = _result.SomethingChanged;
            }

            _result = new DocumentProcessResult();
            _result.SomethingChanged |= somethingChanged;
        }

        /// <summary>
        /// Recursive walk over sequence-sorted items. Active question types go to UpdateQuestion;
        /// active groups recurse into their own sorted question types. Group recursion passes false
        /// for the generation flag, so group members go into the same question collection and are
        /// numbered as siblings of the surrounding types.
        /// </summary>
        protected void UpdateGroupAndQuestions(BiomeDictionary<Question> _questions, System.Collections.IEnumerable _lSortedTypes, Question _updatedQuestion, NorreRex.Local.Objects.QuestionNumber _qNum, Question _parentQuestion, ref DocumentProcessResult _result, bool _bIncrementGeneration)
		{
            // Phase 1 - recursively update questions.
			if (_qNum == null)
			{
				// A new number object is created only at the top of a walk; nested calls share the
				// caller's object so increments carry across groups and levels.
				_qNum = new NorreRex.Local.Objects.QuestionNumber();
			}

			// Callers that start a new level (the pass root and trigger child levels) pass true so
			// the number gains a generation; groups pass false to stay on the current one.
			if (_bIncrementGeneration)
			{
				_qNum.NextGeneration();
			}

			int i = 0;

			foreach (ISequenceObject obj in _lSortedTypes)
			{
				// Inactive types and groups are skipped entirely, so their questions are not added
				// to ViewableQuestions and the pass ignores them.
				if (((AbstractObject)obj).Active)
				{
					if (obj is QuestionType)
					{
                        QuestionType questionType = obj as QuestionType;

						UpdateQuestion(_questions, questionType, _updatedQuestion, _qNum, _parentQuestion, ref _result);
					}
					else
					{
                        QuestionTypeGroup studyqtg = obj as QuestionTypeGroup;

                        if (studyqtg != null)
						{
							var lSortedQuestionTypes = ListHelper.GetListSortedBySequence(studyqtg.QuestionTypes);
							UpdateGroupAndQuestions(_questions, lSortedQuestionTypes, _updatedQuestion, _qNum, _parentQuestion, ref _result, false);
						}
					}
				}

				i++;
			}

			// Closes the level this call opened: the counter of the level being left is reset when
			// Generation is above zero, and the number then steps back to the parent level.
			if (_bIncrementGeneration )
			{
                if (_qNum.Generation > 0)
                {
                    _qNum.ResetCurrentGeneration();
                }
				_qNum.PrevGeneration();
			}
		}

        /// <summary>
        /// Returns true only when the question's type has a "LockRAAnswer" identifier naming the
        /// BonIdentifier of another question, and that question's first answer is the string
        /// "Locked". Any missing type, identifier, question, answer or non-string value yields
        /// false.
        /// </summary>
        protected bool IsRelatedAssetLocked(Question _question)
        {
            if(_question == null) { return false; }
            if (!m_allQuestionTypes.ContainsKey(_question.QuestionTypeGuid)) { return false; }
            QuestionType qt = m_allQuestionTypes[_question.QuestionTypeGuid];
            if(qt == null) { return false; }
            if (!qt.Identifiers.ContainsKey("LockRAAnswer")) { return false; }
            String bonId = qt.Identifiers["LockRAAnswer"];

            // Finds the lock question by BonIdentifier among the questions of the current pass,
            // taking the first match.
            Question q = m_allQuestions.Values.FirstOrDefault(x => x.BonIdentifier == bonId);

            if(q == null){return false;}
            if(q.Answers == null || q.Answers.Count == 0){return false;}
            var pair = q.Answers.First();
            String val = pair.Value.Value as string;
            if(val == null){return false;}

            return val == "Locked";
            
        }

        /// <summary>
        /// Processes one active question type at one level. It finds the level's existing question
        /// for the type and computes expression values. It clears dependent answers when the edit
        /// changes this one. It then applies the edit, a default or a blank question, and records
        /// depletion and blob sources. Finally it registers the question as viewable, numbers it,
        /// updates counts and evaluates triggers, recursing into children.
        /// </summary>
        protected void UpdateQuestion(BiomeDictionary<Question> _questions, QuestionType _questionType, Question _updatedQuestion, NorreRex.Local.Objects.QuestionNumber _qNumber, Question _parentQuestion, ref DocumentProcessResult _result)
        {
            bool bQuestionChanged = false;

            if (!_questionType.Active)
                return;

            // The number advances before any other work, so every active type takes a number even
            // if it ends up with no answer.
            _qNumber.Increment();

            Guid user = GetCurrentSystemUserGuid();

            // Looks only in the collection for this level, the root questions or a parent's
            // ChildQuestions, so the same type under another parent is a separate question.
            Question currentQuestion = _questions.GetByAlternativeKey(_questionType.Guid);
            AbstractInputMethod im = _questionType.BiomeDataType.InputMethod;

            // Covers related-query types the one-time bulk load did not register.
            if (_questionType.BiomeDataType.InputMethod is AbstractRelatedDocumentQueryInputMethod && !Tracked.Contains(_questionType.Guid))
            {
                LoadRelatedQueryDependencies(_questionType);
            }
            // Expression input methods are recalculated on every pass against a context holding
            // the document and the document type.
            if (im is IExpression)
            {
                IExpression expression = _questionType.BiomeDataType.InputMethod as IExpression;

                object calcResult = null;
                try
                {
                    Dictionary<string, IBiomeObject> ctx = new Dictionary<string, IBiomeObject>()
                    {
                        { "Doc", Document },
                        { "DocType", DocumentType }
                    };

                    // Barcode types evaluate the expression as a string and keep the existing blob
                    // pointer when its Description equals that string. For example, "A12" against
                    // a stored Description of "A12" reuses the blob, while "A13" creates a new
                    // barcode.
                    if (_questionType.Identifiers.ContainsKey("BARCODE_FORMAT"))
                    {
                        var overridenExpression = new BonExpression() { Expression = expression.Expression, ExpectedDataType = typeof(string) };
                        var parsed = m_bonHandler.Evaluate(overridenExpression, ctx, false);
                        if(currentQuestion != null && currentQuestion.Answers.Count > 0)
                        {
                            var ptr = (BlobPointer)currentQuestion.Answers.Values.First().Value;
                            if (ptr.Description != (string)parsed)
                            {
                                calcResult = CreateBarcode((string)parsed, _questionType);
                            }
                            else
                            {
                                calcResult = ptr;
                            }
                        }
                        else
                        {
                            calcResult = CreateBarcode((string)parsed, _questionType);
                        }
                    }
                    else
                    {
                        calcResult = m_bonHandler.Evaluate(expression, ctx, false);
                    }

                    // Infinite or NaN doubles, such as a division by zero, are turned into null so
                    // they are stored as an empty value.
                    if (calcResult is double)
                    {
                        if (Double.IsInfinity((double)calcResult) || Double.IsNaN((double)calcResult))
                        {
                            calcResult = null;
                        }
                    }
                }
                catch (Exception ex)
                {
                    calcResult = ex;
                }

                if (!(calcResult is Exception))
                {
                    // A new question is built only when there is no current question or the first
                    // answer differs, so an unchanged calculation does not mark a change or force
                    // another pass.
                    if (currentQuestion == null || !QuestionHelper.IsFirstAnswerEqual(currentQuestion, calcResult))
                    {
                        //you need to make a new question since we got a good answer that isn't the same.
                        _updatedQuestion = new Question(_questionType);
                        QuestionHelper.CreateQuestion(_questionType, false, user, ref _updatedQuestion);
                        _updatedQuestion.CreatedPosition = GetPosition();
                        QuestionAnswerHelper.CreateAnswerAndAddtoQuestion(_updatedQuestion, calcResult);
                        _updatedQuestion.LastModifiedDateTime = DateTime.UtcNow;
                        _updatedQuestion.LastModifiedByDeviceId = DeviceHelper.GetDeviceID();
                        _updatedQuestion.EnteredDateTime = DateTime.UtcNow;
                        _updatedQuestion.LastModifiedPosition = GetPosition();

                    }
                }
            }

            //Handle dependencies. don't remove.
            if (Dependencies != null && Dependencies.Count > 0 && _updatedQuestion != null
                && _updatedQuestion.QuestionTypeGuid == _questionType.Guid)
            {
                if (AnswerChanged(currentQuestion, _updatedQuestion))
                {
                    if (Dependencies.ContainsKey(_questionType.BonIdentifier))
                    {
                        HashSet<Guid> depSet = Dependencies[_questionType.BonIdentifier];
                        if (depSet != null && depSet.Count > 0)
                        {
                            foreach (Guid dep in depSet)
                            {
                                // SingleOrDefault expects at most one question per dependent type
                                // in m_allQuestions and throws if there are more.
                                Question q = m_allQuestions.Values.SingleOrDefault(x => x.QuestionTypeGuid == dep);
                                // A locked dependent keeps its answers; an unlocked one with
                                // answers is cleared and the type is marked changed, which forces
                                // another pass.
                                if(!IsRelatedAssetLocked(q))
                                {
	                                if (q != null && q.Answers != null && q.Answers.Count > 0)
	                                {
	                                    bQuestionChanged = true;
	                                    q.Answers.Clear();
	                                }
                                }
                            }
                        }
                    }
                }
            }

            // Applies the caller's edit, an injected question or a changed calculation, all of
            // which arrive as the updated question for this type.
            if (_updatedQuestion != null && _updatedQuestion.QuestionTypeGuid == _questionType.Guid)
            {
                if (string.IsNullOrEmpty(_updatedQuestion.BonIdentifier))
                    _updatedQuestion.BonIdentifier = _questionType.BonIdentifier;

                if (m_extendedLogging)
                {
                    TraceFileHelper.Verbose("Document Controller: UpdateQuestion new updated question {0} : {1}",
                                       _updatedQuestion.QuestionNumber, _questionType.Name);
                }

                // Applying an update always counts as a change, even when the answers are equal,
                // so the reprocess flag and the trigger actions fire.
                bQuestionChanged = true;

                // A hierarchical single pick list whose answers have new change guids clears its
                // resumable child lists, because their selections depended on the old parent
                // value.
                if(currentQuestion != null && im is HeirarchicalSinglePickListInputMethod && DidAnswersChange(_updatedQuestion))
                {
                    ProcessChildResumableListQuestions(currentQuestion);
                }

                // With no stored question, the updated question itself becomes the stored one and
                // is added to this level's collection.
                if (currentQuestion == null)
                {
                    QuestionHelper.CreateQuestion(_questionType, false, user, ref _updatedQuestion);
                    _updatedQuestion.CreatedPosition = GetPosition();
                    currentQuestion = _updatedQuestion;
                    _questions.Add(currentQuestion);
                }

                currentQuestion.EnteredDateTime = DateTime.UtcNow;
                currentQuestion.LastModifiedDateTime = DateTime.UtcNow;
                currentQuestion.LastModifiedByDeviceId = DeviceHelper.GetDeviceID();
                currentQuestion.LastModifiedPosition = GetPosition();
                currentQuestion.AnswerSource = AnswerSource.SetByUser;

                currentQuestion.LastModifiedBySystemUserGuid = user;
                // The stored question takes the updated question's Answers, so later steps such as
                // sanitizing and counting work on the new answers.
                currentQuestion.Answers = _updatedQuestion.Answers;

                // A mismatch between the answers and the type's data type throws, which aborts the
                // whole Update.
                if (!QuestionHelper.VerifyTypeSafety(_questionType, currentQuestion))
                {
                    throw new Exception("Datatype mismatch for question type " + _questionType.Name);
                }

                // Marks the caller's edit as applied so Update drops it after this pass.
                if(currentQuestion.QuestionTypeGuid == m_updatedQuestionGuid)
                {
                    m_updatedQuestionProcessed = true;
                }

                // Roaming-default types record the new answers as the default for this document
                // type and question type.
                if (_questionType.BiomeDataType.InputMethod.RoamingDefault)
                {
                    RoamingDefaultManager.Instance.AddDefault(DocumentType.Guid, _questionType.Guid, currentQuestion.Answers);
                }
            }
            else
            {
                //use default logic
                if (_questionType.BonDefaultExpression != null && !String.IsNullOrEmpty(_questionType.BonDefaultExpression.Expression))
                {
                    if(currentQuestion == null || currentQuestion.Answers.Count == 0)
                    {
                        if(currentQuestion == null)
                        {
                            currentQuestion = QuestionHelper.CreateQuestion(_questionType, false, user);
                            currentQuestion.CreatedPosition = GetPosition();
                            _questions.Add(currentQuestion);
                        }

                        currentQuestion.EnteredDateTime = DateTime.UtcNow;
                        currentQuestion.LastModifiedPosition = GetPosition();
                        currentQuestion.AnswerSource = AnswerSource.SetByDefault;

                        // Blob defaults are deep-copied unless the input method is file-based, in
                        // which case the deep-copy flag is false.
                        var im2 = _questionType.BiomeDataType.InputMethod as AbstractFileInputMethod;
                        CopyDefaultsToNewQuestion(_questionType.BonDefaultExpression, currentQuestion, im2 == null);
                        var rawiMethod = _questionType.BiomeDataType.InputMethod as AbstractRelatedDocumentQueryInputMethod;
                        // Keeps only the default answers whose Guid value appears in the query's
                        // results. For example, defaults g1 and g2 with results g2 and g3 leave
                        // only g2; non-Guid answers are always dropped.
                        if (rawiMethod != null && rawiMethod.EnsureQueryResultForDefault && currentQuestion.Answers.Count > 0)
                        {
                            rawiMethod.Query.QueryBonHandler = this.BonHandler;
                            HashSet<Guid> results = new HashSet<Guid>(RunQuery(rawiMethod.Query).Select(s => s.Guid));
                            BiomeDictionary<Answer> trimmed = new BiomeDictionary<Answer>();
                            trimmed.AddRange(currentQuestion.Answers.Values.Where(a => 
                            {
                                return a.Value is Guid && results.Contains((Guid)a.Value);
                            }));
                            currentQuestion.Answers = trimmed;
                        }
                        currentQuestion.LastModifiedBySystemUserGuid = user;

                        if (_questionType.BiomeDataType.InputMethod.RoamingDefault)
                        {
                            RoamingDefaultManager.Instance.AddDefault(DocumentType.Guid, _questionType.Guid, currentQuestion.Answers);
                        }
                        // The type counts as changed only when the expression default produced
                        // answers, so an empty default does not force another pass.
                        if (currentQuestion.Answers.Count > 0)
                        {
                            if (m_extendedLogging)
                            {
                                TraceFileHelper.Verbose("Document Controller: UpdateQuestion new answers {0} : {1}",
                                                   currentQuestion.QuestionNumber, _questionType.Name);
                            }
                            bQuestionChanged = true;
                        }
                    }
                }
                else if (RoamingDefaultManager.Instance.HasDefault(DocumentType.Guid, _questionType, _questionType.Guid))
                {
                    if (currentQuestion == null || currentQuestion.Answers.Count == 0)
                    {
                        bQuestionChanged = true;

                        if (currentQuestion == null)
                        {
                            currentQuestion = QuestionHelper.CreateQuestion(_questionType, false, user);
                            currentQuestion.CreatedPosition = GetPosition();
                            _questions.Add(currentQuestion);
                        }

                        currentQuestion.EnteredDateTime = DateTime.UtcNow;
                        currentQuestion.LastModifiedPosition = GetPosition();
                        currentQuestion.AnswerSource = AnswerSource.SetByDefault;

                        BiomeDictionary<Answer> defaults = RoamingDefaultManager.Instance.GetDefault(DocumentType.Guid, _questionType, _questionType.Guid);
                        CopyDefaultsToNewQuestion(defaults, currentQuestion.Answers, true);
                        currentQuestion.LastModifiedBySystemUserGuid = user;

                        if (m_extendedLogging)
                        {
                            TraceFileHelper.Verbose("Document Controller: UpdateQuestion roaming default {0} : {1}",
                                currentQuestion.QuestionNumber, _questionType.Name);
                        }
                    }
                }
                else if (_questionType.DefaultAnswers.Count > 0)
                {
                    if (currentQuestion == null || currentQuestion.Answers.Count == 0)
                    {
                        bQuestionChanged = true;

                        if (currentQuestion == null)
                        {
                            currentQuestion = QuestionHelper.CreateQuestion(_questionType, false, user);
                            currentQuestion.CreatedPosition = GetPosition();
                            _questions.Add(currentQuestion);
                        }

                        currentQuestion.EnteredDateTime = DateTime.UtcNow;
                        currentQuestion.LastModifiedPosition = GetPosition();
                        currentQuestion.AnswerSource = AnswerSource.SetByDefault;

                        var im2 = _questionType.BiomeDataType.InputMethod as AbstractFileInputMethod;
                        CopyDefaultsToNewQuestion(_questionType, currentQuestion, im2 == null);
                        currentQuestion.LastModifiedBySystemUserGuid = user;

                        if (_questionType.BiomeDataType.InputMethod.RoamingDefault)
                        {
                            RoamingDefaultManager.Instance.AddDefault(DocumentType.Guid, _questionType.Guid, currentQuestion.Answers);
                        }

                        if (m_extendedLogging)
                        {
                            TraceFileHelper.Verbose("Document Controller: UpdateQuestion default answer {0} : {1}",
                                currentQuestion.QuestionNumber, _questionType.Name);
                        }
                    }
                }
                else if (currentQuestion == null)
                {
                    //no updated questions exist so we create a blank for the type
                    bQuestionChanged = true;
                    currentQuestion = QuestionHelper.CreateQuestion(_questionType, false, user);
                    currentQuestion.CreatedPosition = GetPosition();
                    currentQuestion.LastModifiedPosition = null;
                    currentQuestion.AnswerSource = AnswerSource.SetBySystem;

                    _questions.Add(currentQuestion);

                    if (m_extendedLogging)
                    {
                        TraceFileHelper.Verbose("Document Controller: UpdateQuestion new empty question {0} : {1}",
                            currentQuestion.QuestionNumber, _questionType.Name);
                    }
                }
            }
            // Depleting pick lists record each chosen list value under the list guid and the
            // depletion id, where a null id is stored as an empty string, so IsListValueDepleted
            // can report those values as used later in the same pass.
            if (_questionType.ListTypeGuid != null && im is AbstractPickListInputMethod && ((AbstractPickListInputMethod)im).Depleting)
            {
                String depleteID = ((AbstractPickListInputMethod)im).DepletionID == null ? "" : ((AbstractPickListInputMethod)im).DepletionID;
                Guid listGuid = (Guid)_questionType.ListTypeGuid;
                if (!m_depletedListValues.ContainsKey(listGuid))
                {
                    m_depletedListValues.Add(listGuid, new Dictionary<string, List<Guid>>());
                }
                if (!m_depletedListValues[listGuid].ContainsKey(depleteID))
                {
                    m_depletedListValues[listGuid][depleteID] = new List<Guid>();
                }
                foreach(Answer answer in currentQuestion.Answers.Values)
                {
                    if(answer.ListValueGuid != null)
                    {
                        m_depletedListValues[listGuid][depleteID].Add((Guid)answer.ListValueGuid);
                    }
                }
            }

            //Make sure blobpointer references origin document
            foreach(Answer answer in currentQuestion.Answers.Values)
            {
                if(answer.Value is BlobPointer && ((BlobPointer)answer.Value).PersistSourceGuid == Guid.Empty)
                {
                    ((BlobPointer)answer.Value).PersistSourceGuid = Document.Guid;
                    ((BlobPointer)answer.Value).PersistSourceTypeId = m_docTypeId;
                }
            }

            QuestionAnswerHelper.SanitizeQuestionAnswerValues(Document.Guid, DocumentType.Guid, currentQuestion, _questionType, false);

            // Registers the question for this pass and upserts it by question guid into
            // m_allQuestions, so questions processed later in the same pass can find it.
            ViewableQuestions.Add(currentQuestion);
            if (m_allQuestions.ContainsKey(currentQuestion.Guid))
            {
                m_allQuestions[currentQuestion.Guid] = currentQuestion;
            }
            else
            {
                m_allQuestions.Add(currentQuestion.Guid, currentQuestion);
            }
            ViewableQuestionTypes.Add(_questionType);

            // The number is rewritten every pass, so questions renumber when triggers add or
            // remove earlier siblings.
            currentQuestion.QuestionNumber = _qNumber.ToString();

            // Child questions record their parent here; root questions keep whatever
            // ParentQuestionGuid they already had.
            if (_parentQuestion != null ){
                currentQuestion.ParentQuestionGuid = _parentQuestion.Guid;
            }

            // Refreshes the change snapshot after the answers are applied, so the next
            // DidAnswersChange compares against this state.
            AddQuestionAnswerChangeIDs(currentQuestion);

            if( _parentQuestion != null
                && this.OnProgressionQuestionAdd != null
                && !m_preProcessViewableQuestionTypes.ContainsKey(_questionType.Guid))
            {
                this.OnProgressionQuestionAdd(_questionType, currentQuestion);
            }

            // Counts every processed question as required or optional and, separately, whether it
            // has an answer; the counters start from zero each pass.
            if (_questionType.Required)
            {
                _result.RequiredTotal++;

                if (QuestionHelper.HasAnswer(currentQuestion))
                {
                    _result.RequiredAnswered++;
                }
            }
            else
            {
                _result.NonRequiredTotal++;

                if (QuestionHelper.HasAnswer(currentQuestion))
                {
                    _result.NonRequiredAnswered++;
                }
            }

            // A change forces another pass and runs the type's trigger actions; an unchanged
            // question runs none.
            if (bQuestionChanged)
            {
                m_bReprocess = true;
                CheckQuestionUpdatedActions(_questionType, currentQuestion);
            }

            // Trigger conditions for child questions are checked on every pass whether or not this
            // question changed, so children appear or disappear as other answers change.
            CheckFrequentActions(_questionType, currentQuestion, _updatedQuestion, _qNumber, ref _result);

            _result.SomethingChanged |= bQuestionChanged;
        }

        /// <summary>
        /// Compares only the first answers, with these rules. No answers against one answer is a
        /// change only if the new value is non-null. A different answer count is a change and two
        /// empty sets are not. Null and empty strings count as equal. Otherwise Equals decides, so
        /// 5 against 5 is no change and "" against "x" is a change.
        /// </summary>
        protected bool AnswerChanged(Question _original, Question _updated)
        {
            if(_original == null || _updated == null) {return false;}
            if(_original.Answers.Count == 0 && _updated.Answers.Count == 1)
            {
                return _updated.Answers.First().Value.Value != null;
            }

            if (_original.Answers.Count != _updated.Answers.Count)
            {
                return true;
            }

            if (_original.Answers.Count == 0)
            {
                return false;
            }

            var oAnswer = _original.Answers.First().Value;
            var uAnswer = _updated.Answers.First().Value;

            if (oAnswer.Value == null || (oAnswer.Value is string && (string)oAnswer.Value == string.Empty))
            {
                if (uAnswer.Value == null || (uAnswer.Value is string && (string)uAnswer.Value == string.Empty))
                {
                    return false;
                }
            }

            if (oAnswer.Value == null && uAnswer.Value != null)
            {
                //Handle "No Answer" vs Answer
                return true;
            }

            return !oAnswer.Value.Equals(uAnswer.Value);
        }

        /// <summary>
        /// Clears the answers of direct children whose type is a hierarchical single pick list with
        /// ResumeList set; other children keep their answers.
        /// </summary>
        protected void ProcessChildResumableListQuestions(Question _question)
        {
            foreach(Question child in _question.ChildQuestions.Values)
            {
                if(m_allQuestionTypes.ContainsKey(child.QuestionTypeGuid) && m_allQuestionTypes[child.QuestionTypeGuid].BiomeDataType.InputMethod is HeirarchicalSinglePickListInputMethod
                   && ((HeirarchicalSinglePickListInputMethod)m_allQuestionTypes[child.QuestionTypeGuid].BiomeDataType.InputMethod).ResumeList)
                {
                    child.Answers.Clear();
                }
            }
        }

        /// <summary>
        /// Replaces the snapshot for the question's type with the change guids of its current
        /// answers; an empty answer set stores an empty set.
        /// </summary>
        protected void AddQuestionAnswerChangeIDs(Question _question)
        {
            m_dicQuestionChanges[_question.QuestionTypeGuid] = new HashSet<Guid>();
            foreach(Answer answer in _question.Answers.Values)
            {
                m_dicQuestionChanges[_question.QuestionTypeGuid].Add(answer.ChangeGuid);
            }
        }

        /// <summary>
        /// Reports true when the type has no snapshot, when the answer count differs, or when any
        /// answer's change guid is missing from it. For example, a snapshot of c1 and c2 against
        /// answers c1 and c3 is true. It reports false only for the same count with every guid
        /// present.
        /// </summary>
        protected bool DidAnswersChange(Question _question)
        {
            if (m_dicQuestionChanges.ContainsKey(_question.QuestionTypeGuid))
            {
                HashSet<Guid> oldChanges = m_dicQuestionChanges[_question.QuestionTypeGuid];
                if (oldChanges.Count == _question.Answers.Count)
                {
                    foreach(Answer answer in _question.Answers.Values)
                    {
                        if (!oldChanges.Contains(answer.ChangeGuid))
                        {
                            return true;
                        }
                    }

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Removes one value from the depletion list of a depleting pick-list type. The list guid
        /// and depletion id must already have been recorded in this pass, because the dictionary
        /// indexers throw for missing keys.
        /// </summary>
        public void RemoveDepletedListValues(QuestionType _questionType, ListValue _listValue)
        {
            AbstractInputMethod im = _questionType.BiomeDataType.InputMethod;
            if (_questionType.ListTypeGuid != null && im is AbstractPickListInputMethod && ((AbstractPickListInputMethod)im).Depleting)
            {
                // Normalises a null depletion id to an empty string, matching how UpdateQuestion
                // records it.
                String depleteID = ((AbstractPickListInputMethod)im).DepletionID == null ? "" : ((AbstractPickListInputMethod)im).DepletionID;
                Guid listGuid = (Guid)_questionType.ListTypeGuid;
                if (_listValue != null && m_depletedListValues[listGuid][depleteID] != null && m_depletedListValues[listGuid][depleteID].Contains(_listValue.Guid))
                {
                    m_depletedListValues[listGuid][depleteID].Remove(_listValue.Guid);
                }
            }
        }

        /// <summary>
        /// Copies the type's static DefaultAnswers into the question's answers.
        /// </summary>
        protected void CopyDefaultsToNewQuestion(QuestionType _questionType, Question _newQuestion, bool _bDeepCopy)
        {
            CopyDefaultsToNewQuestion(_questionType.DefaultAnswers, _newQuestion.Answers, _bDeepCopy);
        }

        /// <summary>
        /// Evaluates a default expression against the document and type. A null result, an Answer
        /// with a null Value, or an empty string leaves the question's answers untouched. An answer
        /// dictionary is used as it is; any other sequence contributes only its Answer items; a
        /// single value becomes one new answer.
        /// </summary>
        protected void CopyDefaultsToNewQuestion(IExpression _expression, Question _newQuestion, bool _bDeepCopy)
        {
            BiomeDictionary<Answer> defaultAnswers = new BiomeDictionary<Answer>();

            Dictionary<string, IBiomeObject> ctx = new Dictionary<string, IBiomeObject>()
            {
                { "Doc", Document },
                { "DocType", DocumentType }
            };

            object val = m_bonHandler.Evaluate(_expression, ctx, true);

            if (val != null)
            {

                Answer ansV = val as Answer;
                
                if(ansV == null || ansV.Value != null)
                {
                    if (!(val is string) || !string.IsNullOrEmpty((string)val))
                    {
                        if (val is BiomeDictionary<Answer>)
                        {
                            //Handle Answer Dictionaries
                            defaultAnswers = val as BiomeDictionary<Answer>;
                        }
                        else if (val is System.Collections.IEnumerable && !(val is string))
                        {
                            //Handle arrays/lists of things being returned from the expression
                            foreach (var item in (val as System.Collections.IEnumerable))
                            {
                                if (item is Answer)
                                {
                                    defaultAnswers.Add(item as Answer);
                                }
                            }
                        }
                        else
                        {
                            //Handle singlel objects returned from the expression
                            defaultAnswers.Add(QuestionAnswerHelper.CreateAnswer(val));
                        }
                        CopyDefaultsToNewQuestion(defaultAnswers, _newQuestion.Answers, _bDeepCopy);
                    }
                }
            }
        }

        //Copy defaults to the new question handling possible multiselects
        protected void CopyDefaultsToNewQuestion(BiomeDictionary<Answer> _source, BiomeDictionary<Answer> _dest, bool _bDeepCopy)
        {
            if (_source != null)
            {
                _dest.Clear();
                foreach (Answer answer in _source.Values)
                {
                    ListValue lookup = null;
                    // When the answer's list value guid resolves, a clone of the current ListValue
                    // is added with a new guid; otherwise the answer's own value is copied.
                    if (GuidHelper.IsNullOrEmpty(answer.ListValueGuid) || ((lookup = GetListValueByGuid((Guid)answer.ListValueGuid)) == null))
                    {
                        if (answer.Value is BlobPointer)
                        {
                            // Blob answers get a copied blob, deep or shallow according to the
                            // flag, and a new guid, so the default and the question do not share a
                            // blob pointer.
                            Answer newAnswer = (Answer)answer.Clone();
                            newAnswer.Value = null;
                            newAnswer.Value = CopyBlob((BlobPointer)answer.Value, _bDeepCopy);
                            newAnswer.Guid = Guid.NewGuid();
                            _dest.Add(newAnswer);
                        }
                        else if (answer.Value is NamedPropertyValues)
                        {
                            // NamedPropertyValues answers are resolved for the current user into a
                            // concrete value, with ExtendedValue cleared.
                            Answer newAnswer = (Answer)answer.Clone();
                            newAnswer.Guid = Guid.NewGuid();
                            newAnswer.Value = QuestionAnswerHelper.GetRelativeAnswerValue(newAnswer, GetCurrentSystemUserGuid());
                            newAnswer.ExtendedValue = null;
                            _dest.Add(newAnswer);
                        }
                        else
                        {
                            _dest.Add2((Answer)answer.Clone());
                        }
                    }
                    else
                    {
                        Answer newAnswer = (Answer)lookup.Clone();
                        newAnswer.Guid = Guid.NewGuid();
                        _dest.Add(newAnswer);
                    }
                }
            }
        }

        /// <summary>
        /// Runs only for changed questions. The fake-location type copies its first answer to the
        /// document's SpatialObject as a Position. For each active trigger's active actions, pull
        /// and scan-lookup actions run at once, while other actions are queued for PostProcess only
        /// when this type is the caller's edited type.
        /// </summary>
        protected void CheckQuestionUpdatedActions(QuestionType _aqtQuestion, Question _aqQuestion)
        {
            if(_aqtQuestion.Guid == Enums.GuidConstants.DOC_FAKE_LOC_QUESTION_TYPE && QuestionHelper.HasAnswer(_aqQuestion))
            {
                Document.SpatialObject = _aqQuestion.Answers.First().Value.Value as Position;
            }

            foreach (BiomeTrigger trigger in _aqtQuestion.Triggers.Values)
            {
                if (trigger.Active)
                {
                    foreach (AbstractAction action in TriggerHelper.GetActiveTriggerActions(trigger, _aqQuestion, _aqtQuestion, Document, DocumentType, m_bonHandler))
                    {
                        // QuestionActions are matched first so they are never queued or run here.
                        if (action is QuestionAction)
                        {
                        }
                        else if (action is PullFromParentAction)
                        {
                            PerformPullAction(action as PullFromParentAction);
                        }
                        else if (action is ScanLookupAndPushAction)
                        {
                            PerformScanLookupAndPushAction(action as ScanLookupAndPushAction);
                        }
                        else if( _aqtQuestion.Guid == m_updatedQuestionGuid)
                        {
                            //For now, filter out and only queue for the updated question
                            m_postProcessActionQueue.Enqueue(action.Guid.ToString(), action);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the scan question's first answer as text and splits it into scan values. It looks
        /// them up on the server, then pushes each result into destination question types chosen by
        /// BonIdentifier prefix. Invalid or incomplete actions and unanswered scan questions return
        /// without doing anything.
        /// </summary>
        private void PerformScanLookupAndPushAction(ScanLookupAndPushAction _action)
        {
            // Check action for invalid stuff
            if(_action.Pushes == null || _action.Pushes.Count == 0) { return; }
            if(_action.LookupDocumentTypeGuid == Guid.Empty) { return; }
            if(_action.LookupQuestionTypeGuid == Guid.Empty) { return; }
            if(!m_allQuestions.ContainsAlternativeKey(_action.ScanQuestionTypeGuid)) { return; }
            if(!m_allQuestionTypes.ContainsKey(_action.ScanQuestionTypeGuid)) { return; }

            // Grab current question
            Question _aqQuestion = m_allQuestions.GetByAlternativeKey(_action.ScanQuestionTypeGuid);
            if(!QuestionHelper.HasAnswer(_aqQuestion)) { return; }

            Guid _currentUser = GetCurrentSystemUserGuid();

            // Grab answers from question
            string answer = _aqQuestion.Answers.First().Value.Value.ToString();
            // Carriage-return line feed pairs are replaced before single line feeds so each pair
            // becomes one separator. For example, "A1,A2\r\nA3" becomes "A1;A2;A3" and splits into
            // three scans, with empty entries dropped.
            answer = answer.Replace("\r\n", ";").Replace(",", ";").Replace("\n", ";");

            // Empty question?
            if(String.IsNullOrWhiteSpace(answer)) { return; }

            // Split answer by ;
            string[] scans = answer.Split(new string[]{ ";" }, StringSplitOptions.RemoveEmptyEntries);
            // Lookup in server
            List<QueryResult> variableStringsResult = GetServerIndexedPropertyLookup(scans, _action.LookupDocumentTypeGuid, _action.LookupQuestionTypeGuid);

            // Results and destination types are paired in order, one result per destination. For
            // example, three results and five destination types fill the first three by sequence;
            // the remaining two have their answers cleared, and extra results beyond the
            // destinations are ignored.
            foreach(ScanLookupAndPushAction.PushResultToQuestion push in _action.Pushes)
            {
                var targetQuestions = GetSortedQuestionTypesByIdPrefix(push.DestinationQuestionTypeIdentifier).GetEnumerator();

                foreach(QueryResult result in variableStringsResult ?? new List<QueryResult>())
                {
                    if(!targetQuestions.MoveNext()) { break; }

                    QuestionType currentQT = targetQuestions.Current;
                    String value = push.ResultPartToPush;
                    
                    // Compute result accordingly
                    object fullResult = GetValueFromQueryResult(value, result, currentQT);

                    // Pick-list destinations need ListValues: a string becomes the first list
                    // value whose text matches, and a MultiStringValue becomes the list of matched
                    // values with unmatched strings dropped.
                    if(currentQT.BiomeDataType.InputMethod is AbstractPickListInputMethod)
                    {
                        //Intercept and convert to ListValue
                        if(currentQT.ListTypeGuid != null)
                        {
                            if(fullResult is string)
                            {
                                fullResult = GetListValueByValueText(currentQT.ListTypeGuid.Value, (string)fullResult).Select(s => s.Value).FirstOrDefault();
                            }
                            else if(fullResult is MultiStringValue)
                            {
                                List<ListValue> listVals = new List<ListValue>();
                                foreach(string val in ((MultiStringValue)fullResult))
                                {
                                    ListValue toAdd = GetListValueByValueText(currentQT.ListTypeGuid.Value, val).Select(s => s.Value).FirstOrDefault();
                                    if(toAdd != null)
                                        listVals.Add(toAdd);
                                }
                                fullResult = listVals;
                            }
                        }
                    }

                    //Inject question
                    InjectQuestion(true, currentQT.Guid, _currentUser, fullResult);

                    // TempName is set to null first, so it is rebuilt from Name on each push
                    // instead of growing. For example, Name "Serial" with text "X9" gives "Serial
                    // X9".
                    if(!String.IsNullOrEmpty(push.ResultPartToAppendToQuestionText))
                    {
                        object text = GetValueFromQueryResult(push.ResultPartToAppendToQuestionText, result, currentQT);
                        if(text != null && !String.IsNullOrEmpty(text.ToString()))
                        {
                            currentQT.TempName = null;
                            currentQT.TempName = currentQT.TempName + currentQT.Name + " " + (text != null ? text.ToString() : null);
                        }
                    }
                }

                while(targetQuestions.MoveNext())
                {
                    QuestionType currentQT = targetQuestions.Current;
                    if(m_allQuestions.ContainsAlternativeKey(currentQT.Guid))
                    {
                        m_allQuestions.GetByAlternativeKey(currentQT.Guid).Answers.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// A source text that parses as a Guid selects that indexed parameter from the result; any
        /// other text is evaluated as a BON expression expecting the destination's data type.
        /// Failures are logged and return null.
        /// </summary>
        private object GetValueFromQueryResult(String sourceText, QueryResult result, QuestionType destQuestionType)
        {
            object fullResult = null;

            try
            {
                Guid valGuid;
                if(Guid.TryParse(sourceText, out valGuid))
                {
                    fullResult = result.GetIndexedParam(valGuid);
                }
                else
                {
                    BonExpression pushExpression = new BonExpression();
                    pushExpression.Expression = sourceText;
                    pushExpression.ExpectedDataType = destQuestionType.BiomeDataType.DataType.Type;
                    pushExpression.PropertyUsage = new PropertyUsage();
                    fullResult = m_bonHandler.Evaluate(pushExpression, result, false);
                }
            }
            catch(Exception ex)
            { 
                TraceFileHelper.Exception("Failed to append text during a SLAP action.");
                TraceFileHelper.Exception(ex);
            }

            return fullResult;
        }

        /// <summary>
        /// Returns active question types whose BonIdentifier starts with the prefix, ordered by
        /// Sequence. A prefix such as "ITEM" also matches "ITEM_10" and "ITEMS".
        /// </summary>
        private IOrderedEnumerable<QuestionType> GetSortedQuestionTypesByIdPrefix(String _id)
        {
            List<QuestionType> resultQuestionTypes = new List<QuestionType>();
            foreach (var cq in m_allQuestionTypes.Values)
            {
                if (cq.Active && !string.IsNullOrEmpty(cq.BonIdentifier) && cq.BonIdentifier.StartsWith(_id))
                {
                    resultQuestionTypes.Add(cq);
                }
            }

            return ListHelper.GetListSortedBySequence(resultQuestionTypes);
        }

        /// <summary>
        /// Resolves the source document: the current document when the type matches, then the
        /// cached parent when its type matches, otherwise a fetch through the subclass from the
        /// document's parent guid. It copies the source question's answers into each destination
        /// type. If no source document or question is found it does nothing.
        /// </summary>
        private void PerformPullAction(PullFromParentAction _action)
        {
            Guid user = GetCurrentSystemUserGuid();
            Guid docTypeSource = _action.SourceDocumentTypeGuid;
            Guid qTypeSource = _action.SourceQuestionTypeGuid;

            IDocument parentDoc = null;
            if (docTypeSource == DocumentType.Guid)
            {
                parentDoc = Document;
            }
            else if(m_cachedParentLookup != null && m_cachedParentLookup.TypeGuid == docTypeSource)
            {
                parentDoc = m_cachedParentLookup;
            }
            else if (!GuidHelper.IsNullOrEmpty(Document.ParentObjectGuid))
            {
                // The cache is cleared before fetching, so a fetch that throws or returns null
                // never leaves a document of another type cached.
                m_cachedParentLookup = null;
                parentDoc = GetDocumentByChildAndType((Guid)Document.ParentObjectGuid, docTypeSource);
                m_cachedParentLookup = parentDoc;
            }

            if (parentDoc != null)
            {
                Question pullQuestion = QuestionHelper.FindQuestionByType(parentDoc.Questions, qTypeSource);

                if (pullQuestion != null)
                {
                    foreach (Guid destQuestionTypeGuid in _action.DestQuestionTypeGuids)
                    {
                        InjectQuestion(_action.DeepCopy, destQuestionTypeGuid, user, pullQuestion);
                    }
                }
            }
	    }

        /// <summary>
        /// Wraps a raw value in a temporary question before injection. A MultiStringValue gives one
        /// string answer per item, a List&lt;ListValue&gt; adds each list value as an answer, an
        /// Answer is used as it is, and any other value is wrapped in a new Answer.
        /// </summary>
        private void InjectQuestion(bool _bDeepCopy, Guid _destQTGuid, Guid _user, object _answerValue)
        {
            Question tempQ = new Question();

            if(_answerValue is MultiStringValue)
            {
                foreach(string val in (MultiStringValue)_answerValue)
                {
                    Answer tempAnswer = new Answer () {Value = (object)val};
                    tempQ.Answers.Add(tempAnswer);
                }
            }
            else if (_answerValue is List<ListValue>)
            {
                foreach (ListValue val in (List<ListValue>)_answerValue)
                {
                    tempQ.Answers.Add(val);
                }
            }
            else
            {
                Answer tempAnswer = _answerValue as Answer ?? new Answer() { Value = _answerValue };
                tempQ.Answers.Add(tempAnswer);   
            }

            InjectQuestion(_bDeepCopy, _destQTGuid, _user, tempQ);
        }

        /// <summary>
        /// Finds the destination question by type guid in m_allQuestions, or creates a detached
        /// one. Any injection requests another pass. Answers are replaced only when their values
        /// differ; the destination is then stamped and queued, and it reaches the document when the
        /// queued question is processed as the updated question for its type.
        /// </summary>
        private void InjectQuestion(bool _bDeepCopy, Guid _destQTGuid, Guid _user, Question _srcQuestion)
        {
            Question destQ = null;
            if (m_extendedLogging)
            {
                TraceFileHelper.Verbose("Document Controller: Reprocess Inject Question  {0} : {1}",
                                   _srcQuestion.QuestionNumber, _srcQuestion.QuestionTypeGuid);
            }

            if (m_allQuestions.ContainsAlternativeKey(_destQTGuid))
            {
                m_bReprocess = true;
                destQ = m_allQuestions.GetByAlternativeKey(_destQTGuid);
            }
            else
            {
                m_bReprocess = true;
                destQ = new Question();
                QuestionHelper.CreateQuestion(_destQTGuid, _user, null, ref destQ);
                destQ.CreatedPosition = GetPosition();
            }

            // Equal answer values skip the copy and the queueing, which stops an action from
            // looping on the same value.
            if (!Question.AnswerValuesEqual(_srcQuestion, destQ))
            {
                destQ.Answers.Clear();
                foreach (var _nextQAnswer in _srcQuestion.Answers.Values)
                {
                    var nextQAnswerClone = (Answer)_nextQAnswer.Clone();
                    // A failing answer copy is logged and skipped, so the other answers are still
                    // injected.
                    try
                    {
                        if (nextQAnswerClone.Value is BlobPointer)
                        {
                            nextQAnswerClone.Value = CopyBlob((BlobPointer)nextQAnswerClone.Value, _bDeepCopy);
                        }
                        if (nextQAnswerClone.ExtendedValue is BlobPointer)
                        {
                            nextQAnswerClone.ExtendedValue = CopyBlob((BlobPointer)nextQAnswerClone.ExtendedValue, _bDeepCopy);
                        }
                        destQ.Answers.Add(nextQAnswerClone);
                    }
                    catch (Exception ex)
                    {
                        TraceFileHelper.Exception("Failed to pull answer to {0}.", destQ.QuestionTypeGuid);
                        TraceFileHelper.Exception(ex);
                    }
                }

                destQ.LastModifiedDateTime = DateTime.UtcNow;
                destQ.LastModifiedByDeviceId = DeviceHelper.GetDeviceID();
                destQ.LastModifiedPosition = GetPosition();
                destQ.EnteredDateTime = DateTime.UtcNow;

                m_actionAddedQuestionsQueue.Enqueue(destQ.QuestionTypeGuid.ToString(), destQ);
            }
        }

        /// <summary>
        /// Evaluates each trigger on the question. An active trigger contributes its child question
        /// types to one set. An inactive trigger removes this question's existing children of its
        /// types, forces another pass and raises the remove event for types that were viewable
        /// before. The collected child types are then processed as a new child level under this
        /// question.
        /// </summary>
        protected void CheckFrequentActions(QuestionType _aqtQuestion, Question _aqQuestion, Question _updatedQuestion, NorreRex.Local.Objects.QuestionNumber _qNum, ref DocumentProcessResult _result)
        {
            BiomeDictionary<QuestionType> addedQuestions = new BiomeDictionary<QuestionType>();
            foreach (BiomeTrigger trigger in _aqtQuestion.Triggers.Values)
            {
                BiomeDictionary<QuestionType> nextTriggersQuestions = new BiomeDictionary<QuestionType>();
                if (TriggerHelper.AreTriggerQuestionsActive(trigger, _aqQuestion, _aqtQuestion, ref nextTriggersQuestions, Document, DocumentType, this.BonHandler))
                {
                    addedQuestions.AddRange(nextTriggersQuestions);
                }
                else
                {
                    //remove questions if necessary
                    foreach (var cqt in nextTriggersQuestions.Values)
                    {
                        Question cq = _aqQuestion.ChildQuestions.GetByAlternativeKey(cqt.Guid);
                        if (cq != null)
                        {
                            TraceFileHelper.Verbose("Document Controller: Reprocess Removing questions  {0} : {1}",
                                   _aqQuestion.QuestionNumber, _aqtQuestion.Name);
                            m_bReprocess = true;
                            _aqQuestion.ChildQuestions.Remove(cq.Guid);
                            if (this.OnProgressionQuestionRemove != null && m_preProcessViewableQuestionTypes.ContainsKey(cqt.Guid))
                            {
                                this.OnProgressionQuestionRemove(cqt, cq);
                            }
                            
                        }
                    }
                }
            }

            if (addedQuestions.Count > 0)
            {
                var lSortedTypes = ListHelper.GetListSortedBySequence(addedQuestions);
                // Child questions are stored in the parent's ChildQuestions and linked to it, and
                // the level opens a new generation of the shared question number.
                UpdateGroupAndQuestions(_aqQuestion.ChildQuestions, lSortedTypes, _updatedQuestion, _qNum, _aqQuestion, ref _result, true);
            }
        }

        /// <summary>
        /// Searches this pass's viewable types for the first one that QuestionHelper accepts as the
        /// child's parent. If that type has no viewable question, only the type out parameter is
        /// set; if no type matches, neither is changed.
        /// </summary>
        public void GetParentQuestion(QuestionType _childQuestion, ref Question _parentQuestion, ref QuestionType _parentQuestionType)
        {
            foreach (var cqt in ViewableQuestionTypes.Values)
            {
                if (QuestionHelper.IsParentQuestion(cqt, _childQuestion))
                {
                    _parentQuestionType = cqt;
                    if (!ViewableQuestions.ContainsAlternativeKey(_parentQuestionType.Guid))
                    {
                        break; //hack for disassociated question
                    }
                    _parentQuestion = ViewableQuestions.GetByAlternativeKey(_parentQuestionType.Guid);
                    return;
                }
            }
        }

        /// <summary>
        /// Returns the viewable question of each active viewable type in sequence order, as one
        /// flat list that includes child questions ordered by their own Sequence values.
        /// </summary>
        public List<Question> CalculateSortedViewableQuestions()
        {
            List<Question> retVal = new List<Question>();
            foreach (var qt in ListHelper.GetListSortedBySequence(ViewableQuestionTypes))
            {
                if (qt.Active)
                {
                    Question q = ViewableQuestions.GetByAlternativeKey(qt.Guid);
                    retVal.Add(q);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Merges every active group of the document type with the active viewable types, sorts
        /// them by Sequence, and returns groups as themselves and types as their viewable
        /// questions.
        /// </summary>
        public List<AbstractObject> CalculateSortedViewableQuestionsAndGroups()
        {
            List<AbstractObject> retVal = new List<AbstractObject>();
            List<ISequenceObject> lAll = new List<ISequenceObject>();

            foreach (var qtg in DocumentType.QuestionTypeGroups.Values)
            {
                if (qtg.Active)
                    lAll.Add(qtg);
            }

            foreach (var qt in ViewableQuestionTypes.Values)
            {
                if (qt.Active)
                    lAll.Add(qt);
            }

            var lSorted = ListHelper.GetListSortedBySequence(lAll);
            foreach (var qqg in lSorted)
            {
                if (qqg is QuestionType)
                {
                    Question q = ViewableQuestions.GetByAlternativeKey(((QuestionType) qqg).Guid);
                    retVal.Add(q);
                }
                else
                {
                    retVal.Add((AbstractObject)qqg);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Normalises a null depletion id to an empty string, as recording does. It reports only
        /// values recorded earlier in the current pass, because the map is rebuilt for every pass.
        /// </summary>
        public bool IsListValueDepleted(Guid _listGuid, String _depletionID, Guid _valueGuid)
        {
            _depletionID = _depletionID == null ? "" : _depletionID;
            if(m_depletedListValues.ContainsKey(_listGuid) && m_depletedListValues[_listGuid].ContainsKey(_depletionID) &&
                m_depletedListValues[_listGuid][_depletionID] != null && m_depletedListValues[_listGuid][_depletionID].Contains(_valueGuid))
            {
                return true;
            }
            return false;
        }

        #region Toggle Doc logic
        /// <summary>
        /// Cycles the answer of the document type's toggle question and then reprocesses with a
        /// full Update; it does nothing without a bound document, a type or a toggle question type.
        /// </summary>
        public void ToggleDoc()
        {
            if (Document != null && DocumentType != null && !GuidHelper.IsNullOrEmpty(DocumentType.ToggleQuestionType))
            {
                QuestionType toggleQT = QuestionHelper.FindQuestionType(DocumentType, (Guid)DocumentType.ToggleQuestionType);
                Question toggleQ = QuestionHelper.FindQuestionByType(Document.Questions, toggleQT.Guid);
                ToggleQuestion(ref toggleQ, toggleQT);

                Update();
            }
        }

        /// <summary>
        /// Boolean types: no value becomes True. Types with NA cycle True, False, NA and back to
        /// True, while plain booleans swap True and False, with any other value becoming True.
        /// Single pick lists advance to the next sibling list value. Any other input method throws.
        /// </summary>
        protected void ToggleQuestion(ref Question _question, QuestionType _questionType)
        {
            if (_question == null)
            {
                _question = new Question(_questionType);
                Guid user = GetCurrentSystemUserGuid();
                QuestionHelper.CreateQuestion(_questionType, true, user, ref _question);
                _question.CreatedPosition = GetPosition();
            }

            if (_questionType.BiomeDataType.InputMethod is AbstractBooleanInputMethod)
            {
                object currentVal = QuestionHelper.GetFirstQuestionAnswerValue(_question);
                if (currentVal == null)
                {
                    currentVal = (object)Tristate.True;
                }
                else
                {
                    if (_questionType.BiomeDataType.InputMethod is AbstractBooleanNAInputMethod)
                    {
                        switch (((Tristate)currentVal))
                        {
                            case Tristate.True:
                                currentVal = (object)Tristate.False;
                                break;
                            case Tristate.False:
                                currentVal = (object)Tristate.NA;
                                break;
                            default:
                                currentVal = (object)Tristate.True;
                                break;
                        }
                    }
                    else
                    {
                        currentVal = (((Tristate)currentVal) == Tristate.True) ? (object)Tristate.False : (object)Tristate.True;
                    }
                }

                // Writes the new value into the existing first answer, or creates one if the
                // question has none.
                Answer firstAnswer = QuestionHelper.GetFirstQuestionAnswer(_question);
                if (firstAnswer == null)
                {
                    QuestionAnswerHelper.CreateAnswerAndAddtoQuestion(_question, currentVal);
                }
                else
                {
                    firstAnswer.Value = currentVal;
                }

            }
            else if (_questionType.BiomeDataType.InputMethod is SinglePickListInputMethod)
            {
                Answer firstAnswer = QuestionHelper.GetFirstQuestionAnswer(_question);
                // Answers are cleared before the next value is chosen, so the question ends with
                // one answer, or none when the list has no values.
                _question.Answers.Clear();

                Guid listGuid = (Guid)_questionType.ListTypeGuid;

                // Siblings share the current value's parent list value; with no current answer, or
                // one that no longer resolves, the parent is null.
                Guid? parentGuid = null;
                if (firstAnswer != null && !GuidHelper.IsNullOrEmpty(firstAnswer.ListValueGuid))
                {
                    var val = GetListValueByGuid((Guid)firstAnswer.ListValueGuid);
                    if (val != null)
                    {
                        parentGuid = val.ParentObjectGuid;
                    }
                }

                var listValues = ListHelper.GetListSortedBySequence(GetListValuesByParentAndType(parentGuid, listGuid));

                if (listValues != null && listValues.Any())
                {
                    ListValue candidate = listValues.First();

                    // Values A, B and C with current B: B clears firstAnswer, so C is chosen. With
                    // current C the loop ends without a pick and the first value, A, stays, so the
                    // cycle wraps around.
                    if (firstAnswer != null && !GuidHelper.IsNullOrEmpty(firstAnswer.ListValueGuid))
                    {
                        foreach (var lv in listValues)
                        {
                            if (firstAnswer == null)
                            {
                                //previous item was current item, this is the next one
                                candidate = lv;
                                break;
                            }
                            else if (lv.ListValueGuid == firstAnswer.ListValueGuid)
                            {
                                //this is the current item
                                firstAnswer = null;
                            }
                        }
                    }

                    candidate.Guid = Guid.NewGuid();

                    _question.Answers.Add(candidate);
                }
            }
            else
            {
                throw new Exception("Attempting to toggle a question type that doesn't support toggle.");
            }
        }
        #endregion

        /// <summary>
        /// Returns the parent question's first answer when it is a ListValue, and null when there
        /// is no parent, no answer or another value type.
        /// </summary>
        public ListValue GetParentListValue(QuestionType _questionType)
        {
            Question pQuest = null;
            QuestionType pQType = null;
            GetParentQuestion(_questionType, ref pQuest, ref pQType);
            if (QuestionHelper.HasAnswer(pQuest))
            {
                if (pQuest.Answers.First().Value is ListValue)
                {
                    return pQuest.Answers.First().Value as ListValue;
                }
            }

            return null;
        }

        /// <summary>
        /// Server lookup used by scan-lookup actions to turn scan values into query results for a
        /// lookup document type and question type.
        /// </summary>
        public abstract List<QueryResult> GetServerIndexedPropertyLookup(String[] _scans, Guid _lookupDocTypeGuid, Guid _lookupQuestionTypeGuid);

        /// <summary>
        /// Called once, on the first Update, to create the expression handler the controller keeps.
        /// </summary>
        public abstract BONHandler GetBONHandler();

        /// <summary>
        /// Used by pull actions to fetch a document of the requested type, starting from the
        /// current document's parent guid.
        /// </summary>
        public abstract IDocument GetDocumentByChildAndType(Guid _childGuid, Guid _typeGuid);

        /// <summary>
        /// Copies a blob pointer for injection and defaults, deep or shallow according to the flag.
        /// </summary>
        public abstract BlobPointer CopyBlob(BlobPointer _source, bool _deepCopy);

        /// <summary>
        /// Builds the barcode blob for types with a BARCODE_FORMAT identifier when the evaluated
        /// text differs from the stored one.
        /// </summary>
        public abstract BlobPointer CreateBarcode(String _value, QuestionType _questionType);

		public abstract Guid GetCurrentSystemUserGuid();

		public abstract SystemUser GetCurrentSystemUser();
        
        public abstract Party GetCurrentUserParty();

        /// <summary>
        /// Called for every position stamp; a single UpdateQuestion call can ask for it several
        /// times.
        /// </summary>
        public abstract Position GetPosition();

		/// <summary>
		/// Used to match pushed scan text to list values of a pick-list type.
		/// </summary>
		public abstract BiomeDictionary<ListValue> GetListValueByValueText(Guid _listTypeGuid, String _valueText);

		/// <summary>
		/// Resolves list value guids when copying defaults and when toggling pick lists.
		/// </summary>
		public abstract ListValue GetListValueByGuid(Guid _listValueGuid);

		public abstract BiomeDictionary<ListValue> GetListValuesByParentAndType(Guid? _parentGuid, Guid _nListTypeGuid);

        /// <summary>
        /// Created lazily by Update through GetBONHandler; the property setter can replace it, and
        /// Update then reuses the replacement.
        /// </summary>
        protected BONHandler m_bonHandler;


        public BONHandler BonHandler {
            get {
                return m_bonHandler;
            }
            set {
                m_bonHandler = value;
            }
        }

		/// <summary>
		/// Called for every post-process action after its DoAction, or alone when the action does
		/// not support DoAction.
		/// </summary>
		protected abstract void OnAction(IAction _action, DocumentProcessResult _result);

        /// <summary>
        /// Receives the first action failure in PostProcess, after which the remaining queued
        /// actions are not run.
        /// </summary>
        protected abstract void OnActionException(IAction _action, Exception _ex);

        /// <summary>
        /// Class-level limits with the same values as the identically named locals inside Update
        /// and ProcessActionAddedQuestions.
        /// </summary>
        protected const int MAX_REPROCESS = 500;
        protected const int MAX_QUESTION_ADDS = 10000;

        /// <summary>
        /// Once set by Dispose, Update returns an unprocessed result and Dispose does nothing more.
        /// </summary>
        private bool m_bDisposed = false;
        /// <summary>
        /// Runs the related-document query used to trim defaults when EnsureQueryResultForDefault
        /// is set.
        /// </summary>
        protected abstract List<QueryResult> RunQuery(NorreRex.Objects.Query _query);
        
        /// <summary>
        /// Clears incremental saves under the shared lock, then drops the references to the
        /// document, question data and caches; the controller cannot be reused afterwards.
        /// </summary>
        public void Dispose()
        {
            if (!m_bDisposed)
            {
                m_bDisposed = true;

                //Clear Incremental Save
                ClearIncrementalSave();
                m_cachedParentLookup = null;
                m_allQuestionTypes = null;
                m_allQuestions = null;

                m_depletedListValues = null;
                m_dicQuestionChanges = null;
                Document = null;
                DocumentType = null;
                ViewableQuestions = null;
                ViewableQuestionTypes = null;
            }
        }

        /// <summary>
        /// Holds the static lock while deleting, and releases it in the finally block so a failed
        /// deletion cannot leave every other controller blocked on it.
        /// </summary>
        private void ClearIncrementalSave()
        {
            IncrementalSaveLock.Wait();
            try
            {
                if (!string.IsNullOrEmpty(m_incrementalSavePath))
                {
                    FileSystem.DeleteAllIncrementalSaves();
                    m_incrementalSavePath = null;
                }
            }
            finally
            {
                IncrementalSaveLock.Release();
            }
        }

        /// <summary>
        /// Hook called at the end of each Update unless saving is disabled or the document is an
        /// Inspection; the base version does nothing.
        /// </summary>
        protected virtual void IncrementalSave()
        {
        }
	}
}
