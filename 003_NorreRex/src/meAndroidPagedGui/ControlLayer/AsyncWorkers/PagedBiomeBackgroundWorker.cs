using Android.App;

using NorreRex.Application;
using NorreRex.UI.ControlLayer.Pages;


namespace meAndroidPagedGui.ControlLayer.AsyncWorkers
{
	/// <summary>
	/// Background Worker for dispatching background events back to the Main Thread for updating the UI
	/// Always use MainThreadExecuter! in the main thread to create and execute this class
	/// </summary>
	public class PagedBiomeBackgroundWorker : BiomeBackgroundWorker
	{
		#region construction
		public PagedBiomeBackgroundWorker() : base()
		{

		}
		public PagedBiomeBackgroundWorker(Activity _activity) : base(_activity)
		{

		}
		#endregion
		
		#region properties
		/// <summary>
		/// Set and Get the ParentHandler
		/// </summary>
		public override Activity Activity
		{
			// The getter ignores the stored value and returns the current page, or null if that
			// page is not an Activity.
			get { return PageController.Instance.CurrentPage as Activity; }
			// The setter still stores the value in the base, but this getter never returns it.
			set { base.Activity = value; }
		}
		#endregion 
	}
}
