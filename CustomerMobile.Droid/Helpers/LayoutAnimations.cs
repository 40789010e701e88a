/*
 * Starts expand and collapse animations on a view. Both are built from the view's height, with a
 * duration of one millisecond per density-independent pixel of that height.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using CustomerMobile.Droid.Animations;

namespace CustomerMobile.Droid.Helpers
{
    class LayoutAnimations
    {
        public static void ExpandView(View view)
        {
            var parentWidth = view.Parent.JavaCast<View>().Width;
            // Measures at the parent's exact width with unbounded height to get the view's full
            // natural height. The view must have a parent that is a View.
            view.Measure(View.MeasureSpec.MakeMeasureSpec(parentWidth, MeasureSpecMode.Exactly), View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
            var targetHeight = view.MeasuredHeight;
            var expandAnimation = new PlanDetailsExpandableAnimation(view, true, targetHeight);
            // For example, 300 px at density 2 lasts 150 ms; the float result is truncated to
            // long.
            expandAnimation.Duration = (long)(targetHeight / view.Context.Resources.DisplayMetrics.Density);
            view.StartAnimation(expandAnimation);
        }

        public static void CollapseView(View view)
        {
            // Uses the height from the last measure pass rather than measuring again.
            int targetHeight = view.MeasuredHeight;

            var collapseAnimation = new PlanDetailsExpandableAnimation(view, false, targetHeight);
            collapseAnimation.Duration = (long)(targetHeight / view.Context.Resources.DisplayMetrics.Density);
            view.StartAnimation(collapseAnimation);
        }
    }
}
