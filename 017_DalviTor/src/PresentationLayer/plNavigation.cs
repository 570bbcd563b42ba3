/*
 * Builds and pushes page navigations for a mobile document app. Each public method fills a
 * PageState with a page type, a slide or explode animation and named page parameters, sometimes
 * pairs it with a nav sequence, and hands it to PageController.Instance. Every create-document
 * path funnels into NavToCreateDoc, which picks the heading text, sequence and drilldown target
 * from the root group type and drilldown flag. GetNextDrilldownTarget decides whether a group can
 * be skipped straight to its one document type. The class keeps no state of its own; anything
 * shared lives in the page stack and the Core managers.
 */
using System;
using System.Collections.Generic;
using NorreRex;
using NorreRex.Enums;
using NorreRex.LocalStorage;
using NorreRex.LocalStorage.Query;
using NorreRex.Helpers;
using NorreRex.Objects;
using ScreenEntries = NorreRex.Objects.ScreenEntries;
using NorreRex.UI.PresentationLayer;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Pages.Animations;
using NorreRex.UI.ControlLayer.Skinning;

using DalviTor.InterfaceLayer.Pages;
using DalviTor.ControlLayer.NavSequences;
using DalviTor.ControlLayer.Factories;
using DalviTor.ControlLayer;
using NorreRex.UI.PresentationLayer.Queries;
using NorreRex.Interfaces;
using NorreRex.Managers;
using NorreRex.Controllers;


namespace DalviTor.PresentationLayer
{
    /// <summary>
    /// Navigation helper built on PresentationLayerBase; every member shown here is static.
    /// </summary>
    public class plNavigation : PresentationLayerBase
    {
        /// <summary>
        /// Private so the class cannot be instantiated; callers use only the static methods.
        /// </summary>
        private plNavigation()
        {
        }

        /// <summary>
        /// Asks BiomePowerManager to hold the device awake until StopKeepAwake releases the lock.
        /// </summary>
        public static void KeepAwake()
        {
            BiomePowerManager.LockDeviceAwake();
        }

        public static void StopKeepAwake()
        {
            BiomePowerManager.UnlockDeviceAwake();
        }


        /// <summary>
        /// Convenience overload that appends to the current sequence and leaves the drilldown to be
        /// resolved from the group contents.
        /// </summary>
        public static void NavToCreateAsset( paSlide.Direction _slDirection, Guid _parentAssetGuid, Guid _parentAssetTypeGuid, bool _bRapid )
        {
           NavToCreateAsset( _slDirection, _parentAssetGuid, _parentAssetTypeGuid, _bRapid, false );
        }

        /// <summary>
        /// Passes no skip-to document type, so GetNextDrilldownTarget resolves the target from the
        /// group itself.
        /// </summary>
        public static void NavToCreateAsset( paSlide.Direction _slDirection, Guid _parentAssetGuid, Guid _parentAssetTypeGuid, bool _bRapid, bool _bReplaceCurrentSequence )
        {
            NavToCreateAsset( _slDirection, _parentAssetGuid, _parentAssetTypeGuid, _bRapid, _bReplaceCurrentSequence, null );
        }

        /// <summary>
        /// Chooses the drilldown root from the parent asset. With no parent the new asset goes
        /// under the current client; otherwise it goes under the parent's asset type group.
        /// </summary>
        public static void NavToCreateAsset( paSlide.Direction _slDirection, Guid _parentAssetGuid, Guid _parentAssetTypeGuid, bool _bRapid, bool _bReplaceCurrentSequence, IDocumentType _skipToDocType )
        {
            if( _parentAssetGuid == Guid.Empty )
            {
                // A Client root sends NavToCreateDoc into its first branch: asset headings,
                // nsAddAsset or nsAddAssetRapid, and an ItemType drilldown from the client guid.
                // The parent document guid stays Guid.Empty because there is no parent asset.
                NavToCreateDoc( _slDirection, Core.MemoryCachedObjects.CurrentClientGuid, typeof( Client ), Guid.Empty, Guid.Empty, BiomeObjectTypeFlags.ChildLevel, _bRapid, _bReplaceCurrentSequence, _skipToDocType );
            }
            else
            {
               // The parent's type group is the root and the Item flag is set, so NavToCreateDoc
               // takes its asset branch and records the parent asset guid as the parent document.
               NavToCreateDoc( _slDirection, _parentAssetTypeGuid, typeof( ItemType ), _parentAssetGuid, Guid.Empty, BiomeObjectTypeFlags.Item, _bRapid, _bReplaceCurrentSequence, _skipToDocType );
            }
        }

        /// <summary>
        /// Creates an inspection for an asset. If the asset's type group resolves straight to one
        /// InspectionType, the inspection is built, persisted and the user goes on to pick a form.
        /// Otherwise the user first picks an inspection type through NavToCreateDoc. Both branches
        /// return true.
        /// </summary>
        public static bool NavToCreateInspection( paSlide.Direction _slDirection, Guid _assetGuid, Guid _assetTypeGuid )
        {
            // Cast object lite to a type for drilldown
            DataObject itemUltraLite = Core.DocTypeManager.GetDocTypeGroupUltraLite( _assetTypeGuid );

            // Single-row skipping is on, so a group with no sub-groups and exactly one
            // InspectionType yields that type, and the selection page is not needed.
            IDocumentTypeGroup next = GetNextDrilldownTarget<InspectionType>(itemUltraLite.Guid, true);
            if( next is InspectionType )
            {
               InspectionType inspectionType = next as InspectionType;
               // The inspection is built from the resolved type and linked to the asset through
               // ParentObjectGuid before the controller sees it.
               Inspection inspection = new Inspection( inspectionType );
               inspection.ParentObjectGuid = _assetGuid;

               var docController = new TIDocumentController( false );
               // The steps run in a fixed order: Update, then PersistInspection, then navigation.
               // The form drilldown therefore starts from an inspection that has already gone to
               // the persistor, and the inspection's Guid and TypeGuid are passed on.
               docController.Update( inspection, inspectionType );

               plInspectionPersistor.PersistInspection( inspection, inspectionType );

               // Continue to the inspection form.
               NavToCreateForm( _slDirection, _assetGuid, inspection.Guid, inspection.TypeGuid );

               return true;
            }
            else
            {
					// The asset type group is the root, typed as ItemType with only the ChildLevel
					// flag. Without the Item flag, NavToCreateDoc routes this to its inspection
					// branch: inspection heading, nsAddInspection and an InspectionType drilldown,
					// with the asset guid as the parent document.
					NavToCreateDoc( _slDirection, itemUltraLite.InternalObjectGuid, typeof( ItemType ), _assetGuid, Guid.Empty, BiomeObjectTypeFlags.ChildLevel );

               return true;
            }
        }

