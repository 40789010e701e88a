/*
 * Styles and binds the minutes section of a mobile plan card, then hands its own graph,
 * background, indicator and key layouts to base-class drawing helpers. The constructor looks up
 * the views and applies the base class's typefaces and colours. It defers the bindings until a
 * binding context exists. The override then passes the stored layouts into the base progress
 * helpers.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.Dashboard.Mobile.ManagePlan
{
    internal class ManagePlanMobileMinutesViewHolder : BaseManagePlanMobileView
    {
        /// <summary>
        /// Kept as fields, unlike the title and divider views, because SetCustomProgressBarSection
        /// still needs them after construction.
        /// </summary>
        LinearLayout _minutePlanKeyLayout;
        LinearLayout _minutesPlanGraph;
        LinearLayout _minutesPlanBackground;
        ImageView _minutesIndicator;

        public ManagePlanMobileMinutesViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(activity, view, context)
        {
            var minutesTitleTextView = view.FindViewById<TextView>(Resource.Id.minutes_plan_title_text);
            var minutesUsedTextView = view.FindViewById<TextView>(Resource.Id.minutes_plan_used_text);
            var divider = view.FindViewById<View>(Resource.Id.minutes_divider);

            _minutesIndicator = view.FindViewById<ImageView>(Resource.Id.minutes_indicator);

            var minutesPlanView = view.FindViewById<ConstraintLayout>(Resource.Id.minutes_plan_view);
            _minutePlanKeyLayout = view.FindViewById<LinearLayout>(Resource.Id.minutes_plan_key_layout);
            _minutesPlanGraph = view.FindViewById<LinearLayout>(Resource.Id.minutes_plan_graph);
            _minutesPlanBackground = view.FindViewById<LinearLayout>(Resource.Id.minutes_plan_background);

            // Using the background as the outline and turning on clipping trims child content to
            // the background's shape; the graph and background layouts also clip to their own
            // outlines.
            minutesPlanView.OutlineProvider = ViewOutlineProvider.Background;
            minutesPlanView.ClipToOutline = true;
            _minutesPlanGraph.ClipToOutline = true;
            _minutesPlanBackground.ClipToOutline = true;

            minutesTitleTextView.Typeface = _typefaceRegular;
            minutesTitleTextView.SetTextColor(_titleTextColor);

            minutesUsedTextView.Typeface = _typefaceLight;
            minutesUsedTextView.SetTextColor(_defaultTextColor);

            _minutesIndicator.SetImageResource(Resource.Drawable.dashboard_plan_graph_marker_image);
            divider.SetBackgroundColor(_dividerColor);

            // DelayBind holds back the binding set until a data context is available, so the
            // bindings attach to the view model rather than running during construction.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<ManagePlanMobileMinutesViewHolder, ManagePlanMobileMinutesViewModel>();
                set.Bind(minutesTitleTextView).To(vm => vm.Title);
                set.Bind(minutesUsedTextView).To(vm => vm.UsedTitle);

                // These targets are base-class properties on this view, which receive the key
                // texts and the product list from the view model.
                set.Bind(this).For(v => v.AddOnKey).To(vm => vm.AddonKeyText);
                set.Bind(this).For(v => v.PlanKey).To(vm => vm.PlanKeyText);
                set.Bind(this).For(v => v.ProductList).To(vm => vm.ProductList);

                set.Apply();
            });
        }

        protected override void SetCustomProgressBarSection()
        {
            // Each base helper gets the layout it fills: colours go into the background, progress
            // and the marker go into the graph, and key entries go into the key layout.
            AddProgressBackgroundColors(_minutesPlanBackground);
            AddDataProgress(_minutesPlanGraph, _minutesIndicator);
            SetKeys(_minutePlanKeyLayout);
        }
    }
}
