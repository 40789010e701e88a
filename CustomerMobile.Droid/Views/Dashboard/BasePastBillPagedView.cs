/*
 * Shows a usage card with a bar graph of up to six past bills, animating each bar to its share of
 * the card's bar area. OnCreateView inflates the layout, caches the six month bars in order,
 * styles the labels and binds view model values to this view's properties. Drawing the graph needs
 * three things: bill data, a finished layout so bar heights can be measured, and an attached
 * Activity. The data setter, the global layout callback and ViewDidAppear all try to draw, and the
 * one-shot flag lets only the first successful attempt per data set run. The gas subclass only
 * swaps the unit icon.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models.Dashboard;
using CustomerMobile.Core.ViewModels.Dashboard;
using CustomerMobile.Droid.Helpers;
using Android.Animation;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.Logging;

using CustomerMobile.Droid.Views.Base;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Core.ViewModels;
using CustomerMobile.Droid.Animations;
using CustomerMobile.Droid.Views.Controls;
using System.Diagnostics;

namespace CustomerMobile.Droid.Views.Dashboard
{
    public class BasePastBillPagedView : BasePagedView, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Set once the graph has been built for the current bills, so repeated layout passes don't
        /// restart the animation; cleared whenever new bills arrive.
        /// </summary>
        private bool _hasViewDidAppearedOnce;
        /// <summary>
        /// Becomes true on the first global layout callback; before that, bar heights read as zero
        /// and the graph can't be sized.
        /// </summary>
        private bool _onViewLaidOut;
        private ImageView _icpIconImageView;
        private TextView _nicknameTextView;
        private TextView _icpNumberTextView;
        private TextView _addressTextView;
        private LinearLayout _monthOneView;
        private LinearLayout _monthTwoView;
        private LinearLayout _monthThreeView;
        private LinearLayout _monthFourView;
        private LinearLayout _monthFiveView;
        private LinearLayout _monthSixView;
        private Typeface _lightTypeface;
        /// <summary>
        /// Holds the month layouts in display order; index i takes the i-th past bill, so at most
        /// six bills fit.
        /// </summary>
        private LinearLayout[] _barGraphViews;
        private string _category;

        public string Nickname
        {
            get { return _nicknameTextView.Text;}
            // The views must already be inflated, because binding may call this setter as soon as
            // the binding set is applied.
            set
            {
                _nicknameTextView.Text = value;
                // A non-blank nickname replaces the ICP number and address lines, and a blank or
                // null one shows them again.
                var hasNickname = !string.IsNullOrWhiteSpace(Nickname);
                _nicknameTextView.Visibility = hasNickname ? ViewStates.Visible : ViewStates.Gone;
                _icpNumberTextView.Visibility = hasNickname ? ViewStates.Gone : ViewStates.Visible;
                _addressTextView.Visibility = hasNickname ? ViewStates.Gone : ViewStates.Visible;
            }
        }

        public string Category
        {
            get { return _category; }
            set
            {
                _category = value;
                // The icon is refreshed on every assignment, so this also needs the image view to
                // exist already.
                SetCategoryIcon();
            }
        }

        private PastBillViewModel[] _pastBillViewModels;
        public PastBillViewModel[] PastBillViewModels 
        { 
            get { return _pastBillViewModels;}
            set
            {
                _pastBillViewModels = value;
                // Clearing the flag lets a new bill array redraw the graph, even if one has
                // already been drawn.
                _hasViewDidAppearedOnce = false;
                if (DidBecomeVisible)
                    SetUpPastBillsGraphAndAnimate();
                else
                    _hasViewDidAppearedOnce = false;
            }
        }

        private string _creditTitle;
        public string CreditTitle
        { 
            get { return _creditTitle; }
            // The value is only read while the graph is built, so changing it later doesn't update
            // labels already shown.
            set { _creditTitle = value; }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = inflater.Inflate(Droid.Resource.Layout.fragment_past_bills_paged_view, container, false);
            _hasViewDidAppearedOnce = false;

            var yourUsageTitleTextView = view.FindViewById<TextView>(Droid.Resource.Id.your_usage_title_text_view);
            _icpNumberTextView = view.FindViewById<TextView>(Droid.Resource.Id.icp_number_text_view);
            _nicknameTextView = view.FindViewById<TextView>(Droid.Resource.Id.nickname_text_view);
            _addressTextView = view.FindViewById<TextView>(Droid.Resource.Id.icp_address_text_view);            
            var pastBillTitleTextView = view.FindViewById<TextView>(Droid.Resource.Id.past_bill_title_text_view);
            var actualReadingTextView = view.FindViewById<TextView>(Droid.Resource.Id.actual_reading_text_view);
            var estimateReadingTextView = view.FindViewById<TextView>(Droid.Resource.Id.estimate_reading_text_view);
            _icpIconImageView = view.FindViewById<ImageView>(Droid.Resource.Id.icp_icon_image_view);

            var estimateImageView = view.FindViewById<PastBillEstimateRoundedRect>(Droid.Resource.Id.month_six_estimate_rounded_rect);
            // This instance found from the root has all corners rounded; the per-bar lookups in
            // the graph setup set it to false for each month.
            estimateImageView.RoundAllCorners =  true;

            _monthOneView = view.FindViewById<LinearLayout>(Droid.Resource.Id.month_one_linear_layout);
            _monthTwoView = view.FindViewById<LinearLayout>(Droid.Resource.Id.month_two_linear_layout);
            _monthThreeView = view.FindViewById<LinearLayout>(Droid.Resource.Id.month_three_linear_layout);
            _monthFourView = view.FindViewById<LinearLayout>(Droid.Resource.Id.month_four_linear_layout);
            _monthFiveView = view.FindViewById<LinearLayout>(Droid.Resource.Id.month_five_linear_layout);
            _monthSixView = view.FindViewById<LinearLayout>(Droid.Resource.Id.month_six_linear_layout);
            // The order here sets which bill goes to which month slot in the graph setup.
            _barGraphViews = new LinearLayout[]{_monthOneView, _monthTwoView, _monthThreeView, _monthFourView, _monthFiveView, _monthSixView};

            _lightTypeface = Typeface.CreateFromAsset(Activity.Assets, FontHelper.LightFontFile);

            _icpNumberTextView.Typeface = _lightTypeface;
            yourUsageTitleTextView.Typeface = _lightTypeface;
            pastBillTitleTextView.Typeface = _lightTypeface;
            actualReadingTextView.Typeface = _lightTypeface;
            estimateReadingTextView.Typeface = _lightTypeface;

            _nicknameTextView.Typeface = _lightTypeface;
            _addressTextView.Typeface = _lightTypeface;

            _icpNumberTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
            _addressTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
            yourUsageTitleTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
            pastBillTitleTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
            actualReadingTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
            estimateReadingTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
            _nicknameTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));

            // All view fields are assigned above before Apply, because applying pushes current
            // values into setters that touch these views.
            var bindingSet = this.CreateBindingSet<BasePastBillPagedView, BasePastBillPagedViewModel>();
            bindingSet.Bind(_icpNumberTextView).To(vm => vm.IcpNumber);
            bindingSet.Bind(_addressTextView).To(vm => vm.Address);
            bindingSet.Bind(yourUsageTitleTextView).To(vm => vm.Title);
            bindingSet.Bind(pastBillTitleTextView).To(vm => vm.PastBillsTitle);
            bindingSet.Bind(actualReadingTextView).To(vm => vm.ActualReadingTitle);
            bindingSet.Bind(estimateReadingTextView).To(vm => vm.EstimateReadingTitle);
            bindingSet.Bind(this).For(v => v.Category).To(vm => vm.Category);
            bindingSet.Bind(this).For(v => v.Nickname).To(vm => vm.Nickname);
            bindingSet.Bind(this).For(v => v.PastBillViewModels).To(vm => vm.PastBills);
            bindingSet.Bind(this).For(v => v.CreditTitle).To(vm => vm.CreditTitle);
            bindingSet.Apply();



            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The listener is what sets _onViewLaidOut and first lets the graph be drawn once real
            // sizes are known.
            view.ViewTreeObserver.AddOnGlobalLayoutListener(this);
        }

        public void OnGlobalLayout()
        {
            _onViewLaidOut = true;
            // This fires on every layout pass, but after the first successful draw the one-shot
            // flag makes later calls return at once.
            SetUpPastBillsGraphAndAnimate();
        }

        public override void ViewDidAppear()
        {
            SetUpPastBillsGraphAndAnimate();
        }

        protected void SetCategoryIcon()
        {
            // A null or unrecognised category falls through to the generic icon, the same as
            // Generic.
            switch (Category)
            {
                case CategoryConstants.House:
                    _icpIconImageView.SetImageResource(Droid.Resource.Drawable.icon_results_house);
                    break;
                case CategoryConstants.Pump:
                    _icpIconImageView.SetImageResource(Droid.Resource.Drawable.icon_results_pump);
                    break;
                case CategoryConstants.Shed:
                    _icpIconImageView.SetImageResource(Droid.Resource.Drawable.icon_results_shed);
                    break;
                case CategoryConstants.Commercial:
                    _icpIconImageView.SetImageResource(Droid.Resource.Drawable.icon_results_commercial);
                    break;
                case CategoryConstants.Generic:
                    _icpIconImageView.SetImageResource(Droid.Resource.Drawable.icon_results_generic);
                    break;
                default:
                    _icpIconImageView.SetImageResource(Droid.Resource.Drawable.icon_results_generic);
                    break;
            }
        }

        private void SetUpPastBillsGraphAndAnimate()
        {
            // The draw stops early if it has already run for these bills, if there is no data, if
            // no layout has happened yet, or if the view is detached from its Activity.
            if (_hasViewDidAppearedOnce || 
                PastBillViewModels == null ||
                !_onViewLaidOut ||
                Activity == null)
            {
                return;
            }

            var animations = new List<Animation>();
            const int animationDuration = 300;
            var pastBillGraphBars = new List<PastBillGraphBar>();

            // Each branch below adds exactly one animation and one bar, so the two lists stay
            // index-aligned for the start loop.
            for (int i = 0; i < PastBillViewModels.Length; ++i)
            {
                // Throws if more than six bills are supplied, since only six month layouts exist.
                var barGraph = _barGraphViews[i];
                var viewModel = PastBillViewModels[i];

                var amountTextView = barGraph.FindViewById<TextView>(Droid.Resource.Id.bar_jump_amount_text_view);
                var isEstimateTextView = barGraph.FindViewById<TextView>(Droid.Resource.Id.is_estimate_text_view);
                var creditTextView = barGraph.FindViewById<TextView>(Droid.Resource.Id.credit_text_view);
                var opaqueSelectedView = barGraph.FindViewById<View>(Droid.Resource.Id.opaque_selected_view);
                var visiblePastBillGraphBar = barGraph.FindViewById<PastBillGraphBar>(Droid.Resource.Id.year_previous_bar);
                var barLayout = barGraph.FindViewById<RelativeLayout>(Droid.Resource.Id.bar_jump_relative_layout);
                var estimatePastBillGraphBar = barGraph.FindViewById<PastBillGraphBar>(Droid.Resource.Id.last_month_bar);
                var estimateImageView = barGraph.FindViewById<PastBillEstimateRoundedRect>(Droid.Resource.Id.month_six_estimate_rounded_rect);
                estimateImageView.RoundAllCorners =  false;

                amountTextView.Text = viewModel.Amount;
                isEstimateTextView.Text = viewModel.Date;
                // Both labels start hidden, so they can appear only after their bar finishes
                // growing.
                creditTextView.Visibility = ViewStates.Invisible;
                amountTextView.Visibility = ViewStates.Invisible;
                creditTextView.Text = CreditTitle;

                var regularTypeface = Typeface.CreateFromAsset(Activity.Assets, FontHelper.RegularFontFile);
                amountTextView.Typeface = regularTypeface;
                isEstimateTextView.Typeface = _lightTypeface;
                creditTextView.Typeface = _lightTypeface;

                amountTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
                isEstimateTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
                creditTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
                opaqueSelectedView.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.SemiTransparentDefaultColor));

                // A NaN, zero or negative share draws no growth animation: the bar is pinned to a
                // 5dp stub, and only the amount label fades in.
                if (Double.IsNaN(viewModel.Percentage) || viewModel.Percentage <= 0)
                {
                    var layoutParams = (LinearLayout.LayoutParams) barLayout.LayoutParameters;
                    layoutParams.Weight = 0;
                    // Converts 5dp to pixels; at a density of 2.0 this gives 10 px.
                    layoutParams.Height = (int) (5 * (Resources.DisplayMetrics.Density));
                    amountTextView.Visibility = ViewStates.Visible;
                    // The label is made visible at zero opacity, so the alpha animation can fade
                    // it in from transparent.
                    amountTextView.Alpha = 0f;

                    var alphaAnimation = new ViewAlphaAnimation(amountTextView, true)
                    {
                        Duration = animationDuration
                    };
                    animations.Add(alphaAnimation);
                    pastBillGraphBars.Add(visiblePastBillGraphBar);
                }
                else
                {
                    //Animate graph
                    var barGraphHeight = barLayout.Height;
                    var layoutParams = (LinearLayout.LayoutParams)barLayout.LayoutParameters;
                    // The share scales the full bar area, e.g. a 400 px area at 0.25 gives 100 px.
                    int endingHeight = (int)(barGraphHeight * viewModel.Percentage);
                    // Weight 0 stops the LinearLayout from sharing space by weight, so the fixed
                    // pixel height set here takes effect.
                    layoutParams.Weight = 0;
                    layoutParams.Height = endingHeight;

                    if (viewModel.IsCredit)
                    {
                        // Credit bars get a 12dp minimum so a tiny credit stays visible; at
                        // density 3.0 a 0.05 share of 400 px (20 px) is raised to 36 px.
                        endingHeight = Math.Max(endingHeight, (int)(12 * (Resources.DisplayMetrics.Density)));
                        layoutParams.Height = endingHeight;
                        visiblePastBillGraphBar.BarType = BarType.Empty;
                    }
                    else if ( viewModel.ReadType == PastBillReadType.ActualMeterRead )
                    {
                        visiblePastBillGraphBar.BarType = BarType.Solid;
                    }
                    else
                    {
                        // Bills that are neither credits nor actual meter reads are treated as
                        // estimates: they switch to the separate estimate bar, drawn striped, and
                        // show its rounded rectangle.
                        estimateImageView.Visibility = ViewStates.Visible;
                        visiblePastBillGraphBar = estimatePastBillGraphBar;
                        visiblePastBillGraphBar.BarType = BarType.Striped;
                    }

                    var verticalAnimation = new VerticalAnimation(visiblePastBillGraphBar, endingHeight)
                        {
                            Duration = animationDuration
                        };
                    // The command given to the listener shows the amount and, only for credits,
                    // the credit label.
                    verticalAnimation.SetAnimationListener(new AnimationListener(new MvxCommand(() =>
                        {
                            creditTextView.Visibility = viewModel.IsCredit ? ViewStates.Visible : ViewStates.Invisible;
                            amountTextView.Visibility = ViewStates.Visible;
                        })));
                    animations.Add(verticalAnimation);
                    pastBillGraphBars.Add(visiblePastBillGraphBar);
                }
            }

            for (int i = 0; i < PastBillViewModels.Length; ++i)
            {
                var animation = animations[i];
                if (i > 0)
                    animation.StartOffset = (i * animationDuration) - 100;
                var pastBillGraphBar = pastBillGraphBars[i];
                pastBillGraphBar.StartAnimation(animation);
            }

            // Set only after every animation has started, so an early return above leaves the
            // graph free to be drawn on a later attempt.
            _hasViewDidAppearedOnce = true;
        }
    }
    /// <summary>
    /// Registers the class under a fixed Java name so Android can refer to it by that name.
    /// </summary>
    [global::Android.Runtime.Register ("ReticulatedGasPagedView")]
    public class ReticulatedGasPagedView : BasePastBillPagedView
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            // Relies on the base layout having already been inflated and bound; only the unit icon
            // differs from the base card.
            var gasSymbolTextView = view.FindViewById<ImageView>(Droid.Resource.Id.gas_symbol_text_view);
            gasSymbolTextView.SetImageResource(Droid.Resource.Drawable.icon_grow_gas);
            return view;
        }
    }
}
