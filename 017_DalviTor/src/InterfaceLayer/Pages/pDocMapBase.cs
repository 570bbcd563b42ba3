/*
 * Shows document query results as numbered markers on a slippy map, with a refresh button and a
 * center-on-me button. Initialize gets the query runner and any results saved from an earlier
 * visit. It reuses the QUERY_RUNNER page parameter or builds a proximity runner from a
 * GEO_POSITION input. CreateLayout builds the map only when the Play Services check passes, and
 * SwappingIn_proc picks a center and starts the map. The background Loading step runs the query
 * and turns the results into pending markers that are then added to the map, and a refresh repeats
 * this on a worker behind a wait dialog. The two activities differ only in row colours; each opens
 * a document action dialog on marker click and saves the map position on pause.
 */
using System;
using System.Threading;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;

using NorreRex;
using NorreRex.Application;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.LocalStorage.Query;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.Query;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.InterfaceLayer.BiomeListViews.Dialogs;
using NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.InterfaceLayer.Pages;
using NorreRex.UI.InterfaceLayer.SlippyMap;
using NorreRex.UI.PresentationLayer;
using NorreRex.UI.PresentationLayer.Queries;

using Java.Lang;

using meAndroidPagedGui.ControlLayer.AsyncWorkers;

using DalviTor.ControlLayer;
using DalviTor.PresentationLayer;

namespace DalviTor.InterfaceLayer.Pages
{
    /// <summary>
    /// Subclasses supply marker click handling and row text colours. Every map call here is guarded
    /// by a null check on m_sMap, because the map is created only when Play Services are available.
    /// </summary>
    public class pDocMapBase : FourButtonPage, IQueryPage
    {
        /// <summary>
        /// Null until InitializeSlippyMap creates a map, and set back to null by Dispose.
        /// </summary>
        private SlippyMap m_sMap;
        protected bool m_portrait = true;
        /// <summary>
        /// Map center chosen in SwappingIn_proc. AddMarkers overwrites it with each marker's
        /// position, so after a mapping pass it holds the position of the last located result.
        /// </summary>
        private Position m_posGeoPos;
        /// <summary>
        /// Kept as the QUERY_RUNNER page parameter, so a page that is shown again reuses the same
        /// runner.
        /// </summary>
        private AbstractQueryRunner m_qrQueryRunner;
        /// <summary>
        /// Results of the last run, kept in the DOCUMENT_QR_LIST page parameter. Null means
        /// RunQuery(false) must query again.
        /// </summary>
        private System.Collections.Generic.List<NorreRex.QueryResult> m_results;
        /// <summary>
        /// Pushpin bitmaps keyed by image Guid, boxed as IComparable. Dispose releases every
        /// non-null cached bitmap.
        /// </summary>
        private System.Collections.Generic.Dictionary<System.IComparable, Bitmap> m_dicTypePushpinCache;
        /// <summary>
        /// Markers built by MapQuery that are waiting to be added to the map. AddTempMarkers hands
        /// them over and then sets this list to null.
        /// </summary>
        private System.Collections.Generic.List<Marker> m_tempMarkers;
        private bool m_bDisposed = false;
        /// <summary>
        /// Match count from TestRun. It only decides whether the large-result dialog appears.
        /// </summary>
        private int m_nResults;
        private string m_strLargeNumber;
        private string m_strLargeNumberTitle;
        /// <summary>
        /// Set when the page starts swapping out, so SaveMapPosition stops saving. Initialize
        /// clears it.
        /// </summary>
        private bool swappingOut = false;

        public pDocMapBase()
        {
        }

