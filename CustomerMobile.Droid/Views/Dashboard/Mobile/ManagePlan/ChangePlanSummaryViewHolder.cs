/*
 * Row holder that summarises a plan in the change-plan list: a title, name, price, data, calls and
 * texts, an available-plan heading, a divider and a chevron. The constructor fixes every font,
 * colour and the chevron image once per holder. It then defers the text bindings until MvvmCross
 * gives the holder its data context. From then on, each ChangePlanSummaryViewModel assigned to the
 * row updates the seven text views through those bindings.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Core.Constants;
using Android.Content;
using CustomerMobile.Droid.Helpers;

namespace CustomerMobile.Droid.Views.Dashboard.Mobile.ManagePlan
{
    internal class ChangePlanSummaryViewHolder : MvxRecyclerViewHolder
    {
        public ChangePlanSummaryViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            // Loaded as locals because nothing outside the constructor needs them after styling.
            var typefaceLight = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            var typefaceRegular = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);
            var defaultTextColor = CoreColorConverter.GetColor(ColorConstants.ManagePlanHeaderText);
            // A secondary colour sets the data, calls and texts lines apart from the name and
            // price.
            var textSecondaryColor = CoreColorConverter.GetColor(ColorConstants.FormSectionHeaderSubText);

            // These ids must exist in the row layout. A missing one returns null, and the styling
            // below would then throw.
            var planTitle = view.FindViewById<TextView>(Resource.Id.plan_title);
            var divider = view.FindViewById<View>(Resource.Id.divider);
            var chevron = view.FindViewById<ImageView>(Resource.Id.gotoItemArrow);

            var planName = view.FindViewById<TextView>(Resource.Id.planName);
            var planPrice = view.FindViewById<TextView>(Resource.Id.planPrice);
            var planData = view.FindViewById<TextView>(Resource.Id.planData);
            var planCalls = view.FindViewById<TextView>(Resource.Id.planCalls);
            var planTexts = view.FindViewById<TextView>(Resource.Id.planTexts);
            var availablePlanTitle = view.FindViewById<TextView>(Resource.Id.availablePlanTitle);

            // Regular weight marks the heading and price; the plan name and detail lines use the
            // light face.
            planTitle.Typeface = typefaceRegular;
            planTitle.SetTextColor(CoreColorConverter.GetColor(ColorConstants.ManageMobilePlanTitle));
            divider.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.BalancesSummaryItemSeparator));
            chevron.SetImageResource(Resource.Drawable.chevron_right_icon);

            planName.Typeface = typefaceLight;
            planName.SetTextColor(defaultTextColor);

            planPrice.Typeface = typefaceRegular;
            planPrice.SetTextColor(defaultTextColor);

            planData.Typeface = typefaceLight;
            planData.SetTextColor(textSecondaryColor);

            planCalls.Typeface = typefaceLight;
            planCalls.SetTextColor(textSecondaryColor);

            planTexts.Typeface = typefaceLight;
            planTexts.SetTextColor(textSecondaryColor);

            availablePlanTitle.Typeface = typefaceRegular;
            availablePlanTitle.SetTextColor(defaultTextColor);

            // DelayBind holds the binding set until a data context is assigned. The view-model
            // properties then exist to bind against.
            context.DelayBind(() =>
            {
                // With no target property named, each TextView binds its default target, which is
                // its Text. The plan title's text therefore comes from PlanTitle, and so on down
                // the list.
                this.CreateBindingSet<ChangePlanSummaryViewHolder, ChangePlanSummaryViewModel>()
                .Bind(planTitle).To(vm => vm.PlanTitle)
                .Bind(planPrice).To(vm => vm.PlanPrice)
                .Bind(planName).To(vm => vm.PlanName)
                .Bind(planData).To(vm => vm.PlanData)
                .Bind(planCalls).To(vm => vm.PlanCalls)
                .Bind(planTexts).To(vm => vm.PlanText)
                .Bind(availablePlanTitle).To(vm => vm.AvailablePlanTitleText)
                .Apply();
            });

        }

    }
}
