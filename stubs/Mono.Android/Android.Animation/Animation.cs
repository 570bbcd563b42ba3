// Stands in for Android.Animation (LayoutTransition, ValueAnimator) of Mono.Android.
namespace Android.Animation
{
}
