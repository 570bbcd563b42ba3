/*
 * Loading page that opens a document for editing or starts a new one, then moves straight on to
 * the input questions. Initialize copies guids and flags from the page parameters. Loading fetches
 * the document from a file or the instance manager, resolves its type and prepares a document
 * controller for edit or create. DoneLoading then navigates to the start of the input sequence or
 * to a saved question. The fields carry state between these three steps, so they must run in that
 * order.
 */
using System;
using System.ComponentModel;
using DalviTor.ControlLayer;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.InterfaceLayer.Pages;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Gms.Maps.Model;
using Android.Locations;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;
using NorreRex.Exceptions;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.InterfaceLayer.SlippyMap;
using NorreRex.UI.PresentationLayer;
using DalviTor.InterfaceLayer.Pages;
using DalviTor.PresentationLayer;

namespace DalviTor.InterfaceLayer.Pages
{
	[Activity(Label = "Touch Mobile", MainLauncher = false, ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class pDocLoad : FourButtonPage
	{	
		/// <summary>
		/// Path of a saved document file. When set, it takes precedence over DOCUMENT_GUID and
		/// forces edit mode.
		/// </summary>
		private string m_documentPath;
		private Guid m_documentGuid;
		private Guid m_documentTypeGuid;
		private Guid m_documentFlowGuid;
		private Guid m_parentDocGuid;
		private Guid m_parentDocTypeGuid;
		private Guid m_grandParentDocGuid;
		/// <summary>
		/// Question to resume at; Guid.Empty means start from the first question.
		/// </summary>
		private Guid m_questionTypeGuid;
		/// <summary>
		/// Rapid add mode, passed to the input sequence. It is also turned on when the page runs
		/// inside the rapid asset add sequence.
		/// </summary>
		private bool m_rapid;
		/// <summary>
		/// Chooses between edit and create in both Loading and DoneLoading.
		/// </summary>
		private bool m_editDocument;
		private bool m_questionLoad;

		private DocTypeEnum m_docTypeEnum;
		
		private IDocumentType m_documentType;
		private IDocument m_document;
		
		private DocumentController m_docController; 
		
		/// <summary>
		/// Creates the layout.
		/// </summary>
		protected override void CreateLayout()
		{
			base.CreateLayout();
		}
		
		/// <summary>
		/// Override for initialize
		/// </summary>
		/// <param name="_psState">PageState to pull data from.</param>
		protected override void Initialize (PageState _psState)
		{
			TraceFileHelper.Info("Initialize");
            base.Initialize(_psState);


			// Fields whose parameter is absent keep their defaults, such as an empty guid or
			// false.
			GetPageParam<string>(ref m_documentPath, "DOCUMENT_PATH");
			GetPageParam<Guid>(ref m_documentGuid, "DOCUMENT_GUID");
			GetPageParam<Guid>(ref m_documentTypeGuid, "DOCUMENT_TYPE_GUID");
			GetPageParam<Guid>(ref m_grandParentDocGuid, "GRANDPARENT_DOCUMENT_GUID");
			GetPageParam<Guid>(ref m_parentDocGuid, "PARENT_DOCUMENT_GUID");
			GetPageParam<Guid>(ref m_parentDocTypeGuid, "PARENT_DOCUMENT_TYPE_GUID");
			
			GetPageParam<bool>(ref m_editDocument, "EDIT_DOCUMENT ");
			GetPageParam<bool>(ref m_rapid, "RAPID_DOC_ADD");
			GetPageParam<DocTypeEnum>(ref m_docTypeEnum, "DOCUMENT_TYPE_ENUM");			
			GetPageParam<bool>(ref m_questionLoad, "QUESTION_LOAD");
			GetPageParam<Guid>(ref m_questionTypeGuid, "QUESTION_TYPE_GUID");
			
			GetPageParam<Guid>(ref m_documentFlowGuid, "DOCUMENT_FLOW_GUID");
			
		}

		protected override void Loading(object sender, DoWorkEventArgs e)
		{
			TraceFileHelper.Info("Loading");
			base.Loading(sender, e);

			MobileCoreController controller = MobileCoreController.GetInstance();

			// If opening a document from a file, load it and take its guids and current question.	
            if (m_documentPath != null)
            {
            	// The loaded document's own guids replace those from the parameters, and edit mode
            	// is forced on.
            	m_document = (NorreRex.Interfaces.IDocument)controller.DocInstanceManager.GetDocumentFromFile(m_documentPath);
                m_documentGuid = m_document.Guid;
                m_documentTypeGuid = m_document.TypeGuid;
                m_editDocument = true;

                // A cul-de-sac question, when the document has one, is preferred over its current
                // question.
                if (!GuidHelper.IsNullOrEmpty(m_document.CurrentCulDeSacQuestionTypeGuid))
                {
                	m_questionTypeGuid = m_document.CurrentCulDeSacQuestionTypeGuid.Value;
                }
                else if (!GuidHelper.IsNullOrEmpty(m_document.CurrentQuestionTypeGuid))
                {
                	m_questionTypeGuid = m_document.CurrentQuestionTypeGuid.Value;
                }
            }
            // Otherwise, get the document from the instance manager.
			else if (m_editDocument)
			{
				TraceFileHelper.Info("Getting Document");
				m_document = controller.DocInstanceManager.GetDocument<IDocument>(m_documentGuid, false);
			}
			
			// With no DOCUMENT_TYPE_GUID, the type is taken from the loaded document.
			m_documentTypeGuid = m_documentTypeGuid == Guid.Empty ? m_document.TypeGuid : m_documentTypeGuid;
			m_documentType = controller.DocTypeManager.GetDocTypeGroup(m_documentTypeGuid, false) as IDocumentType;
			
			if (m_editDocument)
			{
				// The boolean given to the controller matches the edit flag; the create branch
				// passes false.
				m_docController = new TIDocumentController(true);
				
				TraceFileHelper.Info("Setting DocController");
				// Edit mode hands over this page's parameters. Create mode below passes the parent
				// guid and a new empty parameter dictionary instead.
				plDocument.SetDocumentControllerForEdit(m_document, m_documentType, m_docController, Parameters, m_documentFlowGuid);
			}
			else
			{
				m_docController = new TIDocumentController(false);
				plDocument.SetDocumentControllerForCreate(m_parentDocGuid, m_documentType, m_docController, new PageParameterDictionary(), m_documentFlowGuid);
				
				// Running inside the rapid asset add sequence turns rapid mode on regardless of
				// RAPID_DOC_ADD.
				if (Sequence is ControlLayer.NavSequences.nsAddAssetRapid)
				{
					m_rapid = true;
				}
			}
		}
		
		protected override void DoneLoading (object sender, RunWorkerCompletedEventArgs e)
		{
			TraceFileHelper.Info("DoneLoading");
			// Navigation happens before the base DoneLoading call.
			if (m_editDocument)
			{			
				NavToDocEdit();
			}
			else
			{
				NavToDocCreate();
			}

			base.DoneLoading(sender, e);
		}
		
		/// <summary>
		/// Starts the input sequence
		/// </summary>
		private void NavToDocCreate()
		{
			plInput.NavToStartOfInputSequence(m_docController, m_rapid);
		}
		
		/// <summary>
		/// Nav to the first question to edit. 
		/// </summary>
		private void NavToDocEdit()
		{
			TraceFileHelper.Info("NavToDocEdit");
			// with no question to go to, start the input sequence from the beginning.
			if(m_questionTypeGuid == Guid.Empty)
			{
				plInput.NavToStartOfInputSequence(m_docController, m_rapid);
			}
			else
			{
				// Passes the saved question guid so input opens at that question instead of the
				// first.
				plInput.NavToStartOfInputSequence(m_docController, m_rapid, Guid.Empty, true, m_questionTypeGuid);
			}
		}
		
		/// <summary>
		/// Sets the skin of the next button.
		/// </summary>
		protected override void SetNextButtonSkin()
		{
			SetNextButtonSkin("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\btn_NextEntry");
		}
		
		/// <summary>
		/// Sets the skin of the previous button.
		/// </summary>
		protected override void SetPreviousButtonSkin()
		{
			SetPreviousButtonSkin("PageBase\\TwoButtonPage\\FourButtonPage\\pInputBase\\btn_CancelBottomButton");
		}
			
	}
}
