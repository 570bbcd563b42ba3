/*
 * Lists the questions of one document in a list pane. The list view is created lazily on the first
 * SwapIn rather than in Initialize. SwapIn and Refresh both read a document type at index 0 and a
 * document at index 1 of an object array and hand them to the question-list presenter. Refresh
 * does nothing until the list holds data rows from an earlier population.
 */
using System;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews;
using NorreRex.UI.InterfaceLayer.SlidingPane;
using NorreRex.Interfaces;

using DalviTor.PresentationLayer;

namespace DalviTor.InterfaceLayer.Panes
{
	public class pnDocQuestions : PaneBase
	{
		#region Fields
		protected BiomeListView m_listView;
		#endregion

		#region Constructor
		public pnDocQuestions(Activity _activity, Context context) : base(_activity, context)
		{
		}

		public pnDocQuestions(Activity _activity, Context context, IAttributeSet attrs) : base(_activity, context, attrs)
		{
		}

		public pnDocQuestions(IntPtr _ptr, JniHandleOwnership _handle) : base(_ptr, _handle)
		{
		}
		#endregion

		#region Dispose pattern
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if(m_listView != null)
			{
				base.RemoveView(m_listView);
				m_listView.Dispose();
				// Nulled so that a later SwapIn would build a fresh list view.
				m_listView = null;
			}
		}
		#endregion

		#region PageBase callbacks
		protected override void Initialize()
		{
		}

		public override void SwapIn(object _param)
		{
			// The null check keeps repeated swap-ins from adding a second list view to the pane.
			if(m_listView == null)
			{
				m_listView = new BiomeListView(Context, (Activity)PageController.Instance.CurrentPage);
				AddView(m_listView, LayoutParams.MatchParent, LayoutParams.MatchParent);
			}
	

			if(_param == null) {
				TraceFileHelper.Verbose("param is null");
			} else {
				TraceFileHelper.Verbose("param is not null");
			}

			if(_param != null && _param is object[] && ((object[])_param).Length > 0)
			{
				AbstractDocumentType docType = (AbstractDocumentType)((object[])_param)[0];
				AbstractDocument     doc     = (AbstractDocument)((object[])_param)[1];
				// If either value is null, an empty-list message is shown and the failure is
				// logged.
				if(docType != null && doc != null)
				{
					plDRQuestions.PopulateQuestionList<brvDetails>(m_listView, null, doc, docType, null);
				}
				else
				{
					m_listView.AddEmptyListMessage("Type data not found.");
					TraceFileHelper.Exception("Unable to populate question list");
				}
			}
			base.SwapIn(_param);
		}

		public override void Refresh(object _param)
		{
			// Skips the refresh until a population has produced data rows, including when the list
			// view has not been created yet.
			if (m_listView?.BiomeAdapter?.DataRows == null)
				return;

			if (_param != null && _param is object[] && ((object[])_param).Length > 0)
			{
				AbstractDocumentType docType = (AbstractDocumentType)((object[])_param)[0];
				AbstractDocument doc         = (AbstractDocument)((object[])_param)[1];
				if(docType != null && doc != null)
				{
					// Performs the same population as SwapIn, with two extra flags passed to the
					// presenter.
					plDRQuestions.PopulateQuestionList<brvDetails>(m_listView, null, doc, docType,null,true, false);
				} else {
					m_listView.AddEmptyListMessage ("Type data not found.");
					TraceFileHelper.Exception ("Unable to populate question list");
				}
			}
		}
		#endregion

		#region PaneBase callbacks
		public override void SwapOut()
		{
		}
		#endregion
	}
}
