/*
 * Each frame slides the pager view by its own height. Downward it goes from 0 to +height;
 * otherwise it comes back from +height to 0.
 */
using Android.Views.Animations;

namespace CustomerMobile.Droid.Animations
{
    public class BillInspectorPagerAnimation : Animation
    {
        private bool _isDirectionDown;
        private Android.Views.View _view;

        public BillInspectorPagerAnimation(Android.Views.View view, bool isDirectionDown)
        {
            _isDirectionDown = isDirectionDown;
            _view = view;
        }

        protected override void ApplyTransformation(float interpolatedTime, Transformation transformation)
        {
            int viewHeight = _view.Height;
            // With a 400 px view at interpolatedTime 0.5, both directions give 200.
            float translationY = _isDirectionDown ? viewHeight * interpolatedTime : viewHeight - (viewHeight * interpolatedTime);
            _view.TranslationY = translationY;
            _view.RequestLayout();
        }
    }
}
