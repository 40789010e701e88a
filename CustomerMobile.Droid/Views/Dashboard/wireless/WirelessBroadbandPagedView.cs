/*
 * Shows one page of a wireless broadband data-usage dashboard, with a half-arch gauge for plan
 * data, a progress bar for top-up data, and buttons for top-up, change plan and summary.
 * OnCreateView inflates the layout, styles its text, stores the views it changes later, and binds
 * view-model values to this class's own properties. Each property setter applies its value
 * straight to those views, so the bindings must be applied only after every field is assigned. The
 * two gauges animate on the first ViewDidAppear, or again when a bound percentage changes while
 * the page is visible. The _hasViewDidAppearedOnce flag, shared by the setters and ViewDidAppear,
 * decides whether an appearance replays them.
 */
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.ViewModels.Dashboard.Wireless;
using CustomerMobile.Droid.Animations;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using Android.Views.Animations;

namespace CustomerMobile.Droid.Views.Dashboard.wireless
{
    /// <summary>
    /// The attribute registers the class under its own name for the Android Java side.
    /// </summary>
    [Register(nameof(WirelessBroadbandPagedView))]
    public class WirelessBroadbandPagedView : BasePagedView
    {
        /// <summary>
        /// Setting this rearranges the view through DisplayEndlessUI, so the view fields must
        /// already be assigned when the binding first pushes a value.
        /// </summary>
        public bool IsEndless
        {
            get => _isEndless;
            set
            {
                _isEndless = value;
                DisplayEndlessUI();
            }
        }

        /// <summary>
        /// Recomputes ShouldUpdateButtonLayout from both hide flags, so the button row weight
        /// depends on whichever of the two was set last together with the other's current value.
        /// </summary>
        public bool ShouldHideTopUpButton
        {
            get => _shouldHideTopUpButton;
            set
            {
                _shouldHideTopUpButton = value;
                ShouldUpdateButtonLayout = ShouldHideChangePlanButton || ShouldHideTopUpButton;
            }
        }

        public bool ShouldHideChangePlanButton
        {
            get => _shouldHideChangePlanButton;
            set
            {
                _shouldHideChangePlanButton = value;
                ShouldUpdateButtonLayout = ShouldHideChangePlanButton || ShouldHideTopUpButton;
            }
        }

        /// <summary>
        /// When either button is hidden, each support view gets weight 0.5 so they fill the freed
        /// space. When both buttons show, both weights return to 0.
        /// </summary>
        public bool ShouldUpdateButtonLayout
        {
            get => _shouldUpdateButtonLayout;
            set
            {
                _shouldUpdateButtonLayout = value;

                if (ShouldUpdateButtonLayout)
                {
                    UpdateSupportButtonWeight(0.5f);
                }
                else
                {
                    UpdateSupportButtonWeight(0);
                }
            }
        }

        /// <summary>
        /// Hides or shows the whole top-up section. The icon layout margins are changed only when
        /// the section is hidden.
        /// </summary>
        public bool ShouldHideTopUp
        {
            get => _shouldHideTopUp;
            set
            {
                _shouldHideTopUp = value;
                _topupLinearLayout.Visibility = ShouldHideTopUp ? ViewStates.Gone : ViewStates.Visible;

                if (ShouldHideTopUp)
                {
                    UpdateIconLayoutMargin();
                }
            }
        }

        /// <summary>
        /// An unavailable top-up still shows its button, but at half opacity and with the alert
        /// icon visible.
        /// </summary>
        public bool IsTopUpAvailable
        {
            get => _isTopUpAvailable;
            set
            {
                _isTopUpAvailable = value;
                _topUpButton.Alpha = IsTopUpAvailable ? 1f : 0.5f;
                _topUpAlertIcon.Visibility = IsTopUpAvailable ? ViewStates.Gone : ViewStates.Visible;
            }
        }

