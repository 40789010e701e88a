using Android.Views;
using Android.Views.Animations;

namespace CustomerMobile.Droid.Animations
{
    internal class PlanDetailsExpandableAnimation : Animation
    {
        private View _view;
        private bool _expandLayout;
        private int _targetHeight;

        /// <summary>
        /// Custom animation class to be applied to the Top-up plan.
        /// </summary>
        /// <param name="view">The view this animation will be performed on.</param>
        /// <param name="expandLayout">The state of the view(expanded or folded).</param>
        /// <param name="targetHeight">Initial layout height.</param>
        public PlanDetailsExpandableAnimation(View view, bool expandLayout, int targetHeight)
        {
            _view = view;
            _expandLayout = expandLayout;
            _targetHeight = targetHeight;
        }

        /// <summary>
        /// Method to change the views height while the animation is playing.
        /// </summary>
        /// <param name="interpolatedTime">Animation delta time value.</param>
        /// <param name="transformation">Transformation object.</param>
        protected override void ApplyTransformation(float interpolatedTime, Transformation transformation)
        {
            if (_expandLayout)
            {
                // A Gone view is shown on the first nonzero frame so that its growing height is
                // visible.
                if (interpolatedTime > 0 && _view.Visibility == ViewStates.Gone)
                {
                    _view.Visibility = ViewStates.Visible;
                }

                // Time 0 leaves the height untouched.
                if (interpolatedTime != 0)
                {
                    // The last frame switches to WrapContent, so the view settles at its content
                    // size even if that differs from targetHeight. A target of 300 at time 0.5
                    // gives 150.
                    _view.LayoutParameters.Height = interpolatedTime == 1 ? ViewGroup.LayoutParams.WrapContent :
                        (int)(_targetHeight * interpolatedTime);
                    _view.RequestLayout();
                }
            }
            else
            {
                // Collapse ends with Gone, not height 0. LayoutParameters keep the last frame's
                // height.
                if (interpolatedTime == 1)
                {
                    _view.Visibility = ViewStates.Gone;
                }
                else
                {
                    // A target of 300 at time 0.25 gives 300 - 75 = 225.
                    _view.LayoutParameters.Height = _targetHeight - (int)(_targetHeight * interpolatedTime);
                    _view.RequestLayout();
                }
            }
        }
    }
}
