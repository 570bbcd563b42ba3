/*
 * Runs one instantiation map against a changed document. It decides whether the change qualifies,
 * picks or creates a destination document, and fills the destination's questions from BON
 * expressions evaluated over the trigger document. HandleInstantiation drives the flow: it first
 * checks the source state (new versus updated trigger), then checks the destination state on each
 * iteration, using stored InstantiationLink rows to find earlier destinations. Each iteration
 * saves the destination through a ServerDocumentController before mapping, and mappings whose
 * question is not yet viewable are retried after the rest. The returned list holds the destination
 * documents and any blob records made while deep-copying blob answers.
 */
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Factories;
using NorreRex.Handlers;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.ServerData.Controllers;
using NorreRex.ServerData.DAOs;
using NorreRex.ServerData.Managers;
using NorreRex.ServerData.Objects;
using NorreRex.ServerData.Providers;
using NorreRex.ServerMedia.Managers;
using System;
using System.Collections.Generic;
using System.IO;
using NorreRex.Objects;

namespace NorreRex.ServerData.Handlers
{
    /// <summary>
    /// Workhorse behind the iDocInstantiation QuestionType.
    /// </summary>
    public class InstantiationHandler
    {
        /// <summary>
        /// Enumeration of Results
        /// </summary>
        private enum BonExpressionResult
        {
            /// <summary>
            /// Returned when the mapping was applied, and also when the expression was empty or
            /// could not be evaluated, so the caller neither throws nor retries.
            /// </summary>
            Success,
            /// <summary>
            /// Returned when writing the evaluated answer to the destination question failed;
            /// HandleInstantiation turns this into a thrown exception.
            /// </summary>
            Exception,
            /// <summary>
            /// Returned when the destination question is not yet among the controller's viewable
            /// questions; HandleInstantiation queues the mapping for RetryMappings.
            /// </summary>
            DestQuestionNotFound
        }

