using System.ComponentModel;
using Android.App;

namespace NorreRex.Application
{
    /// <summary>
    /// A BackgroundWorker whose progress and completion events run on the UI thread of Activity
    /// (when one is set), so their handlers may touch views.
    /// </summary>
    public class BiomeBackgroundWorker : BackgroundWorker
    {
        public BiomeBackgroundWorker()
        {
        }

        public BiomeBackgroundWorker(Activity _activity)
        {
            Activity = _activity;
        }

        public virtual Activity Activity { get; set; }

        protected override void OnProgressChanged(ProgressChangedEventArgs _e)
        {
            Activity activity = Activity;
            if (activity != null)
                activity.RunOnUiThread(() => base.OnProgressChanged(_e));
            else
                base.OnProgressChanged(_e);
        }

        protected override void OnRunWorkerCompleted(RunWorkerCompletedEventArgs _e)
        {
            Activity activity = Activity;
            if (activity != null)
                activity.RunOnUiThread(() => base.OnRunWorkerCompleted(_e));
            else
                base.OnRunWorkerCompleted(_e);
        }
    }
}
