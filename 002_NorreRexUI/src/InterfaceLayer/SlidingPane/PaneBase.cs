using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Views.Animations;
using NorreRex.Application;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.Helpers;
using System.ComponentModel;

namespace NorreRex.UI.InterfaceLayer.SlidingPane
{
	/// <summary>Base Pane class for a sliding pane</summary>
	public abstract class PaneBase : LinearLayout
	{
		/// <summary>
		/// Static, so changing it alters the dialog text for every pane.
		/// </summary>
		protected static string m_strWaitDialogText = "Loading...";
		#region Properties
		/// <summary>Gets or sets the Name of the Pane</summary>
		/// <value>The Name of the Pane.</value>
		public string Name { get; set; }
		/// <summary>Gets or sets the Count of the current stack</summary>
		/// <value>The CurrentStackCount.</value>
		public int CurrentStackCount { get; set; }
		#endregion

		#region Private Variables
		protected Activity m_Activity;
		private bool m_doneLoading = false;
		#endregion
		public PaneBase(IntPtr _ptr, JniHandleOwnership _owner) : base(_ptr, _owner) { }

		public PaneBase(Activity _activity, Context context)
			: base(context)
		{
			m_Activity = _activity;

			// Initialize is called from the base constructor, before any subclass constructor body
			// has run, so subclass fields are not yet set there.
			Initialize();

		}
		public PaneBase(Activity _activity, Context context, Android.Util.IAttributeSet attrs)
			: base(context, attrs)
		{
			m_Activity = _activity;
			Initialize();
		}

		#region Initialize
		protected abstract void Initialize();
		#endregion

		#region Print
		/// <summary>Prints information about this slidingPane; does nothing by default</summary>
		public virtual void Print(string _printName)
		{
		}
		#endregion
	
		#region Refresh
		/// <summary>This function is used to refresh a Pane</summary>
		/// <param name="_param">A parameter sometimes the sliding stack pane pays into the refresh</param>
		public virtual void Refresh(object _param) { }
		#endregion
		#region SwapIn
		/// <summary>Swaps in a pane</summary>
		/// <param name="_param">Parameter that gets passed to the SwapIn function</param>
		public virtual void SwapIn(object _param)
		{
			BeginInvokeSwapIn();
		}

		private void BeginInvokeSwapIn()
		{
			SwapIn_proc();
		}

		/// <summary>
		/// This function should really only be used by project creators.  This function is the main function
		/// that occurs, it uses a background worker to handle setting data on a panel.
		/// Handles setting up a pane for display. Inherited classes should use this function
		/// when they need to set extra data on a pane.
		/// </summary>
		public virtual void SwapIn_proc()
		{
			
			RunBackgroundWorker();
		}

		private void RunBackgroundWorker()
		{
			BiomeBackgroundWorker _worker = new BiomeBackgroundWorker(m_Activity);
			_worker.DoWork += Loading;
			_worker.RunWorkerCompleted += DoneLoading;
			_worker.RunWorkerAsync();

			// The dialog is only shown if loading lasts beyond 100 ms, which avoids a flash for
			// quick loads.
			PostDelayed(ShowLoadingWindow, 100);
			
		}
		#endregion
		/// <summary>Shows the loading window</summary>
		private void ShowLoadingWindow()
		{
			// Skipped when loading has already finished, so the dialog is not left on screen.
			if (!m_doneLoading)
			{
				NormelorLoadingDialog.Show(m_strWaitDialogText, m_Activity);
			}
		}
		/// <summary>Finishes up after the loading has completed</summary>
		protected virtual void DoneLoading(object sender, RunWorkerCompletedEventArgs e)
		{
			
			// The flag is set before hiding, so a ShowLoadingWindow that has not yet run will not
			// open the dialog again; it is never reset, so a second SwapIn shows no dialog.
			m_doneLoading = true;
			NormelorLoadingDialog.Hide();
		}
		/// <summary>Does the actual loading in the background</summary>
		protected virtual void Loading(object sender, DoWorkEventArgs e)
		{
		}

		
		/// <summary>Swaps Out the pane</summary>
		public abstract void SwapOut();
		
	}

	
}
