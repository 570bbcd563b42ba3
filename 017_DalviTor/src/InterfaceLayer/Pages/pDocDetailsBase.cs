/*
 * Shows the details of one document on an Android page: a row of tab buttons sits above a sliding
 * pane, and a pop-up "bottle" of action buttons sits in the bottom bar. Initialize reads the
 * document, document type and parent guids from the page parameters and creates the tab
 * dictionaries and the reporting helper. Loading resolves the type and the document, persists any
 * pending report request and uses ShouldLoadWebView to choose between the grid pane and the
 * question pane. It then hands InitializeControls to the UI thread, which adds the flow buttons
 * and the panes. DoneLoading selects the starting tab and creates the media download worker.
 * SwappingOut_proc cancels that worker and saves the current pane name under RegistryLocation; the
 * sliding pane's PaneChanged event keeps the tab styling in step with the visible pane.
 */
using Android.Content;
using Android.Locations;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using NorreRex.Application;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;
using NorreRex.Reporting.Helpers;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.InterfaceLayer.Pages;
using NorreRex.UI.InterfaceLayer.SlidingPane;
using NorreRex.UI.PresentationLayer;
using Java.Net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DalviTor.ControlLayer.Factories;
using DalviTor.InterfaceLayer.Panes;
using DalviTor.PresentationLayer;

namespace DalviTor.InterfaceLayer.Pages {
    /// <summary>
    /// Subclasses implement the four abstract members, which give the pane type and header text for
    /// the same-type and different-type child panes that LoadPanes and GetHeaderText use.
    /// </summary>
    public abstract class pDocDetailsBase : FourButtonPage {
        /// <summary>
        /// Skin path for the print button that SetupBottle appends at the end of the bottle.
        /// </summary>
        public const string BTN_PRINT = "PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputPhoto\\btn_PrintGrid";

        /// <summary>
        /// Key in the document type's Identifiers whose value is a question bon identifier;
        /// GetPDFFilename uses that question's answer as the PDF file name.
        /// </summary>
        public const string IDENT_PDFFILENAME = "PDFFileName";

        protected SlidingPane m_slidingPane = null;

        /// <summary>
        /// Location text built by ShouldLoadWebView; while it is empty, ShowGpsDirections opens
        /// nothing.
        /// </summary>
        protected string m_gps = string.Empty;

        protected Guid m_documentGuid = Guid.Empty;
        protected Guid m_documentTypeGuid = Guid.Empty;
        protected Guid m_documentFlowGuid = Guid.Empty;
        protected IDocument m_document = null;
        protected IDocumentType m_documentType = null;
        /// <summary>
        /// Nullable; taken from the page parameter, or from the document's ParentObjectGuid in
        /// Loading when that parameter is absent or empty.
        /// </summary>
        protected Guid? m_parentDocGuid = null;
        protected Guid m_questionTypeGuid = Guid.Empty;
        protected LinearLayout m_buttonTabLayout = null;
        protected LinearLayout.LayoutParams m_buttonTabLayoutParams = null;
        /// <summary>
        /// Keyed by each tab's normal skin path; m_dicSelectedTabSkin maps the same key to the
        /// selected skin, and SetupTabButton fills both together.
        /// </summary>
        protected Dictionary<String, BiomeButtonBase> m_dicTabButtons = null;
        protected Dictionary<String, String> m_dicSelectedTabSkin = null;
        /// <summary>
        /// Lets SetSelectedTab skip restyling when the same pane name is reported twice in a row.
        /// </summary>
        private string m_previouslySelectedTab = null;
        private BiomeButtonBase m_gridTabButton = null;
        private BiomeButtonBase m_questionTabButton = null;
        protected BiomeButtonBase m_childSameTypeTabButton = null;
        protected BiomeButtonBase m_childDiffTypeTabButton = null;

        protected plReporting m_reporting = null;

        /// <summary>
        /// Set in Loading after a report request is persisted, so that DoneLoading shows the
        /// confirmation dialog once the page is visible.
        /// </summary>
        protected bool m_bJustPersistedReport = false;

        private BiomeButton m_btnEdit;
        /// <summary>
        /// Created anew in each DoneLoading; it stays null until the first load completes.
        /// </summary>
        protected AbortableBackgroundWorker m_mediaThread = null;
        protected AbortableBackgroundWorker m_checkMedia = null;
        /// <summary>
        /// True from SwappingOut_proc until the next DoneLoading; the media worker checks it so
        /// that it stops work and stays silent while the page is leaving.
        /// </summary>
        protected bool m_swappingOut = false;
        /// <summary>
        /// True when the document type names a details-grid question that has a data type; it picks
        /// the grid pane and tab over the question pane and tab, and enables printing.
        /// </summary>
        protected bool m_loadWebView = false;
        /// <summary>
        /// Data type of the details-grid question, passed to the grid pane in LoadPanes.
        /// </summary>
        protected BiomeDataType m_bdtType = null;

        // Panes
        protected const string QUESTION_PANE = "QUESTION_PANE";
        /// <summary>
        /// Pane names are used both as the sliding pane's pane names and as the tab buttons' Tag
        /// values, which is how SetSelectedTab and TabClick match a tab to a pane.
        /// </summary>
        protected const string GRID_PANE = "GRID_PANE";
        protected const string CHILD_SAME_TYPE_PANE = "CHILD_SAME_TYPE_PANE";
        protected const string CHILD_DIFF_TYPE_PANE = "CHILD_DIFF_TYPE_PANE";

