using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using NorreRex.Objects.InputMethods.Workflow;
using NorreRex.ServerData.Managers;
using NorreRex.ServerMedia.Managers;
using NorreRex.ServerSession.Exceptions;
using NorreRex.ServerSession.Managers;
using System;
using System.Threading;

namespace NorreRex.ServerSession.Workers
{
    /// <summary>
    /// Base worker class for performing Workflow steps.
    /// </summary>
    public abstract class AbstractWorkflowWorker : AbstractWorker
    {
        #region Constants
        /// <summary>
        /// Config key for a custom worker keyset.
        /// </summary>
        private const string CUSTOM_WORKER_KEYSET_CONFIG = "CustomWorkerKeyset";
        #endregion

        #region Members
        /// <summary>
        /// Workflow process this worker is performing.
        /// </summary>
        public WorkflowProcess Process { get; protected set; }
        /// <summary>
        /// Keyset to apply to this worker, if custom.
        /// </summary>
        public Guid? KeysetGuid { get; protected set; }
        /// <summary>
        /// Workflow manager for performing various workflow actions.
        /// </summary>
        protected WorkflowManager m_workflowManager;
        /// <summary>
        /// Server object manager.
        /// </summary>
        protected readonly ServerObjectManager m_ServerObjectManager;
        /// <summary>
        /// How long the step this worker performs is allowed to take.
        /// </summary>
        protected int m_stepTimeout;
        /// <summary>
        /// How many times to allow this worker to attempt to perform work.
        /// </summary>
        protected int m_maxAttempts;
        /// <summary>
        /// BlobWorker requires a blob manager to fetch and upload to blobstores like file system and amazon s3
        /// </summary>
        protected BlobManager m_blobManager;
        /// <summary>
        /// Identifies the blob storage we should use: amazon or file system
        /// </summary>
        protected MediaStorage m_mediaServerType;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_keysetGuid">Keyset to apply to this worker.</param>
        /// <param name="_process">Workflow process to work on.</param>
        /// <param name="_name">Name of the worker.</param>
        public AbstractWorkflowWorker(Guid? _keysetGuid, WorkflowProcess _process, string _name) : base(_name)
        {
            // Retries per step, 2 by default; with 0 the retry loop never runs and PerformWork is
            // never called.
            this.m_maxAttempts = Config.GetIntegerValue("MaxStepAttempts", 2);
            // Step time limit in seconds; BeginPerformWork turns it into a TimeSpan, so the
            // default of 600 allows 10 minutes.
            this.m_stepTimeout = Config.GetIntegerValue("WorkerStepTimeout", 600);
            // Overrides the base default of 60000. The value is passed straight to BiomeTimer,
            // so whether 15 means seconds or milliseconds depends on that class.
            this.m_timerInterval = Config.GetIntegerValue("WorkerCheckInterval", 15);

            this.Process = _process;
            this.KeysetGuid = _keysetGuid;
            // The workflow manager and the server object manager both use DataDBConfig, so they
            // share the same Data database as this worker.
            this.m_workflowManager = new WorkflowManager(DataDBConfig, false);
            this.m_ServerObjectManager = new ServerObjectManager(DataDBConfig, true);

            // A bad or missing keyset setting is only logged, so the worker still starts with the
            // keyset it was given.
            try
            {
                string strKeysetGuid = Config.GetSettingValue(CUSTOM_WORKER_KEYSET_CONFIG);
                if (!GuidHelper.IsNullOrEmpty(this.KeysetGuid))
                {
                    this.KeysetGuid = Guid.Parse(strKeysetGuid);
                }
            }
            catch (Exception)
            {
                TraceFileHelper.Exception("Failed to load custom worker keyset.");
            }
        }
        #endregion