        /// <summary>
        /// Starts the form-creation drilldown below an inspection type. InspectionType matches
        /// neither the Client nor the ItemType test in NavToCreateDoc, so the form branch runs. The
        /// inspection becomes the parent and the asset, which may be null, becomes the grandparent.
        /// </summary>
        public static void NavToCreateForm( paSlide.Direction _slDirection, Guid? _assetGuid, Guid _inspectionGuid, Guid _inspectionTypeGuid )
        {
            NavToCreateDoc(_slDirection, _inspectionTypeGuid, typeof(InspectionType), _inspectionGuid, _assetGuid, BiomeObjectTypeFlags.ChildLevel);
        }

        /// <summary>
        /// Overload for plain create flows: not rapid, appended to the current sequence, and with
        /// no skip-to type.
        /// </summary>
        protected static void NavToCreateDoc(paSlide.Direction _slDirection, Guid _rootDocGroupGuid, Type _rootDocGroupType, Guid _parentDocGuid, Guid? _gParentDocGuid, BiomeObjectTypeFlags _drilldownType)
        {
            NavToCreateDoc(_slDirection, _rootDocGroupGuid, _rootDocGroupType, _parentDocGuid, _gParentDocGuid, _drilldownType, false, false, null);
        }

        /// <summary>
        /// Runs every create flow in four steps. It builds a PageState using the requested slide
        /// direction, picks the heading texts, nav sequence and drilldown target for the root type,
        /// attaches five parameters to the sequence, and can shortcut the first selection step
        /// before pushing the page.
        /// </summary>
        protected static void NavToCreateDoc(paSlide.Direction _slDirection, Guid _rootDocGroupGuid, Type _rootDocGroupType, Guid _parentDocGuid, Guid? _gParentDocGuid, BiomeObjectTypeFlags _drilldownType, bool _bRapid, bool _bReplaceCurrentSequence, IDocumentType _skipToDocType)
        {
            // Always true here, so GetNextDrilldownTarget may collapse a group that holds a single
            // document type.
            var bSkipSingleRows = true;

            PageState pageState = new PageState();
            pageState.AnimationType = typeof(paSlide);
            // The slide direction is stored under the enum's Type as the key, the same way every
            // other method in this class configures paSlide.
            pageState.AnimationConfigurationParams.Add(typeof(paSlide.Direction), _slDirection);

            // Holds the nav sequence. Each of the four branches below assigns it, so it is set by
            // the time the AddParam calls run.
            NavSequenceBase println = null;

            IDocumentTypeGroup next = null;

            // Branch choice: a Client root means an asset; an ItemType root with the Item flag
            // means an asset; an ItemType root without it means an inspection; any other root type
            // means a form.
            if( _rootDocGroupType == typeof( Client ) )
            {
                string strHeading = (string)SkinManager.Instance.LoadComponentValue( "PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pDocTypeDDBase\\pDocTypeDDAsset\\txt_Name" );
                pageState.PageParameters.Add( "PAGE_HEADING", strHeading );
                string strHeadingLower = (string)SkinManager.Instance.LoadComponentValue( "PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pDocTypeDDBase\\pDocTypeDDAsset\\txt_SelectOrDrillDownToAsset" );
                pageState.PageParameters.Add( "PAGE_HEADING_LOWER", strHeadingLower );

                if (_bRapid)
                {
                    println = new nsAddAssetRapid();
                }
                else
                {
                    println = new nsAddAsset();
                }

                next = GetNextDrilldownTarget< ItemType >( _rootDocGroupGuid, bSkipSingleRows, _skipToDocType );

            }
            else if ( _rootDocGroupType == typeof( ItemType ) )
            {
                // For ItemType roots the drilldown flag decides: Item means creating a child
                // asset, and anything else means creating an inspection for the asset.
                if( BiomeTypeHelper.TypeFlagContains( _drilldownType, BiomeObjectTypeFlags.Item ) )
                {
                    string strHeading = (string)SkinManager.Instance.LoadComponentValue( "PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pDocTypeDDBase\\pDocTypeDDAsset\\txt_Name" );
                    pageState.PageParameters.Add( "PAGE_HEADING", strHeading );
                    string strHeadingLower = (string)SkinManager.Instance.LoadComponentValue( "PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pDocTypeDDBase\\pDocTypeDDAsset\\txt_SelectOrDrillDownToAsset" );
                    pageState.PageParameters.Add( "PAGE_HEADING_LOWER", strHeadingLower );

                    if (_bRapid)
                    {
                        println = new nsAddAssetRapid();
                    }
                    else
                    {
                        println = new nsAddAsset();
                    }

                   next = GetNextDrilldownTarget<ItemType>(_rootDocGroupGuid, bSkipSingleRows, _skipToDocType);
                }
                else
                {
                    string strHeading = (string)SkinManager.Instance.LoadComponentValue( "PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pDocTypeDDBase\\pDocTypeDDInspection\\txt_Name" );
                    pageState.PageParameters.Add( "PAGE_HEADING", strHeading );
                    string strHeadingLower = (string)SkinManager.Instance.LoadComponentValue( "PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pDocTypeDDBase\\pDocTypeDDAsset\\txt_SelectOrDrillDownToAsset" );
                    pageState.PageParameters.Add( "PAGE_HEADING_LOWER", strHeadingLower );

                    println = new nsAddInspection();

                   next = GetNextDrilldownTarget<InspectionType>(_rootDocGroupGuid, bSkipSingleRows, _skipToDocType);
                }
            }
            else
            {
                string strHeading = (string)SkinManager.Instance.LoadComponentValue( "PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pDocTypeDDBase\\pDocTypeDDForm\\txt_Name" );
                pageState.PageParameters.Add( "PAGE_HEADING", strHeading );
                // Only the upper heading key differs between branches; the lower heading comes
                // from the same pDocTypeDDAsset text in all four.
                string strHeadingLower = (string)SkinManager.Instance.LoadComponentValue( "PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pDocTypeDDBase\\pDocTypeDDAsset\\txt_SelectOrDrillDownToAsset" );
                pageState.PageParameters.Add( "PAGE_HEADING_LOWER", strHeadingLower );

                println = new nsAddForm();

                next = GetNextDrilldownTarget<FormType>( _rootDocGroupGuid, bSkipSingleRows, _skipToDocType);
            }

				// These five values travel with the sequence under fixed keys. Later steps can
				// then read the root group, parent, grandparent and drilldown flag without the
				// page state.
				println.AddParam<Type>( ref _rootDocGroupType, "ROOT_DOCUMENT_GROUP_TYPE" );
				println.AddParam<Guid>( ref _rootDocGroupGuid, "ROOT_DOCUMENT_GROUP_GUID" );
            println.AddParam<Guid>( ref _parentDocGuid, "PARENT_DOCUMENT_GUID" );
            println.AddParam<Guid?>( ref _gParentDocGuid, "GRANDPARENT_DOCUMENT_GUID");
            println.AddParam<BiomeObjectTypeFlags>( ref _drilldownType, "DOCUMENT_TYPE_FLAG" );

            // The shortcut applies only when the target is a concrete document type whose Guid
            // differs from the root group guid. Then the sequence's next step is removed and the
            // first page gets the document type and both parent guids directly. Example: an item
            // type group with no sub-groups and one InspectionType returns that InspectionType,
            // whose Guid is not the group guid, so the type-selection step is dropped.
            if( next is IDocumentType && ((IDocumentType)next).Guid != _rootDocGroupGuid )
            {
               println.RemoveNextStep();

               // Attach the following parameters to the initial nav sequence params.
               pageState.PageParameters["DOCUMENT_TYPE_GUID"] = next.Guid;
               pageState.PageParameters["PARENT_DOCUMENT_GUID"] = _parentDocGuid;
               pageState.PageParameters["GRANDPARENT_DOCUMENT_GUID"] = _gParentDocGuid;
            }

            // _bReplaceCurrentSequence selects the Next overload whose first argument is true;
            // otherwise the state and sequence go to the plain Next(state, sequence).
            if( _bReplaceCurrentSequence )
            {
               PageController.Instance.Next( true, pageState, println );
            }
            else
            {
               PageController.Instance.Next( pageState, println );
            }
        }