        public pDocMapBase(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Stops the map before the base stops the page's threads.
        /// </summary>
        public override void StopAllThreading()
        {
            if (m_sMap != null)
            {
                m_sMap.Stop();
            }

            base.StopAllThreading();
        }

        /// <summary>
        /// The m_bDisposed flag makes the bitmaps and the map be released once only, while
        /// base.Dispose still runs on every call.
        /// </summary>
        protected override void Dispose(bool _disposing)
        {
            if (!m_bDisposed)
            {
                m_bDisposed = true;

                if (m_dicTypePushpinCache != null)
                {
                    foreach (Bitmap bit in m_dicTypePushpinCache.Values)
                    {
                        if (bit != null) bit.Dispose();
                    }

                    m_dicTypePushpinCache = null;
                }

                if (m_sMap != null)
                {
                    m_sMap.Stop();
                    m_sMap.Dispose();
                    m_sMap = null;
                }
            }

            base.Dispose(_disposing);
        }

        /// <summary>
        /// When no stored runner exists but a GEO_POSITION input does, builds a proximity runner
        /// around that position with the default search distance and stores it for later visits.
        /// </summary>
        protected override void Initialize(PageState _psState)
        {
            base.Initialize(_psState);

            m_dicTypePushpinCache = new System.Collections.Generic.Dictionary<System.IComparable, Bitmap>();

            bool bPageParm = base.GetPageParam(ref m_qrQueryRunner, "QUERY_RUNNER");
            Position paLocation = null;

            if (!(bPageParm) && (base.GetPageInputParam(ref paLocation, "GEO_POSITION")))
            {
                m_qrQueryRunner = plQueryRunnerCreator.GenerateProximity(paLocation,
                    plSettings.DefaultSearchProximity);
                base.AddPageParam(ref m_qrQueryRunner, "QUERY_RUNNER");
            }

            // Results saved by an earlier RunQuery, which let the first load skip the query.
            base.GetPageParam(ref m_results, "DOCUMENT_QR_LIST");
            m_strLargeNumber = this.LoadComponent("PageBase\\Text\\txt_LargeNumberDocuments").ToString();
            m_strLargeNumberTitle = this.LoadComponent("PageBase\\Text\\txt_LargeNumberDocumentsTitle").ToString();
            swappingOut = false;
        }

        /// <summary>
        /// Default eight-colour palette for result rows; the activities below replace it with
        /// colours from the skin.
        /// </summary>
        protected virtual Color[] GetBRVTextColors()
        {
            return new Color[8]
                {
                    Color.Blue,
                    Color.Black,
                    Color.Black,
                    Color.Orange,
                    Color.Black,
                    Color.Black,
                    Color.Black,
                    Color.Black
                };
        }

        /// <summary>
        /// Builds the map first. It then skins the next button as a refresh button and gives button
        /// 2 one downward bottle button that centers the map on the user.
        /// </summary>
        protected override void CreateLayout()
        {
            base.CreateLayout();
            InitializeSlippyMap();
            base.SetNextButtonSkin("PageBase\\TwoButtonPage\\FourButtonPage\\pQueryMap\\btn_Refresh");
            m_btn2.UseBottle(1, BiomeButton.BottleDirection.Down, this, GravityFlags.BottomRight);
            this.m_btn2.Bottle[0].Skin("PageBase\\TwoButtonPage\\FourButtonPage\\pQueryMap\\btn_CenterOnMe");
            this.m_btn2.Bottle[0].Click += CenterOnMe_Click;
        }

        /// <summary>
        /// On this page the next button acts as refresh.
        /// </summary>
        protected override void NextButtonClick(object _sender, System.EventArgs _e)
        {
            RefreshQuery();
        }

        /// <summary>
        /// Any earlier map is stopped and disposed before a new one is made. When the Play Services
        /// check fails, no new map is created.
        /// </summary>
        private void InitializeSlippyMap()
        {
            LinearLayout.LayoutParams viewParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

            if (m_sMap != null)
            {
                m_sMap.Stop();
                m_sMap.Dispose();
            }

            if (plMapTouch.CheckPlayServices(this))
            {
                m_sMap = new SlippyMap(this);

                // The location permission is handed to the map only here, when the map is created.
                this.m_sMap.HasLocationPermission = this.HavePermission(Android.Manifest.Permission.AccessFineLocation);

                this.m_sMap.OnMarkerClick += m_sMap_OnMarkerClick;

                this.m_content.AddView(this.m_sMap, viewParams);
                this.m_sMap.RequestFocus();
            }
        }

        /// <summary>
        /// Does nothing by default; the activities below open a document action dialog instead.
        /// </summary>
        protected virtual void m_sMap_OnMarkerClick(object sender, Marker _mkrMarker)
        {
        }

        /// <summary>
        /// The center is chosen in this order: the proximity runner's center, then the GEO_POSITION
        /// input, then the device position, then the roaming default map position, and last
        /// GetGeoPositionForUIMap. For example, a runner that is not a proximity runner, with no
        /// input and no device fix, falls through to the roaming default.
        /// </summary>
        protected override void SwappingIn_proc()
        {
            base.SwappingIn_proc();

            Position posWork = (m_qrQueryRunner as ProximityQueryRunner)?.Center;

            if (posWork == null)
            {
                if (!base.GetPageInputParam(ref posWork, "GEO_POSITION"))
                {
                    posWork = plCore.GetGeoPosition();

                    if ((posWork == null) && RoamingDefaultManager.Instance != null)
                    {
                        posWork = RoamingDefaultManager.Instance.GetMapPosition();
                    }
                }
            }

            m_posGeoPos = posWork ?? plCore.GetGeoPositionForUIMap();

            // The map starts only when both the map and a position exist.
            if (m_sMap != null && m_posGeoPos != null)
            {
                m_sMap.Start(m_posGeoPos, plSettings.DefaultMapZoom);
            }
        }

        /// <summary>
        /// Runs as a background DoWork step, which is why RunQuery posts its dialogs to the UI
        /// thread. RunQuery(false) reuses cached results when there are any, and those results then
        /// become markers.
        /// </summary>
        protected override void Loading(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            base.Loading(sender, e);

            RunQuery(false);
            System.Threading.Thread.Sleep(500);
            PopulateResults();
        }

        /// <summary>
        /// Adds any markers still pending once loading has completed.
        /// </summary>
        protected override void DoneLoading(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            base.DoneLoading(sender, e);
            AddTempMarkers();
        }

        /// <summary>
        /// Hands the pending markers to the map and drops the list so the same markers are not
        /// added twice. Does nothing when there is no map or nothing is pending.
        /// </summary>
        private void AddTempMarkers()
        {
            if (m_tempMarkers != null && m_sMap != null)
            {
                foreach (var marker in m_tempMarkers)
                {
                    m_sMap.AddMarker(marker);
                }

                m_tempMarkers = null;
            }
        }

        /// <summary>
        /// Clears existing markers and numbers every result from 1 in list order, but builds
        /// markers only for results that have both latitude and longitude. Results without
        /// coordinates still take a number, so marker names match list positions: with three
        /// results where the second lacks a longitude, markers "1" and "3" appear.
        /// </summary>
        private void MapQuery(System.Collections.Generic.List<NorreRex.QueryResult> _results)
        {
            if (m_sMap != null)
            {
                m_sMap.ClearMarkers();
                m_tempMarkers = new System.Collections.Generic.List<Marker>();

                int index = 1;

                foreach (NorreRex.QueryResult dataObj in _results)
                {
                    dataObj.SequenceNumber = index;
                    index++;

                    if (dataObj.Latitude.HasValue)
                    {
                        if (dataObj.Longitude.HasValue)
                        {
                            AddMarkers(dataObj);
                        }
                    }
                }

                AddTempMarkers();
            }
        }

        /// <summary>
        /// Builds one marker at the result's coordinates, named by its sequence number. The result
        /// is stored as the tag so marker click handlers can get it back, and a pushpin image is
        /// attached only when the result has a secondary image Guid.
        /// </summary>
        private void AddMarkers(NorreRex.QueryResult _dataObj)
        {
            m_posGeoPos = new Position(_dataObj.Latitude.Value, _dataObj.Longitude.Value);
            Marker mkrMarker = new Marker();

            if (_dataObj.SequenceNumber.HasValue)
            {
                mkrMarker.Name = _dataObj.SequenceNumber.ToString();
            }

            mkrMarker.GeoPosition = m_posGeoPos;
            mkrMarker.Tag = _dataObj;
            mkrMarker.Name = _dataObj.SequenceNumber.ToString();

            if (!GuidHelper.IsNullOrEmpty(_dataObj.SecondaryImageGuid))
            {
                mkrMarker.Image = this.LoadPushpin(_dataObj.SecondaryImageGuid);
            }

            m_tempMarkers.Add(mkrMarker);
        }

        /// <summary>
        /// Returns null for a null or empty Guid. A cached bitmap is reused; otherwise the drawing
        /// thumbnail is loaded through the blob manager and cached when it is non-null, so a failed
        /// load is tried again next time.
        /// </summary>
        private Bitmap LoadPushpin(Guid? _imageGuid)
        {
            NorreRex.Managers.BlobManager bmCurrent = MobileCoreController.GetInstance().BlobManager;
            Bitmap bmpIcon = null;

            if (GuidHelper.IsNullOrEmpty(_imageGuid))
            {
                return null;
            }

            //Check dictionary for type icon, otherwise, load it from an image and amend the dictionary.
            if (m_dicTypePushpinCache != null && m_dicTypePushpinCache.ContainsKey(_imageGuid.Value))
            {
                bmpIcon = m_dicTypePushpinCache[_imageGuid.Value];
            }
            else
            {
                BlobPointer nmPointer = new BlobPointer(MIMETypes.Image);
                nmPointer.FileBlobGuid = _imageGuid.Value;
                bmCurrent.LoadBlob(nmPointer, ImageStoreFileType.DrawingThumbnail, MediaReferenceType.Path);

                bmpIcon = nmPointer.DrawingMediaReference.InMemoryObject as Bitmap;

                // Detaches the bitmap from the blob pointer; the cache entry is what Dispose later
                // releases.
                nmPointer.DrawingMediaReference.InMemoryObject = null;

                if (m_dicTypePushpinCache != null && bmpIcon != null)
                {
                    m_dicTypePushpinCache[_imageGuid.Value] = bmpIcon;
                }
            }

            return bmpIcon;
        }

        protected void CenterOnMe_Click(object sender, EventArgs e)
        {
            if (m_sMap != null)
            {
                m_sMap.CenterOnMe();
            }
        }

        /// <summary>
        /// Supplies the next-marker skin when the base asks for the default next button skin.
        /// </summary>
        protected override void SetNextButtonSkin()
        {
            base.SetNextButtonSkin("PageBase\\TwoButtonPage\\FourButtonPage\\pQueryMap\\btn_NextMarker");
        }

        /// <summary>
        /// Calls RefreshQuery; the map position is not changed here.
        /// </summary>
        public void RefreshQueryResetPosition()
        {
            RefreshQuery();
        }

        /// <summary>
        /// Calls TestRun on every call, even when cached results are reused, and queues the
        /// large-result dialog. The full query runs only when _bRetry is true or no results are
        /// cached, and the results are written back to DOCUMENT_QR_LIST for later visits.
        /// </summary>
        public void RunQuery(bool _bRetry)
        {
            m_nResults = m_qrQueryRunner.TestRun();

            RunOnUiThread(ShowExcessDialog);

            if (_bRetry || (!_bRetry && m_results == null))
            {
                m_results = m_qrQueryRunner.Run();

                // A toast notes that the results are local when a server filter runner returns a
                // first result that is not remote.
                if (m_qrQueryRunner is FilterSortServerIndexQueryRunner
                    && m_results != null
                    && m_results.Count > 0
                    && !m_results[0].RemoteResult)
                {
                    string message = SkinManager.Instance.LoadComponentValue("Common\\Lists\\Text\\txt_LocalResults").ToString();
                    RunOnUiThread(() => Android.Widget.Toast.MakeText(this, message, ToastLength.Long).Show());
                }

                base.AddPageParam(ref m_results, "DOCUMENT_QR_LIST");
            }
        }

        /// <summary>
        /// Appears only when the count is over 1000: 1001 results show it and 1000 do not. The text
        /// is the large-number label followed by the count.
        /// </summary>
        private void ShowExcessDialog()
        {
            if (m_nResults > 1000)
            {
                NormelorLoadingDialog.Show(m_strLargeNumber + " " + m_nResults.ToString(), m_strLargeNumberTitle, this, false);
            }
        }

        public void PopulateResults()
        {
            MapQuery(m_results);
        }

        /// <summary>
        /// Skipped when Play Services are unavailable or there is no map. Otherwise clears the
        /// markers and cached results, shows the wait dialog on the current page and reruns the
        /// query on a background worker; on completion the results are mapped and the dialog is
        /// hidden.
        /// </summary>
        public void RefreshQuery()
        {
            if (plMapTouch.CheckPlayServices(this) && m_sMap != null)
            {
                m_sMap.ClearMarkers();
                m_tempMarkers = new System.Collections.Generic.List<Marker>();

                m_results = null;

                NormelorLoadingDialog.Show(PageBase.m_strWaitDialogText,
                    (PageController.Instance.CurrentPage as Activity));

                PagedBiomeBackgroundWorker bgwRefresh = new PagedBiomeBackgroundWorker(this);
                bgwRefresh.DoWork += this.RefreshWorker_DoWork;
                bgwRefresh.RunWorkerCompleted += this.RefreshWorker_RunWorkerCompleted;
                bgwRefresh.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Does nothing once SwappingOut_proc has run or when there is no map.
        /// </summary>
        public void SaveMapPosition()
        {
            if (!swappingOut && m_sMap != null)
            {
                m_sMap.SaveMapPosition();
            }
        }

        private void RefreshWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            PopulateResults();
            NormelorLoadingDialog.Hide();
        }

        private void RefreshWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs _e)
        {
            RunQuery(true);
        }

        /// <summary>
        /// The flag is set before the base swap-out runs, so any SaveMapPosition call from this
        /// point on does nothing.
        /// </summary>
        protected override void SwappingOut_proc()
        {
            swappingOut = true;
            base.SwappingOut_proc();
        }
    }

