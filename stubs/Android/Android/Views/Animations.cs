// Stand-in for Android.Views.Animations and Android.Animation (Mono.Android). With no frame clock, a started animation
// runs to its end at once: listener start, ApplyTransformation(1), listener end.
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Views.Animations
{
    public class Transformation : Java.Lang.Object
    {
    }

    public interface IInterpolator : Android.Animation.ITimeInterpolator
    {
    }

    public class LinearInterpolator : Java.Lang.Object, IInterpolator
    {
    }

    public abstract class Animation : Java.Lang.Object
    {
        IAnimationListener _listener;

        public long Duration { get; set; }
        public long StartOffset { get; set; }
        public IInterpolator Interpolator { get; set; }

        public void SetAnimationListener(IAnimationListener listener) => _listener = listener;

        protected virtual void ApplyTransformation(float interpolatedTime, Transformation t) { }

        /// <summary>
        /// On Android, Start only marks the animation to begin on the next frame; here the
        /// listener's start, the end value and the listener's end all run at once.
        /// </summary>
        public virtual void Start() => RunToEnd();

        internal virtual void RunToEnd()
        {
            _listener?.OnAnimationStart(this);
            ApplyTransformation(1f, new Transformation());
            _listener?.OnAnimationEnd(this);
        }

        public interface IAnimationListener
        {
            void OnAnimationStart(Animation animation);
            void OnAnimationEnd(Animation animation);
            void OnAnimationRepeat(Animation animation);
        }
    }

    public class AnimationSet : Animation
    {
        readonly List<Animation> _animations = new List<Animation>();

        /// <summary>
        /// The shareInterpolator argument is ignored here; on Android, true makes the set's own
        /// interpolator apply to every animation in it.
        /// </summary>
        public AnimationSet(bool shareInterpolator) { }

        public void AddAnimation(Animation a) => _animations.Add(a);

        internal override void RunToEnd()
        {
            foreach (var animation in _animations) animation.RunToEnd();
            base.RunToEnd();
        }
    }
}

namespace Android.Animation
{
    public interface ITimeInterpolator
    {
    }

    public abstract class Animator : Java.Lang.Object
    {
        public interface IAnimatorListener
        {
            void OnAnimationStart(Animator animation);
            void OnAnimationEnd(Animator animation);
            void OnAnimationCancel(Animator animation);
            void OnAnimationRepeat(Animator animation);
        }
    }
}