        /// <summary>
        /// Trigger instantiation handler.
        /// </summary>
        /// <param name="_som">the server object manager</param>
        /// <param name="_blobManager">the blob manager</param>
        /// <param name="_hostObjectGuid">the host object of the instantiation</param>
        /// <param name="_keysetGuid">the keyset guid</param>
        /// <param name="_abstractObject">Object that is created or changed</param>
        /// <param name="_map">the instantiation map</param>
        public static List<AbstractObject> HandleInstantiation(ServerObjectManager _som, BlobManager _blobManager,
            Guid _hostObjectGuid, Guid _keysetGuid, AbstractObject _abstractObject, InstantiationMap _map)
        {
            // Collects destination documents and deep-copied blob records across all iterations.
            // It is both the return value and the list used to reuse or skip destinations already
            // handled in this call.
            List<AbstractObject> instantiatedObjects = new List<AbstractObject>();

            // Any non-document object returns the empty list before any provider or database work.
            if (!(_abstractObject is IDocument))
            {
                // for now, we only want documents.
                return instantiatedObjects;
            }

            // Create a server data provider for the keyset that will utilize the server object manager.
            IClientDataProvider dataProvider =
                new CachedServerClientDataProvider(new Dictionary<Guid, BiomeDictionary<IDocumentType>>(), _keysetGuid,
                    _som, _blobManager);

            // Create BON handler so we can use Bon to determine values and execute actions.
            BONHandler bonHandler = new BONHandler(dataProvider);

            IDocument triggerDocument = _abstractObject as IDocument;

            // The trigger's document type supplies the question types used to count iterations.
            IDocumentType triggerDocumentType = dataProvider.GetDocumentType(triggerDocument.TypeGuid);

            NorreRex.Objects.Constants.BiomeObjectTypeID triggerObjectTypeID = BiomeTypeHelper.GetBiomeObjectTypeID(triggerDocument.GetType());

            // All stored versions of the trigger are used to decide whether this change counts as
            // a new object or as an update.
            var triggerDocVersions = _som.GetAllServerObjectVersions(triggerObjectTypeID, _keysetGuid, triggerDocument.Guid);

            // IsNewObject feeds EvalSourceCondition; when the check fails, no destination is
            // touched and no links are written.
            if (!EvalSourceCondition(IsNewObject(triggerDocument, triggerDocVersions), _map))
            {
                //source state didn't pass. don't do anything more.
                return instantiatedObjects;
            }

            // The same DAO reads existing links here and persists new ones at the end of each
            // iteration.
            InstantiationLinkDAO linkDao = new InstantiationLinkDAO(_som.DBConfig);

            // Throws if any stored link points to a destination that cannot be found or has a
            // different type than the map produces, which stops the whole call.
            var links = GetLinks(_som, _hostObjectGuid, _keysetGuid, triggerDocument.Guid, linkDao, _map);

            // This type is used to save the destination and to test which mappings target its
            // questions.
            IDocumentType docType = dataProvider.GetDocumentType(_map.InstantiatedObjectTypeGuid);

            // support for multi-select questions that need to instantiate the same document type but with a different trigger value.
            int iterationCount = DetermineIterationCount(triggerDocument, triggerDocumentType, _map);

            // The loop counter lives on bonHandler, so every expression evaluated in a pass sees
            // the current iteration index and the document being iterated on. When the iteration
            // count is 0, the loop body never runs and the empty list is returned.
            bonHandler.IterateOnDocGuid = triggerDocument.Guid;

            for(bonHandler.IterationIndex = 0; bonHandler.IterationIndex < iterationCount; bonHandler.IterationIndex++)
            {
                bool isDestinationNew;

                // Returns the destination and whether it was freshly created. The explicit-GUID
                // path can return a document made in an earlier iteration by finding it in
                // instantiatedObjects.
                IDocument destinationDoc = GetDestinationDocument(_keysetGuid, triggerDocument, _map, dataProvider, _som, links, bonHandler, instantiatedObjects, out isDestinationNew);

                if(destinationDoc == null)
                {
                    // A missing destination ends the whole call, returning whatever earlier
                    // iterations produced.
                    return instantiatedObjects;
                }

                //check Destination condition

                if (!EvalDestCondition(isDestinationNew, _map, links))
                {
                    // Failing the destination check also ends all remaining iterations, not just
                    // this one.
                    return instantiatedObjects;
                }

                // persist to database so that the mapping quesitons can be determined.

                ServerDocumentController docController =
                                     new ServerDocumentController(_keysetGuid, GuidConstants.SERVER_USER_ID, dataProvider, _blobManager);

                //Map questions
                docController.Update(destinationDoc, docType);

                // The controller built just above has already saved destinationDoc, so its
                // AllQuestionTypes and ViewableQuestions reflect the destination that
                // ProcessInstatiationExpression edits. The static types cover document-level
                // properties, which are handled by the second branch below.
                BiomeDictionary<QuestionType> docSpecificQuestionTypes = NorreRex.Factories.StaticQuestionTypeHelper.GetDocStaticQuestionTypes(true, false, true, true);

                BiomeDictionary<QuestionType> allQuestionTypes = docType.AllQuestionTypes;

                // Holds mappings whose destination question is not yet viewable; RetryMappings
                // processes them after this loop.
                var mappingRetries = new List<PropertyMapping>();

                // A mapping whose destination guid is in neither the type's questions nor the
                // static properties is skipped without any log entry.
                foreach (var mapping in _map.PropertyMappings)
                {
                    if (allQuestionTypes.ContainsKey(mapping.DestinationObjectTypeGuid))
                    {
                        BonExpressionResult bonResult =
                            ProcessInstatiationExpression(dataProvider, docController, mapping, bonHandler, triggerDocument, destinationDoc, _map, instantiatedObjects);

                        if (bonResult == BonExpressionResult.Exception)
                        {
                            // This aborts the whole instantiation. The link for this iteration is
                            // not written, but links persisted in earlier iterations remain.
                            throw new Exception("Failed to complete instantiation do to an exception.");
                        }
                        else if(bonResult == BonExpressionResult.DestQuestionNotFound)
                        {
                            // We get questions in the order they were saved.  It is possible we try to map to a question that has not been processed yet.
                            // We will try these again at the end.
                            mappingRetries.Add(mapping);
                        }
                    }
                    else if (docSpecificQuestionTypes.ContainsKey(mapping.DestinationObjectTypeGuid))
                    {
                        // This is most likely a static property such as Title, CreatedDateTime, etc.
                        // We do not have any document questions so we will create objects that wrap the entire document and inject them into the expression generator.

                        QuestionType questionType = docSpecificQuestionTypes[mapping.DestinationObjectTypeGuid];
                        // Built the same way as question mappings, so an Answer or an answer
                        // dictionary is also an accepted result.
                        var expression = GetExpression(_map, mapping, questionType);

                        try
                        {
                            // Evaluated against both documents, so the expression can read from
                            // the trigger and from the destination.
                            object answerObj = bonHandler.Evaluate(expression, triggerDocument, destinationDoc);

                            try
                            {
                                // Converts the raw result to the data type the static property
                                // expects before writing it onto the document object.
                                answerObj = QuestionAnswerHelper.GetBestDataType(questionType, answerObj);
                                NorreRex.Factories.StaticQuestionTypeHelper.ApplyStaticProperty(destinationDoc, questionType, answerObj);
                            }
                            catch (Exception)
                            {
                                // Rethrown as InvalidDataException naming the value's type and the
                                // input-method types; the outer catch below then absorbs it.
                                var inputMethod = questionType.BiomeDataType.InputMethod;
                                throw new InvalidDataException($"Unable to assign {answerObj.GetType()} data type to question type {questionType.Name} {inputMethod.AnswerType} / {inputMethod.AnswerSubType}");
                            }

                        }
                        catch (Exception)
                        {
                            // Any failure on a static property is only logged at verbose level and
                            // the mapping is skipped, whereas assignment failures on question
                            // mappings throw.
                            TraceFileHelper.Verbose($"Error processing expression {expression.Expression} for QuestionType {questionType.Name} in document {docType.Name} {destinationDoc.Guid}");

                        }
                    }
                }

                // retry any questions we failed on.
                RetryMappings(dataProvider, docController, mappingRetries, bonHandler, triggerDocument, destinationDoc, _map, instantiatedObjects);

                // Make sure we don't instantiate a document twice.  Seems to be possible when there is a lot of back/next swiping in app.
                if (instantiatedObjects.Find(x => x.Guid == destinationDoc.Guid) == null)
                {
                    // A link is written only when no existing link already targets this
                    // destination, so re-running an update on the same destination adds no second
                    // row.
                    if (links.Find(x => x.DestinationGuid == destinationDoc.Guid) == null)
                    {
                        // Create a link to the new object.
                        InstantiationLink fullLink = new InstantiationLink()
                        {
                            KeysetGuid = _keysetGuid,
                            DestinationGuid = destinationDoc.Guid,
                            DestinationObjectTypeID = BiomeTypeHelper.GetBiomeObjectTypeID(destinationDoc.GetType()),
                            SourceGuid = _abstractObject.Guid,
                            SourceObjectTypeID = BiomeTypeHelper.GetBiomeObjectTypeID(_abstractObject.GetType()),
                            WorkflowStepGuid = _hostObjectGuid,
                        };

                        // The link ties the destination to the trigger and the host object.
                        // GetLinks reads it back on later triggers, and Update actions use it to
                        // find their destination.
                        linkDao.Persist(fullLink);
                    }

                    instantiatedObjects.Add(destinationDoc as AbstractObject);
                }
            }

            return instantiatedObjects;
        }