        #region Work
        protected override void TimerElapsed(object _sender)
        {
            Workflow workflow = null;

            // Keep draining items in the Ready and InProgress states for this process and keyset
            // until none are left, then let the timer wait for the next pass.
            while ((workflow = this.m_workflowManager.GetWork(KeysetGuid, Process, Status.Ready, Status.InProgress)) != null)
            {
                try
                {
                    // Runs the step on its own thread with the time limit; any failure or timeout
                    // comes back as an exception and is handled by the catches below.
                    BeginPerformWork(workflow);

                    // Workflow marked as completed prematurely into an error state.
                    if (workflow.Status == Status.Failed)
                    {
                        // A step that sets Failed itself is recorded as Failed and not directed
                        // onward to any next step.
                        m_workflowManager.UpdateStatus(workflow.Guid, workflow.LastModifiedBySystemUserGuid, WorkflowProcess.None, Status.Failed, Status.Failed);
                    }
                    else
                    {
                        // Update status in workflow 
                        if (!workflow.UpdatedStatus)
                        {
                            // Skipped when a step has already written its own status, so that
                            // status is not overwritten here.
                            UpdateStatus(workflow);
                        }

                        // Hand the item back to the director path so that it moves on to its next
                        // step.
                        m_workflowManager.DirectWorkflow(workflow);
                    }
                }
                catch (ReportingException ex)
                {
                    // Attempt to randomize group index to avoid getting a deadlock again next attempt
                    // Unfortunately existing work cannot be altered retroactively this easily...
                    TraceFileHelper.Exception(string.Format("Randomizing OrderIdentifier for Workflow {0}", workflow.Guid));
                    // A new OrderIdentifier changes where the item sorts on the next attempt; it
                    // is saved before the status update so the two stay in step.
                    workflow.OrderIdentifier = Guid.NewGuid();
                    m_workflowManager.Persist(workflow);

                    // Update status on failure so transaction doesn't run again unless marked as ready.
                    m_workflowManager.UpdateStatus(workflow.Guid, workflow.LastModifiedBySystemUserGuid, WorkflowProcess.None, Status.Error, Status.Error);
                    // Set to true after writing Error, to mark that the status has already been
                    // recorded for this item.
                    workflow.UpdatedStatus = true;

                    TraceFileHelper.Warning(workflow.GetLog("Work {0} FAILED step {1}.", workflow.Guid, workflow.CurrentQuestionTypeGuid));
                    TraceFileHelper.Exception(workflow.GetLog(ex.ToString()));
                }
                catch (CustomWorkerException ex)
                {
                    // Optional; the randomization of the order index may not always be desired.
                    if (ex.RandomizeOrder)
                    {
                        // Attempt to randomize group index to avoid getting a deadlock again next attempt
                        // Unfortunately existing work cannot be altered retroactively this easily...
                        TraceFileHelper.Exception(string.Format("Randomizing OrderIdentifier for Workflow {0}", workflow.Guid));
                        // Reorder only when the exception asks for it; the Error status below is
                        // written either way.
                        workflow.OrderIdentifier = Guid.NewGuid();
                        m_workflowManager.Persist(workflow);
                    }

                    // Update status on failure so transaction doesn't run again unless marked as ready.
                    m_workflowManager.UpdateStatus(workflow.Guid, workflow.LastModifiedBySystemUserGuid, WorkflowProcess.None, Status.Error, Status.Error);
                    workflow.UpdatedStatus = true;

                    TraceFileHelper.Warning(workflow.GetLog("Work {0} FAILED step {1}.", workflow.Guid, workflow.CurrentQuestionTypeGuid));
                    TraceFileHelper.Exception(workflow.GetLog(ex.ToString()));
                }
                catch (Exception ex)
                {
                    // Update status on failure so transaction doesn't run again unless marked as ready.
                    m_workflowManager.UpdateStatus(workflow.Guid, workflow.LastModifiedBySystemUserGuid, WorkflowProcess.None, Status.Error, Status.Error);

                    TraceFileHelper.Warning(workflow.GetLog("Work {0} FAILED step {1}.", workflow.Guid, workflow.CurrentQuestionTypeGuid));
                    TraceFileHelper.Exception(workflow.GetLog(ex.ToString()));
                }
                finally
                {
                    // Clear the client on the shared log defaults so the next item's logs do not
                    // carry this client's id.
                    if (TraceFileHelper.DefaultLogValues != null)
                    {
                        TraceFileHelper.DefaultLogValues.ClientGuid = Guid.Empty;
                    }
                }

                // Stop if our boolean was set to stop.
                if (m_stop) break;
            }
        }

