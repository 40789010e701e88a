/*
 * Each frame moves a ProgressBar's progress linearly between two values, truncated to an integer.
 */
using Android.Views.Animations;
using Android.Widget;

namespace CustomerMobile.Droid.Animations
{
    public class ProgressBarAnimation : Animation
    {
        private ProgressBar progressBar;
        private float from;
        private float to;

        public ProgressBarAnimation(ProgressBar progressBar, float from, float to)
        {
            this.progressBar = progressBar;
            this.to = to;
            this.from = from;
        }

        protected override void ApplyTransformation(float interpolatedTime, Transformation t)
        {
            // From 10 to 20 at interpolatedTime 0.55, the value is 15.5 and the progress is set to
            // 15.
            float value = from + (to - from) * interpolatedTime;
            // On API level M the plain Progress property is set; on other levels the animated
            // SetProgress overload is used.
            if (Android.OS.Build.VERSION.SdkInt != Android.OS.BuildVersionCodes.M)
            {
                progressBar.SetProgress((int)value, true);
            }
            else
            {
                progressBar.Progress = (int)value;
            }
        }
    }
}
