// Stands in for Android.Animation (LayoutTransition, ValueAnimator) of Mono.Android.
namespace Android.Animation
{
    public class LayoutTransition : Java.Lang.Object
    {
        public void EnableTransitionType(LayoutTransitionType type) { }
        public void DisableTransitionType(LayoutTransitionType type) { }
        public void SetDuration(long duration) { }
    }

    public enum LayoutTransitionType { ChangeAppearing = 0, ChangeDisappearing = 1, Appearing = 2, Disappearing = 3, Changing = 4 }
}