        /// <summary>
        /// Value name under which SwappingOut_proc saves the current pane in the registry slot
        /// given by RegistryLocation.
        /// </summary>
        protected const string LASTPANEUSED = "LASTPANEUSED";

        // Button Skins
        protected const string EDIT_BUTTON_SKIN = "PageBase\\TwoButtonPage\\FourButtonPage\\pDocDetailsBase\\btn_Edit";
        /// <summary>
        /// The *_D_SKIN variants below are the selected-state skins that SetupTabButton pairs with
        /// the normal tab skins.
        /// </summary>
        protected const string QUICK_EDIT_SKIN = "PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\btn_QuickEdit";
        protected const string JUMP_QUESTION_SKIN = "PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\btn_QuestionJump";
        protected const string REQUEST_REPORT_BUTTON_SKIN = "PageBase\\TwoButtonPage\\FourButtonPage\\pDocDetailsBase\\btn_RequestReport";
        protected const string DOWNLOAD_IMAGES_BUTTON_SKIN = "PageBase\\TwoButtonPage\\FourButtonPage\\pDocDetailsBase\\btn_DownloadImages";
        protected const string QUESTION_SKIN = "PageBase\\TwoButtonPage\\FourButtonPage\\pDocDetailsBase\\btn_QuestionsTab";
        protected const string QUESTION_D_SKIN = "PageBase\\TwoButtonPage\\FourButtonPage\\pDocDetailsBase\\btn_QuestionsTabSelected";
        protected const string GRID_SKIN = "PageBase\\TwoButtonPage\\FourButtonPage\\pDocDetailsBase\\btn_GridTab";
        protected const string GRID_D_SKIN = "PageBase\\TwoButtonPage\\FourButtonPage\\pDocDetailsBase\\btn_GridTabSelected";

        protected abstract string GetSameChildHeaderText();
        protected abstract Type GetSameChildPaneType();
        protected abstract string GetDiffChildHeaderText();
        protected abstract Type GetDiffChildPaneType();

        public pDocDetailsBase() {
        }

        /// <summary>
        /// Constructor required by Xamarin.Android to wrap an existing Java peer object.
        /// </summary>
        public pDocDetailsBase(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {
        }

        protected string RegistryLocation {
            get {
                // The guid is appended with no separator, so each document type gets its own slot:
                // a subclass named Ns.pX becomes "Ns.pX" followed by the guid text, while an empty
                // guid falls back to the bare type name.
                if (!GuidHelper.IsNullOrEmpty(m_documentTypeGuid)) {
                    return this.GetType().FullName + m_documentTypeGuid;
                }
                return this.GetType().FullName;
            }
        }

        protected override View GetView() {
            return m_bottomBarLayout;
        }

        protected override void CreateLayout() {
            // Height 0 with weights 0.10 and 0.90 splits the vertical content 1:9 between the tab
            // row and the sliding pane.
            base.CreateLayout();
            m_content.Orientation = Android.Widget.Orientation.Vertical;
            m_buttonTabLayout = new LinearLayout(this) { };            
            LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 0.10f);
            m_content.AddView(m_buttonTabLayout, layoutParams);
            // SetupSlider adds the pane after the tab row so it sits below it, and it prepares
            // m_buttonTabLayoutParams for AddTabButtons.
            SetupSlider();
            SetupBottle();
            // Hide tabs from skin
            if (plSettings.HideButtons.ShouldHideButton("TabButtons")) {
                // Only the tab row is hidden; the sliding pane and its panes still load.
                m_buttonTabLayout.Visibility = ViewStates.Gone;
            }
        }

        protected void SetupSlider() {
            // The pane factory passed here is what the sliding pane uses when AddPane is given a
            // pane type.
            this.m_slidingPane = (SlidingPane) (new SlidingPane(new PaneFactory(), this));
            // -1 is MatchParent; width fills the row and height comes from the 0.90 weight.
            LinearLayout.LayoutParams spLayoutParams = new LinearLayout.LayoutParams(-1, 0, 0.90f);
            m_content.AddView(m_slidingPane, spLayoutParams);
            // Set layoutParams
            m_buttonTabLayoutParams = new LinearLayout.LayoutParams(0, LinearLayout.LayoutParams.MatchParent, 0.3f);
            // Subscribe to event
            m_slidingPane.PaneChanged += new SlidingPane.PaneChangedEventHandler(m_slidingPane_PaneChanged);
        }

        protected void PageHeaderOnPress(object sender, EventArgs e) {
            // Subscribed to the header's OnPress only in ShouldLoadWebView, and only when a
            // location was found.
            if (m_bSupportGps) {
                ShowGpsDirections();
            }
        }

        #region GPS

        public override void ShowGpsDirections() {
            if (m_bSupportGps) {
                try {
                    // The location is URL-encoded into a map query and opened with an ACTION_VIEW
                    // intent; any exception from building or starting it is logged rather than
                    // thrown.
                    if (m_gps != string.Empty) {
                        // create our intent and start the activity
                        string gpsRequest = "http://maps.google.com/?q=" + URLEncoder.Encode(m_gps);
                        Intent einstent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(gpsRequest));
                        StartActivity(einstent);
                    }
                } catch (Exception ex) {
                    TraceFileHelper.Exception(ex);
                }
            }
        }

