using Android.App;
using NorreRex.UI.ControlLayer.BiomeListViews.Adapters;
using NorreRex.UI.InterfaceLayer.BiomeListViews;

namespace DalviTor.PresentationLayer
{
	/// <summary>
	/// @short	Hands a filled adapter to its list view
	/// @target	Android
	/// </summary>
	internal static class plListViews
	{
		/// <summary>
		/// The list keeps the activity for its dialogs and UI-thread updates; the adapter is
		/// attached on that activity's UI thread, because the lists are filled from loading
		/// workers.
		/// </summary>
		public static void Attach(BiomeListAdapterBase _adapter, BiomeListView _listView, Activity _activity)
		{
			if (_activity != null)
			{
				_listView.CurrentActivity = _activity;
				_activity.RunOnUiThread(() => _adapter.Attach(_listView));
			}
			else
			{
				_adapter.Attach(_listView);
			}
		}
	}
}
