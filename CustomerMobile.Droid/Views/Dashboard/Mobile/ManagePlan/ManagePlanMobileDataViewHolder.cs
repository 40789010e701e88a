/*
 * Styles and binds the mobile-data usage row of the manage-plan list. The constructor finds the
 * row's views, keeps the graph, background, key layout and indicator in fields, and styles the
 * rest with colours and typefaces from BaseManagePlanMobileView. A deferred binding then feeds the
 * title, the used-data text, three key labels and the product list from
 * ManagePlanMobileDataViewModel into the holder. SetCustomProgressBarSection hands the stored
 * views to the base class's progress and key helpers.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.Dashboard.Mobile.ManagePlan
{
    internal class ManagePlanMobileDataViewHolder : BaseManagePlanMobileView
    {
        /// <summary>
        /// These are fields because SetCustomProgressBarSection needs them after construction.
        /// </summary>
        private LinearLayout _dataPlanBackground;
        private LinearLayout _dataPlanGraph;
        private LinearLayout _dataPlanKeyLayout;
        private ImageView _dataPlanIndicator;

        public ManagePlanMobileDataViewHolder(Activity activity, View view,
            IMvxAndroidBindingContext context) : base(activity, view, context)
        {
            var mobileDataTitle = view.FindViewById<TextView>(Resource.Id.managePlanMobileData);
            var dataUsedTextView = view.FindViewById<TextView>(Resource.Id.data_used);
            var dataTopDivider = view.FindViewById<View>(Resource.Id.manage_plan_data_top_divider);

            _dataPlanIndicator = view.FindViewById<ImageView>(Resource.Id.data_plan_indicator);

            var viewFrame = view.FindViewById<ConstraintLayout>(Resource.Id.dataUsageItem);
            _dataPlanGraph = view.FindViewById<LinearLayout>(Resource.Id.data_usage_graph);
            _dataPlanBackground = view.FindViewById<LinearLayout>(Resource.Id.data_usage_background);
            _dataPlanKeyLayout = view.FindViewById<LinearLayout>(Resource.Id.data_usage_key);

            // Clipping to the background outline keeps children inside the frame's background
            // shape, such as rounded corners. The graph and background layouts are clipped to
            // their own outlines in the same way.
            viewFrame.OutlineProvider = ViewOutlineProvider.Background;
            viewFrame.ClipToOutline = true;
            _dataPlanGraph.ClipToOutline = true;
            _dataPlanBackground.ClipToOutline = true;

            _dataPlanIndicator.SetImageResource(Resource.Mipmap.planwrap_indicator);

            mobileDataTitle.Typeface = _typefaceRegular;
            mobileDataTitle.SetTextColor(_titleTextColor);

            dataUsedTextView.Typeface = _typefaceLight;
            dataUsedTextView.SetTextColor(_defaultTextColor);

            dataTopDivider.SetBackgroundColor(_dividerColor);

            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<ManagePlanMobileDataViewHolder,
                    ManagePlanMobileDataViewModel>();

                set.Bind(mobileDataTitle).To(vm => vm.Title);
                set.Bind(dataUsedTextView).To(vm => vm.UsedTitle);
                // These targets are properties of the holder rather than widgets, so the key texts
                // and the product list reach the view through their setters.
                set.Bind(this).For(v => v.PlanKey).To(vm => vm.PlanKeyText);
                set.Bind(this).For(v => v.AddOnKey).To(vm => vm.AddonKeyText);
                set.Bind(this).For(v => v.RollOverKey).To(vm => vm.RolloverKeyText);
                set.Bind(this).For(v => v.ProductList).To(vm => vm.ProductList);
                set.Apply();
            });
        }

        protected override void SetCustomProgressBarSection()
        {
            // Only the background layout is passed here, and the other two arguments are left
            // null. AddDataProgress likewise gets null as its last argument.
            AddProgressBackgroundColors(_dataPlanBackground, null, null);

            AddDataProgress(_dataPlanGraph, _dataPlanIndicator, null);

            SetKeys(_dataPlanKeyLayout);
        }
    }
}