        /// <summary>
        /// Returns the next drill-down target below the given group.
        /// </summary>
        /// <remarks>
        /// If the _bSkipSingleRows flag is set and the group holds no sub-groups and a single Document Type,
        /// that Document Type is selected.
        /// </remarks>
        /// <param name="_groupGuid">The Group Guid to filter by.</param>
        /// <param name="_bSkipSingleRows">A flag indicating that the drilldown should skip single-row groups.</param>
        /// <returns>A Group Node or Next-Level Document Type.</returns>
        private static IDocumentTypeGroup GetNextDrilldownTarget<T>( Guid _groupGuid, bool _bSkipSingleRows ) where T : IDocumentType
        {
            // Resolves the target with no skip-to document type.
            return GetNextDrilldownTarget<T>(_groupGuid, _bSkipSingleRows, null);
        }

        /// <summary>
        /// Resolution order: an explicit skip-to type first, then the single-document-type
        /// collapse, then the client root, and last the group itself.
        /// </summary>
        private static IDocumentTypeGroup GetNextDrilldownTarget<T>(Guid _groupGuid, bool _bSkipSingleRows, IDocumentType _skipToDocType) where T : IDocumentType
        {
            // A caller-supplied document type wins over everything else, whatever _bSkipSingleRows
            // says.
            if (_skipToDocType != null)
            {
                return _skipToDocType;
            }

            // The collapse needs all three conditions: no sub-groups (count <= 0), skipping
            // enabled, and exactly one document type of T. Example: zero sub-groups and two
            // FormTypes fail the count test and fall through to the group lookup.
            if( Core.DocTypeManager.GetCount<DocumentTypeGroup>(_groupGuid) <= 0 && _bSkipSingleRows && Core.DocTypeManager.GetCount<T>(_groupGuid) == 1 )
            {
                // Because the count of T is exactly 1 here, index 0 of the list is that single
                // document type.
                return Core.DocTypeManager.GetDocTypeGroups<T>(_groupGuid).GetList()[0];
            }

            // The current client guid is answered with the client's lite object instead of a
            // document type group lookup.
            if( _groupGuid == Core.MemoryCachedObjects.CurrentClientGuid )
            {
                return Core.PartyManager.GetClientLite();
            }

            // In every other case the group for the guid is returned, so the caller drills into it
            // instead of skipping.
            return Core.DocTypeManager.GetDocTypeGroup( _groupGuid, false );
        }

        /// <summary>
        /// Opens an existing document in pDocLoad for editing with the explode animation.
        /// DOCUMENT_GUID and DOCUMENT_TYPE_GUID identify the document, and RAPID_DOC_ADD carries
        /// the rapid flag.
        /// </summary>
        public static void NavToDocLoadForEdit(Guid _docTypeGuid, Guid _docGuid, bool _rapid)
        {
            TraceFileHelper.Info("NavToDocLoadForEdit");
            PageState state = new PageState();
            PageParameterDictionary pageParameters = new PageParameterDictionary();
            pageParameters.Add("DOCUMENT_GUID", _docGuid);
            pageParameters.Add("DOCUMENT_TYPE_GUID", _docTypeGuid);
            pageParameters.Add("EDIT_DOCUMENT ", true);
            pageParameters.Add("RAPID_DOC_ADD", _rapid);
            // The filled dictionary is assigned as the state's whole parameter set, so these four
            // keys are all the page receives.
            state.PageParameters = pageParameters;
            state.PageType = typeof(pDocLoad);
            state.AnimationType = typeof(paExplode);
            PageController.Instance.Next(state);
        }

        /// <summary>
        /// Uses the same pDocLoad page and keys as NavToDocLoadForEdit, plus DOCUMENT_FLOW_GUID.
        /// </summary>
        public static void NavToDocQuestion(Guid _docTypeGuid, Guid _docGuid, Guid _documentFlowGuid, bool _rapid)
        {
            PageState state = new PageState();
            PageParameterDictionary pageParameters = new PageParameterDictionary();
            pageParameters.Add("DOCUMENT_GUID", _docGuid);
            pageParameters.Add("DOCUMENT_TYPE_GUID", _docTypeGuid);
            pageParameters.Add("EDIT_DOCUMENT ", true);
            pageParameters.Add("RAPID_DOC_ADD", _rapid);
            pageParameters.Add("DOCUMENT_FLOW_GUID", _documentFlowGuid);
            state.PageParameters = pageParameters;
            state.PageType = typeof(pDocLoad);
            state.AnimationType = typeof(paExplode);
            PageController.Instance.Next(state);
        }

