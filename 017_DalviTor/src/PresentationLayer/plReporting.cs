/*
 * Drives the building of a report render request on the current Android page: choosing a report,
 * choosing an output format, then generating the request on a background worker. Either
 * NavToRequestUI overload reaches ReportMIMEDialogPositive once the needed choices are made. That
 * method shows a loading dialog and starts the worker. RequestWorker_DoWork builds the request,
 * and RequestWorker_RunWorkerCompleted then either opens a parameter document or persists the
 * request and raises OnRequestPersisted. Choices made in one step are kept in the m_ fields for
 * later steps, so each navigation detaches the previous dialogs first.
 */
using Android.App;
using NorreRex.Application;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Reporting.Helpers;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.PresentationLayer;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DalviTor.InterfaceLayer.Dialogs;

namespace DalviTor.PresentationLayer
{
    public class plReporting : IDisposable
    {
        /// <summary>
        /// Registers this instance's loading callbacks on the static FillDependantReportListAction
        /// hooks only when StartLoading is unset, so the first plReporting created keeps them and
        /// later instances leave them alone.
        /// </summary>
        public plReporting()
        {
            if (FillDependantReportListAction.StartLoading == null)
            {
                FillDependantReportListAction.StartLoading = new
                    FillDependantReportListAction.LoadingDialogDelegate(this.StartDependantLoadingDialog);
                FillDependantReportListAction.StopLoading = new FillDependantReportListAction.LoadingDialogDelegate(this.StopLoadingDialog);
            }
        }

        private void StartDependantLoadingDialog()
        {
            // The text is read on the calling thread; only the Show call is posted to the current
            // page's UI thread.
            String loading = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Loading\\Text\\txt_MessageLoading");
            ((Activity)PageController.Instance.CurrentPage).RunOnUiThread(() =>
            {
                NormelorLoadingDialog.Show(loading, (Activity)PageController.Instance.CurrentPage);
            });
        }

        /// <summary>
        /// Hide is posted to the UI thread of whichever page is current when this runs.
        /// </summary>
        private void StopLoadingDialog()
        {
            ((Activity)PageController.Instance.CurrentPage).RunOnUiThread(NormelorLoadingDialog.Hide);
        }

        public delegate void RequestPersistedDelegate(ReportRenderRequest _request);

        /// <summary>
        /// Raised only after a request that needs no parameter document has been persisted.
        /// </summary>
        public event RequestPersistedDelegate OnRequestPersisted;

        private BiomeReportSelectionDialog m_reportDialog;

        private BiomeReportMIMESelectionDialog m_mimeDialog;

        private AbstractDocument m_docInstance;

        /// <summary>
        /// When set, the worker rebuilds this request instead of generating one from a report
        /// selection.
        /// </summary>
        private ReportRenderRequest m_incompleteRequest;

        /// <summary>
        /// ALL means the format has not been fixed by the caller, so the MIME dialog is shown.
        /// </summary>
        private MIMETypes m_mimeType;

        /// <summary>
        /// Holds the single matching report, letting the worker proceed without a report dialog.
        /// </summary>
        private BlobPointer m_onlyReport;

        public void NavToRequestUI(ReportRenderRequest _incompleteRequest)
        {
            // Clearing the document and the dialogs leaves m_incompleteRequest as the worker's
            // only input, and calling ReportMIMEDialogPositive directly skips both selection
            // dialogs.
            m_docInstance = null;
            CleanDialogs();
            m_incompleteRequest = _incompleteRequest;
            ReportMIMEDialogPositive();
        }

        public void NavToRequestUI(AbstractDocument _docInstance, string _filterString = null, MIMETypes _mimeType = MIMETypes.ALL)
        {
            m_docInstance = _docInstance;
            // A document instance selects reports carrying REPORT_DOC_INSTANCE_TAG; null selects
            // reports without it.
            bool showDocInstanceReports = (_docInstance != null);
            m_mimeType = _mimeType;

            CleanDialogs();
            BiomeDictionary<BlobPointer> bd = GetFilteredReports(showDocInstanceReports, _filterString);
            // With zero or several matches the selection dialog is shown; with exactly one, that
            // report is stored and the flow continues as if the dialog had been confirmed.
            if (bd.Count != 1)
            {
                m_reportDialog = BiomeReportSelectionDialog.Show(
                    PageController.Instance.CurrentPage,
                    showDocInstanceReports,
                    _filterString,
                    bd);
                m_reportDialog.PositiveEvent += ReportDialogPositive;
            }
            else
            {
                m_onlyReport = bd.First().Value;
                ReportDialogPositive();
            }
        }

