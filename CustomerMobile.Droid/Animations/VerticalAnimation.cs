/*
 * Grows a vertical view's DrawingHeight from 0 toward a target height.
 */
namespace CustomerMobile.Droid.Animations
{
#pragma warning disable XA0001
    using Android.Views.Animations;
    using Views.Controls;

    public class VerticalAnimation : Animation
    {
        BaseVerticalAnimationView _view;
        float _newHeight;

        public VerticalAnimation(BaseVerticalAnimationView bar, float newHeight)
        {
            _newHeight = newHeight;
            _view = bar;
        }

        protected override void ApplyTransformation(float interpolatedTime, Transformation transformation)
        {
            // It always starts from 0, not from the current DrawingHeight. A target of 200 at time
            // 0.3 gives 60.
            float newHeight = _newHeight * interpolatedTime;
            _view.DrawingHeight = newHeight;
            _view.RequestLayout();
        }
    }
}
