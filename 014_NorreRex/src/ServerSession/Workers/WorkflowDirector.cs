using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace NorreRex.ServerSession.Workers
{
    /// <summary>
    /// Worker class for directing workflow instances. 
    /// </summary>
    public class WorkflowDirector : AbstractWorker
    {
        /// <summary>
        /// Workflow manager instance.
        /// </summary>
        protected Managers.WorkflowManager m_workflowManager;

        /// <summary>
        /// Main constructor.
        /// </summary>
        public WorkflowDirector() : base("Workflow Director")
        {
            // Director interval, 10 by default, passed to the timer just like WorkerCheckInterval.
            this.m_timerInterval = Config.GetIntegerValue("DirectorCheckInterval", 10);
            this.m_workflowManager = new Managers.WorkflowManager(DataDBConfig, false);
        }

        /// <summary>
        /// Call scan for each timer interval.
        /// </summary>
        /// <param name="_sender"></param>
        protected override void TimerElapsed(object _sender)
        {
            Scan();
        }

        /// <summary>
        /// Scan for new work to direct.
        /// </summary>
        protected void Scan()
        {
            List<Guid> guids = m_workflowManager.GetDirectorWork();

            // Keep fetching new batches until the queue is empty or a stop is requested, so work
            // added during a pass is handled in the same pass.
            while (guids.Count > 0 && !m_stop)
            {
                foreach (Guid guid in guids)
                {
                    try
                    {
                        // Get the workflow instance and the primer from sql server.
                        Workflow workflow = null;
                        bool bArchiveObjectData = false;

                        try
                        {
                            workflow = this.m_workflowManager.GetWorkflow(guid);
                            // A null here means no workflow was loaded for this guid; the item is
                            // skipped and the inner catch is not reached.
                            if (workflow == null)
                            {
                                // Been failing on this for a while and never gets clear up.
                                // Just stick an event in a log file and ignore it.
                                TraceFileHelper.Warning("Workflow director found a duplicate row {0}, skipping...", guid);
                                // This continue moves on to the next guid in the foreach.
                                continue; // Skip.
                            }

                            // The primer object may need to be deserialized from the ArchivedObjectData into the QueuedObject.
                            // Also raw serialized XML bytes should be unwrapped without db.BulkData in managers.
                            if (workflow.WorkflowPrimerObject is ArchivedObjectData)
                            {
                                // The primer must be unwrapped before the log values are set,
                                // because SetDefaultLogValues checks its type.
                                HandleArchiveObjectData(workflow);
                                bArchiveObjectData = true;
                            }
                            SetDefaultLogValues(workflow);
                        }
                        catch (SerializationException)
                        {
                            TraceFileHelper.Exception("Failed to deserialize workflow instance {0}. Marking as dead.", guid);

                            // Mark bad serialization as dead.
                            this.m_workflowManager.UpdateStatus(
                                guid, Guid.Empty, WorkflowProcess.None, Status.Dead, Status.Dead);
                            // Rethrown after marking the workflow Dead, so the outer catch logs it
                            // and the loop moves on.
                            throw;
                        }

                        // No process and no type means this is a new primer that has not yet been
                        // given a workflow.
                        if (workflow.Process == WorkflowProcess.None && workflow.TypeGuid == Guid.Empty)
                        {
                            this.m_workflowManager.EvaluatePrimer(workflow, bArchiveObjectData);
                        }
                        else
                        {
                            // Process the workflow through it's steps.
                            this.m_workflowManager.EvaluateWorkflow(workflow);
                        }
                    }
                    catch (Exception exception)
                    {
                        TraceFileHelper.Exception("Failed to direct workflow instance {0}.", guid);
                        TraceFileHelper.Exception(exception);
                    }

                    // Checked after each item so a stop request takes effect between workflows and
                    // never in the middle of one.
                    if (m_stop) break;
                }

                if (m_stop) break;

                // Scan again for any remaining work.
                guids = this.m_workflowManager.GetDirectorWork();
            }
        }

        #region Queue Objects

        /// <summary>
        /// Handle queued object, wrapped in ArchivedObjectData, or raw serialized XML bytes.
        /// </summary>
        /// <remarks>MWF can't process messages. It can only work with meWorkflow instances.</remarks>
        /// <param name="_workflow">Workflow instance.</param>
        private void HandleArchiveObjectData(Workflow _workflow)
        {
            // The stored bytes are turned back into a queued object and then into the live primer
            // object.
            QueuedObject queueObject = QueuedObject.DeserializeFromBytes(((ArchivedObjectData)_workflow.WorkflowPrimerObject).Data, true);
            _workflow.WorkflowPrimerObject = (QueuedObject.GetObject(queueObject) as Interfaces.IQueueSerializable);
            // Marks the primer bytes to be saved again in their unwrapped form.
            _workflow.UpdateBytes = true;
        }

        /// <summary>
        /// Set default trace logging values
        /// </summary>
        /// <param name="_workflow"></param>
        private void SetDefaultLogValues(Workflow _workflow)
        {
            // This assumes DefaultLogValues was already set for this thread by
            // InternalTimerElapsed, which sets it only on background threads; if it is null, this
            // throws a NullReferenceException.
            TraceFileHelper.DefaultLogValues.ClientGuid = _workflow.RootPartyGuid;
            TraceFileHelper.DefaultLogValues.ObjectIdentifier = _workflow.ExternalIdentifier;
            TraceFileHelper.DefaultLogValues.SystemUserGuid = _workflow.LastModifiedBySystemUserGuid;
            if (_workflow.WorkflowPrimerObject is MessagePayload)
            {
                MessagePayload messagePayload = _workflow.WorkflowPrimerObject as MessagePayload;
                TraceFileHelper.DefaultLogValues.SessionGuid = messagePayload.SessionGuid;
                TraceFileHelper.DefaultLogValues.PartyGuid = messagePayload.PartyGuid;
                TraceFileHelper.DefaultLogValues.DeviceID = messagePayload.DeviceID;
                TraceFileHelper.DefaultLogValues.IPAddress = messagePayload.IPAddress;
                TraceFileHelper.DefaultLogValues.VersionNumber = messagePayload.VersionNumber;
                if (string.IsNullOrEmpty(_workflow.ExternalIdentifier))
                {
                    // When the workflow has no external id, the payload's identifier is used as
                    // the object id in logs.
                    TraceFileHelper.DefaultLogValues.ObjectIdentifier = messagePayload.PayloadIdentifier;
                }
            }
            else
            {
                // Clear the values taken from the message, so a workflow without one does not log
                // the details of the previous workflow.
                TraceFileHelper.DefaultLogValues.SessionGuid = Guid.Empty;
                TraceFileHelper.DefaultLogValues.PartyGuid = Guid.Empty;
                TraceFileHelper.DefaultLogValues.DeviceID = string.Empty;
                TraceFileHelper.DefaultLogValues.IPAddress = string.Empty;
                TraceFileHelper.DefaultLogValues.VersionNumber = string.Empty;
            }
        }

        #endregion
    }
}
