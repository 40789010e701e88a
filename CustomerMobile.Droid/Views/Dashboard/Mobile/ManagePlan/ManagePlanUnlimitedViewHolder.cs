/*
 * Styles and binds a row that shows a title and subtitle above a divider whose side insets come
 * from the view model. Fonts, colours and the background drawable are applied once in the
 * constructor. The bound Margin property is then pushed into the divider's constraint layout
 * params each time it is assigned.
 */
using Android.App;
using Android.OS;
using CustomerMobile.Core;
using CustomerMobile.Core.Constants;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Binding.BindingContext;
using Android.Widget;
using Android.Graphics;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Converters;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using Android.Util;

namespace CustomerMobile.Droid.Views.Dashboard.Mobile.ManagePlan
{
    internal class ManagePlanUnlimitedViewHolder : MvxRecyclerViewHolder
    {
        View unlimitedDivider;
        /// <summary>
        /// The activity is kept because the margin setter needs display metrics long after
        /// construction.
        /// </summary>
        Activity _activity;
        int _margin;

        /// <summary>
        /// Each assignment immediately recomputes and reapplies the divider margins, even when the
        /// value has not changed.
        /// </summary>
        public int Margin
        {
            get { return _margin; }
            set { 
                _margin = value;
                SetSeparatorMargin();
            }
        }

        public ManagePlanUnlimitedViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            _activity = activity;

            Typeface lightTypeFace = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            Typeface regularTypeFace = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);

            Color headerColor = CoreColorConverter.GetColor(ColorConstants.ManageMobilePlanTitle);
            Color descriptionColor = CoreColorConverter.GetColor(ColorConstants.ManagePlanHeaderText);

            TextView unlimitedTitle = view.FindViewById<TextView>(Resource.Id.unlimitedTitle);
            TextView unlimitedSubTitle = view.FindViewById<TextView>(Resource.Id.unlimitedSubTitle);

            View bgView = view.FindViewById<View>(Resource.Id.bgView);
            unlimitedDivider = view.FindViewById<View>(Resource.Id.unlimitedDivider);

            unlimitedTitle.Typeface = regularTypeFace;
            unlimitedTitle.SetTextColor(descriptionColor);

            unlimitedSubTitle.Typeface = lightTypeFace;
            unlimitedSubTitle.SetTextColor(descriptionColor);

            bgView.Background = activity.GetDrawable(Resource.Drawable.plan_item_top_boarder);
            unlimitedDivider.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.BalancesSummaryItemSeparator));

            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<ManagePlanUnlimitedViewHolder, Core.ViewModels.Dashboard.Mobile.ManagePlan.ManagePlanUnlimitedViewModel>();
                set.Bind(unlimitedTitle).To(vm => vm.Title);
                set.Bind(unlimitedSubTitle).To(vm => vm.SubTitle);

                // Margin is bound like any view property, so SetSeparatorMargin first runs when
                // the view model value arrives.
                set.Bind(this).For(v => v.Margin).To(vm => vm.Margin);

                set.Apply();
            });
        }


        void SetSeparatorMargin() {

            // The bound value is scaled by 1.5, treated as dp and converted to pixels, then
            // truncated by the int cast. For example, Margin 10 gives 15 dp, which becomes 30 px
            // at density 2.0 and 22 px at density 1.5.
            int marginInDp = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, Margin * 1.5f, _activity.Resources.DisplayMetrics);

            // This cast requires the divider's parent to be a ConstraintLayout; any other parent's
            // params would throw InvalidCastException.
            ConstraintLayout.LayoutParams layoutParameters = (ConstraintLayout.LayoutParams)unlimitedDivider.LayoutParameters;
            layoutParameters.LeftMargin = marginInDp;
            layoutParameters.RightMargin = marginInDp;
            // Assigning the params back is what makes the view lay itself out again with the new
            // margins.
            unlimitedDivider.LayoutParameters = layoutParameters;
        }
    }
}