        /// <summary>
        /// Update the workflow in meWorkflow before doing work.
        /// </summary>
        /// <param name="_workflow"></param>
        protected void UpdateStatus(Workflow _workflow)
        {
            // Changes are made only in memory here; saving them is left to whatever the caller
            // does next, such as DirectWorkflow.
            _workflow.Process = WorkflowProcess.None;
            _workflow.Status = Status.InProgress;
            _workflow.CurrentQuestionStatus = Status.Assigned;
            _workflow.StatusSetDate = DateTime.UtcNow;
            // Expiry times count from now, using the lifespans the manager defines for a workflow
            // and for a step.
            _workflow.StatusExpirationDateTime = DateTime.UtcNow + this.m_workflowManager.WORKFLOW_STATUS_LIFESPAN;
            _workflow.StepStatusSetDate = DateTime.UtcNow;
            _workflow.StepStatusExpirationDateTime = DateTime.UtcNow + this.m_workflowManager.WORKFLOW_STEP_STATUS_LIFESPAN;
            TraceFileHelper.Info("Updating workflow {0} {1} status to {2} and step status {3}.",
                _workflow.CurrentStepName, _workflow.Guid, _workflow.Status, _workflow.CurrentQuestionStatus);
        }

        /// <summary>
        /// Split out work to ensure it is cancelable. 
        /// </summary>
        /// <param name="_workflow">Workflow instance.</param>
        protected void BeginPerformWork(Workflow _workflow)
        {
            Exception exception = null;
            // m_stepTimeout is read as whole seconds; 600 gives 00:10:00.
            TimeSpan timeout = new TimeSpan(0, 0, m_stepTimeout); // seconds.

            // Apply any known defaults before performing work. These will be overriden as necessary.
            this.ApplyDefaults(_workflow);

            // A separate thread is used so the step can be abandoned; the out parameter lets the
            // exception come back to this thread after Join.
            var thread = new Thread(() => AttemptPerformWork(out exception, _workflow));
            thread.Start();

            // Join returns false if the step is still running when the time limit runs out.
            bool result = thread.Join(timeout);

            // An exception from a step that finished is rethrown before the timeout check, so it
            // wins over the timeout error.
            if (exception != null) throw exception;
            if (!result)
            {
                // Thread.Abort is supported in .NET Framework 4.5; it raises ThreadAbortException
                // on the worker thread, and that thread's finally block then clears its own log
                // defaults.
                thread.Abort();
                throw new Exception(string.Format(
                    "Workflow step took too long. Time: {0}, Workflow: {1}", timeout, _workflow.GenerateDescription()));
            }
        }

        /// <summary>
        /// Applies defaults to logging. This keeps the queue payload intact.
        /// </summary>
        /// <param name="_workflow">Workflow instance.</param>
        protected void ApplyDefaults(Workflow _workflow)
        {
            // DefaultLogValues is replaced with a new object and not changed in place, so values
            // left over from an earlier workflow are all dropped.
            TraceFileHelper.DefaultLogValues = new TraceFileHelper.SystemLog
            {
                WorkerId = this.m_strWorkerName, // Worker name overwritten by this a second time just in case.
                ObjectIdentifier = _workflow.ExternalIdentifier,
                ClientGuid = _workflow.RootPartyGuid,
                PartyGuid = _workflow.PartyGuid,
                SystemUserGuid = _workflow.LastModifiedBySystemUserGuid,
                SessionGuid = _workflow.SessionGuid,
                DeviceID = _workflow.LastModifiedByDeviceId
            };
        }