        public bool IsChangePlanAvailable
        {
            get => _isChangePlanAvailable;
            set
            {
                _isChangePlanAvailable = value;
                UpdateChangePlanAvailability();
            }
        }
        /// <summary>
        /// Only stored here. It is read when the arch animation starts, so it must be set before
        /// DataPercentageAvailable to affect that run.
        /// </summary>
        public bool IsUnlimited
        {
            get => _isUnlimited;
            set
            {
                _isUnlimited = value;
            }
        }

        /// <summary>
        /// When the page is visible the arch animates at once. Otherwise the flag is cleared so the
        /// next ViewDidAppear replays the animation with the new value.
        /// </summary>
        public double DataPercentageAvailable
        {
            get => _dataPercentageAvailable;
            set
            {
                _dataPercentageAvailable = value;

                if (DidBecomeVisible)
                {
                    AnimateDataPercentageAvailableGraph();
                    return;
                }
                _hasViewDidAppearedOnce = false;
            }
        }

        /// <summary>
        /// Follows the same rule as DataPercentageAvailable, but for the top-up progress bar.
        /// </summary>
        public float TopUpDataPercentageAvailable
        {
            get => _topUpDataPercentageAvailable;
            set
            {
                _topUpDataPercentageAvailable = value;

                if (DidBecomeVisible)
                {
                    AnimateTopUpDataProgressBar();
                    return;
                }
                _hasViewDidAppearedOnce = false;
            }
        }