        #endregion

        protected override string GetLastUsedDefaultButtonName() {
            return EDIT_BUTTON_SKIN;
        }

        protected virtual void SetupBottle() {

            // The bottle holds three buttons only when cloud reporting and the local reporting
            // setting are both on, and two otherwise.
            bool bReporting = MobileCoreController.GetInstance().MemoryCachedObjects.CloudReportingEnabled;
            if (bReporting && plSettings.ReportingEnabled) {
                m_btn2.UseBottle(3, BiomeButton.BottleDirection.Left, this, GravityFlags.Bottom);
            }
            else {
                m_btn2.UseBottle(2, BiomeButton.BottleDirection.Left, this, GravityFlags.Bottom);
            }

            // bottle button 0
            m_btnEdit = m_btn2.Bottle[0];
            // Index 0 is always the edit button, which reopens the document for editing.
            m_btnEdit.Skin(EDIT_BUTTON_SKIN);
            m_btnEdit.Click += NavToDocLoad_Click;

            if (bReporting && plSettings.ReportingEnabled) {
                // bottle button 1
                m_btn2.Bottle[m_btn2.Bottle.Count - 2].Skin(REQUEST_REPORT_BUTTON_SKIN);
                // Count - 2 is index 1 only in the three-button case, which is the only case in
                // which this branch runs.
                m_btn2.Bottle[m_btn2.Bottle.Count - 2].Click += RequestReport_Click;
            }

            // bottle button 2
            m_btn2.Bottle[m_btn2.Bottle.Count - 1].Skin(DOWNLOAD_IMAGES_BUTTON_SKIN);
            // Count - 1 is the last slot: index 2 with reporting, index 1 without it.
            m_btn2.Bottle[m_btn2.Bottle.Count - 1].Click += DownloadImages_Click;

            // Print button with button from skin file
            int buttonCount = m_btn2.Bottle.Count; 
            // buttonCount was read before AddButton, so it is the index of the newly added print
            // button (3 with reporting, 2 without).
            m_btn2.Bottle.AddButton(this);
            m_btn2.Bottle[buttonCount].IsAllowedInMore = true;
            m_btn2.Bottle[buttonCount].Skin(BTN_PRINT);
            m_btn2.Bottle[buttonCount].Click += btn_PrintClick;

        }

        private void btn_PrintClick(object sender, System.EventArgs e) {
            // Printing works only through the grid pane, so on the question-pane layout a message
            // dialog is shown instead.
            if (!m_loadWebView) {
                BiomeMessageDialog.Show("This feature is only supported when a Grid is used for the details screen. Please contact FenneTec.example for Assistance.", "", BiomeMessageDialog.Buttons.OK, this);
            }
            else {
                Print();
            }
        }

        protected string GetPDFFilename() {
            // The default name is the type name plus month.day.year and a 12-hour time with an
            // AM/PM designator; this default is not passed through GetSafeFilename.
            string sFilename = m_documentType.Name + " - " + DateTime.Now.ToString("MM.dd.yyyy hhmm tt");

            // allow the doctype to override it via the pdfFilename identifier.
            if (m_documentType.Identifiers.ContainsKey(IDENT_PDFFILENAME)) {
                string sQuestionBonId = m_documentType.Identifiers[IDENT_PDFFILENAME];
                if (!string.IsNullOrEmpty(sQuestionBonId)) {
                    // The answer is cast to string, so the named question must hold text; a null
                    // or empty answer falls back to the default name.
                    object answer = QuestionHelper.GetAnswer((AbstractDocumentType)m_documentType, (AbstractDocument)m_document, sQuestionBonId, false);
                    if (answer == null) {
                        return sFilename;
                    }
                    else {
                        return FileSystem.GetSafeFilename(string.IsNullOrEmpty((string)answer) ? sFilename : (string)answer);
                    }
                }
            }

            return sFilename;
        }

        private void Print() {
            // The grid pane name tells the sliding pane which pane to print.
            m_slidingPane.Print(GetPDFFilename(), pDocDetailsBase.GRID_PANE);            
        }

        protected void RequestReport_Click(object sender, EventArgs e) {
            // m_reporting is created in Initialize; this opens the report request screen for the
            // current document with PDF output.
            m_reporting.NavToRequestUI((AbstractDocument)m_document, null, MIMETypes.PDF);
        }

        protected void DownloadImages_Click(object sender, EventArgs e) {
            // The connection is tested before anything else, so offline taps show a toast and
            // start no worker.
            if (!MobileCoreController.GetInstance().Connection.TestConnection()) {
                ShowToast("A network connection or mobile data is required to download media.");
                return;
            }

            MobileCoreController mccObj = MobileCoreController.GetInstance();
            // Re-reads the document with the same call that Loading uses to get the latest
            // instance, so the worker collects blob pointers from current data.
            m_document = mccObj.DocInstanceManager.GetDocument<IDocument>(m_documentGuid, true);

            DownloadMedia();

        }

        protected void ShowToast(string _message) {
            Toast toast = Toast.MakeText(this, _message, ToastLength.Long);
            toast.SetGravity(GravityFlags.Center, 0, 0);
            // Show is posted through RunOnUiThread so that callers on other threads, such as the
            // media worker's handlers, can use this method.
            this.RunOnUiThread(() => { toast.Show(); });
        }

