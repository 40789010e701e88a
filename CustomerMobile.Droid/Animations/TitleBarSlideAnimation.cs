/*
 * Slides a title bar by its own height, read on every frame. Down runs from -height to 0;
 * otherwise it runs from 0 to -height.
 */
using Android.Views;
using Android.Views.Animations;

namespace CustomerMobile.Droid.Animations
{
    public class TitleBarSlideAnimation : Animation
    {
        private bool _isDown;
        private View _view;

        public TitleBarSlideAnimation(View view, bool isDown)
        {
            _isDown = isDown;
            _view = view;
        }

        protected override void ApplyTransformation(float interpolatedTime, Transformation transformation)
        {
            int viewHeight = _view.Height;
            // At time 0.5 with a 80 px bar, both directions give -40.
            float translationY = _isDown ? -viewHeight + (viewHeight * interpolatedTime) :
                0 - (viewHeight * interpolatedTime);
            _view.TranslationY = translationY;
            _view.RequestLayout();
        }
    }
}
