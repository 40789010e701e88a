/*
 * Each frame scales the view uniformly on both axes, linearly from the start scale to the end
 * scale.
 */
using Android.Views;
using Android.Views.Animations;

namespace CustomerMobile.Droid.Animations
{
    public class BillLayoutZoomAnimation : Animation
    {
        private View _view;
        private readonly float _fromScale;
        private readonly float _toScale;

        public BillLayoutZoomAnimation(View view, float fromScale, float toScale)
        {
            _view = view;
            _fromScale = fromScale;
            _toScale = toScale;
        }

        protected override void ApplyTransformation(float interpolatedTime, Transformation transformation)
        {
            // From 1 to 2 at interpolatedTime 0.25, the scale is 1 + 1 * 0.25 = 1.25.
            var scaleValue = _fromScale + (_toScale - _fromScale) * interpolatedTime;
            _view.ScaleX = scaleValue;
            _view.ScaleY = scaleValue;
            _view.RequestLayout();
        }
    }
}
