/*
 * Styles and binds the manage-plan list's header row for auto allowance. The constructor finds two
 * text views and two dividers in the row, gives them fixed colours and fonts, then registers a
 * deferred binding that fills both texts from the row's view model.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.Dashboard.Mobile.ManagePlan
{
    internal class ManagePlanAutoAllowanceHeaderViewHolder : MvxRecyclerViewHolder
    {
        public ManagePlanAutoAllowanceHeaderViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            // Both texts share the header text colour. The dividers reuse the colour used between
            // balance summary items.
            var titleTextColor = CoreColorConverter.GetColor(CustomerMobile.Core.Constants.ColorConstants.ManagePlanHeaderText);
            var dividerColor = CoreColorConverter.GetColor(CustomerMobile.Core.Constants.ColorConstants
                .BalancesSummaryItemSeparator);

            var autoAllowanceTitle = view.FindViewById<TextView>(Resource.Id.auto_allowance_switch_title);
            var autoAllowanceSubText = view.FindViewById<TextView>(Resource.Id.auto_allowance_switch_text);
              
            var topDivider =  view.FindViewById<View>(Resource.Id.manage_plan_top_divider);
            var bottomDivider =  view.FindViewById<View>(Resource.Id.manage_plan_bottom_divider);

            autoAllowanceTitle.SetTextColor(titleTextColor);
            // The title gets the medium font and the description the regular one. Each call loads
            // the font file from the activity's assets.
            autoAllowanceTitle.Typeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.MediumFontFile);
            autoAllowanceSubText.SetTextColor(titleTextColor);
            autoAllowanceSubText.Typeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);

            topDivider.SetBackgroundColor(dividerColor);
            bottomDivider.SetBackgroundColor(dividerColor);


            // MvvmCross runs this only once the holder has a data context, so the title and
            // description follow the ManagePlanAutoAllowanceHeaderViewModel attached to the
            // current row.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<ManagePlanAutoAllowanceHeaderViewHolder, ManagePlanAutoAllowanceHeaderViewModel>();

                set.Bind(autoAllowanceTitle).To(vm => vm.Title);
                set.Bind(autoAllowanceSubText).To(vm => vm.Description);
                set.Apply();
            });
        }
    }
}
