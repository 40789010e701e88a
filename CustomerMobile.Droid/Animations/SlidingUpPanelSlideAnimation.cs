/*
 * Slides a view vertically by the distance given by the sliding_panel_minimum_height dimension,
 * not by the view's own height. Down goes from 0 to that distance; up returns from that distance
 * to 0.
 */
using Android.Views;
using Android.Views.Animations;

namespace CustomerMobile.Droid.Animations
{
    public class SlidingUpPanelSlideAnimation : Animation
    {
        private Android.App.Activity _context;
        private bool _isDown;
        private View _view;

        public SlidingUpPanelSlideAnimation(Android.App.Activity context, View view, bool isDown)
        {
            _context = context;
            _isDown = isDown;
            _view = view;
        }

        protected override void ApplyTransformation(float interpolatedTime, Transformation transformation)
        {
            // This is resolved to pixels from the activity's resources on every frame.
            int viewHeight = _context.Resources.GetDimensionPixelSize(Resource.Dimension.sliding_panel_minimum_height);

            float translationY;
            if (_isDown)
            {
                // With a 120 px dimension at interpolatedTime 0.25, this gives 30. The up branch
                // would give 90.
                translationY = 0 + (viewHeight * interpolatedTime);
            }
            else
            {
                translationY = viewHeight - (viewHeight * interpolatedTime);
            }
            _view.TranslationY = translationY;
            _view.RequestLayout();
        }
    }
}