        protected void NavToDocLoad_Click(object sender, EventArgs e) {
            TraceFileHelper.Info("NavToDocLoad_Click*");
            plNavigation.NavToDocLoadForEdit(m_documentTypeGuid, m_documentGuid, false);
        }

        protected void NavToDocumentFlow_Click(object sender, EventArgs e) {
            // m_documentFlowGuid is set only by GetDocumentFlow; while it is empty, this click
            // does nothing.
            if (!GuidHelper.IsNullOrEmpty(m_documentFlowGuid)) {
                plNavigation.NavToDocQuestion(m_documentTypeGuid, m_documentGuid, m_documentFlowGuid, false);
            }
        }

        protected string GetDocumentFlow() {
            String sFlowName = "";
            // Every flow is scanned and each one marked ShowOnDocumentDetails overwrites the
            // previous one, so the last such flow supplies both the stored guid and the returned
            // name; with none, the result is "" and the guid is left unchanged.
            if (m_documentType.DocumentFlows.Count >= 1) {
                foreach (DocumentFlow df in m_documentType.DocumentFlows) {
                    if (df.ShowOnDocumentDetails) {
                        m_documentFlowGuid = df.Guid;
                        sFlowName = df.Name;
                    }
                }
            }

            return sFlowName;
        }

        protected override void Dispose(bool _disposing) {
            NorreRex.Helpers.TraceFileHelper.Info("pDocDetailsBase_Dispose");
            
            // The base runs first; the fields are then released, and each is set to null so a
            // second call skips it.
            base.Dispose(_disposing);
            // A busy media worker is aborted rather than cancelled, since its handlers use the
            // pane that is disposed next.
            if (m_mediaThread != null && m_mediaThread.IsBusy) {
                m_mediaThread.Abort();
            }

            if (m_slidingPane != null) {
                m_slidingPane.Dispose();
                m_slidingPane = null;
            }
            if (m_questionTabButton != null) {
                m_questionTabButton.Dispose();
                m_questionTabButton = null;
            }
            if (m_gridTabButton != null) {
                m_gridTabButton.Dispose();
                m_gridTabButton = null;
            }
            if (m_childSameTypeTabButton != null) {
                m_childSameTypeTabButton.Dispose();
                m_childSameTypeTabButton = null;
            }
            if (m_childDiffTypeTabButton != null) {
                m_childDiffTypeTabButton.Dispose();
                m_childDiffTypeTabButton = null;
            }
            // The unsubscribe is guarded by the same flag that was set when ShouldLoadWebView
            // subscribed.
            if (m_pageHeader != null && m_bSupportGps) {
                m_pageHeader.OnPress -= PageHeaderOnPress;
            }
        }

        private void m_slidingPane_PaneChanged(string _name) {
            SetSelectedTab(_name);
        }

