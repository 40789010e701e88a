/*
 * Shows a roaming pack row on top of BaseManagePlanMobileView. It finds the title, subtitle,
 * graph, graph background and bar indicator views, clips the row and graph containers to their
 * outlines, and styles the text with typefaces and colors inherited from the base class. Bindings
 * hide or show the title, fill both texts and pass the product list to the base class's
 * ProductList. The override hands this layout's graph views to the base class's progress helpers.
 */
using Android.Graphics;
using Android.OS;
using AndroidX.ConstraintLayout.Widget;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.Dashboard.Mobile.ManagePlan
{
    internal class MobileRoamingPackDataViewHolder : BaseManagePlanMobileView
    {
        /// <summary>
        /// Bound from the view model. Gone removes the title from layout entirely, so the subtitle
        /// and graph move up instead of leaving an empty gap.
        /// </summary>
        public bool IsHideTitle
        {
            get => _isHideTitle;
            set
            {
                _isHideTitle = value;
                _roamingTitle.Visibility = value ? ViewStates.Gone : ViewStates.Visible;
            }
        }

        private ImageView _barIndicator;
        private LinearLayout _roamingPlanGraph;
        private LinearLayout _roamingPlanBackground;
        private TextView _roamingTitle;
        private TextView _roamingSubTitle;
        private bool _isHideTitle;

        public MobileRoamingPackDataViewHolder(Android.App.Activity activity, View view, IMvxAndroidBindingContext context) : base(activity, view, context)
        {
            _roamingTitle = view.FindViewById<TextView>(Resource.Id.roamingTitle);
            _roamingSubTitle = view.FindViewById<TextView>(Resource.Id.roamingSubTitle);
            var roamingLayout = view.FindViewById<ConstraintLayout>(Resource.Id.roamingLayout);

            _barIndicator = view.FindViewById<ImageView>(Resource.Id.barIndicator);
            _roamingPlanGraph = view.FindViewById<LinearLayout>(Resource.Id.roamingPlanGraph);
            _roamingPlanBackground = view.FindViewById<LinearLayout>(Resource.Id.roamingPlanBackground);

            // Uses the background drawable's shape as the outline and clips children to it, so
            // content cannot draw past the row's background edges.
            roamingLayout.OutlineProvider = ViewOutlineProvider.Background;
            roamingLayout.ClipToOutline = true;

            // The graph and its background are clipped to their own outlines, so progress segments
            // drawn inside them follow the containers' shapes.
            _roamingPlanGraph.ClipToOutline = true;
            _roamingPlanBackground.ClipToOutline = true;

            _barIndicator.SetImageResource(Resource.Drawable.graph_indicator_rounded);

            // _typefaceRegular, _typefaceLight, _titleTextColor and _defaultTextColor come from
            // the base constructor, which has already run at this point.
            _roamingTitle.Typeface = _typefaceRegular;
            _roamingTitle.SetTextColor(_titleTextColor);

            _roamingSubTitle.Typeface = _typefaceLight;
            _roamingSubTitle.SetTextColor(_defaultTextColor);

            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<MobileRoamingPackDataViewHolder, MobileRoamingPackDataViewModel>();
                set.Bind(this).For(v => v.IsHideTitle).To(vm => vm.IsHideTitle);
                set.Bind(_roamingTitle).To(vm => vm.Title);
                set.Bind(_roamingSubTitle).To(vm => vm.SubTitle);
                // ProductList is declared on the base class. This row only supplies the view
                // model's item list to it.
                set.Bind(this).For(v => v.ProductList).To(vm => vm.ProductItemList);
                set.Apply();
            });
        }

        /// <summary>
        /// Passes this layout's graph container and indicator to AddDataProgress, and the
        /// background container to AddProgressBackgroundColors, with null for the remaining
        /// arguments.
        /// </summary>
        protected override void SetCustomProgressBarSection()
        {
            AddDataProgress(_roamingPlanGraph, _barIndicator, null);
            AddProgressBackgroundColors(_roamingPlanBackground, null, null);
        }
    }
}
