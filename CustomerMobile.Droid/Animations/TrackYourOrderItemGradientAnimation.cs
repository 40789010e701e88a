/*
 * Fills a gradient view's GradientHeight from 0 to the view's current height.
 */
namespace CustomerMobile.Droid.Animations
{
    using Android.Views;
    using Android.Views.Animations;
    using Views.Controls;

    public class TrackYourOrderItemGradientAnimation : Animation
    {
        TrackYourOrderProgressGradientView _view;

        public TrackYourOrderItemGradientAnimation(TrackYourOrderProgressGradientView view)
        {
            _view = view;
            // The linear interpolator makes the fill grow at a constant rate over the duration.
            Interpolator = new LinearInterpolator();
        }

        protected override void ApplyTransformation(float interpolatedTime, Transformation transformation)
        {
            _view.GradientHeight = _view.Height * interpolatedTime;
            _view.RequestLayout();
        }
    }
}
