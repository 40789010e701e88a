/*
 * Builds a roaming texts card with a single usage bar made of a background strip, a graph and an
 * indicator image, plus a title and subtitle. The constructor finds the views, clips the card and
 * bar, applies the base fonts and colours, and defers binding to MobileRoamingPackTextsViewModel.
 * That binding sends ProductItemList into the inherited ProductList. SetCustomProgressBarSection
 * calls the same base helpers as the minutes card, with a single set of views.
 */
using Android.App;
using Android.Widget;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using AndroidX.ConstraintLayout.Widget;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan;
using MvvmCross.Binding.Bindings;
using Color = Android.Graphics.Color;
using View = Android.Views.View;

namespace CustomerMobile.Droid.Views.Dashboard.Mobile.ManagePlan
{
    internal class MobileRoamingPackTextsViewHolder : BaseManagePlanMobileView
    {
        private ImageView _barIndicator;
        private LinearLayout _roamingPlanGraph;
        private LinearLayout _roamingPlanBackground;

        public MobileRoamingPackTextsViewHolder(Activity activity, View view, IMvxAndroidBindingContext context)
            : base(activity, view, context)
        {
            var roamingTitle = view.FindViewById<TextView>(Resource.Id.RoamingTextTitle);
            var roamingSubTitle = view.FindViewById<TextView>(Resource.Id.RoamingTextSubTitle);
            var backgroundLayout = view.FindViewById<ConstraintLayout>(Resource.Id.RoamingTextBackgroundLayout);
            _barIndicator = view.FindViewById<ImageView>(Resource.Id.BarIndicator);
            _roamingPlanGraph = view.FindViewById<LinearLayout>(Resource.Id.RoamingTextGraph);
            _roamingPlanBackground = view.FindViewById<LinearLayout>(Resource.Id.RoamingTextItemBackground);

            backgroundLayout.OutlineProvider = Android.Views.ViewOutlineProvider.Background;
            backgroundLayout.ClipToOutline = true;
            // Both bar layouts are clipped so that their content stays inside each one's own
            // outline.
            _roamingPlanGraph.ClipToOutline = _roamingPlanBackground.ClipToOutline = true;
            _barIndicator.SetImageResource(Resource.Drawable.bar_indicator);

            roamingTitle.Typeface = _typefaceRegular;
            roamingTitle.SetTextColor(_titleTextColor);
            roamingSubTitle.Typeface = _typefaceLight;
            roamingSubTitle.SetTextColor(_defaultTextColor);

            // The binding runs only once a data context is assigned, which attaches it to the view
            // model supplied later.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<MobileRoamingPackTextsViewHolder, MobileRoamingPackTextsViewModel>();

                set.Bind(roamingTitle).To(vm => vm.Title);
                set.Bind(roamingSubTitle).To(vm => vm.SubTitle);
                // The item list goes into the base class's ProductList property, not into a field
                // on this holder.
                set.Bind(this).For(v => v.ProductList).To(vm => vm.ProductItemList);
                set.Apply();
            });
        }

        protected override void SetCustomProgressBarSection()
        {
            // Passes null where the minutes card passes a list and a section dictionary, so how
            // the bar is drawn here depends on how the base helpers treat null.
            AddProgressBackgroundColors(_roamingPlanBackground, null, null);
            AddDataProgress(_roamingPlanGraph, _barIndicator, null);
        }
    }
}