        /// <summary>
        /// Keeps blobs whose tag presence equals _showDocInstanceReports and, when a filter is
        /// given, whose Name matches it as a regular expression. IsMatch is unanchored, so the
        /// filter "Sales" keeps "Monthly Sales". A null filter keeps every blob with the right tag
        /// state.
        /// </summary>
        private BiomeDictionary<BlobPointer> GetFilteredReports(bool _showDocInstanceReports, string _filterString)
        {
            BiomeDictionary<BlobPointer> bd = MobileCoreController.GetInstance().PartyManager.GetUserReportBlobs();
            Regex r = null;
            if (_filterString != null) r = new Regex(_filterString);

            BiomeDictionary<BlobPointer> filtered = new BiomeDictionary<BlobPointer>();
            foreach (BlobPointer bp in bd.Values)
            {
                // && binds tighter than ||, so this is true exactly when the tag's presence equals
                // the flag.
                if (_showDocInstanceReports && bp.Identifiers.ContainsKey("REPORT_DOC_INSTANCE_TAG") ||
                    !_showDocInstanceReports && !bp.Identifiers.ContainsKey("REPORT_DOC_INSTANCE_TAG"))
                {
                    if (r == null || r.IsMatch(bp.Name)) filtered.Add(bp);
                }
            }
            return filtered;
        }

        private void ReportDialogPositive()
        {
            if (m_mimeType == MIMETypes.ALL)
            {
                m_mimeDialog = BiomeReportMIMESelectionDialog.Show(PageController.Instance.CurrentPage);
                m_mimeDialog.PositiveEvent += ReportMIMEDialogPositive;
            }
            else
            {
                ReportMIMEDialogPositive();
            }
        }

        /// <summary>
        /// Runs on the worker thread and puts either a ReportRenderRequest or a skinned error
        /// message in e.Result; the completion handler tells them apart by type.
        /// </summary>
        private void RequestWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (m_incompleteRequest != null)
            {
                try
                {
                    // The request is rebuilt from its queued form and given a new Guid, so it is
                    // persisted as a new request owned by the current user's party.
                    m_incompleteRequest = QueuedObject.GetObject<ReportRenderRequest>(m_incompleteRequest.GetQueuedObject());
                    m_incompleteRequest.Guid = Guid.NewGuid();
                    m_incompleteRequest.ParentObjectGuid = MobileCoreController.GetInstance().MemoryCachedObjects.CurrentSystemUser.PartyGuid;
                    ReportRequestDocumentHelper.FillDynamicParameters(m_incompleteRequest);
                    FormType formType = ReportRequestDocumentHelper.GenerateDocType(m_incompleteRequest, true);
                    // A parameter form is kept only if it has questions; null tells the completion
                    // handler to persist the request directly.
                    if (formType.QuestionTypes.Count > 0)
                    {
                        m_incompleteRequest.ParameterDocType = formType;
                    }
                    else
                    {
                        m_incompleteRequest.ParameterDocType = null;
                    }
                    e.Result = m_incompleteRequest;
                }
                catch (OperationCanceledException cex)
                {
                    e.Result = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Reports\\txt_RequestFailedConnectionMessage");
                    TraceFileHelper.Exception(cex);
                }
                catch (Exception ex)
                {
                    e.Result = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Reports\\txt_RequestFailedMessage");
                    TraceFileHelper.Exception(ex);
                }
            }
            else
            {
                // The format comes from the MIME dialog when it was shown, otherwise from the
                // caller.
                MIMETypes mimeType = (m_mimeDialog != null ? m_mimeDialog.SelectedFormat : m_mimeType);
                BlobPointer bp = m_onlyReport;
                // The dialog's selection is used only when no single report was preset, and it is
                // cleared afterwards so a later run cannot reuse it.
                if (bp == null && m_reportDialog != null)
                {
                    bp = m_reportDialog.SelectedReport;
                    m_reportDialog.SelectedReport = null;
                }

                Guid userGuid = MobileCoreController.GetInstance().MemoryCachedObjects.CurrentSystemUser.Guid;
                Guid partyGuid = MobileCoreController.GetInstance().MemoryCachedObjects.CurrentSystemUser.PartyGuid;
                try
                {
                    e.Result = ReportRequestHelper.GenerateFullRequest(bp, mimeType, userGuid, partyGuid, true, m_docInstance);
                }
                catch (FileNotFoundException fnfe)
                {
                    // A missing report blob gets its own message; this catch comes before the
                    // general one so it is matched first.
                    e.Result = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Reports\\txt_RequestFailedBlobMessage");
                    TraceFileHelper.Exception(fnfe);
                }
                catch (OperationCanceledException cex)
                {
                    e.Result = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Reports\\txt_RequestFailedConnectionMessage");
                    TraceFileHelper.Exception(cex);
                }
                catch (Exception ex)
                {
                    e.Result = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Reports\\txt_RequestFailedMessage");
                    TraceFileHelper.Exception(ex);
                }
            }
        }

