/*
 * Hosts background workers as a service. The constructor sets the service name and config mode and
 * picks trace logging. StartService builds and starts workers from numbered settings, and
 * StopService stops and disposes them. For each configured index a DataWorker is always created,
 * and a MediaRequestWorker only when DownloadMedia is on. StopService walks m_Workers and then
 * sets it to null, so it needs a prior StartService.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using NorreRex.Helpers;

using meService;

using EnterpriseReporting.Workers;

namespace EnterpriseReporting
{
    public partial class EnterpriseReportingService : BaseService
    {
        /// <summary>
        /// Holds every worker started by StartService, in start order. It is null before
        /// StartService runs and after StopService.
        /// </summary>
        protected List<AbstractEnterpriseReportingWorker> m_Workers;

        public EnterpriseReportingService()
        {
            InitializeComponent();

            // Set before the DBLogging lookup below, so that lookup already runs with this option.
            Config.LoadFromMEConfig = true;

            // set up the trace logging
            if (!Config.GetBoolean("DBLogging", false))
            {
                // The rolling file listener is used only when DBLogging is false or absent, since
                // the default passed is false.
                TraceFileHelper.RigForLogging(new NorreRex.TraceListeners.RollingTraceLogListener());
            }
        }

        protected override void OnStart(string[] args)
        {
            StartService();
        }

        protected override void OnStop()
        {
            StopService();
        }

        public override void StartService()
        {
            // add the worker id so that all logs on this thread will stamp what worker it was from
            TraceFileHelper.DefaultLogValues = new TraceFileHelper.SystemLog() { WorkerId = "Enterprise Reporting" };
            TraceFileHelper.Info("Starting Service {0}", this);

            try
            {
                //staring fresh...
                m_Workers = new List<AbstractEnterpriseReportingWorker>();

                // Indices are read from 0 upward, and the loop ends at the first index whose
                // Company setting is missing. Settings for 0, 1 and 3 start workers for 0 and 1
                // only.
                for (int workerIndex = 0; Config.GetSettingValue(AbstractEnterpriseReportingWorker.GetIndexString("Company", workerIndex)) != null; workerIndex++)
                {
                    //first, create the data processing worker
                    TraceFileHelper.Info("Initializing DataWorker");
                    DataWorker dataWorker = new DataWorker("DataWorker", workerIndex);
                    m_Workers.Add(dataWorker);
                    dataWorker.Start();

                    if (Config.GetBoolean("DownloadMedia", true))
                    {
                        //next, create the media download worker
                        MediaRequestWorker mediaWorker = new MediaRequestWorker("MediaWorker", workerIndex);
                        m_Workers.Add(mediaWorker);
                        mediaWorker.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Warning("Unable to start the service, please check your configuration");
                TraceFileHelper.Exception(ex);
                // Workers started before the failure stay in m_Workers and are not stopped here.
                throw new Exception("Unable to start the service, please check your configuration", ex);
            }
        }

        public override void StopService()
        {
            TraceFileHelper.Info("Stopping Service {0}", this);

            foreach (AbstractEnterpriseReportingWorker worker in m_Workers)
            {
                // StopWork is raised before Stop so loops such as DataWorker's see it at their
                // next check.
                worker.StopWork = true;
                worker.Stop();
                worker.Dispose();
            }
            m_Workers.Clear();
            m_Workers = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            NorreRex.Windows.Service.ServiceConfiguration configuration = NorreRex.Windows.Service.Installer.LoadServiceConfiguration();
            this.ServiceName = configuration.Name;
        }

        #endregion
    }
}