        /// <summary>
        /// Sets the selected tab
        /// </summary>
        /// <param name="_name"></param>
        private void SetSelectedTab(string _name) {
            // The tabs are restyled only when the pane name changes: the tab whose Tag equals the
            // name gets its selected skin and is depressed, and every other tab gets its normal
            // skin, which is its dictionary key. For example, GRID_PANE selects the grid tab with
            // GRID_D_SKIN. m_dicTabButtons must already exist, since Initialize creates it.
            if (string.IsNullOrEmpty(m_previouslySelectedTab) || m_previouslySelectedTab != _name) {
                m_pageHeader.TextTop = (string)(SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\pDocDetailsBase\\txt_DetailTab"));
                foreach (KeyValuePair<String, BiomeButtonBase> n in m_dicTabButtons) {
                    if (((BiomeButtonBase)n.Value).Tag.ToString() == _name) {
                        n.Value.Skin(m_dicSelectedTabSkin[n.Key]);
                        n.Value.Depressed = true;
                    }
                    else {
                        n.Value.Skin((string)n.Key);
                        n.Value.Depressed = false;
                    }
                    n.Value.Refresh();
                }          
                m_previouslySelectedTab = _name;
            }
        }


        /// <summary>
        /// creates then adds the tabbutton to the tablayout
        /// </summary>
        protected void AddTabButtons() {
            // Exactly one of the grid or question tabs is created, matching the main pane that
            // LoadPanes adds for the same m_loadWebView value.
            if (m_loadWebView) {
                //Grid
                m_gridTabButton = new BiomeButtonBase(this);
                SetupTabButton(m_gridTabButton, GRID_SKIN, GRID_D_SKIN, GRID_PANE);
                m_buttonTabLayout.AddView(m_gridTabButton, m_buttonTabLayoutParams);
            }
            else {
                //Question
                m_questionTabButton = new BiomeButtonBase(this);
                SetupTabButton(m_questionTabButton, QUESTION_SKIN, QUESTION_D_SKIN, QUESTION_PANE);
                m_buttonTabLayout.AddView(m_questionTabButton, m_buttonTabLayoutParams);
            }
            //Child Same
            m_childSameTypeTabButton = new BiomeButtonBase(this);
            m_buttonTabLayout.AddView(m_childSameTypeTabButton, m_buttonTabLayoutParams);
            //Child Diff
            m_childDiffTypeTabButton = new BiomeButtonBase(this);
            m_buttonTabLayout.AddView(m_childDiffTypeTabButton, m_buttonTabLayoutParams);
        }

        /// <summary>
        /// sets the skins, tag and click event of the button. also adds _button to m_dicTabBUttons dictionary to be listed in SetSelectedTab
        /// </summary>
        /// <param name="_skin">skin and name for m_dicTabButton dictionary</param>
        /// <param name="_selectedSkin">The skin to use when the button is selected</param>
        /// <param name="_tag">name of the pane</param>
        /// <param name="_button">the button to setup</param>
        protected void SetupTabButton(BiomeButtonBase _button, string _skin, string _selectedSkin, String _tag) {
            // Dictionary.Add throws on a duplicate key, so each tab must use a distinct normal
            // skin path.
            _button.Skin(_skin);
            _button.UseAnimation = false;
            _button.Tag = _tag;
            _button.Click += TabClick;
            _button.ShowDepressedState = true;
            m_dicTabButtons.Add(_skin, _button);
            m_dicSelectedTabSkin.Add(_skin, _selectedSkin);
        }

        /// <summary>
        /// Click event for the tab buttons, checks to make sure sender is depressed first.
        /// </summary>
        private void TabClick(object sender, EventArgs e) {
            BiomeButtonBase bb = sender as BiomeButtonBase;
            // A depressed tab is the current one, so clicking it does not restart navigation; the
            // tab styling is updated when the sliding pane raises PaneChanged.
            if (bb != null && !bb.Depressed) {// but SetSelectedTab will also check.
                string sPane = ((BiomeButtonBase)sender).Tag.ToString();
                m_slidingPane.GoTo(sPane, false);
            }
        }

        protected override void Initialize(PageState _psState) {
            // The base runs first so the page parameters are available to GetPageParam.
            base.Initialize(_psState);
            GetPageParam(ref m_documentGuid, pPageParam.Pair_DocumentGuid_FormCallParmGuid);
            GetPageParam(ref m_documentTypeGuid, pPageParam.Pair_DocumentGroupGuid);
            GetPageParam(ref m_parentDocGuid, pPageParam.Pair_ParentDocumentGuid_FormCallParmGuid);

            // The tab dictionaries are created here, before any SetupTabButton or SetSelectedTab
            // call can use them.
            m_dicTabButtons = new Dictionary<string, BiomeButtonBase>();
            m_dicSelectedTabSkin = new Dictionary<string, string>();

            m_reporting = new plReporting();
            // Removed again in SwappingOut_proc so that a swapped-out page does not show the
            // dialog.
            m_reporting.OnRequestPersisted += m_reporting_OnRequestPersisted;
        }

        /// <summary>
        /// if document parameter has a details grid bon, load grid, and hide sliding question pane
        /// </summary>
        /// <returns>when returning bool, that will tell is m_loadWebView to load the sliding pane with the Web pane, or the question pane.</returns>
        private bool ShouldLoadWebView() {
            // Use datatype from question for the grid
            bool shouldLoad = false;
            // Despite its name, this method also sets up GPS. The location is reset first; it is
            // then taken from the DetailsGps question when one is named, and otherwise from the
            // document's spatial Position. If either gives text, it enables the header's GPS icon
            // and press handler.
            m_gps = string.Empty;
            if (m_documentType.Identifiers.ContainsKey("DetailsGrid") && !string.IsNullOrEmpty(m_documentType.Identifiers["DetailsGrid"])) {
                string bonId = m_documentType.Identifiers["DetailsGrid"];
                // The bon identifier match ignores case, so "Grid1" finds a question type named
                // "GRID1"; the first match wins.
                QuestionType questGrid = m_documentType.AllQuestionTypes.Values.FirstOrDefault(x => x.BonIdentifier.ToLower() == bonId.ToLower());
                if (questGrid != null) {
                    m_bdtType = questGrid.BiomeDataType;
                    // A matching question without a data type leaves the page on the question
                    // pane.
                    shouldLoad = (m_bdtType != null) ? true : false;
                }
            }

            // allow the doctype to override it via the detailsGPS identifier.
            if (m_documentType.Identifiers.ContainsKey("DetailsGps") && !string.IsNullOrEmpty(m_documentType.Identifiers["DetailsGps"])) {
                string gpsBonId = m_documentType.Identifiers["DetailsGps"];
                // need datatype, question and column
                QuestionType questionType = m_documentType.AllQuestionTypes.Values.FirstOrDefault(x => x.BonIdentifier.ToLower() == gpsBonId.ToLower());
                if (questionType != null) {
                    // Only the first question of that type and its first answer are used.
                    Question q = m_document.AllQuestions.Values.FirstOrDefault(x => x.QuestionTypeGuid == questionType.Guid);
                    if (q != null) {
                        try {
                            if (questionType.BiomeDataType.InputMethod is AbstractPositionInputMethod) {
                                // A position answer is formatted with ToString(false), the same
                                // form the SpatialObject fallback uses below; a text answer is
                                // used as written.
                                m_gps = ((Position)((KeyValuePair<Guid, Answer>)q.Answers.First()).Value.Value).ToString(false);
                            }
                            else if (questionType.BiomeDataType.InputMethod is AbstractTextInputMethod) {
                                m_gps = ((KeyValuePair<Guid, Answer>)q.Answers.First()).Value.Value.ToString();
                            }
                        }
                        catch (Exception ex) {
                            // With no answers, First throws; that case and any failed cast are
                            // logged, and the location is left as before so the fallback can still
                            // run.
                            TraceFileHelper.Exception("Could not find alternate gps, " + ex.Message);
                        }
                    }
                }
            }

            if (string.IsNullOrEmpty(m_gps)) {
                // The document's own position is used only when the identifier produced no text.
                var pos = m_document.SpatialObject as Position;
                if (pos != null) {
                    m_gps = pos.ToString(false);
                }
            }
            if (!string.IsNullOrEmpty(m_gps)) {
                m_bSupportGps = true;
                m_pageHeader.ShowGpsIcon = true;
                // Subscribing here also makes Dispose's matching unsubscribe apply, since both
                // depend on m_bSupportGps.
                m_pageHeader.OnPress += PageHeaderOnPress;
            }
            return shouldLoad;
        }

        private void m_reporting_OnRequestPersisted(ReportRenderRequest _request) {
            ShowRequestPersistedDialog();
        }

        protected void ShowRequestPersistedDialog() {
            // Both strings come from skin values, so their wording changes with the skin rather
            // than the code.
            String sMessage = (string)(SkinManager.Instance.LoadComponentValue("Dialog\\Reports\\txt_RequestPersistedMessage"));
            String sCaption = (string)(SkinManager.Instance.LoadComponentValue("Dialog\\Reports\\txt_RequestPersistedCaption"));
            BiomeMessageDialog.Show(sMessage, sCaption, this);
        }

        protected string GetHeaderText(string _name) {
            // Any unknown name is returned unchanged, so "" maps to "".
            switch (_name) {
                case CHILD_SAME_TYPE_PANE:
                    return GetSameChildHeaderText();
                case CHILD_DIFF_TYPE_PANE:
                    return GetDiffChildHeaderText();
                case QUESTION_PANE:
                    return GetQuestionsHeaderText();
                case GRID_PANE:
                    return GetGridHeaderText();
                default:
                    return _name;
            }
        }

        protected virtual string GetQuestionsHeaderText() {
            return (string)(SkinManager.Instance["PageBase\\TwoButtonPage\\FourButtonPage\\pDocDetailsBase\\txt_Questions"]);
        }

        protected virtual string GetGridHeaderText() {
            return (string)(SkinManager.Instance["PageBase\\TwoButtonPage\\FourButtonPage\\pDocDetailsBase\\txt_Grid"]);
        }
        /// <summary>
        /// Load page by _name or _loadAll
        /// </summary>
        /// <param name="_loadAll">load all panes</param>
        private void LoadPanes(string _name, bool _loadAll) {
            // add our panels to the sliding screen
            if (m_loadWebView && _name == GRID_PANE | _loadAll) {
                // Runs only when m_loadWebView is true and the name is GRID_PANE or _loadAll is
                // set, because | binds tighter than && in C#.
                m_slidingPane.AddPane(typeof(DalviTor.InterfaceLayer.Panes.pnDocSummary), GRID_PANE, new Object[] { m_documentType, m_document, m_bdtType });
            }
            // Same grouping as above: this needs the question layout, plus either a matching name
            // or _loadAll.
            if (!m_loadWebView && _name == QUESTION_PANE | _loadAll) {
                m_slidingPane.AddPane(typeof(DalviTor.InterfaceLayer.Panes.pnDocQuestions), QUESTION_PANE, new Object[] { 
                m_documentType,
                m_document});
            }

            if (m_document != null) {
                // Child panes need a loaded document, since they receive its runtime type, its
                // guid and the document type.
                if (_name == CHILD_SAME_TYPE_PANE | _loadAll) {
                    m_slidingPane.AddPane(GetSameChildPaneType(), CHILD_SAME_TYPE_PANE, new Object[] {
                        m_document.GetType(),
                        m_document.Guid,
                        m_documentType
                    });
                }

                // Not every document has children
                if (DocumentHelper.GetTypeOfDiffChild(m_document.GetType()) != null && _name == CHILD_DIFF_TYPE_PANE | _loadAll) {
                    // Added only when DocumentHelper reports a different-child type for this
                    // document, and then only for a matching name or _loadAll.
                    m_slidingPane.AddPane(GetDiffChildPaneType(), CHILD_DIFF_TYPE_PANE, new Object[] {
                        DocumentHelper.GetTypeOfDiffChild(m_document.GetType()),
                        m_document.Guid,
                        m_documentType
                    });
                }
            }
        }

        protected virtual string GetDefaultPaneName() {
            if (m_loadWebView) {
                return pDocDetailsBase.GRID_PANE;
            }
            else {
                return pDocDetailsBase.QUESTION_PANE;
            }
        }

        protected string GetButtonSkin(ButtonCustom _button) {
            // Falls back to DefaultSkinPath when SkinPath is null or empty.
            if (!String.IsNullOrEmpty(_button.SkinPath)) {
                return _button.SkinPath;
            }
            else {
                return _button.DefaultSkinPath;
            }
        }


        protected override void Loading(object sender, DoWorkEventArgs e) {
            base.Loading(sender, e);

            MobileCoreController mccObj = MobileCoreController.GetInstance();

            // The pending report step runs only when both the flag and the parameter document were
            // passed in.
            if (HasPageParam(pPageParam.Value_PersistReportRequestParamToDocumentFlag) && HasPageParam(pPageParam.Value_ReportParamDocument)) {
                AbstractDocument report_param_doc = (AbstractDocument)GetPageParam(pPageParam.Value_ReportParamDocument);
                ReportRenderRequest request = (ReportRenderRequest)GetPageParam(pPageParam.Value_ReportRequest);
                bool document_has_changed = (bool)GetPageParam(pPageParam.Value_PersistReportRequestParamToDocumentFlag);

                // The three parameters are removed before use, so a later reload of this page
                // state does not apply the same request twice.
                CurrentState.PageParameters.RemoveParameter(pPageParam.Value_ReportParamDocument);
                CurrentState.PageParameters.RemoveParameter(pPageParam.Value_ReportRequest);
                CurrentState.PageParameters.RemoveParameter(pPageParam.Value_PersistReportRequestParamToDocumentFlag);

                if (document_has_changed) {
                    // Only a changed parameter document is copied into the request, persisted and
                    // cached; when it is unchanged, the request is dropped without a save.
                    ReportRequestHelper.ApplyParamDocToRequest(request, request.ParameterDocType, report_param_doc);
                    MobileCoreController.GetInstance().PartyManager.Persist(request);
                    plCore.CacheOnNextTick();
                    m_bJustPersistedReport = true;
                }
            }

            // The document type comes from the page parameter first, then from the sequence
            // parameter, and last from the document's own TypeGuid.
            m_documentType = mccObj.DocTypeManager.GetDocTypeGroup(m_documentTypeGuid) as IDocumentType;
            if (m_documentType == null) {
                if (GetSequenceParam(ref m_documentTypeGuid, pPageParam.Seq_DocumentGroupGuid)) {
                    m_documentType = mccObj.DocTypeManager.GetDocTypeGroup(m_documentTypeGuid) as IDocumentType;
                }
            }

            // Make sure we refresh to the latest instance
            m_document = mccObj.DocInstanceManager.GetDocument<IDocument>(m_documentGuid, true);

            // When the document cannot be found, the parent guid, the type fallback and the extra
            // questions are all skipped.
            if (m_document != null) {
                if (GuidHelper.IsNullOrEmpty(m_parentDocGuid)) {
                    m_parentDocGuid = m_document.ParentObjectGuid;
                }
                if (m_documentType == null && m_document != null) {
                    m_documentType = mccObj.DocTypeManager.GetDocTypeGroup(m_document.TypeGuid) as IDocumentType;
                }

                // Runs before ShouldLoadWebView, which searches the document's questions.
                AddFakeQuestions();

            }

            // Load tabs if there is a grid
            m_loadWebView = ShouldLoadWebView();

            // InitializeControls changes views, so it is posted to the UI thread.
            RunOnUiThread(InitializeControls);
        }


        /// <summary>
        /// start worker thread to download all media for this document
        /// </summary>
        private void DownloadMedia() {
            // The toast appears even when the document is null, before the early return.
            ShowToast("Downloading all media. Leaving this page before the media has finished downloading will cause the media to stop downloading and you will need to click Download Images again to complete the process.");

            if (m_document == null) {
                return;
            }

            // The worker is started only when it is idle, so repeated taps during a download do
            // not call RunWorkerAsync on a busy worker.
            if (m_mediaThread.IsBusy == false) {
                m_mediaThread.RunWorkerAsync();
            }
        }
        private void MediaWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            // If we're already swapping out, don't run as we may get an App Crash
            if (m_swappingOut || e.Cancelled || m_mediaThread == null || (m_mediaThread != null && m_mediaThread.CancellationPending)) {
                // Stays silent when the page is leaving or when the download was cancelled, so the
                // success toast appears only after a full run.
                return;
            }

            ShowToast("All media has finished downloading");
        }


