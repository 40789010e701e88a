/*
 * Connects the end of an Android view animation to an MvvmCross command. Start and repeat events
 * are ignored.
 */
using Android.Views.Animations;
using MvvmCross.Commands;

namespace CustomerMobile.Droid.Animations
{
    /// <summary>
    /// Deriving from Java.Lang.Object is what lets this type implement the Java listener interface.
    /// </summary>
    public class AnimationListener : Java.Lang.Object, Animation.IAnimationListener
    {
        private IMvxCommand _onEndCommand;

        public AnimationListener(IMvxCommand onEnd)
        {
            _onEndCommand = onEnd;
        }

        public void OnAnimationEnd(Animation animation)
        {
            // A null command, or one whose CanExecute returns false, makes the end of the
            // animation do nothing.
            if (_onEndCommand != null && _onEndCommand.CanExecute())
            {
                _onEndCommand.Execute();
            }
        }

        public void OnAnimationRepeat(Animation animation)
        {
        }

        public void OnAnimationStart(Animation animation)
        {
        }
    }
}
