/*
 * Animates a HalfArch control's Angle linearly from the angle it has at construction to a new
 * angle.
 */
#pragma warning disable XA0001
using Android.Views.Animations;
using CustomerMobile.Droid.Views;

namespace CustomerMobile.Droid.Animations
{
    public class HalfArchAnimation : Animation
    {
        private HalfArch _halfArch;
        private float _oldAngle;
        private float _newAngle;
        
        public HalfArchAnimation(HalfArch halfArch, float newAngle)
        {            
            // The start angle is captured here, so any change to the arch before the animation
            // starts is ignored.
            _oldAngle = halfArch.Angle;
            _newAngle = newAngle;
            _halfArch = halfArch;
        }

        protected override void ApplyTransformation(float interpolatedTime, Transformation t)
        {
            // From 0 to 180 at interpolatedTime 0.25, the angle is 45.
            float angle = _oldAngle + (_newAngle - _oldAngle) * interpolatedTime;
            _halfArch.Angle = angle;
            _halfArch.RequestLayout();
        }
    }
}