        private void MediaWorker_DoWork(object sender, DoWorkEventArgs e) {
            try {
                BlobManager bm = MobileCoreController.GetInstance().BlobManager;
                List<BlobPointer> bps = DocumentHelper.GetAllBlobPointers(m_document as AbstractDocument);
                int i = 1;
                foreach (BlobPointer bp in bps) {
                    // Checked before each blob; setting e.Cancel makes the completion handler see
                    // Cancelled and skip its toast.
                    if (m_swappingOut || m_mediaThread == null || m_mediaThread.CancellationPending) {
                        e.Cancel = true;
                        break;
                    }

                    TraceFileHelper.Verbose(string.Format("Downloading blob {0}", bp.FileBlobGuid));
                    // The pane is refreshed after each successful download so that new media shows
                    // up as it arrives.
                    if (bm.DownloadBlob(bp, ImageStoreFileType.DrawingThumbnail)) {
                        if (m_mediaThread != null && !m_mediaThread.CancellationPending) {
                            m_slidingPane.Refresh();
                        }
                    }
                    i++;
                }
            } catch (Exception _ex) {
                // Exceptions are logged and swallowed, so the completion handler then sees a
                // normal finish and shows the success toast.
                TraceFileHelper.Exception(_ex);
            }
        }

        protected virtual void AddFakeQuestions() {
            // Virtual so subclasses can change which extra questions are added; this base version
            // assumes both the type and the document are loaded.
            plDocument.AddFakeGeoQuestion(m_documentType.QuestionTypes, m_document.Questions, m_document);
        }