    /// <summary>
    /// The listed configuration changes are handled by the activity, so Android does not recreate
    /// it when they happen.
    /// </summary>
    [Activity(Label = "Touch Mobile",
        MainLauncher = false,
        ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenLayout |
                               Android.Content.PM.ConfigChanges.Keyboard |
                               Android.Content.PM.ConfigChanges.KeyboardHidden |
                               Android.Content.PM.ConfigChanges.Orientation |
                               Android.Content.PM.ConfigChanges.ScreenSize)]
    public class pDocMapForm : pDocMapBase
    {
        public pDocMapForm()
        {
        }

        public pDocMapForm(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Rebuilds a list row from the marker's tagged result and shows the action dialog. Markers
        /// without a tag are ignored, and any exception from the dialog is logged rather than
        /// rethrown.
        /// </summary>
        protected override void m_sMap_OnMarkerClick(object sender, Marker _mkrMarker)
        {
            if (_mkrMarker.Tag != null)
            {
                BiomeDataRow row = plDRDocument.GetQueryResultDataRow(_mkrMarker.Tag as NorreRex.QueryResult, GetBRVTextColors());
                if (row != null)
                {
                    try
                    {
                        BiomeDocumentActionDialog.Show(row, BiomeActionDialogEnum.Mode.Normal, this);
                    }
                    catch (System.Exception exc)
                    {
                        TraceFileHelper.Exception(exc);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the eight row colours from the Proximity section of the document list form skin.
        /// </summary>
        protected override Color[] GetBRVTextColors()
        {
            string strPath = "PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pDocListBase\\pDocListForm\\Colors\\" + "Proximity\\";

            return new Color[8]
                {
                    this.GetSkinColorFromString(strPath + "color_Text1"),
                    this.GetSkinColorFromString(strPath + "color_Text2"),
                    this.GetSkinColorFromString(strPath + "color_Text3"),
                    this.GetSkinColorFromString(strPath + "color_Text4"),
                    this.GetSkinColorFromString(strPath + "color_Text5"),
                    this.GetSkinColorFromString(strPath + "color_Text6"),
                    this.GetSkinColorFromString(strPath + "color_Text7"),
                    this.GetSkinColorFromString(strPath + "color_Text8")
                };
        }

        /// <summary>
        /// Saves the map position whenever the activity pauses, unless the page is swapping out.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();

            SaveMapPosition();
        }
    }

    /// <summary>
    /// Inspection variant of the map page, with the same flow and colours taken from the inspection
    /// list skin.
    /// </summary>
    [Activity(Label = "Touch Mobile",
        MainLauncher = false,
        ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenLayout |
                               Android.Content.PM.ConfigChanges.Keyboard |
                               Android.Content.PM.ConfigChanges.KeyboardHidden |
                               Android.Content.PM.ConfigChanges.Orientation |
                               Android.Content.PM.ConfigChanges.ScreenSize)]
    public class pDocMapInspection : pDocMapBase
    {
        public pDocMapInspection()
        {
        }

        public pDocMapInspection(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Same as the form page: a tagged marker opens the action dialog, and errors are logged.
        /// </summary>
        protected override void m_sMap_OnMarkerClick(object sender, Marker _mkrMarker)
        {
            if (_mkrMarker.Tag != null)
            {
                BiomeDataRow row = plDRDocument.GetQueryResultDataRow(_mkrMarker.Tag as NorreRex.QueryResult, GetBRVTextColors());
                if (row != null)
                {
                    try
                    {
                        BiomeDocumentActionDialog.Show(row, BiomeActionDialogEnum.Mode.Normal, this);
                    }
                    catch (System.Exception exc)
                    {
                        TraceFileHelper.Exception(exc);
                    }
                }
            }
        }

        /// <summary>
        /// Colours come from the Proximity section of the inspection list skin.
        /// </summary>
        protected override Color[] GetBRVTextColors()
        {
            string strPath = "PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pDocListBase\\pDocListInspection\\Colors\\" + "Proximity\\";

            return new Color[8]
                {
                    this.GetSkinColorFromString(strPath + "color_Text1"),
                    this.GetSkinColorFromString(strPath + "color_Text2"),
                    this.GetSkinColorFromString(strPath + "color_Text3"),
                    this.GetSkinColorFromString(strPath + "color_Text4"),
                    this.GetSkinColorFromString(strPath + "color_Text5"),
                    this.GetSkinColorFromString(strPath + "color_Text6"),
                    this.GetSkinColorFromString(strPath + "color_Text7"),
                    this.GetSkinColorFromString(strPath + "color_Text8")
                };
        }

        protected override void OnPause()
        {
            base.OnPause();

            SaveMapPosition();
        }
    }
}
