/*
 * Moves a TabSelectionBar's fractional SelectedTab value toward a target index.
 */
using Android.Views.Animations;
using CustomerMobile.Droid.Views.Controls;

namespace CustomerMobile.Droid.Animations
{
    public class TabBarAnimation : Animation
    {
        private TabSelectionBar _tabBarView;
        private float _fromIndex;
        private float _toIndex;

        public TabBarAnimation(TabSelectionBar view, float fromIndex, float toIndex)
        {
            _tabBarView = view;
            _fromIndex = fromIndex;
            _toIndex = toIndex;
        }

        protected override void ApplyTransformation(float interpolatedTime, Transformation transformation)
        {
            // Only a start index above 0 is interpolated. With from 1, to 3 and time 0.5,
            // SelectedTab is 2.
            if (_fromIndex > 0)
            {
                var diff = (_toIndex - _fromIndex) * interpolatedTime;
                _tabBarView.SelectedTab = _fromIndex + diff;
            }
            else
            {
                // With a start index of 0 or less, every frame sets the target directly, so the
                // bar jumps instead of sliding.
                _tabBarView.SelectedTab = _toIndex;
            }
            _tabBarView.RequestLayout();
        }
    }
}
