/*
 * Styles one expandable casual-data row and binds its three text views to a
 * ManagePlanCasualDataExpandableItemViewModel. Fonts, colours and views are set up once in the
 * constructor. The text bindings are deferred, so they follow whichever item view model MvvmCross
 * later assigns as this holder's DataContext.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

using AndroidX.Core.Content;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;

using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan;

using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;

namespace CustomerMobile.Droid.Views.Dashboard.Mobile.ManagePlan
{
    public class ManagePlanCasualDataExpandableItemViewHolder : MvxRecyclerViewHolder
    {
        public ManagePlanCasualDataExpandableItemViewHolder(Android.App.Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            var typefaceLight = Android.Graphics.Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            var typefaceRegular = Android.Graphics.Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);

            // Colours are resolved once per holder. Only the binding below changes when the holder
            // is reused for another item.
            Android.Graphics.Color titleTextColor = CoreColorConverter.GetColor(ColorConstants.ManagePlanHeaderText);
            Android.Graphics.Color getMoreTextColor = CoreColorConverter.GetColor(ColorConstants.DefaultUsageDataLinkTextColor);
            Android.Graphics.Color separatorColor = CoreColorConverter.GetColor(ColorConstants.BalancesSummaryItemSeparator);

            var titleTextView = view.FindViewById<TextView>(Resource.Id.managePlanUsageCasualDataTitleTextView);
            var descriptionTextView = view.FindViewById<TextView>(Resource.Id.managePlanUsageCasualDataDescriptionTextView);
            var getMoreTextView = view.FindViewById<TextView>(Resource.Id.managePlanUsageCasualGetMoreTextView);
            var separatorView = view.FindViewById<View>(Resource.Id.managePlanUsageCasualSeparatorView);

            titleTextView.Typeface = typefaceLight;
            titleTextView.SetTextColor(titleTextColor);

            descriptionTextView.Typeface = typefaceLight;
            descriptionTextView.SetTextColor(titleTextColor);

            // The get-more link shares the light typeface with the other texts and differs only by
            // colour.
            getMoreTextView.Typeface = typefaceLight;
            getMoreTextView.SetTextColor(getMoreTextColor);

            separatorView.SetBackgroundColor(separatorColor);

            // DelayBind defers this block until a DataContext is available. The binding set is
            // therefore built once, and later DataContext changes update the texts without
            // re-running the styling above.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<ManagePlanCasualDataExpandableItemViewHolder, ManagePlanCasualDataExpandableItemViewModel>();

                set.Bind(titleTextView).To(vm => vm.CasualUsageExpandableTitle);
                set.Bind(descriptionTextView).To(vm => vm.CasualUsageExpandableDescription);
                set.Bind(getMoreTextView).To(vm => vm.CasualUsageExpandableGetMoreText);

                set.Apply();
            });
        }
    }
}
