/*
 * Shows one planned maintenance item as five fixed title/value pairs on a portrait-only modal
 * screen. OnCreate sets the layout and the action bar, then looks up every text view and
 * separator. It applies one light typeface and the form colours in code, and last binds each text
 * view to a string on PlannedMaintenanceDetailViewModel. The bindings only supply text, so the
 * fonts and colours set here stay in place.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core;
using CustomerMobile.Core.ViewModels.MaintenanceAndFaults;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.MaintenanceAndFaults
{
    using Constants = CustomerMobile.Core.Constants;
    [Activity(Theme = "@style/ActionBarActivityTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class PlannedMaintenanceDetailView : BaseModalActionBarActivity
    {
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            // The layout must be set before any FindViewById below; otherwise each lookup returns
            // null and the first Typeface assignment throws.
            SetContentView(Resource.Layout.PlannedMaintenanceDetailView);

            SetUpActionBar();
            SetUpBackButton(false, false);
            
            // Each pair is a title TextView and a value TextView; an id missing from the layout
            // leaves its variable null and fails at the styling step below.
            var baseLayout = FindViewById<LinearLayout>(Resource.Id.PlannedMaintenanceDetailView_BaseLayout);
            var plannedMaintenanceTitleTextView = FindViewById<TextView>(Resource.Id.PlannedMaintenanceDetailView_PlannedMaintenanceTitle);
            var plannedMaintenanceValueTextView = FindViewById<TextView>(Resource.Id.PlannedMaintenanceDetailView_PlannedMaintenanceValue);
            var alternativeDateTitleTextView = FindViewById<TextView>(Resource.Id.PlannedMaintenanceDetailView_AlternativeDateTitle);
            var alternativeDateValueTextView = FindViewById<TextView>(Resource.Id.PlannedMaintenanceDetailView_AlternativeDateValue);
            var estimatedStartTitleTextView = FindViewById<TextView>(Resource.Id.PlannedMaintenanceDetailView_EstimatedStartDateTitle);
            var estimatedStartValueTextView = FindViewById<TextView>(Resource.Id.PlannedMaintenanceDetailView_EstimatedStartDateValue);
            var estimatedFinishTitleTextView = FindViewById<TextView>(Resource.Id.PlannedMaintenanceDetailView_EstimatedFinishDateTitle);
            var estimatedFinishValueTextView = FindViewById<TextView>(Resource.Id.PlannedMaintenanceDetailView_EstimatedFinishDateValue);
            var detailsTitleTextView = FindViewById<TextView>(Resource.Id.PlannedMaintenanceDetailView_DetailsTitle);
            var detailsValueTextView = FindViewById<TextView>(Resource.Id.PlannedMaintenanceDetailView_DetailsValue);
            
            // There are four separators for five pairs, because the planned maintenance pair has
            // none of its own.
            var alternativeDateSeparatorView = FindViewById<View>(Resource.Id.PlannedMaintenanceDetailView_AlternativeDateSeparator);
            var estimatedStartDateSeparatorView = FindViewById<View>(Resource.Id.PlannedMaintenanceDetailView_EstimatedStartDateSeparator);
            var estimatedFinishDateSeparatorView = FindViewById<View>(Resource.Id.PlannedMaintenanceDetailView_EstimatedFinishDateSeparator);
            var detailsSeparatorView = FindViewById<View>(Resource.Id.PlannedMaintenanceDetailView_DetailsSeparator);
            
            // One Typeface is loaded from the app assets and shared by all ten text views, so the
            // font file is read only once.
            var lightTypeface = Typeface.CreateFromAsset(Assets, FontHelper.LightFontFile);
            plannedMaintenanceTitleTextView.Typeface = lightTypeface;
            plannedMaintenanceValueTextView.Typeface = lightTypeface;
            alternativeDateTitleTextView.Typeface = lightTypeface;
            alternativeDateValueTextView.Typeface = lightTypeface;
            estimatedStartTitleTextView.Typeface = lightTypeface;
            estimatedStartValueTextView.Typeface = lightTypeface;
            estimatedFinishTitleTextView.Typeface = lightTypeface;
            estimatedFinishValueTextView.Typeface = lightTypeface;
            detailsTitleTextView.Typeface = lightTypeface;
            detailsValueTextView.Typeface = lightTypeface;

            // Titles and values share the FormText colour constant, so changing it in the core
            // constants recolours every label on this screen.
            plannedMaintenanceTitleTextView.SetTextColor(Constants.ColorConstants.FormText.GetColor());
            plannedMaintenanceValueTextView.SetTextColor(Constants.ColorConstants.FormText.GetColor());
            alternativeDateTitleTextView.SetTextColor(Constants.ColorConstants.FormText.GetColor());
            alternativeDateValueTextView.SetTextColor(Constants.ColorConstants.FormText.GetColor());
            estimatedStartTitleTextView.SetTextColor(Constants.ColorConstants.FormText.GetColor());
            estimatedStartValueTextView.SetTextColor(Constants.ColorConstants.FormText.GetColor());
            estimatedFinishTitleTextView.SetTextColor(Constants.ColorConstants.FormText.GetColor());
            estimatedFinishValueTextView.SetTextColor(Constants.ColorConstants.FormText.GetColor());
            detailsTitleTextView.SetTextColor(Constants.ColorConstants.FormText.GetColor());
            detailsValueTextView.SetTextColor(Constants.ColorConstants.FormText.GetColor());
            
            // Separators are plain views, so they are coloured through their background.
            alternativeDateSeparatorView.SetBackgroundColor(Constants.ColorConstants.FormSeparator.GetColor());
            estimatedStartDateSeparatorView.SetBackgroundColor(Constants.ColorConstants.FormSeparator.GetColor());
            estimatedFinishDateSeparatorView.SetBackgroundColor(Constants.ColorConstants.FormSeparator.GetColor());
            detailsSeparatorView.SetBackgroundColor(Constants.ColorConstants.FormSeparator.GetColor());
            
            baseLayout.SetBackgroundColor(Constants.ColorConstants.FormBackground.GetColor());
            
            // The type arguments tie the expressions below to PlannedMaintenanceDetailViewModel,
            // so renaming a property there breaks compilation here instead of failing at runtime.
            var set = this.CreateBindingSet<PlannedMaintenanceDetailView, PlannedMaintenanceDetailViewModel>();
            
            // With no For clause, each TextView binds its default target, the displayed text, so
            // the view model supplies the title wording as well as the value.
            set.Bind(plannedMaintenanceTitleTextView).To(vm => vm.PlannedMaintenanceTitle);
            set.Bind(plannedMaintenanceValueTextView).To(vm => vm.PlannedMaintenanceValue);
            set.Bind(alternativeDateTitleTextView).To(vm => vm.AlternativeDateTitle);
            set.Bind(alternativeDateValueTextView).To(vm => vm.AlternativeDateValue);
            set.Bind(estimatedStartTitleTextView).To(vm => vm.EstimatedStartTitle);
            set.Bind(estimatedStartValueTextView).To(vm => vm.EstimatedStartValue);
            set.Bind(estimatedFinishTitleTextView).To(vm => vm.EstimatedFinishTitle);
            set.Bind(estimatedFinishValueTextView).To(vm => vm.EstimatedFinishValue);
            set.Bind(detailsTitleTextView).To(vm => vm.DetailsTitle);
            set.Bind(detailsValueTextView).To(vm => vm.DetailsValue);
            
            // None of the bindings take effect until Apply. Without it, every text view would keep
            // whatever the layout defines.
            set.Apply();
        }
    }
}
