/*
 * Extends DocumentController with a loading dialog around save actions and with deferred
 * navigation. OnAction stores the type and destination of each UINavAction as a pending
 * navigation. DoPendingNav later takes and clears these values, and for "LeaveDocument" hands the
 * destination to LeaveDoc, which chooses the page to return to. Every dialog call is marshalled
 * onto the current page's UI thread with RunOnUiThread. An action exception hides the loading
 * dialog and then shows an error message. Incremental saves write the document to a file path that
 * is generated once per controller.
 */
using System;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Interfaces.Actions;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.Objects.EventArguments;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.PresentationLayer;
using DalviTor.InterfaceLayer.Pages;
using DalviTor.InterfaceLayer.Pages.Input;
using DalviTor.PresentationLayer;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.InterfaceLayer;

namespace DalviTor.ControlLayer
{
    public class TIDocumentController : DocumentController
    {     
        /// <summary>
        /// Set together from a UINavAction in OnAction. DoPendingNav clears the first two, while
        /// the Bon expression is left in place for LeaveDoc's GoToDoc branch to read.
        /// </summary>
        protected string m_pendingNavType;
        protected string m_pendingNavDestination;
        protected NorreRex.Objects.BonExpression m_pendingNavDestinationBon;

        protected bool m_bEditMode;

        /// <summary>
        /// Depends only on the nav type, so a stored destination without a type counts as no
        /// pending navigation.
        /// </summary>
        public bool HasPendingNav
        {
            get { return !String.IsNullOrEmpty(m_pendingNavType); }
        }

        public bool EditMode { get { return m_bEditMode; } }

        /// <summary>
        /// Private, so every caller must supply the edit-mode flag through the public constructor.
        /// </summary>
        private TIDocumentController()
		{
        }
        
        public TIDocumentController(bool _bEditMode)
        {
            m_bEditMode = _bEditMode;
        }

        /// <summary>
        /// For a save, the document is added to the recent list and the dialog is queued before
        /// base processing, then hidden after it. A UINavAction is recorded only after base
        /// processing, and it replaces any navigation still pending.
        /// </summary>
        protected override void OnAction(IAction _action, DocumentProcessResult _result)
        {
            if (_action is SaveAction)
            {
                plRecentCache.AddRecentDocument(Document);

                string strSaving = (string)SkinManager.Instance.LoadComponentValue(@"Dialog\Loading\Text\txt_SavingMessage");
                
                ((Android.App.Activity)PageController.Instance.CurrentPage).RunOnUiThread(() => { NormelorLoadingDialog.Show(strSaving, (Android.App.Activity)PageController.Instance.CurrentPage); });
            }
           
            base.OnAction(_action, _result);

            if (_action is SaveAction)
            {
                ((Android.App.Activity)PageController.Instance.CurrentPage).RunOnUiThread(() => { NormelorLoadingDialog.Hide(); });
            }
            
            UINavAction uiNav = _action as UINavAction;
            if (uiNav != null)
            {
                m_pendingNavType = uiNav.NavType;
                m_pendingNavDestination = uiNav.Destination;
                m_pendingNavDestinationBon = uiNav.DesinationBonExpression;                
            }
        }

        /// <summary>
        /// Takes the pending navigation even when _bPerform is false; the fields are cleared and
        /// false is returned. Returns true with a null type when nothing is pending, and true for
        /// an unrecognised type. Example: pending "LeaveDocument" to "Home" with _bPerform true
        /// calls LeaveDoc("Home"), goes home and returns true.
        /// </summary>
        public bool DoPendingNav (bool _bPerform, out string _navType)
        {
            _navType = null;
            if (HasPendingNav)
            {

                _navType = m_pendingNavType;
                m_pendingNavType = null;

                string destination = m_pendingNavDestination;
                m_pendingNavDestination = null;

                if (_bPerform == false)
                    return false;

                switch (_navType)
                {
                    case "LeaveDocument":
                         return LeaveDoc(destination);

                    case "LeaveQuestions":
                        return false;
                }                
            }
            return true;
        }

