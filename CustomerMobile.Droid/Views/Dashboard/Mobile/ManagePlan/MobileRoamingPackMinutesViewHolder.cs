/*
 * Builds a roaming minutes card with two usage bars, one outbound and one inbound, each made of a
 * background strip, a graph and an indicator image. The constructor finds the views, clips the
 * card layouts and graphs to their outlines, and applies the base class's fonts and colours. It
 * then defers binding to MobileRoamingPackMinutesViewModel: the titles go to text views, the
 * outbound items go to OutBoundList, and the inbound items go to the inherited ProductList.
 * SetCustomProgressBarSection pairs each list with its own views and its own section dictionary,
 * and passes them to base helpers, backgrounds first and progress second.
 */
using Android.App;
using Android.Widget;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using AndroidX.ConstraintLayout.Widget;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System.Collections.Generic;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan;
using MvvmCross.Binding.Bindings;
using Color = Android.Graphics.Color;
using View = Android.Views.View;
using CustomerMobile.Droid.Views.Controls;

namespace CustomerMobile.Droid.Views.Dashboard.Mobile.ManagePlan
{
    internal class MobileRoamingPackMinutesViewHolder : BaseManagePlanMobileView
    {
        private LinearLayout _outRoamingBackground;
        private LinearLayout _inRoamingBackground;
        private LinearLayout _outRoamingGraph;
        private LinearLayout _inRoamingGraph;
        private ImageView _outRoamingIndicator;
        private ImageView _inRoamingIndicator;
        /// <summary>
        /// Set only through the binding to OutboundItemList; it stays null until that binding
        /// pushes a value.
        /// </summary>
        private List<ProductBreakdownItem> _outBoundList;
        /// <summary>
        /// Each direction has its own dictionary, so sections built for one bar stay apart from the
        /// other's; each is passed alongside its matching background layout.
        /// </summary>
        private Dictionary<long, CustomProgressBarSection> _inBoundProgressBarBackgroundHolder;
        private Dictionary<long, CustomProgressBarSection> _outBoundProgressBarBackgroundHolder;

        /// <summary>
        /// Public so that MvvmCross can bind to it by name; the setter only stores the list and
        /// triggers no redraw.
        /// </summary>
        public List<ProductBreakdownItem> OutBoundList
        {
            get => _outBoundList;
            set => _outBoundList = value;
        }

        public MobileRoamingPackMinutesViewHolder(Activity activity, View view, IMvxAndroidBindingContext context)
            : base(activity, view, context)
        {
            // Created first so that both dictionaries exist before SetCustomProgressBarSection
            // hands them to the base helper.
            _inBoundProgressBarBackgroundHolder = new Dictionary<long, CustomProgressBarSection>();
            _outBoundProgressBarBackgroundHolder = new Dictionary<long, CustomProgressBarSection>();
            var minutesTitle = view.FindViewById<TextView>(Resource.Id.MinutesTitle);
            var minutesInSubTitle = view.FindViewById<TextView>(Resource.Id.MinutesInTitle);
            var minutesOutSubTitle = view.FindViewById<TextView>(Resource.Id.MinutesOutTitle);
            var outTopDivider = view.FindViewById<View>(Resource.Id.OutTopDivider);
            var inBottomDivider = view.FindViewById<View>(Resource.Id.InBottomDivider);
            var minutesInBackgroundLayout = view.FindViewById<ConstraintLayout>(Resource.Id.MinutesInBackgroundLayout);
            var minutesOutBackgroundLayout = view.FindViewById<ConstraintLayout>(Resource.Id.MinutesOutBackgroundLayout);
            _outRoamingBackground = view.FindViewById<LinearLayout>(Resource.Id.OutRoamingItemBackground);
            _inRoamingBackground = view.FindViewById<LinearLayout>(Resource.Id.InRoamingItemBackground);
            _outRoamingGraph = view.FindViewById<LinearLayout>(Resource.Id.OutRoamingGraph);
            _inRoamingGraph = view.FindViewById<LinearLayout>(Resource.Id.InRoamingGraph);
            _outRoamingIndicator = view.FindViewById<ImageView>(Resource.Id.OutRoamingIndicator);
            _inRoamingIndicator = view.FindViewById<ImageView>(Resource.Id.InRoamingIndicator);

            // Outlines taken from the background, together with ClipToOutline, clip the children
            // to the shape of each layout's background drawable.
            minutesInBackgroundLayout.OutlineProvider = Android.Views.ViewOutlineProvider.Background;
            minutesOutBackgroundLayout.OutlineProvider = Android.Views.ViewOutlineProvider.Background;
            minutesInBackgroundLayout.ClipToOutline = minutesOutBackgroundLayout.ClipToOutline = true;
            _outRoamingGraph.ClipToOutline = _inRoamingGraph.ClipToOutline = true;
            _outRoamingIndicator.SetImageResource(Resource.Drawable.bar_indicator);
            _inRoamingIndicator.SetImageResource(Resource.Drawable.bar_indicator);

            minutesTitle.Typeface = _typefaceRegular;
            minutesTitle.SetTextColor(_titleTextColor);
            minutesInSubTitle.Typeface = _typefaceLight;
            minutesInSubTitle.SetTextColor(_defaultTextColor);
            minutesOutSubTitle.Typeface = _typefaceLight;
            minutesOutSubTitle.SetTextColor(_defaultTextColor);

            outTopDivider.SetBackgroundColor(_dividerColor);
            inBottomDivider.SetBackgroundColor(_dividerColor);

            // DelayBind postpones the binding set until a data context is assigned, so the
            // bindings attach to the view model given to this holder later.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<MobileRoamingPackMinutesViewHolder, MobileRoamingPackMinutesViewModel>();
                set.Bind(minutesTitle).To(vm => vm.Title);
                set.Bind(minutesInSubTitle).To(vm => vm.InboundUsedTitle);
                set.Bind(minutesOutSubTitle).To(vm => vm.OutboundUsedTitle);
                set.Bind(this).For(v => v.OutBoundList).To(vm => vm.OutboundItemList);
                // The inbound list reuses the inherited ProductList rather than a field of its
                // own, so the two directions stay on different properties.
                set.Bind(this).For(v => v.ProductList).To(vm => vm.InboundItemList);
                set.Apply();
            });
        }

        protected override void SetCustomProgressBarSection()
        {
            // Both backgrounds are added before either graph, and each direction always gets its
            // own background, graph, indicator and list.
            AddProgressBackgroundColors(_outRoamingBackground, _outBoundList, _outBoundProgressBarBackgroundHolder);
            AddProgressBackgroundColors(_inRoamingBackground, ProductList, _inBoundProgressBarBackgroundHolder);
            AddDataProgress(_outRoamingGraph, _outRoamingIndicator, _outBoundList);
            AddDataProgress(_inRoamingGraph, _inRoamingIndicator, ProductList);
        }

        private enum MinutesBound
        {
            InBound,
            OutBound
        }
    }
}