        /// <summary>
        /// Counts the question types on the trigger's type that carry the map's iterate-on BON
        /// identifier and have an answered question in the trigger document. For example, if three
        /// question types share the identifier and two of them are answered, the result is 2 and
        /// HandleInstantiation runs two passes. If none are answered, it returns 0 and no pass
        /// runs.
        /// </summary>
        private static int DetermineIterationCount(IDocument _triggerDocument, IDocumentType _triggerDocumentType, InstantiationMap _map)
        {
            int iterations = 0;

            var iterateOnBonIdentifier =  _map.IterateOnQuestionIdentifier; 

            if(string.IsNullOrEmpty(iterateOnBonIdentifier))
            {
                // if no iteration question is defined, we can only iterate once.
                return 1;
            }
            var allQuestionTypes  = _triggerDocumentType.AllQuestionTypes;

            var allQuestions = _triggerDocument.AllQuestions;

            // Indexes the trigger's questions by their QuestionTypeGuid, so the loop can find a
            // question from its question type's Guid.
            allQuestions.SetAlternativeKeyIndex("QuestionTypeGuid");

            foreach(var questionType in allQuestionTypes.Values)
            {
                if( questionType.BonIdentifier == iterateOnBonIdentifier &&
                    allQuestions.ContainsAlternativeKey(questionType.Guid))
                {
                    Question question = allQuestions.GetByAlternativeKey(questionType.Guid);

                    // Question types without an answer do not add a pass.
                    if(QuestionHelper.HasAnswer(question))
                    {
                        iterations++;
                    }
                }
            }

            return iterations;
        }