        /// <summary>
        /// Handles exceptions and retries. 
        /// Directly called from the other thread that tracks timeouts.
        /// </summary>
        /// <param name="_exception">Exception instance.</param>
        /// <param name="_workflow">Workflow instance.</param>
        protected void AttemptPerformWork(out Exception _exception, Workflow _workflow)
        {
            try
            {
                _exception = null;
                QuestionType stepType = null;
                // Applied again because this code runs on a new thread, and the defaults set by
                // the caller may not be visible here.
                ApplyDefaults(_workflow);

                if (_workflow.WorkflowPrimerObject is MessagePayload)
                {
                    // A message payload carries the caller's session, and it takes precedence over
                    // the session stored on the workflow.
                    TraceFileHelper.DefaultLogValues.SessionGuid = ((MessagePayload)_workflow.WorkflowPrimerObject).SessionGuid;
                }

                // Try to re-attempt sometimes when the type or worker fails.
                // Usually happens by connection break during mass processing.
                try
                {
                    // If loading the step type fails, stepType stays null and the retry loop below
                    // still runs; it clears that error at the start of each attempt.
                    stepType = GetCurrentStepType(_workflow);
                }
                catch (Exception stepTypeException)
                {
                    TraceFileHelper.Exception("Failed to load step type inside AttemptPerformWork. " + _workflow.GenerateDescription());
                    _exception = stepTypeException;
                }

                for (int i = 0; i < m_maxAttempts; i++)
                {
                    // Reset on each attempt, so only the last attempt's exception is reported; a
                    // retry that succeeds clears the error completely.
                    _exception = null;
                    try
                    {
                        if (stepType != null)
                        {
                            if (stepType.BiomeDataType != null)
                            {
                                if (stepType.BiomeDataType.InputMethod is AbstractWorkflowStep)
                                {
                                    if (((AbstractWorkflowStep)stepType.BiomeDataType.InputMethod).Suspend)
                                    {
                                        TraceFileHelper.Info("Skipping suspended step {0} for workflow {1}.",
                                            stepType.Name, _workflow.GenerateDescription());
                                        // A suspended step ends the attempts with no exception, so
                                        // the caller carries on and directs the workflow as if the
                                        // step had finished.
                                        break;
                                    }
                                }
                            }
                        }

                        // stepType can be null here, when the step is not found in the workflow
                        // type, so overrides must handle a null step.
                        PerformWork(_workflow, stepType);
                        if (i > 0)
                        {
                            TraceFileHelper.Info("Successfully performed work after worker retry {0} on {1}.", i, _workflow.GenerateDescription());
                        }
                        break;
                    }
                    catch (Exception exception)
                    {
                        _exception = exception;
                        // Only failures that will be retried are logged here; the last one is left
                        // for the caller to log through the out parameter.
                        if (i + 1 < m_maxAttempts)
                        {
                            TraceFileHelper.Exception("Exception in workflow step, but retry will occur on {0}.", _workflow.GenerateDescription());
                            TraceFileHelper.Exception(exception);
                        }
                    }
                }
            }
            finally
            {
                // Remove any default log values from the thread/domain.
                TraceFileHelper.DefaultLogValues = null;
            }
        }

        /// <summary>
        /// Get the current step type. 
        /// </summary>
        /// <param name="_workflow">Workflow instance.</param>
        /// <returns>Question Type instance.</returns>
        protected QuestionType GetCurrentStepType(Workflow _workflow)
        {
            // Returns null when there is no current step, or when the workflow type does not
            // define that step.
            WorkflowType workflowType = m_workflowManager.GetWorkflowType(_workflow.RootPartyGuid, _workflow.TypeGuid);

            if (GuidHelper.IsNullOrEmpty(_workflow.CurrentQuestionTypeGuid) == false)
            {
                if (workflowType.QuestionTypes.ContainsKey(_workflow.CurrentQuestionTypeGuid.Value))
                {
                    return workflowType.QuestionTypes[_workflow.CurrentQuestionTypeGuid.Value];
                }
            }

            return null;
        }

        /// <summary>
        /// Get the referenced steps for the input method. 
        /// </summary>
        /// <param name="_workflow">Workflow instance.</param>
        /// <param name="_inputMethod">Abstract workflow step instance.</param>
        /// <returns>Normelor dictionary of questions.</returns>
        protected BiomeDictionary<Question> GetReferenceQuestions(Workflow _workflow, AbstractWorkflowStep _inputMethod)
        {
            BiomeDictionary<Question> referenceQuestions = new BiomeDictionary<Question>();
            Question question = null;

            if (_inputMethod.ReferenceSteps != null)
            {
                // Index the questions by QuestionTypeGuid so each reference step can be matched to
                // its question.
                _workflow.Questions.SetAlternativeKeyIndex("QuestionTypeGuid", false);
                foreach (Guid referenceGuid in _inputMethod.ReferenceSteps)
                {
                    // Reference steps with no matching question are skipped, and an input method
                    // with no reference steps gives an empty dictionary.
                    if (_workflow.Questions.ContainsAlternativeKey(referenceGuid))
                    {
                        question = _workflow.Questions.GetByAlternativeKey(referenceGuid);
                        referenceQuestions.Add(question);
                    }
                }
            }

            return referenceQuestions;
        }
        #endregion