        /// <summary>
        /// Smallest screen width in dp, read once in OnCreateView and used by
        /// UpdateIconLayoutMargin.
        /// </summary>
        private int smallestWidth;
        /// <summary>
        /// Guards ViewDidAppear so the animations run once per appearance cycle. The percentage
        /// setters reset it when they change while the page is hidden.
        /// </summary>
        private bool _hasViewDidAppearedOnce;
        private Button _topUpButton;
        private Button _changePlanButton;
        private View _supportView1;
        private View _supportView2;
        private Button _viewSummaryButton;
        private HalfArch _semiTransparentArch;
        private HalfArch _drawingArch;
        private ImageView _topUpAlertIcon;
        private ProgressBar _progressBar;
        private LinearLayout _topupLinearLayout;
        private LinearLayout _topupIconLayout;
        private TextView _topupExpiresDateTextView;
        private LinearLayout _topUpAvailableTextLinearLayout;
        /// <summary>
        /// Full sweep of the half arch. A fraction of 1 maps to 180 and 0.25 maps to 45.
        /// </summary>
        private int _archMaxValue = 180;
        private bool _isEndless;
        private bool _shouldHideTopUpButton;
        private bool _shouldHideChangePlanButton;
        private bool _shouldUpdateButtonLayout;
        private bool _shouldHideTopUp;
        private bool _isTopUpAvailable;
        private bool _isChangePlanAvailable;
        private bool _isUnlimited;
        private double _dataPercentageAvailable;
        private float _topUpDataPercentageAvailable;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
            Bundle savedInstanceState)
        {
            // The base result is discarded. Only the inflated layout below is returned.
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = inflater.Inflate(Resource.Layout.WirelessBroadbandPagedView, container, false);

            // Captured here so later layout decisions don't need the Resources object again.
            smallestWidth = Resources.Configuration.SmallestScreenWidthDp;

            var lightFont = Typeface.CreateFromAsset(Activity.Assets, FontHelper.LightFontFile);
            var colorText = CoreColorConverter.GetColor(ColorConstants.DefaultText);

            var deviceImageView = view.FindViewById<ImageView>(Resource.Id.deviceImageView);
            deviceImageView.SetImageResource(Resource.Drawable.reservation_request_huawei_b310);

            var productName = view.FindViewById<TextView>(Resource.Id.wirelessBroadbandPackageTitleTextView);
            productName.SetTextColor(colorText);
            productName.Typeface = lightFont;

            var dataUsedTextView = view.FindViewById<TextView>(Resource.Id.dataRemainingTextView);
            dataUsedTextView.SetTextColor(colorText);
            dataUsedTextView.Typeface = lightFont;

            var dataAvailableTextView = view.FindViewById<TextView>(Resource.Id.totalDataTextView);
            dataAvailableTextView.SetTextColor(colorText);
            dataAvailableTextView.Typeface = lightFont;

            var dataAvailableUnitTextView = view.FindViewById<TextView>(Resource.Id.dataRemainingUnitTextView);
            dataAvailableUnitTextView.SetTextColor(colorText);
            dataAvailableUnitTextView.Typeface = lightFont;

            var dataBillingCycleTextView = view.FindViewById<TextView>(Resource.Id.dataRemainingBillingCycleTextView);
            dataBillingCycleTextView.SetTextColor(colorText);
            dataBillingCycleTextView.Typeface = lightFont;

            var smallDataLeftTextView = view.FindViewById<TextView>(Resource.Id.smallDataLeftTextView);
            smallDataLeftTextView.SetTextColor(colorText);
            smallDataLeftTextView.Typeface = lightFont;

            var topUpAvailableTextView = view.FindViewById<TextView>(Resource.Id.topUpAvailableTextView);
            topUpAvailableTextView.SetTextColor(colorText);
            topUpAvailableTextView.Typeface = lightFont;

            _topupExpiresDateTextView = view.FindViewById<TextView>(Resource.Id.topupExpiresDateTextView);
            _topupExpiresDateTextView.SetTextColor(colorText);
            _topupExpiresDateTextView.Typeface = lightFont;

            var topUpResetDateTextView = view.FindViewById<TextView>(Resource.Id.topUpResetDateTextView);
            topUpResetDateTextView.SetTextColor(colorText);
            topUpResetDateTextView.Typeface = lightFont;

            _topupLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.topupLinearLayout);
            _topupIconLayout = view.FindViewById<LinearLayout>(Resource.Id.topupIconLayout);
            _topUpAvailableTextLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.topUpAvailableTextLinearLayout);

            _topUpAlertIcon = view.FindViewById<ImageView>(Resource.Id.topUpAlertIcon);
            _topUpButton = view.FindViewById<Button>(Resource.Id.topUpButton);
            _topUpButton.SetTextColor(colorText);
            _topUpButton.Typeface = lightFont;

            _changePlanButton = view.FindViewById<Button>(Resource.Id.changePlanButton);
            _changePlanButton.SetTextColor(colorText);
            _changePlanButton.Typeface = lightFont;

            _viewSummaryButton = view.FindViewById<Button>(Resource.Id.viewSummaryButton);
            _viewSummaryButton.SetTextColor(colorText);
            _viewSummaryButton.Typeface = lightFont;

            _supportView1 = view.FindViewById<View>(Resource.Id.supportView1);
            _supportView2 = view.FindViewById<View>(Resource.Id.supportView2);

            // The gray background arch is filled to the full 180 by a zero-duration animation, so
            // it shows complete at once without a visible sweep.
            var semiTransparentArch = view.FindViewById<HalfArch>(Resource.Id.semiTransparentArch); // Arch's backside gray colored bg
            semiTransparentArch.Color = CoreColorConverter.GetColor(ColorConstants.SemiTransparentCircle);
            var semiTransparentArchAnimation = new HalfArchAnimation(semiTransparentArch, _archMaxValue);
            semiTransparentArchAnimation.Duration = 0;
            semiTransparentArch.StartAnimation(semiTransparentArchAnimation);

            _drawingArch = view.FindViewById<HalfArch>(Resource.Id.drawingArch); // animated arch
            // This id is the same one looked up just above, so this field refers to the same
            // background arch that was filled at full value. The unlimited-plan animation reuses
            // it.
            _semiTransparentArch = view.FindViewById<HalfArch>(Resource.Id.semiTransparentArch); // animated arch

            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.topupProgressBar);

            // The setters of this class's properties touch the views found above. Building and
            // applying the set only at this point means the initial values pushed by Apply find
            // every field assigned.
            var set = this.CreateBindingSet<WirelessBroadbandPagedView, WirelessBroadbandPagedViewModel>();
            set.Bind(productName)
                .To(vm => vm.ProductName);
            set.Bind(dataUsedTextView)
                .To(vm => vm.DataUsedText);
            set.Bind(dataAvailableUnitTextView)
                .To(vm => vm.DataCapText);
            set.Bind(dataAvailableTextView)
                .To(vm => vm.DataUsedUnit);
            set.Bind(dataBillingCycleTextView)
                .To(vm => vm.DataResetDate);
            // Binding to this fragment's own properties makes the setters run, so value changes
            // trigger layout and animation logic and not just text updates.
            set.Bind(this)
                .For(v => v.DataPercentageAvailable)
                .To(vm => vm.DataPercentageAvailable);
            set.Bind(this)
                .For(v => v.TopUpDataPercentageAvailable)
                .To(vm => vm.TopUpDataPercentageAvailable);
            set.Bind(smallDataLeftTextView)
                .To(vm => vm.CurrentTopUpInfoText);
            set.Bind(topUpAvailableTextView)
                .To(vm => vm.TopUpUsedDataText);
            set.Bind(_topupExpiresDateTextView)
                .To(vm => vm.TopUpExpiryDateText);
            set.Bind(this)
               .For(v => v.IsEndless)
               .To(vm => vm.IsEndless);
            set.Bind(this)
               .For(v => v.IsTopUpAvailable)
               .To(vm => vm.IsTopUpAvailable);
            set.Bind(this)
               .For(v => v.IsUnlimited)
               .To(vm => vm.IsUnlimited);
            set.Bind(this)
               .For(v => v.IsChangePlanAvailable)
               .To(vm => vm.IsChangePlanAvailable);
            set.Bind(this)
               .For(v => v.ShouldHideTopUp)
               .To(vm => vm.ShouldHideTopUp);
            set.Bind(topUpResetDateTextView)
                .To(vm => vm.NextAvailableTopUpDate);
            set.Bind(_topUpButton)
                .For(v => v.Text)
                .To(vm => vm.TopUpButtonText);
            set.Bind(_topUpButton)
                .To(vm => vm.TopUpButtonCommand);
            set.Bind(_changePlanButton)
                .For(v => v.Text)
                .To(vm => vm.ChangePlanButtonText);
            set.Bind(_changePlanButton)
                .To(vm => vm.ChangePlanButtonCommand);
            set.Bind(_viewSummaryButton)
                .For(v => v.Text)
                .To(vm => vm.ViewSummaryButtonText);
            set.Bind(_viewSummaryButton)
                .To(vm => vm.ViewSummaryButtonCommand);
            // Apply pushes current view-model values into the targets, which runs every bound
            // setter once.
            set.Apply();

            return view;
        }

        /// <summary>
        /// Called when the page becomes visible. After the first call, it does nothing until a
        /// percentage setter clears the flag while the page is hidden.
        /// </summary>
        public override void ViewDidAppear()
        {
            if (_hasViewDidAppearedOnce) return;
            _hasViewDidAppearedOnce = true;

            AnimateTopUpDataProgressBar();

            // The progress bar is animated without a null check, but the arch animation is skipped
            // if the drawing arch was never found.
            if (_drawingArch != null)
            {
                AnimateDataPercentageAvailableGraph();
            }
        }

        /// <summary>
        /// The visibility changes are paired with the ShouldHideTopUpButton flag so the button row
        /// is reweighted to match. For example, an endless plan hides the top-up button and sets
        /// the support weights to 0.5.
        /// </summary>
        private void DisplayEndlessUI()
        {
            if (IsEndless)
            {
                _topUpButton.Visibility = ViewStates.Gone;
                ShouldHideTopUpButton = true;
                _topUpAvailableTextLinearLayout.Visibility = ViewStates.Gone;
                _viewSummaryButton.Visibility = ViewStates.Gone;
                _topupExpiresDateTextView.Visibility = ViewStates.Gone;
            }
            else
            {
                _topUpButton.Visibility = ViewStates.Visible;
                ShouldHideTopUpButton = false;
                _topUpAvailableTextLinearLayout.Visibility = ViewStates.Visible;
                _viewSummaryButton.Visibility = ViewStates.Visible;
                _topupExpiresDateTextView.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Runs only on screens whose smallest width is at least 360 dp. Narrower screens keep the
        /// layout's own margins.
        /// </summary>
        private void UpdateIconLayoutMargin()
        {
            if (smallestWidth >= 360)
            {
                // This replaces the icon layout's parameters with ConstraintLayout ones.
                // SetMargins and SetPadding take raw pixel values, not dp.
                var layoutParams = new ConstraintLayout.LayoutParams(ConstraintLayout.LayoutParams.MatchParent, ConstraintLayout.LayoutParams.WrapContent);
                layoutParams.SetMargins(0, 30, 0, 50);
                layoutParams.Orientation = LinearLayout.Vertical;
                _topupIconLayout.LayoutParameters = layoutParams;
                _topupIconLayout.SetPadding(0, 50, 0, 120);
            }
        }

        /// <summary>
        /// The casts assume both support views sit inside LinearLayouts. Assigning LayoutParameters
        /// back makes the new weight take effect in the layout.
        /// </summary>
        private void UpdateSupportButtonWeight(float weight)
        {
            // Both views get the same weight, so the space split between them stays symmetric.
            var supportView1Params = (LinearLayout.LayoutParams)_supportView1.LayoutParameters;
            supportView1Params.Weight = weight;
            _supportView1.LayoutParameters = supportView1Params;

            var supportView2Params = (LinearLayout.LayoutParams)_supportView2.LayoutParameters;
            supportView2Params.Weight = weight;
            _supportView2.LayoutParameters = supportView2Params;
        }

        /// <summary>
        /// Keeps the button's visibility and ShouldHideChangePlanButton in step, so the
        /// support-view weights follow change-plan availability.
        /// </summary>
        private void UpdateChangePlanAvailability()
        {
            if (IsChangePlanAvailable)
            {
                _changePlanButton.Visibility = ViewStates.Visible;
                ShouldHideChangePlanButton = false;
            }
            else
            {
                ShouldHideChangePlanButton = true;
                _changePlanButton.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// The bar always animates from 0 to the value times 100. For example, 0.4 animates to 40
        /// over 1000 ms.
        /// </summary>
        private void AnimateTopUpDataProgressBar()
        {
            long animationDuration = 1000;
            var animation = new ProgressBarAnimation(_progressBar, 0, TopUpDataPercentageAvailable * 100);
            animation.Duration = animationDuration;
            _progressBar.StartAnimation(animation);
        }


        /// <summary>
        /// Sweeps the white arch from its start to the data fraction times 180. For example, 0.5
        /// ends at 90 after 1000 ms.
        /// </summary>
        private void AnimateDataPercentageAvailableGraph()
        {
            int animationDuration = 1000;
            var animation = new HalfArchAnimation(_drawingArch, (float)_dataPercentageAvailable * _archMaxValue);
            animation.Duration = animationDuration;
            _drawingArch.Color = Color.White;

            // For unlimited plans, the background arch is first redrawn to full 180 in its usual
            // color. The command handed to its AnimationListener starts the white arch, so the
            // white arch's animation is begun from that listener and not started directly here.
            if (IsUnlimited)
            {
                var animation2 = new HalfArchAnimation(_semiTransparentArch, _archMaxValue);
                animation2.Duration = animationDuration;
                _semiTransparentArch.Color = CoreColorConverter.GetColor(ColorConstants.SemiTransparentCircle);
                animation2.SetAnimationListener(new AnimationListener(new MvxCommand(() =>
                {
                    _drawingArch.StartAnimation(animation);
                })));
                _semiTransparentArch.StartAnimation(animation2);
            }
            else
            {
                // Limited plans animate the white arch straight away over the background arch
                // already filled in OnCreateView.
                _drawingArch.StartAnimation(animation);
            }
        }
    }
}
