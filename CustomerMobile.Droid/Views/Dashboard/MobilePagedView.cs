/*
 * Shows a mobile plan's usage on a dashboard page and switches the page into a roaming layout when
 * needed. OnCreateView inflates the layout, styles its text and wires the widgets and this view's
 * own properties to MobilePagedViewModel through one MvvmCross binding set. The bound property
 * setters push each change straight into the widgets. Usage is drawn as an arc by animating a
 * Circle's angle to a share of 360 degrees, either when the page first appears or at once when the
 * percentage changes while the page is visible. In roaming mode the usage widgets are hidden and a
 * Lottie animation plays, and its start callback fades in the roaming title and the view-usage
 * button.
 */
using Android.Animation;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile;
using CustomerMobile.Droid.Animations;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Views.Controls;
using Com.Airbnb.Lottie;
using MvvmCross.Binding.BindingContext;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;

namespace CustomerMobile.Droid.Views.Dashboard
{
    /// <summary>
    /// Register gives the Java-side name under which Xamarin.Android exposes this managed class.
    /// </summary>
    [Register("MobilePagedView")]
    public class MobilePagedView : BasePagedView, Animator.IAnimatorListener
    {
        //Circle Constant
        int _circleMaxValue = 360;

        //Circle Properties
        private bool _hasViewDidAppearedOnce = false;
        /// <summary>
        /// A background ring drawn once at the full 360 degrees, with a semi-transparent colour.
        /// </summary>
        private Circle _startCircle;
        /// <summary>
        /// The white arc whose angle shows the used share. It is re-animated from 0 on every
        /// update.
        /// </summary>
        private Circle _drawingCircle;
        private ImageView _unlimitedIcon;
        private ImageView _dataButton;
        private ImageView _minutesButton;
        private ImageView _textButton;
        private ImageView _roamingIcon;
        private TextView _mobileRoamingTitle;
        private Button _viewUsageButton;
        private Button _managePlanButton;
        private LinearLayout _planUsageLayout;
        private LinearLayout _mobilePlanTypeLinearLayout;
        private TextView _mobilePlanTypeTextView;
        private TextView _mobilePlanCapTextView;
        private TextView _mobilePlanUnitTextView;
        private TextView _mobileDashSeparatorTextView;
        private TextView _mobileEndlessPlanTypeTextView;
        private TextView _mobileEndlessUsageTextView;
        private ImageView _mobilePlanInfoIconImageView;
        private LottieAnimationView _animationView;
        /// <summary>
        /// The usage type currently selected. It decides which icons are red, whether the unit text
        /// shows, and which padding set SetTopMargin uses.
        /// </summary>
        private MobileControlType _mobileControl;

        /// <summary>
        /// These backing fields hold the last bound values. SetRoamingView reads the show flags so
        /// that leaving roaming restores what the view model asked for.
        /// </summary>
        private bool _isUnlimited = false;
        private bool _shouldShowInfoIcon = false;
        private bool _shouldShowDashSeparator = false;
        private bool _shouldShowEndlessPlanTypeText = false;
        private bool _shouldShowEndlessUsageText = false;
        private float _percentageUsed = 0.0f;
        private bool _isRoaming = false;
        private bool _shouldAddTopMargin = false;
        private bool _isEndlessData = false;

        /// <summary>
        /// Setting this re-skins the three usage-type buttons through SetButtonState.
        /// </summary>
        public MobileControlType MobileControl
        {
            get => _mobileControl;
            set
            {
                _mobileControl = value;
                SetButtonState();
            }
        }

        public bool IsUnlimited
        {
            get => _isUnlimited;
            set
            {
                _isUnlimited = value;
                // Invisible, not Gone, so the icon keeps its space in the layout when it is
                // hidden.
                _unlimitedIcon.Visibility = value ? ViewStates.Visible : ViewStates.Invisible;
            }
        }

