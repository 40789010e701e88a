/*
 * Animates a Circle control's Angle from its value at construction time to a new angle, then
 * requests a layout.
 */
using Android.Views.Animations;
using CustomerMobile.Droid.Views.Controls;

namespace CustomerMobile.Droid.Animations
{
    public class CircleAngleAnimation : Animation
    {
        private Circle _circle;

        private float _oldAngle;
        private float _newAngle;

        public CircleAngleAnimation(Circle circle, float newAngle)
        {
            _oldAngle = circle.Angle;
            _newAngle = newAngle;
            _circle = circle;
        }

        protected override void ApplyTransformation(float interpolatedTime, Transformation transformation)
        {
            // From 30 to 90 at interpolatedTime 0.5, the angle is 30 + 60 * 0.5 = 60.
            float angle = _oldAngle + (_newAngle - _oldAngle) * interpolatedTime;

            _circle.Angle = angle;
            _circle.RequestLayout();
        }
    }
}