        #region Management
        /// <summary>
        /// Start work on the timer. 
        /// </summary>
        public override void Start()
        {
            TraceFileHelper.Verbose("Starting {0} worker.", m_strWorkerName);
            base.Start();
        }
        /// <summary>
        /// Stop work on the timer.
        /// </summary>
        public override void Stop()
        {
            TraceFileHelper.Verbose("Stopping {0} worker.", m_strWorkerName);
            base.Stop();
        }

        /// <summary>
        /// Performs work on the workflow instance and associated step.
        /// </summary>
        /// <param name="_workflow">Workflow instance instance.</param>
        /// <param name="_stepType">Step to perform work.</param>
        public virtual void PerformWork(Workflow _workflow, QuestionType _stepType)
        {
            // The base method only logs; it is the place where subclasses do the real work.
            TraceFileHelper.Verbose(_workflow.GetLog("Performing work {0} {1} on {2} worker",
                _workflow.CurrentStepName, _workflow.Guid, m_strWorkerName));
            // Worker overrides this.
        }

        /// <summary>
        /// Initialize the blob storage manager instance.
        /// </summary>
        protected void InitializeBlobManager()
        {
            SystemManager systemManager = new SystemManager(DataDBConfig);
            BiomeSystem mySystem = systemManager.GetSystem();

            // The storage type comes from system info and defaults to "FileSystem"; parsing is
            // case-sensitive, and a name that does not match the enum throws ArgumentException.
            m_mediaServerType = (MediaStorage)Enum.Parse(typeof(MediaStorage), systemManager.GetSysInfoString(
                                mySystem.Guid, GuidConstants.SYS_INFO_MEDIA_SERVER_TYPE, "FileSystem"), false);

            m_blobManager = new BlobManager(DataDBConfig);

            if (m_mediaServerType == MediaStorage.AmazonS3)
            {
                // All three S3 settings must be present, or the call throws before any storage is
                // set.
                m_blobManager.StorageManager = InitializeAmazonS3();
            }
            else
            {
                // File system
                m_blobManager.StorageManager = InitializeFileSystemStorage();
            }
        }

        /// <summary>
        /// Initialize the file system storage manager
        /// </summary>
        /// <returns></returns>
        private FileSystemStorage InitializeFileSystemStorage()
        {
            TraceFileHelper.Verbose("Initializing FileSystemStorage");
            return new FileSystemStorage();
        }

        /// <summary>
        /// Initialize the Amazon S3 storage manager
        /// </summary>
        /// <returns></returns>
        private AmazonS3Storage InitializeAmazonS3()
        {
            TraceFileHelper.Verbose("Initializing Amazon S3");
            SystemManager systemManager = new SystemManager(DataDBConfig);
            BiomeSystem mySystem = systemManager.GetSystem();

            // Check if any config is missing.
            string accessKey = systemManager.GetSysInfoString(mySystem.Guid, GuidConstants.SYS_INFO_S3_ACCESS_KEY, null);
            string secretKey = systemManager.GetSysInfoString(mySystem.Guid, GuidConstants.SYS_INFO_S3_SECRET_KEY, null);
            string region = systemManager.GetSysInfoString(mySystem.Guid, GuidConstants.SYS_INFO_S3_REGION, null);
            // Fail here when setup runs, rather than on the first upload, if any part of the S3
            // settings is missing.
            if (string.IsNullOrEmpty(accessKey) || string.IsNullOrEmpty(secretKey) || string.IsNullOrEmpty(region))
            {
                throw new Exception("One or more values for the Amazon S3 config are missing");
            }

            return new AmazonS3Storage(accessKey, secretKey, region);
        }

        #endregion
    }
}