        /// <summary>
        /// Hiding the loading dialog is queued before showing the error, so the dialog is gone
        /// first. The message uses the action's ToString text.
        /// </summary>
        protected override void OnActionException(IAction _action, Exception _ex)
        {
           
            string strMessage = String.Format("Failed while performing action {0}.", _action);

            string strCaption = "Action Failed";

            ((Android.App.Activity)PageController.Instance.CurrentPage).RunOnUiThread(() => { NormelorLoadingDialog.Hide(); });
            ((Android.App.Activity)PageController.Instance.CurrentPage).RunOnUiThread(() => { BiomeMessageDialog.Show(strMessage, strCaption, BiomeMessageDialog.Buttons.Ok, BiomeBaseDialog.Mode.Error, (Android.Content.Context)PageController.Instance.CurrentPage); });
            
        }

        /// <summary>
        /// "FindList" returns to the nearest matching find-list page on the stack, falling back to
        /// home. Item documents only look for the asset list. Other documents try the inspection
        /// list and then the asset list. "BeforeDoc" and "AfterDoc" return true after moving. An
        /// unknown destination, or "GoToDoc" without a Bon expression, returns true and does
        /// nothing.
        /// </summary>
        protected bool LeaveDoc (string _destination)
        {
            if (_destination == "Home")                            
            {
                plNavigation.GoBackHome();
                return true;          
            }
            else if (_destination == "FindList")            
            {
                if (Document is Item)
                {
                    if (PageController.Instance.PageStates.ContainsPageType(typeof(InterfaceLayer.Pages.pFindListAsset)))
                    {
                        PageController.Instance.Previous(typeof(InterfaceLayer.Pages.pFindListAsset));
                        return true;
                    }
                }
                else
                {
                    if (PageController.Instance.PageStates.ContainsPageType(typeof(InterfaceLayer.Pages.pFindListInspection)))
                    {
                        PageController.Instance.Previous(typeof(InterfaceLayer.Pages.pFindListInspection));
                        return true;
                    }
                    else if (PageController.Instance.PageStates.ContainsPageType(typeof(InterfaceLayer.Pages.pFindListAsset)))
                    {
                        PageController.Instance.Previous(typeof(InterfaceLayer.Pages.pFindListAsset));
                        return true;
                    }
                }

                plNavigation.GoBackHome();
                return true;

            }
            else if (_destination == "BeforeDoc")
            {
                PageController.Instance.Previous(true);
            }
            else if(_destination == "AfterDoc")
            {
                // Marks the previous page state with SKIP_AHEAD before accepting. The current page
                // must be a pInputBase for the cast on the next line to succeed.
                PageController.Instance.PreviousPageStatePeek.PageParameters.Add("SKIP_AHEAD", true);
                ((pInputBase)PageController.Instance.CurrentPage).Accept(false, false);
            }
            else if (_destination == "GoToDoc" && m_pendingNavDestinationBon != null)
            {
                try
                {
                    // A Bon result that cannot be converted falls back to Guid.Empty and is
                    // skipped. A missing document or an evaluation exception also ends in false.
                    Guid desiredDoc = (Guid)TypeHelper.ConvertToType(m_bonHandler.Evaluate(m_pendingNavDestinationBon, false), typeof(Guid), Guid.Empty);
                    if(desiredDoc != Guid.Empty)
                    {
                        DataObject docUltraLite = MobileCoreController.GetInstance().DocInstanceManager.GetDocumentUltraLite( desiredDoc );
                        if (docUltraLite != null)
                        {
                            // Page types passed to NavToDetails along with the target document and
                            // its object type.
                            Type[] dontCareTypes = new Type[]{typeof(pInputBase), typeof(pDocLoad), typeof(pDocTypeDDBase)};
                            plNavigation.NavToDetails(null, desiredDoc, docUltraLite.InternalObjectTypeGuid.Value, DocTypeEnum.Unknown, dontCareTypes );
                            return true;
                        }
                    }
                }
                catch (Exception _ex)
                {
                    TraceFileHelper.Warning("Bon for UI Nav failed with {0}", _ex.Message);
                }
                return false;
            }

            return true;
        }

        protected void LeaveQuestion()
        {
        }

    #region Auto-Save
        /// <summary>
        /// The save path is generated on first use from the current client Guid and reused for
        /// later incremental saves by this controller.
        /// </summary>
        protected override void IncrementalSave()
        {
            if(string.IsNullOrEmpty(m_incrementalSavePath))
            {
                m_incrementalSavePath = NorreRex.Helpers.FileSystem.GenerateIncrementalSavePath(MobileCoreController.GetInstance().MemoryCachedObjects.CurrentClientGuid);
            }

            ((DocInstanceManager)MobileCoreController.GetInstance().DocInstanceManager).PersistToFile(Document, m_incrementalSavePath, true);
        }
    #endregion
    }
}