        /// <summary>
        /// Loads a document from a file path instead of by guids. Rapid add is always false on this
        /// path.
        /// </summary>
        public static void NavToDocFromFile(string _path)
        {
            PageState state = new PageState();
            PageParameterDictionary pageParameters = new PageParameterDictionary();
            pageParameters.Add("DOCUMENT_PATH", _path);
            pageParameters.Add("EDIT_DOCUMENT ", true);
            pageParameters.Add("RAPID_DOC_ADD", false);
            state.PageParameters = pageParameters;
            state.PageType = typeof(pDocLoad);
            state.AnimationType = typeof(paExplode);
            PageController.Instance.Next(state);
        }


        /// <summary>
        /// Consumes the result of a report-parameter round trip on the current page. Both
        /// DOCUMENT_CHANGED_FLAG and REPORT_PARAM_DOC must be present, or null is returned at once.
        /// </summary>
        public static ReportRenderRequest HandleReportRequestNavReturn()
        {
            PageBase page = PageController.Instance.CurrentPage;

            if (page.HasPageParam("DOCUMENT_CHANGED_FLAG") &&
                page.HasPageParam("REPORT_PARAM_DOC") )
            {
                AbstractDocument doc = (AbstractDocument)page.GetPageParam("REPORT_PARAM_DOC");
                ReportRenderRequest request = (ReportRenderRequest)page.GetPageParam("REPORT_REQUEST");

                bool bDocModified = (bool)page.GetPageParam("DOCUMENT_CHANGED_FLAG");

                // The three report parameters are removed before the changed flag is checked. The
                // page is therefore cleared even when nothing changed, and a repeat call returns
                // null.
                page.CurrentState.PageParameters.RemoveParameter("REPORT_PARAM_DOC");
                page.CurrentState.PageParameters.RemoveParameter("REPORT_REQUEST");
                page.CurrentState.PageParameters.RemoveParameter("DOCUMENT_CHANGED_FLAG");

                if (bDocModified)
                {
                   // Steps run in order: the parameter document is applied to the request using
                   // its ParameterDocType, the request is persisted through the PartyManager, and
                   // a cache refresh is scheduled for the next tick. Only then is the request
                   // returned.
                   NorreRex.Reporting.Helpers.ReportRequestHelper.ApplyParamDocToRequest(request, request.ParameterDocType, doc);
                   MobileCoreController.GetInstance().PartyManager.Persist(request);
                   plCore.CacheOnNextTick();
                   return request;
                }
            }

            return null;
        }

        /// <summary>
        /// This is the method that walks the user through the parameter answering nav
        /// sequence.
        /// </summary>
        /// <returns></returns>
        public static IDocument NavToReportParamDoc( IDocumentType _docType, Guid _jumpBackGuid )
        {
            // Builds a standalone document of _docType with incremental save turned off and empty
            // parent and owner guids. It applies default answers, then starts input at the first
            // question. The returned document is the one held by docController, the same
            // controller handed to the input sequence.
            DocumentController docController = new TIDocumentController( false );
            docController.EnableIncrementalSave = false;
            plDocument.SetDocumentControllerForCreate( Guid.Empty, _docType, docController, new PageParameterDictionary(), Guid.Empty );

            // Lots of parameter document don't actually have any questions on them - this needs 
            // to be maintained here because we are starting local questions that aren't attached to 
            // any legit doc type. 
            IDocument doc = docController.Document;
            // Indexing must come before the loop, which finds questions by the question type guid
            // through ContainsAlternativeKey and GetByAlternativeKey.
            doc.IndexQuestionsByQuestionType();

            foreach( KeyValuePair<Guid, QuestionType> pair in _docType.AllQuestionTypes )
            {
               // Only question types that have at least one default answer and a matching question
               // on this document get an Update call; all others are left as created.
               if( pair.Value.DefaultAnswers != null && pair.Value.DefaultAnswers.Count > 0 && doc.Questions.ContainsAlternativeKey( pair.Key ) )
               {
                    docController.Update( doc, _docType, doc.Questions.GetByAlternativeKey( pair.Key ) );
               }
            }

            // _jumpBackGuid passes through unchanged to the input sequence.
            plInput.NavToStartOfInputSequence( docController, false, _jumpBackGuid, false, null );

            return doc;
        }

        /// <summary>
        /// Opens a document's details, reusing a details page already on the stack. With none
        /// found, a fresh details state goes through ReplaceSkip along with _skipPages; otherwise
        /// navigation returns to the existing page.
        /// </summary>
        public static void NavToDetails( Guid? _parentGuid, Guid _docGuid, Guid _docTypeGuid, DocTypeEnum _type, Type[] _skipPages)
        {
            Guid? exsitingDetailsPage = FindExistingDetailsPage( _docGuid );

            if( GuidHelper.IsNullOrEmpty( exsitingDetailsPage ) )
            {
                PageState state = PageStateFactory.GetDetailsPageState( _parentGuid, _docGuid, _docTypeGuid, _type );
                PageController.Instance.ReplaceSkip( state, _skipPages );
            }
            else
            {
                // Going back to the existing page keeps a second details page for the same
                // document off the stack.
                PageController.Instance.Previous( (Guid)exsitingDetailsPage );
            }
        }

        /// <summary>
        /// Follows the same reuse rule. For a new page, _bReplace chooses Replace(true, state,
        /// null) over pushing with Next.
        /// </summary>
        public static void NavToDetails(Guid? _parentGuid, Guid _docGuid, Guid _docTypeGuid, DocTypeEnum _type, bool _bReplace )
        {
            Guid? exsitingDetailsPage = FindExistingDetailsPage( _docGuid );

            if( GuidHelper.IsNullOrEmpty( exsitingDetailsPage ) )
            {
                PageState state = PageStateFactory.GetDetailsPageState( _parentGuid, _docGuid, _docTypeGuid, _type );
                if( !_bReplace )
                {
                    PageController.Instance.Next( state );
                }
                else
                {
                    PageController.Instance.Replace( true, state, null );
                }
            }
            else
            {
                PageController.Instance.Previous( (Guid)exsitingDetailsPage );
            }
        }