        /// <summary>
        /// Checks to see if at least one question has a type of phone number
        /// </summary>
        /// <param name="_documentType"></param>
        /// <returns>Returns true if a phone number is present on at least one question on the document</returns>
        protected bool HasPhoneNumber(AbstractDocumentType _documentType) {
            // A null type, or one with no question types, gives false; otherwise the result is
            // true if any text-input question uses the PhoneDialer option, and a null entry is
            // skipped through ?. and the is test.
            if (_documentType == null) {
                return false;
            }
            BiomeDictionary<QuestionType> questionTypes = QuestionHelper.GetAllQuestionTypes(_documentType);
            if (questionTypes == null || questionTypes.Count == 0) {
                return false;
            }
            return questionTypes.Where(q => q.Value?.BiomeDataType.InputMethod is TextInputMethod).Any(q=> ((TextInputMethod)q.Value?.BiomeDataType.InputMethod).InteractiveOption == TextInputMethod.TextInteractiveOptions.PhoneDialer);
        }

        protected override void DoneLoading(object sender, RunWorkerCompletedEventArgs e) {
            // The starting tab and the last-used button are set before the base completes loading.
            SetSelectedTab(GetStartPaneName());
            SetLastUsed();

            base.DoneLoading(sender, e);

            // A fresh worker is built on each load, and the swap-out flag is cleared, so a page
            // returning from swap-out can download again.
            m_swappingOut = false;
            m_mediaThread = new AbortableBackgroundWorker();
            m_mediaThread.WorkerSupportsCancellation = true;
            m_mediaThread.WorkerReportsProgress = true;
            m_mediaThread.DoWork += new DoWorkEventHandler(MediaWorker_DoWork);
            m_mediaThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(MediaWorker_RunWorkerCompleted);
            m_mediaThread.ProgressChanged += new ProgressChangedEventHandler(MediaWorker_ProgressChanged);

            // The reminder is shown only when media is skipped for the current party and something
            // is actually missing.
            if (DocumentTypeHelper.IsMediaSkipped(m_document, MobileCoreController.GetInstance().MemoryCachedObjects.CurrentParty) && IsAnyMediaMissing(m_document)) {
                ShowToast("This document contains media that has not been downloaded yet. Please click Download Imaged to retrieve the media for this document.");
            }

            // Dialer permission is requested only when a phone-number question exists and
            // CallPhone is not yet granted.
            if(HasPhoneNumber(m_documentType as AbstractDocumentType) && !HavePermission(Android.Manifest.Permission.CallPhone)) {
                GetDialerPermission();
            }

            // The flag parameter is removed again here before the confirmation dialog is shown.
            if (m_bJustPersistedReport) {
                CurrentState.PageParameters.RemoveParameter(pPageParam.Value_PersistReportRequestParamToDocumentFlag);
                ShowRequestPersistedDialog();
            }
        }

