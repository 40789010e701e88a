/*
 * A Java timer task that steps the dashboard background through seven gradient drawables. Each run
 * that is not paused builds a TransitionDrawable from gradient n to gradient n + 1, wrapping from
 * 6 back to 0. It hands the drawable to DashboardView.UpdateBackgroundGradient and then advances
 * the counter. Pause and Resume only toggle a flag. A paused run neither updates the view nor
 * advances the counter, so resuming continues with the same pair.
 */
using Android.Graphics.Drawables;
using AndroidX.Core.Content.Resources;
using CustomerMobile.Droid.Views.Dashboard;

namespace CustomerMobile.Droid.Animations
{
    public class DashboardBackgroundGradientTimerTask : Java.Util.TimerTask
    {
        /// <summary>
        /// While this is true, Run returns without doing anything.
        /// </summary>
        private bool _isPaused;
        /// <summary>
        /// Holds values from 0 to 6. It starts at 0 and is either reset to 0 or incremented while
        /// below 6.
        /// </summary>
        private int _gradientCount;
        private DashboardView _dashboard;

        public DashboardBackgroundGradientTimerTask(DashboardView dashboard)
        {
            _gradientCount = 0;
            _dashboard = dashboard;
            _isPaused = false;
        }

        public void Pause()
        {
            _isPaused = true;
        }

        public void Resume()
        {
            _isPaused = false;
        }

        public override void Run()
        {
            if (!_isPaused)
            {
                int imageId1, imageId2;

                // Each case pairs the current gradient with the next one. Case 6 pairs gradient 6
                // with gradient 0 to close the loop.
                switch (_gradientCount)
                {
                    case 0:
                        imageId1 = Resource.Drawable.vw_new_header_gradient_0;
                        imageId2 = Resource.Drawable.vw_new_header_gradient_1;
                        break;
                    case 1:
                        imageId1 = Resource.Drawable.vw_new_header_gradient_1;
                        imageId2 = Resource.Drawable.vw_new_header_gradient_2;
                        break;
                    case 2:
                        imageId1 = Resource.Drawable.vw_new_header_gradient_2;
                        imageId2 = Resource.Drawable.vw_new_header_gradient_3;
                        break;
                    case 3:
                        imageId1 = Resource.Drawable.vw_new_header_gradient_3;
                        imageId2 = Resource.Drawable.vw_new_header_gradient_4;
                        break;
                    case 4:
                        imageId1 = Resource.Drawable.vw_new_header_gradient_4;
                        imageId2 = Resource.Drawable.vw_new_header_gradient_5;
                        break;
                    case 5:
                        imageId1 = Resource.Drawable.vw_new_header_gradient_5;
                        imageId2 = Resource.Drawable.vw_new_header_gradient_6;
                        break;
                    case 6:
                        imageId1 = Resource.Drawable.vw_new_header_gradient_6;
                        imageId2 = Resource.Drawable.vw_new_header_gradient_0;
                        break;
                    // The counter never leaves 0 to 6, so the default branch is not reached from
                    // this class. It repeats case 0.
                    default:
                        imageId1 = Resource.Drawable.vw_new_header_gradient_0;
                        imageId2 = Resource.Drawable.vw_new_header_gradient_1;
                        break;
                }

                // Both drawables are loaded through the Resources of Setup.Context with no theme.
                var drawable1 = ResourcesCompat.GetDrawable(Setup.Context.Resources, imageId1, null);
                var drawable2 = ResourcesCompat.GetDrawable(Setup.Context.Resources, imageId2, null);
                // The first layer is the current gradient and the second is the one being moved
                // to.
                var td = new TransitionDrawable(new Drawable[] { drawable1, drawable2 });
                _dashboard.UpdateBackgroundGradient(td);

                // After the pair 6 to 0, the counter goes back to 0 so the next run shows 0 to 1.
                if (_gradientCount == 6)
                {
                    _gradientCount = 0;
                }
                else
                {
                    _gradientCount++;
                }
            }
        }
    }
}
