/*
 * Shows one roaming pack's usage as a single-section bar inside a recycler-view row. Assigning
 * ProductItem calls the abstract SetCustomProgressBarSection, which derived holders implement and
 * from which they can call the two helpers. Unlike the list-based base class, both helpers here
 * build their view only when the target layout is empty. Fonts and colours are loaded once in the
 * constructor for derived classes.
 */
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Droid.Views.Controls;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Core.Constants;
using CustomerMobile.Droid.Helpers;

namespace CustomerMobile.Droid.Views.Dashboard.Mobile.ManagePlan
{
    internal abstract class BaseRoamingPackUsageView : MvxRecyclerViewHolder
    {
        /// <summary>
        /// Set through ProductItem. Both helpers read it, so it must be non-null before they run.
        /// </summary>
        private ProductBreakdownItem _productItem;
        private Activity _activity;

        protected Typeface _typefaceLight;
        protected Typeface _typefaceRegular;
        protected Color _titleTextColor;
        protected Color _defaultTextColor;
        protected Color _dividerColor;

        public ProductBreakdownItem ProductItem
        {
            get => _productItem;
            set
            {
                _productItem = value;
                // Runs on every assignment, null included. The hook has to cope with a null item.
                SetCustomProgressBarSection();
            }
        }

        public BaseRoamingPackUsageView(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            _activity = activity;
            _typefaceLight = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            _typefaceRegular = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);
            _titleTextColor = CoreColorConverter.GetColor(ColorConstants.ManageMobilePlanTitle);
            _defaultTextColor = CoreColorConverter.GetColor(ColorConstants.ManagePlanHeaderText);
            _dividerColor = CoreColorConverter.GetColor(ColorConstants.BalancesSummaryItemSeparator);
        }

        protected abstract void SetCustomProgressBarSection();

        protected void AddProgressBackgroundColors(LinearLayout backgroundView)
        {
            // Builds only once. Later calls do nothing, so the section keeps the name of the item
            // it was first created with.
            if (backgroundView.ChildCount == 0)
            {
                // The single section fills the whole background, unlike the weighted sections in
                // the list-based variant.
                var customProgressBarSection = new CustomProgressBarSection(_activity, _productItem.Name, false);
                customProgressBarSection.LayoutParameters = new LinearLayout.LayoutParams(
                            ViewGroup.LayoutParams.MatchParent,
                            ViewGroup.LayoutParams.MatchParent);
                backgroundView.AddView(customProgressBarSection);
            }
        }

        protected void AddDataProgress(LinearLayout progressView, ImageView guideLine)
        {
            // Also built only once. The bar is not recreated when ProductItem changes afterwards.
            if (progressView.ChildCount == 0)
            {
                // Wrapping the one item in a list lets it use the same CustomProgressBar that
                // takes product lists.
                var customProgressBar = new CustomProgressBar(_activity, new List<ProductBreakdownItem>() { _productItem }, guideLine );
                customProgressBar.LayoutParameters = new LinearLayout.LayoutParams(
                            ViewGroup.LayoutParams.MatchParent,
                            ViewGroup.LayoutParams.MatchParent);

                progressView.AddView(customProgressBar);
            }
        }
    }
}