        /// <summary>
        /// Walks PageController's page states in their enumeration order. The first state that is a
        /// pDocDetailsAsset, pDocDetailsInspection or pDocDetailsForm page and whose DOCUMENT_GUID
        /// equals _docGuid gives its PageGuid; null if none match. Other pages that carry
        /// DOCUMENT_GUID, such as pDocLoad, are ignored.
        /// </summary>
        public static Guid? FindExistingDetailsPage( Guid _docGuid )
        {
            foreach( PageState state in PageController.Instance.PageStates )
            {
                if( state.PageParameters.ContainsKey( "DOCUMENT_GUID" ) )
                {
                    if( state.PageType == typeof( pDocDetailsAsset ) || state.PageType == typeof( pDocDetailsInspection ) || state.PageType == typeof( pDocDetailsForm ) )
                    {
                        if( (Guid)state.PageParameters[ "DOCUMENT_GUID" ] == _docGuid )
                        {
                            return state.PageGuid;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Dispatches on the target string; each state starts with a left slide. Handled targets
        /// are PROX, PROX_POINT, MY, ALL, WEDGE, WEDGE_NUMBER, PROX_MAP and PROX_POINT_MAP. Any
        /// other string pushes nothing.
        /// </summary>
        public static void NavToAssetListOrMap(string _strTarget)
        {
            PageState state = new PageState();
            state.AnimationType = typeof(paSlide);
            state.AnimationConfigurationParams.Add(typeof(paSlide.Direction), paSlide.Direction.SLIDE_LEFT_IN);
            if (_strTarget == "PROX")
            {
                state.PageParameters.Add("PROXIMITY_QUERY", true);
                Position pos = plCore.GetGeoPositionForUIMap(1000);
                // A position counts as usable only when it is non-null and not DefaultPosition.
                // Then the list opens directly with a proximity query runner over
                // DefaultSearchProximity.
                if( pos != null && pos.DataSource != PositionDataSource.DefaultPosition)
                {
                   string strHeadingLower = (string)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pDocListBase\\pDocListAsset\\txt_ProximityMe");
						 state.PageParameters.Add( "PAGE_HEADING_LOWER", strHeadingLower );
						 state.PageParameters.Add("QUERY_RUNNER", plQueryRunnerCreator.GenerateProximity(pos, plSettings.DefaultSearchProximity));

						 state.PageType = typeof(pDocListAsset);
						 PageController.Instance.Next( state );
                }
                else
                {
                    // Without a usable position the list page is opened behind
                    // nsMapTouchDocListAsset so a point is chosen on the map; GEO_POSITION names
                    // the input field for that choice.
                    state.PageType = typeof( pDocListAsset );
                    state.PageParameters.Add("USER_INPUT_FIELD_NAME", "GEO_POSITION");

                    nsMapTouchDocListAsset seq = new nsMapTouchDocListAsset();
                    String strNoGPS = (String)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputMapTouch\\txt_NoGPS");
                    String strDescrOne = (String)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputMapTouch\\txt_SelectPositionByHand");
                    String strDescrThree = (String)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputMapTouch\\txt_SearchRadius");
                    String strDescrFour = (String)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputMapTouch\\txt_SearchUnit");
                    // The lower heading puts the no-GPS text and the hand-selection text on
                    // separate lines, then the radius line. Example: if DefaultSearchProximity
                    // converts to 5 statute miles, it reads "<no GPS>\n<select by hand>\n<radius>
                    // 5 <unit>."
                    String strLower = string.Format("{0}\n{1}\n{2} {3} {4}.", strNoGPS, strDescrOne, strDescrThree, plSettings.DefaultSearchProximity.ToStatuteMiles(), strDescrFour);
                    seq.AddParam<String>(ref strLower, "PAGE_HEADING_LOWER");

                    PageController.Instance.Next( state, seq );
                }
            }
            else if (_strTarget == "PROX_POINT")
            {
                // PROX_POINT never checks the device position; it always asks for a point by hand.
                // PROXIMITY_QUERY is set both on the state and on the sequence.
                state.PageType = typeof(pDocListAsset);
                state.PageParameters.Add("USER_INPUT_FIELD_NAME", "GEO_POSITION");
                state.PageParameters.Add("PROXIMITY_QUERY", true);

                nsMapTouchDocListAsset seq = new nsMapTouchDocListAsset();
                String strDescrOne = (String)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputMapTouch\\txt_SelectPositionByHand");
                String strDescrThree = (String)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputMapTouch\\txt_SearchRadius");
                String strDescrFour = (String)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputMapTouch\\txt_SearchUnit");
                // Same layout as the PROX fallback text, minus the no-GPS line.
                String strLower = string.Format("{0}\n{1} {2} {3}.", strDescrOne, strDescrThree, plSettings.DefaultSearchProximity.ToStatuteMiles(), strDescrFour);
                seq.AddParam<String>(ref strLower, "PAGE_HEADING_LOWER");

                bool bProxQuery = true;
                seq.AddParam<Boolean>(ref bProxQuery, "PROXIMITY_QUERY");

                PageController.Instance.Next( state, seq );
            }
            else if (_strTarget == "MY")
            {
                String strHeadingLower = (String)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pDocListBase\\pDocListAsset\\txt_MyAssets");
                state.PageParameters.Add("PAGE_HEADING_LOWER", strHeadingLower);

                state.PageParameters.Add("QUERY_RUNNER", plQueryRunnerCreator.GenerateMyAssets());

                state.PageType = typeof(pDocListAsset);
                PageController.Instance.Next(state);
            }
            else if (_strTarget == "ALL")
            {
                String strHeadingLower = (String)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pFLAssets\\txt_FLAll");
                state.PageParameters.Add("PAGE_HEADING_LOWER", strHeadingLower);

                state.PageParameters.Add("QUERY_RUNNER", plQueryRunnerCreator.GenerateAllAssets());

                state.PageType = typeof(pDocListAsset);
                PageController.Instance.Next(state);
            }
            else if (_strTarget == "WEDGE")
            {
					nsBarcodeAssetSearch seq = new nsBarcodeAssetSearch();
					state.PageType = typeof(pFindByBarcodeBase);
                // WEDGE and WEDGE_NUMBER differ only in NUMERIC_KEYBOARD; both use
                // nsBarcodeAssetSearch on pFindByBarcodeBase.
                state.PageParameters.Add("NUMERIC_KEYBOARD", false);
					PageController.Instance.Next(state, seq);
            }
            else if (_strTarget == "WEDGE_NUMBER")
            {
					nsBarcodeAssetSearch seq = new nsBarcodeAssetSearch();
					state.PageType = typeof(pFindByBarcodeBase);
                state.PageParameters.Add("NUMERIC_KEYBOARD", true);
					PageController.Instance.Next(state, seq);
            }
            else if (_strTarget == "PROX_MAP")
            {
                // PROX_MAP shows pDocMapAsset directly when there is a real position. With
                // DefaultPosition it opens the list page behind nsMapTouchDocMapAsset with
                // PROX_MAP set. When no position is returned at all, nothing is pushed.
                state.PageParameters.Add("PROXIMITY_QUERY", true);


                Position pos = plCore.GetGeoPositionForUIMap(1000);

                if( pos != null)
                {
						  // The position is added as the GEO_POSITION input parameter before the
						  // DataSource test, so the state carries it in both sub-cases.
						  state.PageParameters.AddInputParameter( "GEO_POSITION", pos );

                    if (pos.DataSource != PositionDataSource.DefaultPosition)
                    {
                        state.PageParameters.Add("QUERY_RUNNER", plQueryRunnerCreator.GenerateProximity(pos, plSettings.DefaultSearchProximity));
                        state.PageType = typeof(pDocMapAsset);
                        PageController.Instance.Next(state);
                    }
                    else
                    {
                        state.PageType = typeof(pDocListAsset);
                        state.PageParameters.Add("PROX_MAP", true);
                        state.PageParameters.Add("USER_INPUT_FIELD_NAME", "GEO_POSITION");

                        nsMapTouchDocMapAsset seq = new nsMapTouchDocMapAsset();
                        String strNoGPS = (String)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputMapTouch\\txt_NoGPS");
                        String strDescrOne = (String)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputMapTouch\\txt_SelectPositionByHand");
                        String strDescrThree = (String)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputMapTouch\\txt_SearchRadius");
                        String strDescrFour = (String)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputMapTouch\\txt_SearchUnit");
                        String strLower = string.Format("{0}\n{1}\n{2} {3} {4}.", strNoGPS, strDescrOne, strDescrThree, plSettings.DefaultSearchProximity.ToStatuteMiles(), strDescrFour);
                        seq.AddParam<String>(ref strLower, "PAGE_HEADING_LOWER");

                        PageController.Instance.Next(state, seq);
                    }
                }
            }
            else if (_strTarget == "PROX_POINT_MAP")
            {
                // PROX_POINT_MAP never consults the device position. It always goes through the
                // map-touch map sequence, flagged PROX_POINT_MAP rather than PROX_MAP.
                state.PageParameters.Add("PROXIMITY_QUERY", true);
                state.PageType = typeof(pDocListAsset);
                nsMapTouchDocMapAsset seq = new nsMapTouchDocMapAsset();
                state.PageParameters.Add("USER_INPUT_FIELD_NAME", "GEO_POSITION");
                state.PageParameters.Add("PROX_POINT_MAP", true);
                String strDescrOne = (String)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputMapTouch\\txt_SelectPositionByHand");
                String strDescrThree = (String)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputMapTouch\\txt_SearchRadius");
                String strDescrFour = (String)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\pInputMapTouch\\txt_SearchUnit");
                String strLower = string.Format("{0}\n{1} {2} {3}.", strDescrOne, strDescrThree, plSettings.DefaultSearchProximity.ToStatuteMiles(), strDescrFour);
                seq.AddParam<String>(ref strLower, "PAGE_HEADING_LOWER");

                PageController.Instance.Next(state, seq);
            }

        }

        /// <summary>
        /// Handles only MY and ALL. Both open pDocListInspection with a generated query runner and
        /// a skinned lower heading; any other target pushes nothing.
        /// </summary>
        public static void NavToInspectionListOrMap(string _strTarget)
        {
            PageState state = new PageState();
            state.AnimationType = typeof(paSlide);
            state.AnimationConfigurationParams.Add(typeof(paSlide.Direction), paSlide.Direction.SLIDE_LEFT_IN);
				
            if (_strTarget == "MY")
            {
                String strHeadingLower = (String)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pDocListBase\\pDocListInspection\\txt_MyInspections");
                state.PageParameters.Add("PAGE_HEADING_LOWER", strHeadingLower);

                state.PageParameters.Add("QUERY_RUNNER", plQueryRunnerCreator.GenerateMyInspections());

                state.PageType = typeof(pDocListInspection);

                PageController.Instance.Next(state);
            }
            else if (_strTarget == "ALL")
            {
                String strHeading = (String)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pDocListBase\\pDocListInspection\\txt_AllInspections");

                state.PageParameters.Add("PAGE_HEADING_LOWER", strHeading);

                state.PageParameters.Add("QUERY_RUNNER", plQueryRunnerCreator.GenerateAllInspections());

                state.PageType = typeof(pDocListInspection);
                PageController.Instance.Next(state);
            }
        }

        /// <summary>
        /// Counts the enabled inspection find options. Each enabled setting overwrites option, so
        /// when exactly one is on, option holds that setting's key. Example: only FLInspectionAll
        /// on gives count 1 and option "ALL", which goes to NavToInspectionListOrMap("ALL"). Zero
        /// or several options open the pFindListInspection chooser instead.
        /// </summary>
        public static void NavToFindAndListInspections()
        {
            int nOptionsAvailable = 0;
            String option = "";
            if (plSettings.FLInspectionCustomQuery)
            {
                nOptionsAvailable += 1;
                option = "PROPERTIES PREV";
            }

            if (plSettings.FLInspectionMy)
            {
                nOptionsAvailable += 1;
                option = "MY";
            }

            if (plSettings.FLInspectionAll)
            {
                nOptionsAvailable += 1;
                option = "ALL";
            }

            if (plSettings.FLInspectionNewCustomQuery)
            {
                nOptionsAvailable += 1;
                option = "PROPERTIES";
            }

            if (nOptionsAvailable == 1)
            {
                plNavigation.NavToInspectionListOrMap(option);
            }
            else
            {
                PageState state = new PageState();
                state.PageType = typeof(pFindListInspection);
                state.AnimationType = typeof(paSlide);
                state.AnimationConfigurationParams.Add(typeof(paSlide.Direction), paSlide.Direction.SLIDE_LEFT_IN);
                PageController.Instance.Next(state);
            }
        }

        /// <summary>
        /// Follows the same counting rule over nine asset settings. Example: FLAssetMy and
        /// FLAssetProximity both on give count 2, so the pFindListAsset chooser opens even though
        /// option ends up as "PROX".
        /// </summary>
        public static void NavToFindAndListAssets()
        {
            int nOptionsAvailable = 0;
            String option = "";
            if (plSettings.FLAssetRFID)
            {
                nOptionsAvailable += 1;
                option = "WEDGE";
            }

            if (plSettings.FLAssetNewCustomQuery)
            {
                nOptionsAvailable += 1;
                option = "PROPERTIES";
            }

            if (plSettings.FLAssetMy)
            {
                nOptionsAvailable += 1;
                option = "MY";
            }

            if (plSettings.FLAssetAll)
            {
                nOptionsAvailable += 1;
                option = "ALL";
            }

            if (plSettings.FLAssetCustomQuery)
            {
                nOptionsAvailable += 1;
                option = "PROPERTIES PREV";
            }

            if (plSettings.FLAssetProximityMap)
            {
                nOptionsAvailable += 1;
                option = "PROX_MAP";
            }

            if (plSettings.FLAssetProximityAroundAPoint)
            {
                nOptionsAvailable += 1;
                option = "PROX_POINT";
            }

            if (plSettings.FLAssetProximitAroundAPointMap)
            {
                nOptionsAvailable += 1;
                option = "PROX_POINT_MAP";
            }

            if (plSettings.FLAssetProximity)
            {
                nOptionsAvailable += 1;
                option = "PROX";
            }

            if (nOptionsAvailable == 1)
            {
                plNavigation.NavToAssetListOrMap(option);
            }
            else
            {
                PageState state = new PageState();
                state.PageType = typeof(pFindListAsset);
                state.AnimationType = typeof(paSlide);
                state.AnimationConfigurationParams.Add(typeof(paSlide.Direction), paSlide.Direction.SLIDE_LEFT_IN);
                PageController.Instance.Next(state);
            }
        }

        /// <summary>
        /// Starts creating an asset at the same level as _asset, with a fade. It creates at top
        /// level when the asset has no parent, and under the parent otherwise.
        /// </summary>
        public static void NavToAddSibling( bool _rapid, Item _asset )
        {
           if( GuidHelper.IsNullOrEmpty( _asset.ParentObjectGuid ) )
            {
                plNavigation.NavToCreateAsset( paSlide.Direction.FADE, Guid.Empty, Guid.Empty, _rapid );
            }
            else
            {
                // The parent's asset type guid comes from its ultra-lite record, which
                // NavToCreateAsset needs as the group root.
                DataObject parentAsset = Core.DocInstanceManager.GetDocumentUltraLite( (Guid)_asset.ParentObjectGuid );

                // If the parent record is not found, no navigation happens.
                if( parentAsset != null )
                {
                    plNavigation.NavToCreateAsset( paSlide.Direction.FADE, (Guid)_asset.ParentObjectGuid, (Guid)parentAsset.InternalObjectTypeGuid, _rapid );
                }
            }
        }



        /// <summary>
        /// Opens the inspection list with the "my incomplete inspections" query runner and matching
        /// heading.
        /// </summary>
        public static void NavToIncompleteInspections()
        {
            PageState state = new PageState();
            state.PageType = typeof(pDocListInspection);

            String strHeadingLower = (String)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pDocListBase\\pDocListInspection\\txt_MyIncompleteInspections");
            state.PageParameters.Add("PAGE_HEADING_LOWER", strHeadingLower);

            state.PageParameters.Add("QUERY_RUNNER", plQueryRunnerCreator.GenerateMyIncompleteInspections());

            state.AnimationType = typeof(paSlide);
            state.AnimationConfigurationParams.Add(typeof(paSlide.Direction), paSlide.Direction.SLIDE_LEFT_IN);
            PageController.Instance.Next(state);
        }

        public static void NavToRecentAssets()
        {
            PageState state = new PageState();
            state.PageType = typeof(pDocListAsset);

            String strHeadingLower = (String)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pDocListBase\\pDocListAsset\\txt_Recent");
            state.PageParameters.Add("PAGE_HEADING_LOWER", strHeadingLower);

            // The recent lists pass a QUERY_RUNNER_RECENT_* key with the value 0 instead of a
            // QUERY_RUNNER object.
            state.PageParameters.Add("QUERY_RUNNER_RECENT_ASSETS", 0);

            state.AnimationType = typeof(paSlide);
            state.AnimationConfigurationParams.Add(typeof(paSlide.Direction), paSlide.Direction.SLIDE_LEFT_IN);
            PageController.Instance.Next(state);
        }

        public static void NavToRecentInspections()
        {
            PageState state = new PageState();
            state.PageType = typeof(pDocListInspection);

            String strHeadingLower = (String)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pDocListBase\\pDocListInspection\\txt_Recent");
            state.PageParameters.Add("PAGE_HEADING_LOWER", strHeadingLower);

            state.PageParameters.Add("QUERY_RUNNER_RECENT_INSPECTIONS", 0);

            state.AnimationType = typeof(paSlide);
            state.AnimationConfigurationParams.Add(typeof(paSlide.Direction), paSlide.Direction.SLIDE_LEFT_IN);
            PageController.Instance.Next(state);
        }

        public static void NavToRecentIncompleteInspections()
        {
            PageState state = new PageState();

				String strHeadingLower = (String)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pDocListBase\\pDocListInspection\\txt_RecentIncomplete");
				state.PageParameters.Add("PAGE_HEADING_LOWER", strHeadingLower);

            state.PageType = typeof(pDocListInspection);
            state.PageParameters.Add("QUERY_RUNNER_RECENT_INCOMPLETE_INSPECTIONS", 0);

            state.AnimationType = typeof(paSlide);
            state.AnimationConfigurationParams.Add(typeof(paSlide.Direction), paSlide.Direction.SLIDE_LEFT_IN);
            PageController.Instance.Next(state);
        }

        public static void NavToRecentIncompleteAssets()
        {
            PageState state = new PageState();

            // This heading lookup alone passes two extra arguments, false and a literal English
            // text.
            String strHeadingLower = (String)SkinManager.Instance.LoadComponentValue("PageBase\\TwoButtonPage\\FourButtonPage\\FourButtonListPage\\pDocListBase\\pDocListAsset\\txt_RecentIncomplete", false, "Recent Incomplete Assets");
            state.PageParameters.Add("PAGE_HEADING_LOWER", strHeadingLower);

            state.PageType = typeof(pDocListAsset);
            state.PageParameters.Add("QUERY_RUNNER_RECENT_INCOMPLETE_ASSETS", 0);
            state.AnimationType = typeof(paSlide);
            state.AnimationConfigurationParams.Add(typeof(paSlide.Direction), paSlide.Direction.SLIDE_LEFT_IN);
            PageController.Instance.Next(state);
        }

        /// <summary>
        /// Home is always pHomeCustom; GoBackHome compares the current page against this type.
        /// </summary>
        public static Type GetHomeScreenType()
        {
            return typeof(pHomeCustom);
        }

        /// <summary>
        /// Shows custom query results on a map, passing both the runner and the already computed
        /// results. QueryTypes.Item gives the asset map; any other type gives the inspection map.
        /// </summary>
        public static void NavToCustomQueryMapResults(AbstractQueryRunner _queryRunner, List<QueryResult> _results, QueryTypes _qtype)
        {
            PageState state = new PageState();
            state.PageParameters.Add("PROXIMITY_QUERY", true);
            state.PageParameters["QUERY_RUNNER"] = _queryRunner;
            state.PageParameters["DOCUMENT_QR_LIST"] = _results;
            state.AnimationType = typeof(paSlide);
            state.AnimationConfigurationParams.Add(typeof(paSlide.Direction), paSlide.Direction.SLIDE_LEFT_IN);

            if (_qtype == QueryTypes.Item)
            {
                state.PageType = typeof(pDocMapAsset);
            }
            else
            {
                state.PageType = typeof(pDocMapInspection);
            }
            PageController.Instance.Next(state);
        }

        /// <summary>
        /// Passes the query itself as CUSTOM_QUERY rather than a runner. Item queries open the
        /// asset list; every other type opens the inspection list.
        /// </summary>
        public static void NavToCustomQueryResults(NorreRex.Objects.Query _query)
        {
            PageState state = new PageState();
            state.PageParameters["CUSTOM_QUERY"] = _query;
            state.AnimationType = typeof(paSlide);
            state.AnimationConfigurationParams.Add(typeof(paSlide.Direction), paSlide.Direction.SLIDE_LEFT_IN);

            if (_query.QueryType == QueryTypes.Item)
            {
                state.PageType = typeof( pDocListAsset );
            }
            else
            {
                state.PageType = typeof( pDocListInspection );
            }
            PageController.Instance.Next(state);
        }

		/// <summary>
		/// Opens results for a saved-query screen entry; a null entry returns without navigating.
		/// The entry text becomes the lower heading, and its queries are wrapped by GenerateCustom.
		/// </summary>
		public static void NavToCustomQueryResults( ScreenEntries.ScreenEntry _entry )
		{
			if ( _entry == null )
			{
				return;
			}

			ScreenEntries.ScreenEntryQuery entryQuery = ( _entry as ScreenEntries.ScreenEntryQuery );

			List<NorreRex.Objects.Query> queries = entryQuery.Queries;

			PageState state = new PageState();
			String strLower = entryQuery.Text;
			state.PageParameters.Add("PAGE_HEADING_LOWER", strLower);
			state.PageParameters.Add("QUERY_RUNNER", plQueryRunnerCreator.GenerateCustom(queries));
			state.AnimationType = typeof(paSlide);
			state.AnimationConfigurationParams.Add(typeof(paSlide.Direction), paSlide.Direction.SLIDE_LEFT_IN);

			// The entry type picks the list page: asset queries and form queries get their own
			// lists, and every other entry type falls through to the inspection list.
			if (_entry.EntryType == "RunSavedAssetQuery")
			{
				state.PageType = typeof( pDocListAsset );
			}
         else if( _entry.EntryType == "RunSavedFormQuery" )
         {
            state.PageType = typeof( pDocListForm );
         }
			else
			{
				state.PageType = typeof( pDocListInspection );
			}
			PageController.Instance.Next(state);
		}

        // This is the doc list used for FL Report, and FL Mime
        public static void NavToReportRequestList( ScreenEntries.ScreenEntry _entry )
        {
            // Opens pReportRequestList. Filter string, title and mime type are added only when the
            // entry type is ReportFilteredRequestList and the entry really is a
            // ScreenEntryFilteredReport; otherwise the list is unfiltered.
            PageState state = new PageState();
            state.PageType = typeof(pReportRequestList);
            state.AnimationType = typeof( paSlide );

            if (_entry.EntryType == "ReportFilteredRequestList")
            {
                ScreenEntries.ScreenEntryFilteredReport filterRequests = (_entry as ScreenEntries.ScreenEntryFilteredReport);
                if (filterRequests != null)
                {
                    state.PageParameters.Add("FILTER_STRING", filterRequests.String);
                    state.PageParameters.Add("PAGE_TITLE", filterRequests.Text);
                    state.PageParameters.Add("MIME_TYPE", filterRequests.MimeType);
                }
            }

            PageController.Instance.Next(state);
        }

        /// <summary>
        /// Goes back to home only when the current page's exact runtime type differs from the home
        /// type.
        /// </summary>
        public static void GoBackHome()
        {
            Type homeType = GetHomeScreenType();
            if (PageController.Instance.CurrentPage.GetType() != homeType)
            {
                PageController.Instance.Previous(homeType);
            }
        }

        /// <summary>
        /// Reopens an incrementally saved document when the path is non-null and the file exists.
        /// Any exception is written as two trace entries and not rethrown.
        /// </summary>
        public static void NavToIncrementalDocSave()
        {
            try
            {
                String strPath = MobileCoreController.GetInstance().GetIncrementalSavePath();
                if (strPath != null && System.IO.File.Exists(strPath))
                {
                    NavToDocFromFile(strPath);
                }
            }
            catch( Exception ex )
            {
                NorreRex.Helpers.TraceFileHelper.Exception("Unable to nav to incremental doc save.");
                NorreRex.Helpers.TraceFileHelper.Exception(ex);
            }
        }
    }
}
