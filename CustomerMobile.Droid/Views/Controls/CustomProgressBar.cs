/*
 * Draws a segmented usage bar over a rounded, tiled background. The constructor adds one
 * zero-width section per used product. Once the parent gives an exact width, OnMeasure sizes each
 * section by its percentage. It then moves an optional indicator to the end of the combined width.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;

namespace CustomerMobile.Droid.Views.Controls
{
    public class CustomProgressBar : ConstraintLayout
    {
        /// <summary>
        /// Maps each shown product to its section view so widths can be recalculated on every exact
        /// measure pass.
        /// </summary>
        Dictionary<ProductBreakdownItem, View> _productEntries = new Dictionary<ProductBreakdownItem, View>();
        /// <summary>
        /// Sum of all section widths from the last exact measure; it sets the indicator's offset.
        /// </summary>
        int _currentProgressWidth;
        ImageView _progressIndicator;
        LinearLayout _sectionLayout;

        public CustomProgressBar(Context context, List<ProductBreakdownItem> productList, ImageView progressIndicator = null) : base(context)
        {
            _sectionLayout = new LinearLayout(context);
            _sectionLayout.Orientation = Orientation.Horizontal;
            _sectionLayout.LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
            this.AddView(_sectionLayout);

            _progressIndicator = progressIndicator;

            var backgroundBitmap = BitmapFactory.DecodeResource(context.Resources, Resource.Drawable.ords_background_bar);
            // Corner radius of 3 is in pixels, since the drawable passes it straight to
            // DrawRoundRect.
            var curvedBitmapDrawabe = new CurvedAndTiled(backgroundBitmap, 3);
            Background = curvedBitmapDrawabe;

            foreach (var entry in productList)
            {
                // Unused products get no section, so they take no width and do not move the
                // indicator.
                if (!entry.IsUsed)
                    continue;

                var section = new CustomProgressBarSection(context, entry.Name, true);
                // Starts at zero width; the real width is set only in SetProgressMeasurements.
                section.LayoutParameters = new LinearLayout.LayoutParams(0, LayoutParams.MatchParent);

                _sectionLayout.AddView(section);
                // Add throws if the same product key appears twice in the list.
                _productEntries.Add(entry, section);
            }
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var mode = MeasureSpec.GetMode(widthMeasureSpec);

            // Widths are recalculated only for an exact width. Under other modes, sections keep
            // their previous widths, which are zero before the first exact pass.
            if (mode == MeasureSpecMode.Exactly)
            {
                var size = MeasureSpec.GetSize(widthMeasureSpec);
                SetProgressMeasurements(size);
            }
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }

        void SetProgressMeasurements(int parentWidth)
        {
            _currentProgressWidth = 0;

            foreach (var entry in _productEntries)
            {
                var productItem = entry.Key;
                var productHolder = entry.Value;

                // Percentage is treated as a fraction of the bar. For example, 0.25 × 400 px gives
                // 100 px, and the cast truncates, so 0.333 × 400 gives 133.
                var sectionWidth = (int)(productItem.Percentage * parentWidth);
                _currentProgressWidth += sectionWidth;

                productHolder.LayoutParameters.Width = sectionWidth;
            }

            // Because the indicator uses the total, dictionary enumeration order does not affect
            // its position.
            SetProgressIndicator();
        }

        void SetProgressIndicator()
        {
            if (_progressIndicator != null)
                _progressIndicator.TranslationX = _currentProgressWidth;
        }

    }
}
