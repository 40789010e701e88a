using System;
using Android.Views;
using AndroidX.ViewPager.Widget;

namespace CustomerMobile.Droid.Helpers
{
    /// <summary>
    /// A PageTransformer that will layer pages on top of each other during a slide, causing
    /// the incoming page to slide over the top of the outgoing page while the outgoing page
    /// reduces in size to the minimum specified and fades to transparency as they move out.
    /// </summary>
    public class DashboardPageTransformer : Java.Lang.Object, ViewPager.IPageTransformer
    {
        private const float minScale = 0.8f;
        private const float maxScale = 1f;
        private const float minAlpha = 0.1f;
        private const float maxAlpha = 1f;

        /// <summary>
        /// Transformation logic for ViewPager.
        /// </summary>
        /// <param name="page">Page which we need to transform.</param>
        /// <param name="position">Position of the page relative to the transition. 0 is when page is in view.</param>
        public void TransformPage(View page, float position)
        {
            // Pages entirely off to the left are hidden.
            if (position < -1)
            {
                page.Alpha = 0f;
                return;
            }

            if (position <= 1)
            {
                // Scale shrinks linearly with distance but never goes below 0.8. Position 0.1
                // gives 0.9, and position 0.5 gives 0.8.
                float scaleFactor = System.Math.Max(minScale, 1 - System.Math.Abs(position));
                float vertMargin = page.Height * (1 - scaleFactor) / 2;
                float horzMargin = page.Width * (1 - scaleFactor) / 2;

                // The (int) cast truncates toward zero, so every position in (-1, 1) takes this
                // branch. Only exactly -1 or 1 takes the other one.
                if ((int)position == 0)
                {
                    page.TranslationX = horzMargin - vertMargin / 2;
                }
                else
                {
                    page.TranslationX = -horzMargin + vertMargin / 2;
                }

                page.ScaleX = scaleFactor;
                page.ScaleY = scaleFactor;
                // Maps scale 0.8..1 onto alpha 0.1..1. Scale 0.9 gives 0.1 + 0.5 * 0.9 = 0.55.
                page.Alpha = minAlpha + (scaleFactor - minScale) / (maxScale - minScale) * 0.9f;
            }
            else
            {
                page.Alpha = 0f;
            }
        }
    }
}
