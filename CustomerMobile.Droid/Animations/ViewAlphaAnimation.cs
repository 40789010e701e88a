/*
 * Fades a view in from alpha 0 to 1, or out from 1 to 0. Fading in is the default.
 */
using Android.Views;
using Android.Views.Animations;

namespace CustomerMobile.Droid.Animations
{
    public class ViewAlphaAnimation : Animation
    {
        View _view;
        bool _fadeIn;

        public ViewAlphaAnimation(View view, bool fadeIn = true)
        {
            _view = view;
            _fadeIn = fadeIn;
        }

        protected override void ApplyTransformation(float interpolatedTime, Transformation transformation)
        {
            // At time 0.2, fading in gives 0.2 and fading out gives 0.8.
            float newValue = _fadeIn ? 1f * interpolatedTime : 1f - interpolatedTime;
            _view.Alpha = newValue;
            _view.RequestLayout();
        }
    }
}