        /// <summary>
        /// Loads the links stored for this keyset, host object and trigger document, and checks
        /// that each still points to a persisted document of the instantiated type. The check tries
        /// the ManyToOne, ManyToMany and OneToOne document kinds in turn. The first hit's
        /// InternalIdentifier, parsed as a Guid, is compared with the map's
        /// InstantiatedObjectTypeGuid.
        /// </summary>
        private static List<InstantiationLink> GetLinks(ServerObjectManager _som, Guid _hostObjectGuid, Guid _keysetGuid, Guid _triggerDocGuid, InstantiationLinkDAO _linkDao, InstantiationMap _map)
        {
            List<InstantiationLink> links = _linkDao.GetLinks(_keysetGuid, _hostObjectGuid, _triggerDocGuid);

            List<InstantiationLink> validLinks = new List<InstantiationLink>();

            // A null result from the DAO yields an empty list.
            if (links != null)
            {
                // Validate links since destination document might have failed to persist.
                foreach (InstantiationLink link in links)
                {
                    ServerObject sso = _som.GetServerObject(NorreRex.Objects.Constants.BiomeObjectTypeID.Document_ManyToOne, _keysetGuid, link.DestinationGuid);

                    if (sso == null)
                    {
                        sso = _som.GetServerObject(NorreRex.Objects.Constants.BiomeObjectTypeID.Document_ManyToMany, _keysetGuid, link.DestinationGuid);
                    }

                    if (sso == null)
                    {
                        sso = _som.GetServerObject(NorreRex.Objects.Constants.BiomeObjectTypeID.Document_OneToOne, _keysetGuid, link.DestinationGuid);
                    }

                    // One bad link throws for the whole call rather than being dropped. Guid.Parse
                    // also throws if InternalIdentifier is not a Guid string.
                    if (sso == null || Guid.Parse(sso.InternalIdentifier) != _map.InstantiatedObjectTypeGuid)
                    {
                        throw new Exception(
                            $@"Found an invalid link source {link.SourceGuid}, destination {link.DestinationGuid} in {nameof(InstantiationHandler)}. 
                                  Either the destination doc hasn't fully persisted yet, or you may want to remove this link manually.
                                  Will retry unless max retries has been reached.");
                    }

                    validLinks.Add(link);
                }

            }

            return validLinks;
        }

        //Source condition satisfied either if I create a new document, or if I did not create a new document
        private static bool EvalSourceCondition(bool _sourceIsNew, InstantiationMap _map)
        {
            if ((_sourceIsNew && _map.SourceState.HasFlag(InstantiationSourceState.New)) ||
                (!_sourceIsNew && _map.SourceState.HasFlag(InstantiationSourceState.Update)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Decides whether to go on with the chosen destination. Create actions always pass.
        /// Otherwise a fresh destination needs the NotExists flag and a found one needs Exists; if
        /// UpdatesWhenMultipleDest is also set, the check passes only when there are no stored
        /// links. For example, an Update action with DestinationState Exists and a found
        /// destination passes, but adding UpdatesWhenMultipleDest with one stored link makes it
        /// fail.
        /// </summary>
        private static bool EvalDestCondition(bool _destIsNew, InstantiationMap _map, List<InstantiationLink> _links)
        {
            if (_map.Action == InstantiationAction.Create)
            {
                return true;
            }

            //If the destination object was 'found,' then it must not be a new object.
            if ((_destIsNew && _map.DestinationState.HasFlag(InstantiationDestinationState.NotExists)) ||
                (!_destIsNew && _map.DestinationState.HasFlag(InstantiationDestinationState.Exists)))
            {
                //pass highest priority condition
                if (!_map.DestinationState.HasFlag(InstantiationDestinationState.UpdatesWhenMultipleDest) ||
                      _links.Count == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Picks the destination by the first rule that applies, in this order. An explicit GUID,
        /// given literally or computed by a string BON expression over the trigger. The trigger
        /// itself, when the map targets the same document and type. The first linked destination,
        /// for Update actions. A related document up or down the type chain. Otherwise, a new
        /// document of the instantiated type. Only the last branch and the child-document path
        /// report the destination as new.
        /// </summary>
        private static IDocument GetDestinationDocument(Guid _keysetGuid, IDocument _triggerDocument,
            InstantiationMap _map, IClientDataProvider _dataProvider, ServerObjectManager _som,
            List<InstantiationLink> _links, BONHandler _bonHandler, List<AbstractObject> _previousInstantiatedObjects, out bool _isDestinationNew)
        {
            IDocument destinationDoc = null;
            _isDestinationNew = false;

            // handle instantiation with explicit GUID.
            if (!string.IsNullOrEmpty(_map.InstantiatedObjectGuidText))
            {
                InstanceManager im = new InstanceManager(_som.DBConfig, _keysetGuid);

                Guid excplicitGuid = Guid.Empty;

                // 1. just plain text
                if (!Guid.TryParse(_map.InstantiatedObjectGuidText, out excplicitGuid))
                {
                    // Text that does not parse as a Guid is treated as a BON expression expected
                    // to yield a string.
                    var expression = GetExpression<string>(_map.InstantiatedObjectGuidText, _map.InstantiatedObjectGuidUsage);

                    // 2.  Expression
                    Guid.TryParse((string)_bonHandler.Evaluate(expression, _triggerDocument), out excplicitGuid);
                }

                // If neither the literal nor the evaluated value parses, the Guid stays empty and
                // the result is null, so HandleInstantiation stops. A document made in an earlier
                // iteration of this call is looked up before the database, so later passes reuse
                // it.
                if (excplicitGuid != Guid.Empty)
                {
                    // check previous pass
                    destinationDoc = _previousInstantiatedObjects.Find(x => x.Guid == excplicitGuid) as IDocument;

                    //check database.
                    if (destinationDoc == null)
                    {
                        // Falls back to the stored document with that Guid.
                        destinationDoc = im.GetDocument(excplicitGuid);
                    }
                }
            }
            else if (_map.DestinationRelation == InstantiationDestinationRelation.SameDocument && _map.InstantiatedObjectTypeGuid == _triggerDocument.TypeGuid)
            {
                // create on same document.
                destinationDoc = _triggerDocument;
            }
            else if (_map.Action == InstantiationAction.Update && _links.Count > 0)
            {
                // Update existing relation
                destinationDoc =
                    new InstanceManager(_som.DBConfig, _keysetGuid).GetDocument(_links[0].DestinationGuid);
            }
            else if(_map.DestinationRelation == InstantiationDestinationRelation.SameDocument)
            {
                // Find related document.
                destinationDoc = GetRelatedDocument(_keysetGuid, _dataProvider, _som, _map, _triggerDocument, out _isDestinationNew);
            }
            else
            {
                // Create new Document
                _isDestinationNew = true;
                // The new document comes from the factory using the instantiated type, and
                // EvalDestCondition then treats it as new.
                destinationDoc = DocumentFactory.CreateDocument(_dataProvider.GetDocumentType(_map.InstantiatedObjectTypeGuid));
            }

            return destinationDoc;
        }

        /// <summary>
        /// Treats the trigger as new when no stored versions exist, or when at most two exist and
        /// the first one's VersionNumber equals the trigger's. For example, one stored version at 3
        /// with a trigger at 3 gives true, and a stored version at 3 with a trigger at 4 gives
        /// false. Three or more stored versions always give false.
        /// </summary>
        private static bool IsNewObject(IDocument triggerDocument, List<ServerObject> serverObjects)
        {
            if (serverObjects.Count > 2)
            {
                // 2 versions, deleted and actual, means it's not possible for this to be a new object for this iteration.
                return false;
            }

            if (serverObjects.Count == 0)
            {
                return true;
            }

            // Only the first stored entry is inspected.
            IDocument persistedObject =
                ServerObjectManager.GetObject(serverObjects[0]) as AbstractDocument;

            return (persistedObject.VersionNumber == triggerDocument.VersionNumber);
        }

        /// <summary>
        /// Re-runs, in passes, mappings whose destination question was not viewable, since an
        /// earlier pass can make another mapping's question viewable. Each pass keeps only the
        /// mappings that again return DestQuestionNotFound. Passing stops when none remain or when
        /// a pass resolves none of them. For example, with three deferred mappings, a pass leaving
        /// one unresolved triggers another pass; if that pass still leaves it, the loop ends.
        /// </summary>
        private static void RetryMappings(
            IClientDataProvider _provider,
            ServerDocumentController _docController,
            List<PropertyMapping> _mappings,
            BONHandler _bonHandler,
            IDocument _triggerDocument,
            IDocument _destinationDocument,
            InstantiationMap _map,
            List<NorreRex.Objects.AbstractObject> _newObjects)
        {

            //This loop is here for cases where instantiated form expressions reference previous answer
            //expressions contained in the same form.  We only retry when the inner loop succeeds in adding
            //questions that it wouldn't have otherwise.
            //For most cases, it should be 0, and front/back/forth/back produces no issues.
            if (_mappings.Count > 0)
            {
                // we need to try at least once.
                List<PropertyMapping> lastAttemptedMappings = null;

                // At least one pass runs.
                do
                {
                    if (lastAttemptedMappings != null)
                    {
                        // From the second pass on, only the mappings still unresolved after the
                        // previous pass are tried.
                        _mappings = lastAttemptedMappings;
                    }

                    lastAttemptedMappings = new List<PropertyMapping>() ;

                    foreach (PropertyMapping map in _mappings)
                    {
                        // Only a DestQuestionNotFound result keeps a mapping for another pass.
                        if(ProcessInstatiationExpression(_provider, _docController, map, _bonHandler,
                            _triggerDocument, _destinationDocument, _map, _newObjects) == BonExpressionResult.DestQuestionNotFound)
                        {
                            lastAttemptedMappings.Add(map);
                        }
                    }                  

                } while (lastAttemptedMappings.Count > 0 && // no more retries to attempt
                         lastAttemptedMappings.Count < _mappings.Count); // no successful attempts

                // When any mapping is still unresolved, a warning is written for each mapping of
                // the final pass's input list, naming its destination question type and the
                // trigger document.
                if(lastAttemptedMappings != null && lastAttemptedMappings.Count > 0)
                {
                    foreach (PropertyMapping map in _mappings)
                    {
                        TraceFileHelper.Warning("Instantiation failed to find destination question {0} from trigger document {1}.",
                            map.DestinationObjectTypeGuid, _triggerDocument.Guid);
                    }

                }
            }
        }

        private static BonExpressionResult ProcessInstatiationExpression(
            IClientDataProvider _provider,
            ServerDocumentController _docController, PropertyMapping _mapping, BONHandler _bonHandler,
            IDocument _triggerDocument, IDocument _destDocument, InstantiationMap _map,
            List<AbstractObject> _newObjects)
        {
            // Looked up by the mapping's destination guid, which HandleInstantiation has matched
            // against the destination type's question types.
            QuestionType questionType = _docController.AllQuestionTypes[_mapping.DestinationObjectTypeGuid];

            BonExpression expression = GetExpression(_map, _mapping, questionType);


            // The literal "@NULL" clears the destination question instead of evaluating anything.
            if (expression.Expression == "@NULL")
            {
                if (!_docController.ViewableQuestions.ContainsAlternativeKey(questionType.Guid))
                {
                    return BonExpressionResult.DestQuestionNotFound;
                }
                _docController.ViewableQuestions.GetByAlternativeKey(questionType.Guid).Answers.Clear();

                // Saves the cleared state.
                _docController.Update();
            }
            else if (!string.IsNullOrEmpty(expression.Expression))
            {
                object answerObj = null;

                try
                {
                    answerObj = _bonHandler.Evaluate(expression, _triggerDocument, _destDocument);
                }
                catch (Exception ex)
                {
                    TraceFileHelper.Info("Unable to find source data during instantiation. Trigger doc guid {0}, Expression {1}",
                        _triggerDocument.Guid, expression.Expression);
                    TraceFileHelper.Info(ex.Message);
                    // A source value that cannot be evaluated is logged and treated as success, so
                    // the mapping is neither retried nor allowed to abort the instantiation.
                    return BonExpressionResult.Success;
                }

                try
                {
                    // Checked after evaluation, so a deferred mapping is evaluated again on each
                    // retry.
                    if (!_docController.ViewableQuestions.ContainsAlternativeKey(questionType.Guid))
                    {
                        return BonExpressionResult.DestQuestionNotFound;
                    }

                    //Normalize what we're looking for here.  BiomeAnswerDictionary or String answer
                    BiomeDictionary<Answer> answerList;

                    // An empty string becomes an empty answer list, which leaves the question with
                    // no answers after the clear below.
                    if (answerObj is string && string.IsNullOrEmpty(answerObj as string))
                    {
                        answerList = new BiomeDictionary<Answer>();
                    }
                    else if (answerObj is BiomeDictionary<Answer>)
                    {
                        answerList = answerObj as BiomeDictionary<Answer>;
                    }
                    else if (answerObj is Answer)
                    {
                        answerList = new BiomeDictionary<Answer>() { answerObj as Answer };
                        answerList.Add(answerObj as Answer);
                    }
                    else
                    {
                        // Any other result is converted to answers suited to the question type.
                        answerList = QuestionAnswerHelper.GetBestDataTypeAnswerDictionary(questionType, answerObj);
                    }

                    // Existing answers are cleared before adding, so each pass replaces the
                    // destination question's answers rather than appending to them.
                    Question newQuestion = _docController.ViewableQuestions.GetByAlternativeKey(questionType.Guid);

                    // reset answer.  When interviewing, you can have columns of answers when there is a multi-select on the trigger doc.
                    newQuestion.Answers.Clear();

                    foreach(Answer _ans in answerList.Values)
                    {
                        object internalAnswer = _ans.Value;

                        //Detects blobs
                        if (internalAnswer is BlobPointer)
                        {
                            // With DeepCopy set, the blob content is duplicated into new blob
                            // records; otherwise only the pointer gets a new Guid and still names
                            // the same file blob.
                            if (_mapping.DeepCopy)
                            {
                                internalAnswer = DeepCopy(_provider, _triggerDocument.RootPartyGuid, (internalAnswer as BlobPointer), _newObjects);
                            }
                            else
                            {
                                (internalAnswer as BlobPointer).Guid = Guid.NewGuid();
                            }

                            _ans.Value = internalAnswer;
                        }

                        newQuestion.Answers.Add(_ans);
                    }

                    
                    // Saves the question with its new answers through the controller.
                    _docController.Update(newQuestion);

                }
                catch (Exception ex)
                {
                    var inputMethod = questionType.BiomeDataType.InputMethod;

                    TraceFileHelper.Exception($"Unable to assign {answerObj.GetType()} data type to question type {inputMethod.AnswerType} / {inputMethod.AnswerSubType} in InstantiationHandler");
                    TraceFileHelper.Exception(ex.Message);
                    // Any failure while converting or saving lands here, and the caller turns
                    // Exception into a thrown error.
                    return BonExpressionResult.Exception;
                }
            }

            return BonExpressionResult.Success;
        }

        /// <summary>
        /// Duplicates a blob answer. It rebuilds the pointer from its queued-object form and gives
        /// it a fresh Guid and FileBlobGuid. It then writes the source blob's bytes to two temp
        /// files and describes them as two DBBlob records keyed by the new FileBlobGuid. Both
        /// records go into _newBlobs, which in HandleInstantiation is the returned list. A null
        /// byte array throws, which ProcessInstatiationExpression reports as Exception and
        /// HandleInstantiation rethrows.
        /// </summary>
        private static BlobPointer DeepCopy(IClientDataProvider _dataProvider, Guid _clientGuid, BlobPointer _bpOrig, List<AbstractObject> _newBlobs)
        {

            BlobPointer deepCopiedBlob = QueuedObject.GetObject<BlobPointer>(_bpOrig.GetQueuedObject());

            deepCopiedBlob.Guid = Guid.NewGuid();

            deepCopiedBlob.FileBlobGuid = Guid.NewGuid();

            // The MediaPath setting wins; the system info value is read only when the setting is
            // absent, through a cast that requires the provider to be a ServerClientDataProvider.
            string mediaServer = Config.GetSettingValue("MediaPath") ?? ((ServerClientDataProvider)_dataProvider).GetSysInfoString(GuidConstants.SYS_INFO_MEDIA_PATH);


            // BlobSize starts at 0, and BlobPath stays unset until the bytes are written below.
            DBBlob copiedImageFileBlob = new DBBlob()
            {
                CreatedDateTime = deepCopiedBlob.CreatedDateTime,
                UniqueGuid = Guid.NewGuid(),
                CreatedByDeviceId = DeviceHelper.GetDeviceID(),
                FileType = ImageStoreFileType.Original,
                Guid = deepCopiedBlob.FileBlobGuid,
                IsPublic = false,
                Name = deepCopiedBlob.FileBlobGuid.ToString(),
                PersistSourceGuid = deepCopiedBlob.PersistSourceGuid,
                PersistSourceTypeId = deepCopiedBlob.PersistSourceTypeId,
                LastModifiedByDeviceId = DeviceHelper.GetDeviceID(),
                LastModifiedBySystemUserGuid = deepCopiedBlob.LastModifiedBySystemUserGuid,
                LastModifiedDateTime = deepCopiedBlob.LastModifiedDateTime,
                MIMEType = MIMETypeHelper.MIMETypeToString(deepCopiedBlob.MIMEType),
                ClientGuid = _clientGuid,
                BlobSize = 0,
                MediaServer = mediaServer
            };

            DBBlob copiedOriginalFileBlob = new DBBlob()
            {
                CreatedDateTime = deepCopiedBlob.CreatedDateTime,
                UniqueGuid = Guid.NewGuid(),
                CreatedByDeviceId = DeviceHelper.GetDeviceID(),
                FileType = ImageStoreFileType.Original,
                Guid = deepCopiedBlob.FileBlobGuid,
                IsPublic = false,
                Name = deepCopiedBlob.FileBlobGuid.ToString(),
                PersistSourceGuid = deepCopiedBlob.PersistSourceGuid,
                PersistSourceTypeId = deepCopiedBlob.PersistSourceTypeId,
                LastModifiedByDeviceId = DeviceHelper.GetDeviceID(),
                LastModifiedBySystemUserGuid = deepCopiedBlob.LastModifiedBySystemUserGuid,
                LastModifiedDateTime = deepCopiedBlob.LastModifiedDateTime,
                MIMEType = MIMETypeHelper.MIMETypeToString(deepCopiedBlob.MIMEType),
                ClientGuid = _clientGuid,
                BlobSize = 0,
                MediaServer = mediaServer,
            };

            // The temp folder comes from the InstantiationBlobTempPath setting, or else from
            // system info, which is also passed a path under AsyncBlobPersist in the application
            // folder.
            string instBlobTempPath = Config.GetSettingValue("InstantiationBlobTempPath") ?? ((ServerClientDataProvider)_dataProvider).GetSysInfoString(GuidConstants.SYS_INFO_INSTANTIATION_BLOB_PERSIST_PATH, Path.Combine(FileSystem.GetApplicationPath(), "AsyncBlobPersist"));

            // Created on first use so WriteAllBytes has a folder to write into.
            if (!Directory.Exists(instBlobTempPath))
            {
                Directory.CreateDirectory(instBlobTempPath);
            }

            //Copy Drawing Bytes
            string drawingFileName;
            byte[] drawingBytes = _dataProvider.BlobPointerToBytes(_bpOrig, ImageStoreFileType.Original);

            if (drawingBytes == null)
            {
                throw new Exception("Unable to copy drawing bytes from file blob " + _bpOrig.FileBlobGuid);
            }

            // A new Guid as file name gives each copy its own file in the shared temp folder.
            drawingFileName = Path.Combine(instBlobTempPath, Guid.NewGuid().ToString());

            File.WriteAllBytes(drawingFileName, drawingBytes);

            // The record's size and path point at the file just written.
            copiedImageFileBlob.BlobSize = drawingBytes.LongLength;
            copiedImageFileBlob.BlobPath = drawingFileName;


            drawingBytes = null;

            //Copy Original bytes
            string originalFileName;
            // Read again with the Original file type, the same as above, for the second record.
            byte[] originalFileBytes = _dataProvider.BlobPointerToBytes(_bpOrig, ImageStoreFileType.Original);

            if (originalFileBytes == null)
            {
                throw new Exception("Unable to copy original bytes from file blob " + _bpOrig.FileBlobGuid);
            }

            originalFileName = Path.Combine(instBlobTempPath, Guid.NewGuid().ToString());

            File.WriteAllBytes(originalFileName, originalFileBytes);

            copiedOriginalFileBlob.BlobSize = originalFileBytes.LongLength;
            copiedOriginalFileBlob.BlobPath = originalFileName;

            originalFileBytes = null;
            
            // store them in the design time blobs.
            _newBlobs.Add(copiedImageFileBlob);
            _newBlobs.Add(copiedOriginalFileBlob);

            return deepCopiedBlob;
        }

        /// <summary>
        /// Finds the destination among related documents. It returns the trigger itself if it has
        /// the instantiated type, else the nearest ancestor document of that type, else a new
        /// document from GetChildDocument when the instantiated type sits below the trigger's type.
        /// Only that last path sets _isNew. Throws if all three fail, which ends
        /// HandleInstantiation with that exception.
        /// </summary>
        private static IDocument GetRelatedDocument(Guid _keysetGuid, IClientDataProvider _dataProvider,
           ServerObjectManager _som, InstantiationMap _map, IDocument _triggerDocument, out bool _isNew)
        {
            IDocument relatedDoc = null;
            _isNew = false;
            if (_map.InstantiatedObjectTypeGuid == _triggerDocument.TypeGuid)
            {
                relatedDoc = _triggerDocument;
            }

            // If we don't find a related document, look up the chain.
            if (relatedDoc == null)
            {
                relatedDoc = GetParentDocument(_dataProvider, _map, _triggerDocument);
            }

            // Check down the chain.
            if (relatedDoc == null)
            {
                relatedDoc = GetChildDocument(_keysetGuid, _dataProvider, _som, _map, _triggerDocument, out _isNew);
            }

            if (relatedDoc == null)
            {
                throw new Exception($"Unable to find related document type for trigger doc {_triggerDocument.Guid} in keyset {_keysetGuid}.");
            }

            return relatedDoc;
        }

        /// <summary>
        /// Walks the document-type parent chain upward from the instantiated type's parent to see
        /// whether it reaches the trigger's type. Each step first tries the ManyToOne document-type
        /// kind; if found, it moves to that object's parent, or stops without a match when there is
        /// none. If not found as ManyToOne, it tries ManyToMany, OneToOne and GroundZero, compares
        /// the hit with the trigger's type Guid and stops. On a match it creates a document of the
        /// instantiated type, passing the trigger document's Guid, and reports it as new.
        /// </summary>
        private static IDocument GetChildDocument(Guid _keysetGuid, IClientDataProvider _dataProvider, ServerObjectManager _som, InstantiationMap _map, IDocument _triggerDocument, out bool _isNew)
        {
            // walk the parent chain in DB up to the parent doc type.
            IDocumentType docType = _dataProvider.GetDocumentType(_map.InstantiatedObjectTypeGuid);
            IDocument resultDoc = null;
            _isNew = false;

            // Types without a parent cannot sit below the trigger, so no document is produced.
            if (docType == null || (docType as IHasParent).ParentObjectGuid.IsNullOrEmpty())
                return null;

            Guid parentGuid = (docType as IHasParent).ParentObjectGuid.Value;
            bool isMatch = false;
            bool keepGoing = true;


            // walk the tree looking for a match.
            while (keepGoing)
            {


                ServerObject parent = _som.GetServerObject(NorreRex.Objects.Constants.BiomeObjectTypeID.DocumentType_ManyToOne, _keysetGuid, parentGuid);

                if (parent == null)
                {
                    parent = _som.GetServerObject(NorreRex.Objects.Constants.BiomeObjectTypeID.DocumentType_ManyToMany, _keysetGuid, parentGuid);

                    if (parent == null)
                    {
                        parent = _som.GetServerObject(NorreRex.Objects.Constants.BiomeObjectTypeID.DocumentType_OneToOne, _keysetGuid, parentGuid);

                        if (parent == null)
                        {
                            parent = _som.GetServerObject(NorreRex.Objects.Constants.BiomeObjectTypeID.DocumentType_GroundZero, _keysetGuid, parentGuid);
                        }
                    }

                    if (parent != null && parent.Guid == _triggerDocument.TypeGuid)
                    {
                        isMatch = true;
                    }

                    keepGoing = false;
                }
                else if (!parent.ParentGuid.IsNullOrEmpty())
                {
                    parentGuid = parent.ParentGuid.Value;
                }
                else
                {
                    keepGoing = false;
                }

            }

            if (isMatch)
            {
                _isNew = true;
                resultDoc = DocumentFactory.CreateDocument(_triggerDocument.Guid, docType);
            }

            return resultDoc;
        }

        /// <summary>
        /// Follows ParentObjectGuid upward through the data provider until a document of the
        /// instantiated type is found. For example, for trigger C under B under A, with the map
        /// targeting A's type, it returns A after two lookups. Returns null when the chain ends or
        /// a parent cannot be loaded.
        /// </summary>
        private static IDocument GetParentDocument(
            IClientDataProvider _dataProvider, InstantiationMap _map, IDocument _triggerDocument)
        {

            IDocument parentDoc = null;
            if (!_triggerDocument.ParentObjectGuid.IsNullOrEmpty())
            {
                IDocument checkDoc = _dataProvider.GetDocument(_triggerDocument.ParentObjectGuid.Value);

                if (checkDoc != null)
                {
                    if (checkDoc.TypeGuid == _map.InstantiatedObjectTypeGuid)
                    {
                        parentDoc = checkDoc;
                    }
                    else
                    {
                        parentDoc = GetParentDocument(_dataProvider, _map, checkDoc);
                    }
                }
            }

            return parentDoc;
        }

        /// <summary>
        /// Builds an expression whose expected result type is T; used with string to compute an
        /// explicit destination Guid.
        /// </summary>
        private static BonExpression GetExpression<T>(string _expression, PropertyUsage _usage)
        {
            return new BonExpression()
            {
                Expression = _expression,
                PropertyUsage = _usage,
                ExpectedDataType = typeof(T),
            };
        }

        /// <summary>
        /// Starts from the question type's default expression for the mapping's source and adds
        /// Answer and an answer dictionary to the accepted result types, which
        /// ProcessInstatiationExpression takes over without conversion. The Contains checks keep
        /// each type from being added twice. The map's usages replace whatever usage the default
        /// expression carried.
        /// </summary>
        private static BonExpression GetExpression(InstantiationMap _map, PropertyMapping _propertyMapping, QuestionType _questionType)
        {
            // Add the answer result types on if they don't already exist.
            BonExpression result = QuestionHelper.CreateQuestionDefaultBonExpression(_questionType, _propertyMapping.Source);

            if (!result.OptionalExpectedTypes.Contains(typeof(Answer)))
            {
                result.OptionalExpectedTypes.Add(typeof(Answer));
            }

            if (!result.OptionalExpectedTypes.Contains(typeof(BiomeDictionary<Answer>)))
            {
                result.OptionalExpectedTypes.Add(typeof(BiomeDictionary<Answer>));
            }

            result.PropertyUsage = _map.Usages;

            return result;
        }

        /// <summary>
        /// Returns the document's type Guid, not its own Guid, and Guid.Empty for any non-document.
        /// </summary>
        public static Guid GetTriggerGuid(AbstractObject _abstractObject)
        {
            if (_abstractObject is IDocument)
            {
                return (_abstractObject as IDocument).TypeGuid;
            }

            return Guid.Empty;
        }
    }
}
