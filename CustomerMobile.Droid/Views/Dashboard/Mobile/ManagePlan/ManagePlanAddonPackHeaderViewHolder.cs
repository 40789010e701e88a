/*
 * Renders a section header row for the add-on pack list. The constructor styles the title with the
 * medium font and header color and colors the separator line. It then defers a single binding, the
 * title text to ManagePlanAddonPackHeaderViewModel.Title, until a data context is present.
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
    class ManagePlanAddonPackHeaderViewHolder : MvxRecyclerViewHolder
    {
        public ManagePlanAddonPackHeaderViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            // Styling is applied once per holder in the constructor; only the title text changes
            // with the bound view model.
            Typeface font = Typeface.CreateFromAsset(activity.Assets, FontHelper.MediumFontFile);
            var darkMulberry = CoreColorConverter.GetColor(ColorConstants.ManagePlanHeaderText);

            var packTitle = view.FindViewById<TextView>(Resource.Id.managePlanAddonHeaderTitle);
            packTitle.Typeface = font;
            packTitle.SetTextColor(darkMulberry);
            var line = view.FindViewById<View>(Resource.Id.managePlanAddonHeaderSeparator);
            line.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.BalancesSummaryItemSeparator));

            // The binding set is created inside DelayBind so it is applied only after the holder
            // receives its header view model.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<ManagePlanAddonPackHeaderViewHolder, ManagePlanAddonPackHeaderViewModel>();
                set.Bind(packTitle).To(vm => vm.Title);
                set.Apply();
            });
        }
    }
}
