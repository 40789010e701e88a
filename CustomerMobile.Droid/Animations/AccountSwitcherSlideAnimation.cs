/*
 * Each frame moves the account switcher view vertically by its own height. When dropping down it
 * slides from fully above its resting place (-height) to 0; otherwise it slides from 0 up to
 * -height. The height is read again on every frame.
 */
using Android.Views;
using Android.Views.Animations;

namespace CustomerMobile.Droid.Animations
{
    public class AccountSwitcherSlideAnimation : Animation
    {
        private bool _isDroppingDown;
        private View _accountSwitcherView;

        public AccountSwitcherSlideAnimation(View view, bool isDroppingDown)
        {
            _isDroppingDown = isDroppingDown;
            _accountSwitcherView = view;
        }

        protected override void ApplyTransformation(float interpolatedTime, Transformation transformation)
        {
            int viewHeight = _accountSwitcherView.Height;
            // At interpolatedTime 0.25 with a 200 px view, dropping down gives -150 and retracting
            // gives -50.
            float translationY = _isDroppingDown ? -viewHeight + (viewHeight * interpolatedTime) :
                0 - (viewHeight * interpolatedTime);
            _accountSwitcherView.TranslationY = translationY;
            _accountSwitcherView.RequestLayout();
        }
    }
}