        /// <summary>
        /// Hides the loading dialog before showing either an error message or the next step.
        /// </summary>
        private void RequestWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            NormelorLoadingDialog.Hide();
            if (e.Result is String)
            {
                String title = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Reports\\txt_RequestFailedCaption");
                BiomeMessageDialog.Show(e.Result as String, title, BiomeMessageDialog.Buttons.Ok,
                                        BiomeMessageDialog.Mode.Error, PageController.Instance.CurrentPage);
            }
            else
            {
                ReportRenderRequest rr = e.Result as ReportRenderRequest;
                if (rr.ParameterDocType != null)
                {
                    // Page state is read before navigating, so the parameters are stored on the
                    // page that started the flow.
                    Guid pageGuid = PageController.Instance.CurrentPageState.PageGuid;
                    PageState ps = PageController.Instance.CurrentPageState;
                    IDocument document = plNavigation.NavToReportParamDoc(rr.ParameterDocType, pageGuid);
                    // The completed parameter document and its request are kept under these keys
                    // on the originating page.
                    ps.PageParameters.Add("REPORT_PARAM_DOC", document);
                    ps.PageParameters.Add("REPORT_REQUEST", rr);
                }
                else
                {
                    // Without parameters, the request is persisted, a cache refresh is scheduled,
                    // and subscribers are notified.
                    MobileCoreController.GetInstance().PartyManager.Persist(rr);
                    plCore.CacheOnNextTick();
                    if (OnRequestPersisted != null) OnRequestPersisted(rr);
                }
            }
        }

        private void ReportMIMEDialogPositive()
        {
            String loading = (String)SkinManager.Instance.LoadComponentValue("Dialog\\Reports\\txt_LoadingRequest");
            // Each confirmation creates a new worker bound to the current activity; the loading
            // dialog shown here is hidden in RequestWorker_RunWorkerCompleted.
            BiomeBackgroundWorker t = new BiomeBackgroundWorker((Activity)PageController.Instance.CurrentPage);
            NormelorLoadingDialog.Show(loading, (Activity)PageController.Instance.CurrentPage);
            t.DoWork += RequestWorker_DoWork;
            t.RunWorkerCompleted += RequestWorker_RunWorkerCompleted;
            t.RunWorkerAsync();
        }

        /// <summary>
        /// Detaches this instance's handlers so dialogs from an earlier navigation cannot restart
        /// the flow, and nulls the fields so the worker does not read their stale selections.
        /// </summary>
        private void CleanDialogs()
        {
            if (m_reportDialog != null)
            {
                m_reportDialog.PositiveEvent -= ReportDialogPositive;
                m_reportDialog = null;
            }
            if (m_mimeDialog != null)
            {
                m_mimeDialog.PositiveEvent -= ReportMIMEDialogPositive;
                m_mimeDialog = null;
            }
        }

        /// <summary>
        /// Only the dialog handlers are detached; the static loading hooks set in the constructor
        /// stay registered.
        /// </summary>
        public void Dispose()
        {
            this.CleanDialogs();
        }
    }
}
