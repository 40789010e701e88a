/*
 * Draws usage bars for a list of plan products inside a recycler-view row, along with a colour key
 * for plan, add-on and roll-over entries. Setting ProductList to a non-null list triggers the
 * abstract SetCustomProgressBarSection, which derived holders implement with their own views. The
 * helpers they can call then rebuild the section backgrounds and the progress bar on every call,
 * but fill the key only once. Fonts and colours are resolved once in the constructor and shared
 * with derived classes through protected fields.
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
    internal abstract class BaseManagePlanMobileView : MvxRecyclerViewHolder
    {
        /// <summary>
        /// Assigned only through ProductList. It is the fallback list for both bar helpers when
        /// they are called without an explicit list.
        /// </summary>
        private List<ProductBreakdownItem> _productList;
        private string _planKey;
        private string _addOnKey;
        private string _rollOverKey;

        /// <summary>
        /// Kept as the Android context for every control these helpers create.
        /// </summary>
        protected Activity _activity;
        protected Typeface _typefaceLight;
        protected Typeface _typefaceRegular;
        protected Color _titleTextColor;
        protected Color _defaultTextColor;
        protected Color _dividerColor;

        public List<ProductBreakdownItem> ProductList {
            get => _productList;
            set
            {
                _productList = value;
                // A null assignment just clears the list. It does not redraw, so views keep
                // whatever they last showed.
                if (_productList != null)
                {
                    SetCustomProgressBarSection();
                }
            }
        }
        public string PlanKey {
            get => _planKey;
            set => _planKey = value;
        }
        public string AddOnKey {
            get => _addOnKey;
            set => _addOnKey = value;
        }
        public string RollOverKey {
            get => _rollOverKey;
            set => _rollOverKey = value;
        }

        public BaseManagePlanMobileView(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            _activity = activity;
            _typefaceLight = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            _typefaceRegular = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);
            _titleTextColor = CoreColorConverter.GetColor(ColorConstants.ManageMobilePlanTitle);
            _defaultTextColor = CoreColorConverter.GetColor(ColorConstants.ManagePlanHeaderText);
            _dividerColor = CoreColorConverter.GetColor(ColorConstants.BalancesSummaryItemSeparator);
        }

        protected abstract void SetCustomProgressBarSection();

        /// <summary>
        /// Rebuilds the coloured background, one CustomProgressBarSection per product. If
        /// productList is omitted and ProductList was never set, the foreach throws on null.
        /// </summary>
        protected void AddProgressBackgroundColors(LinearLayout backgroundView, List<ProductBreakdownItem> productList = null, Dictionary<long, CustomProgressBarSection> progressBarBackgroundHolder = null)
        {
            if (productList == null)
            {
                productList = _productList;
            }

            // Clearing first stops sections piling up when a recycled holder is rebound.
            backgroundView.RemoveAllViews();
            foreach (var productItem in productList)
            {
                var customProgressBarSection = new CustomProgressBarSection(_activity, productItem.Name, false);
                backgroundView.AddView(customProgressBarSection);
                // Width 0 plus a weight lets LinearLayout split the space in proportion to each
                // product's share, as long as the layout is horizontal. With Percentage 30 and 70,
                // the sections take 30% and 70%; with 20 and 20, each takes half.
                var parms = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent);
                // A missing Percentage becomes weight 0, so that product adds a section that takes
                // no space.
                parms.Weight = productItem.Percentage == null ? 0 : (float)productItem.Percentage;
                customProgressBarSection.LayoutParameters = parms;
            }
        }

        /// <summary>
        /// Replaces the contents of progressView with one CustomProgressBar that fills it. The bar
        /// gets the whole list and the guide-line image.
        /// </summary>
        protected void AddDataProgress(LinearLayout progressView, ImageView guideLine, List<ProductBreakdownItem> productList = null)
        {
            if (productList == null)
            {
                productList = _productList;
            }
            progressView.RemoveAllViews();
            var customProgressBar = new CustomProgressBar(_activity, productList, guideLine);
            customProgressBar.LayoutParameters = new LinearLayout.LayoutParams(
                            ViewGroup.LayoutParams.MatchParent,
                            ViewGroup.LayoutParams.MatchParent);

            progressView.AddView(customProgressBar);
        }

        /// <summary>
        /// Fills the key in a fixed order: plan, add-on, roll-over. Keys left null get no entry.
        /// </summary>
        protected void SetKeys(LinearLayout keyLayout)
        {
            // Runs only while the layout is empty. Later calls keep the first entries even if the
            // key strings have changed since.
            if (keyLayout.ChildCount == 0)
            {
                if (_planKey != null)
                {
                    var color = CoreColorConverter.GetColor(ColorConstants.PlanColor);
                    var customProgressBarKey = new CustomProgressBarKey(_activity, _planKey, color);
                    keyLayout.AddView(customProgressBarKey);
                }
                if (_addOnKey != null)
                {
                    var color = CoreColorConverter.GetColor(ColorConstants.AddonColor);
                    var customProgressBarKey = new CustomProgressBarKey(_activity, _addOnKey, color);
                    keyLayout.AddView(customProgressBarKey);
                }
                if (_rollOverKey != null)
                {
                    var color = CoreColorConverter.GetColor(ColorConstants.RolloverColor);
                    var customProgressBarKey = new CustomProgressBarKey(_activity, _rollOverKey, color);
                    keyLayout.AddView(customProgressBarKey);
                }

            }
        }

    }
}