        public bool ShouldShowInfoIcon
        {
            get => _shouldShowInfoIcon;
            set
            {
                _shouldShowInfoIcon = value;
                // Gone collapses the space, so neighbouring views close up when the info icon is
                // hidden.
                _mobilePlanInfoIconImageView.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        public bool ShouldShowDashSeparator
        {
            get => _shouldShowDashSeparator;
            set
            {
                _shouldShowDashSeparator = value;
                _mobileDashSeparatorTextView.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        public bool ShouldShowEndlessPlanTypeText
        {
            get => _shouldShowEndlessPlanTypeText;
            set
            {
                _shouldShowEndlessPlanTypeText = value;
                _mobileEndlessPlanTypeTextView.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        public bool ShouldShowEndlessUsageText
        {
            get => _shouldShowEndlessUsageText;
            set
            {
                _shouldShowEndlessUsageText = value;
                _mobileEndlessUsageTextView.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        /// <summary>
        /// The value is treated as a fraction of the ring, so 0.4 draws 0.4 × 360 = 144 degrees.
        /// </summary>
        public float PercentageUsed
        {
            get => _percentageUsed;
            set
            {
                _percentageUsed = value;

                // DidBecomeVisible comes from the base view. When it is true the arc is redrawn
                // now; otherwise drawing waits for ViewDidAppear.
                if (DidBecomeVisible)
                {
                    AnimateDataPercentageAvailableGraph();
                }
                else
                {
                    _hasViewDidAppearedOnce = false;
                }
            }
        }

        public bool IsRoaming
        {
            get => _isRoaming;
            set
            {
                // The field is stored before SetRoamingView runs, because that method reads
                // IsRoaming.
                _isRoaming = value;
                SetRoamingView();
            }
        }

        public bool ShouldAddTopMargin
        {
            get => _shouldAddTopMargin;
            set
            {
                _shouldAddTopMargin = value;
                // Always applies the data-mode padding set. SetButtonState applies the padding for
                // the current control type whenever MobileControl changes.
                SetTopMargin();
            }
        }

        /// <summary>
        /// Only stored; setting it changes no widget here.
        /// </summary>
        public bool IsEndlessData
        {
            get => _isEndlessData;
            set => _isEndlessData = value;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base result is discarded; this method inflates and returns its own layout.
            base.OnCreateView(inflater, container, savedInstanceState);

            // attachToRoot is false because the returned view is handed back to the fragment host,
            // which attaches it.
            var view = inflater.Inflate(Resource.Layout.view_dashboard_product_mobile, container, false);

            // Typefaces are loaded from the app assets on each view creation and shared by the
            // text widgets below.
            Typeface lightTypefaceStyle = Typeface.CreateFromAsset(Activity.Assets, FontHelper.LightFontFile);
            Typeface regularTypefaceStyle = Typeface.CreateFromAsset(Activity.Assets, FontHelper.RegularFontFile);
            Typeface mediumTypefaceStyle = Typeface.CreateFromAsset(Activity.Assets, FontHelper.MediumFontFile);
            Color mobileColor = CoreColorConverter.GetColor(ColorConstants.DefaultText);

            _dataButton = view.FindViewById<ImageView>(Resource.Id.mobileDataButton);
            // The starting icons (data red, minutes and text white) match the Data case of
            // SetButtonState before any binding arrives.
            _dataButton.SetImageResource(Resource.Drawable.ic_usage_type_data_red);

            TextView planTitleTextView = view.FindViewById<TextView>(Resource.Id.mobilePlanTitleTextView);
            planTitleTextView.SetTextColor(mobileColor);
            planTitleTextView.Typeface = lightTypefaceStyle;

            TextView capTextView = view.FindViewById<TextView>(Resource.Id.mobilePlanUsedTextView);
            capTextView.SetTextColor(mobileColor);
            capTextView.Typeface = lightTypefaceStyle;

            _mobileDashSeparatorTextView = view.FindViewById<TextView>(Resource.Id.mobileDashSeparatorTextView);
            _mobileDashSeparatorTextView.SetTextColor(mobileColor);
            _mobileDashSeparatorTextView.Typeface = lightTypefaceStyle;

            _mobileEndlessPlanTypeTextView = view.FindViewById<TextView>(Resource.Id.mobileEndlessPlanTypeTextView);
            _mobileEndlessPlanTypeTextView.SetTextColor(mobileColor);
            _mobileEndlessPlanTypeTextView.Typeface = lightTypefaceStyle;

            _mobileEndlessUsageTextView = view.FindViewById<TextView>(Resource.Id.mobileEndlessUsageTextView);
            _mobileEndlessUsageTextView.SetTextColor(mobileColor);
            _mobileEndlessUsageTextView.Typeface = lightTypefaceStyle;

            _mobilePlanUnitTextView = view.FindViewById<TextView>(Resource.Id.mobileUsageUnitTextView);
            _mobilePlanUnitTextView.SetTextColor(mobileColor);
            _mobilePlanUnitTextView.Typeface = lightTypefaceStyle;

            _mobilePlanTypeTextView = view.FindViewById<TextView>(Resource.Id.mobileUsageTypeTextView);
            _mobilePlanTypeTextView.SetTextColor(mobileColor);
            _mobilePlanTypeTextView.Typeface = mediumTypefaceStyle;

            _mobilePlanInfoIconImageView = view.FindViewById<ImageView>(Resource.Id.mobilePlanInfoIconImageView);

            _mobilePlanCapTextView = view.FindViewById<TextView>(Resource.Id.mobilePlanFromTextView);
            _mobilePlanCapTextView.SetTextColor(mobileColor);
            _mobilePlanCapTextView.Typeface = lightTypefaceStyle;

            _planUsageLayout = view.FindViewById<LinearLayout>(Resource.Id.planUsageLayout);
            _mobilePlanTypeLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.mobilePlanTypeLinearLayout);

            _unlimitedIcon = view.FindViewById<ImageView>(Resource.Id.mobileUnlimitedIconImageView);
            _unlimitedIcon.SetImageResource(Resource.Drawable.ic_usage_unlimited_red);

            _minutesButton = view.FindViewById<ImageView>(Resource.Id.mobileMinutesButton);
            _minutesButton.SetImageResource(Resource.Drawable.ic_usage_type_minutes_white);

            _textButton = view.FindViewById<ImageView>(Resource.Id.mobileTextButton);
            _textButton.SetImageResource(Resource.Drawable.ic_usage_type_texting_white);

            _managePlanButton = view.FindViewById<Button>(Resource.Id.managePlanButton);
            _managePlanButton.SetTextColor(mobileColor);
            _managePlanButton.Typeface = regularTypefaceStyle;

            _mobileRoamingTitle = view.FindViewById<TextView>(Resource.Id.mobileRoamingTitleTextView);
            _mobileRoamingTitle.SetTextColor(mobileColor);
            _mobileRoamingTitle.Typeface = mediumTypefaceStyle;

            _roamingIcon = view.FindViewById<ImageView>(Resource.Id.roamingIcon);
            _roamingIcon.SetImageResource(Resource.Drawable.ic_roaming_red);

            _viewUsageButton = view.FindViewById<Button>(Resource.Id.viewUsageButton);
            _viewUsageButton.SetTextColor(mobileColor);
            _viewUsageButton.Typeface = regularTypefaceStyle;

            _startCircle = view.FindViewById<Circle>(Resource.Id.startCircle);
            _startCircle.Color = CoreColorConverter.GetColor(ColorConstants.SemiTransparentCircle);
            // A zero-duration animation draws the full background ring right away.
            _startCircle.StartAnimation(new CircleAngleAnimation(_startCircle, _circleMaxValue) { Duration = 0 });

            _drawingCircle = view.FindViewById<Circle>(Resource.Id.drawingCircle);

            _animationView = view.FindViewById<LottieAnimationView>(Resource.Id.roamingAnimationView);
            // The listener is registered so that OnAnimationStart below can fade in the roaming
            // texts when playback begins.
            _animationView.AddAnimatorListener(this);
            // Loads the animation from the named JSON asset; nothing plays until
            // PlayRoamingAnimation.
            _animationView.SetAnimation("roaming_animation.json");

            // The binding set is built after every field above is assigned, because the bound
            // setters dereference those widgets as soon as values are pushed.
            var set = this.CreateBindingSet<MobilePagedView, MobilePagedViewModel>();
            set.Bind(planTitleTextView).To(vm => vm.MobileNickName);
            set.Bind(_managePlanButton).For(v => v.Text).To(vm => vm.ManageMyPlanButtonTitle);
            // Both this button and the view-usage button are bound to ManagePlanButtonCommand.
            set.Bind(_managePlanButton).To(vm => vm.ManagePlanButtonCommand);
            set.Bind(_mobilePlanTypeTextView).To(vm => vm.UsedTitleText);
            set.Bind(capTextView).To(vm => vm.UsedValueText);
            set.Bind(_mobileDashSeparatorTextView).To(vm => vm.DashSeparatorText);
            set.Bind(_mobileEndlessPlanTypeTextView).To(vm => vm.PlanTypeText);
            set.Bind(_mobileEndlessUsageTextView).To(vm => vm.UsageStatusText);
            set.Bind(_mobilePlanCapTextView).To(vm => vm.UsedFromText);
            set.Bind(_mobilePlanUnitTextView).To(vm => vm.UsedUnitText);
            set.Bind(this).For(v => v.PercentageUsed).To(vm => vm.UsedPercentage);
            set.Bind(this).For(v => v.IsUnlimited).To(vm => vm.IsUnlimited);
            set.Bind(this).For(v => v.ShouldShowInfoIcon).To(vm => vm.ShouldShowSpeedBoostInfoBubble);
            set.Bind(this).For(v => v.ShouldShowDashSeparator).To(vm => vm.ShouldShowDashSeparator);
            set.Bind(this).For(v => v.ShouldShowEndlessPlanTypeText).To(vm => vm.ShouldShowPlanTypeText);
            set.Bind(this).For(v => v.ShouldShowEndlessUsageText).To(vm => vm.ShouldShowUsageStatusText);
            set.Bind(this).For(v => v.IsEndlessData).To(vm => vm.IsEndlessData);
            // Binds the widget's Click event by name to the view-model command.
            set.Bind(_mobilePlanInfoIconImageView).For("Click").To(vm => vm.InfoIconClickedCommand);
            set.Bind(_dataButton).For("Click").To(vm => vm.DataButtonCommand);
            set.Bind(_minutesButton).For("Click").To(vm => vm.MinutesButtonCommand);
            set.Bind(_textButton).For("Click").To(vm => vm.TextButtonCommand);
            set.Bind(this).For(v => v.MobileControl).To(vm => vm.MobileControl);
            set.Bind(_mobileRoamingTitle).To(vm => vm.RoamingTitleText);
            set.Bind(_viewUsageButton).For(v => v.Text).To(vm => vm.ViewUsageText);
            set.Bind(this).For(v => v.IsRoaming).To(vm => vm.IsRoaming);
            set.Bind(_viewUsageButton).To(vm => vm.ManagePlanButtonCommand);
            set.Bind(this).For(v => v.ShouldAddTopMargin).To(vm => vm.ShouldAddTopMargin);
            // Apply activates all bindings and pushes the current view-model values through the
            // property setters.
            set.Apply();

            return view;
        }


        /// <summary>
        /// Does nothing until OnCreateView has found the drawing circle, and in that case the flag
        /// stays false so a later call can still animate. After that it runs once per flag reset:
        /// the Lottie animation when roaming, otherwise the usage arc.
        /// </summary>
        public override void ViewDidAppear()
        {
            if (!_hasViewDidAppearedOnce && _drawingCircle != null)
            {
                _hasViewDidAppearedOnce = true;

                if (_isRoaming)
                {
                    PlayRoamingAnimation();
                }
                else
                {
                    AnimateDataPercentageAvailableGraph();
                }
            }
        }

        private void AnimateDataPercentageAvailableGraph()
        {
            // In roaming mode the arc is drawn with no animation (0 ms); otherwise it sweeps over
            // 1000 ms.
            var time = _isRoaming ? 0 : 1000;

            // Resetting to 0 makes each redraw sweep from empty and not from the previous angle.
            _drawingCircle.Angle = 0;
            // An unlimited plan always draws the full ring. For example, 0.3 used gives 108
            // degrees, but unlimited gives 1 × 360 = 360.
            var value = _isUnlimited ? 1F : _percentageUsed;
            _drawingCircle.Color = Color.White;
            _drawingCircle.StartAnimation(new CircleAngleAnimation(_drawingCircle, value * _circleMaxValue) { Duration = time });
        }

        private void PlayRoamingAnimation()
        {
            _animationView.Visibility = ViewStates.Visible;
            // Texts are zeroed only when a new playback starts, so a second call during playback
            // does not blank them in the middle of their fade.
            if (!_animationView.IsAnimating)
            {
                _viewUsageButton.Alpha = 0f;
                _mobileRoamingTitle.Alpha = 0f;
                _animationView.PlayAnimation();
            }
        }

        /// <summary>
        /// The data icon stays red in every case. The minutes and text icons turn red only when
        /// selected, and the unit text shows only for Data. The default branch covers every value
        /// other than Data and Voice.
        /// </summary>
        private void SetButtonState()
        {
            switch (MobileControl)
            {
                case MobileControlType.Data:
                    _dataButton.SetImageResource(Resource.Drawable.ic_usage_type_data_red);
                    _minutesButton.SetImageResource(Resource.Drawable.ic_usage_type_minutes_white);
                    _textButton.SetImageResource(Resource.Drawable.ic_usage_type_texting_white);
                    _mobilePlanUnitTextView.Visibility = ViewStates.Visible;
                    SetTopMargin();
                    break;
                case MobileControlType.Voice:
                    _dataButton.SetImageResource(Resource.Drawable.ic_usage_type_data_red);
                    _minutesButton.SetImageResource(Resource.Drawable.ic_usage_type_minutes_red);
                    _textButton.SetImageResource(Resource.Drawable.ic_usage_type_texting_white);
                    _mobilePlanUnitTextView.Visibility = ViewStates.Gone;
                    SetTopMargin(isData: false);
                    break;
                default:
                    _dataButton.SetImageResource(Resource.Drawable.ic_usage_type_data_red);
                    _minutesButton.SetImageResource(Resource.Drawable.ic_usage_type_minutes_white);
                    _textButton.SetImageResource(Resource.Drawable.ic_usage_type_texting_red);
                    _mobilePlanUnitTextView.Visibility = ViewStates.Gone;
                    SetTopMargin(isData: false);
                    break;

            }

        }

        private void SetRoamingView()
        {
            _viewUsageButton.Visibility = IsRoaming ? ViewStates.Visible : ViewStates.Gone;
            _mobileRoamingTitle.Visibility = IsRoaming ? ViewStates.Visible : ViewStates.Gone;
            // The roaming icon is Invisible while roaming, so it keeps its space without being
            // drawn, and Gone otherwise.
            _roamingIcon.Visibility = IsRoaming ? ViewStates.Invisible : ViewStates.Gone;
            _startCircle.Visibility = IsRoaming ? ViewStates.Gone : ViewStates.Visible;
            _drawingCircle.Visibility = IsRoaming ? ViewStates.Gone : ViewStates.Visible;

            if (IsRoaming)
            {
                // Only hidden here. Outside roaming its visibility is set by the IsUnlimited
                // setter.
                _unlimitedIcon.Visibility = ViewStates.Gone;
            }

            _planUsageLayout.Visibility = IsRoaming ? ViewStates.Gone : ViewStates.Visible;
            _mobilePlanTypeTextView.Visibility = IsRoaming ? ViewStates.Gone : ViewStates.Visible;
            _mobilePlanCapTextView.Visibility = IsRoaming ? ViewStates.Gone : ViewStates.Visible;
            _dataButton.Visibility = IsRoaming ? ViewStates.Gone : ViewStates.Visible;
            _minutesButton.Visibility = IsRoaming ? ViewStates.Gone : ViewStates.Visible;
            _textButton.Visibility = IsRoaming ? ViewStates.Gone : ViewStates.Visible;
            // Each optional text combines the roaming state with its stored show flag, so turning
            // roaming off restores the bound visibility and does not force Visible.
            _mobileDashSeparatorTextView.Visibility = IsRoaming || !_shouldShowDashSeparator ? ViewStates.Gone : ViewStates.Visible;
            _mobileEndlessPlanTypeTextView.Visibility = IsRoaming || !_shouldShowEndlessPlanTypeText ? ViewStates.Gone : ViewStates.Visible;
            _mobileEndlessUsageTextView.Visibility = IsRoaming || !_shouldShowEndlessUsageText ? ViewStates.Gone : ViewStates.Visible;

            // Every time IsRoaming is set to true the animation is started, whether or not
            // ViewDidAppear has run.
            if (IsRoaming)
            {
                PlayRoamingAnimation();
            }
        }

        /// <summary>
        /// Returns at once unless ShouldAddTopMargin is set. Data mode uses the taller set (80, 70,
        /// 70) and the other modes use 25, 15, 15, all passed to View.SetPadding as raw pixel
        /// values.
        /// </summary>
        private void SetTopMargin(bool isData = true)
        {
            if (!ShouldAddTopMargin) return;
            if (isData)
            {
                _mobilePlanTypeLinearLayout.SetPadding(0, 80, 0, 0);
                _planUsageLayout.SetPadding(0, 70, 0, 0);
                _mobilePlanCapTextView.SetPadding(0, 70, 0, 0);
            }
            else
            {
                _mobilePlanTypeLinearLayout.SetPadding(0, 25, 0, 0);
                _planUsageLayout.SetPadding(0, 15, 0, 0);
                _mobilePlanCapTextView.SetPadding(0, 15, 0, 0);
            }
        }

        /// <summary>
        /// Only the start callback does any work. The other Animator.IAnimatorListener members are
        /// left empty.
        /// </summary>
        public void OnAnimationCancel(Animator animation) { }

        public void OnAnimationEnd(Animator animation) { }

        public void OnAnimationRepeat(Animator animation) { }

        /// <summary>
        /// Fades back the texts that PlayRoamingAnimation set to alpha 0. The title fades in over
        /// 2000 ms at once; the button waits 1000 ms and then fades over 2000 ms, so it is fully
        /// shown 3 seconds after playback starts.
        /// </summary>
        public void OnAnimationStart(Animator animation)
        {
            _viewUsageButton.Animate().Alpha(1).SetDuration(2000).SetStartDelay(1000).Start();
            _mobileRoamingTitle.Animate().Alpha(1).SetDuration(2000).Start();
        }
    }
}