        private void MediaWorker_ProgressChanged(object sender, ProgressChangedEventArgs e) {
        }

        private void InitializeControls() {
            GetStartPaneName();

            // The group can be null in cases of orphaned documents
            if (m_documentType != null && m_document != null) {
                // One quick-edit button is added for each flow shown on the details page, unless
                // the skin hides flow buttons; each button's text comes from GetDocumentFlow.
                if (!plSettings.HideButtons.ShouldHideButton("DocumentFlow")) {
                    if (m_documentType.DocumentFlows.Count > 0) {
                        // add bottom button for Return To Flow menu
                        foreach (DocumentFlow df in m_documentType.DocumentFlows) {
                            if (df.ShowOnDocumentDetails) {
                                m_btn2.Bottle.AddButton(this);

                                m_btn2.Bottle[m_btn2.Bottle.Count - 1].Skin(QUICK_EDIT_SKIN);
                                m_btn2.Bottle[m_btn2.Bottle.Count - 1].Click += NavToDocumentFlow_Click;
                                m_btn2.Bottle[m_btn2.Bottle.Count - 1].SkinTextOverride(QUICK_EDIT_SKIN, GetDocumentFlow());   
                            }
                        }
                    }
                }

                // Only a document with a known type is recorded as recent, and only then is the
                // type name shown in the header.
                plRecentCache.AddRecentDocument(m_document);

                m_pageHeader.TextLower = m_documentType.Name;
            } else {
                // An orphaned document loses its whole bottle, including the edit and print
                // buttons.
                m_btn2.Bottle.Dispose();
            }

            if (m_loadWebView) {
                // The main pane is added on its own first, then LoadPanes is called again with
                // _loadAll to add every pane that applies.
                LoadPanes(pDocDetailsBase.GRID_PANE, false);
            }
            else {
                LoadPanes(pDocDetailsBase.QUESTION_PANE, false);
            }

            LoadPanes("", true);
        }

        // The intent of this is to allow sub-classes to override the start panel easily
        protected virtual string GetStartPaneName() {
            // Subclasses override this to start on a different pane; DoneLoading selects the tab
            // for whatever name it returns.
            return GetDefaultPaneName();
        }

        protected override void SwappingOut_proc() {
            // The flag is set before cancelling so the worker loop and its completion handler stop
            // at once.
            m_swappingOut = true;

            StopThreading();

            base.SwappingOut_proc();

            m_reporting.OnRequestPersisted -= m_reporting_OnRequestPersisted;

            // The current pane name is saved per document type through RegistryLocation.
            RegistryHelper.Save(RegistryLocation, LASTPANEUSED, m_slidingPane.CurrentPaneName);
        }

        public void StopThreading() {
            if (m_mediaThread != null) {
                // CancelAsync only requests a stop; the worker sees it at the next blob, so a
                // download already in progress finishes first.
                m_mediaThread.CancelAsync();
            }
        }

    }
}
