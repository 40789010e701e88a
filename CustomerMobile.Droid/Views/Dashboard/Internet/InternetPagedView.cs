/*
 * Shows the internet usage page of a paged dashboard. OnCreateView inflates the layout, styles its
 * labels and buttons with a white light font, and binds them and four view properties to
 * InternetPagedViewModel. The property setters toggle button and icon visibility directly, so they
 * rely on the views found in OnCreateView. The usage ring is two Circle views driven by
 * CircleAngleAnimation, with DataPercentageAvailable scaled to degrees. The
 * _hasViewDidAppearedOnce flag coordinates the animation between value changes and ViewDidAppear,
 * so the ring animates either when the value arrives on a visible page or on the next appearance.
 */
using Android.Runtime;
using Android.OS;
using Android.Views;
using Android.App;
using Android.Widget;
using Android.Graphics;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using CustomerMobile.Core.ViewModels.Dashboard;
using CustomerMobile.Droid.Views.Base;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Core.Constants;
using Android.Graphics.Drawables;
using CustomerMobile.Droid.Animations;
using CustomerMobile.Core;
using Color = Android.Graphics.Color;
using CustomerMobile.Droid.Views.Controls;
using CustomerMobile.Droid.Helpers;

namespace CustomerMobile.Droid.Views.Dashboard.Internet {
    [Register("InternetPagedView")]
    public class InternetPagedView : BasePagedView
    {
        #region Variables

        /// <summary>
        /// Set true after each animation run, and cleared when a new percentage arrives while the
        /// page is not visible, so ViewDidAppear replays the animation later.
        /// </summary>
        private bool _hasViewDidAppearedOnce;
        private Button _topUpButton;
        private Button _changePlanButton;
        private ImageView _unlimitedIcon;
        private Circle _semiTransparentCircle;
        private Circle _drawingCircle;

        private bool _isTopUpAvailable;
        private bool _isChangePlanAvailable;
        private bool _isUnlimited;
        private double _dataPercentageAvailable;
        /// <summary>
        /// Degrees in a full circle; the ring's target angle is the available fraction times this.
        /// </summary>
        private int _circleMaxValue = 360;

        #endregion

        #region Properties

        public bool IsTopUpAvailable
        {
            get => _isTopUpAvailable;
            set
            {
                _isTopUpAvailable = value;
                // Gone removes the button from the layout entirely, unlike the unlimited icon
                // below.
                _topUpButton.Visibility = IsTopUpAvailable ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        public bool IsChangePlanAvailable
        {
            get => _isChangePlanAvailable;
            set
            {
                _isChangePlanAvailable = value;
                _changePlanButton.Visibility = IsChangePlanAvailable ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        public bool IsUnlimited
        {
            get => _isUnlimited;
            set
            {
                _isUnlimited = value;
                // Invisible keeps the icon's space in the layout, so surrounding views do not
                // shift when it toggles.
                _unlimitedIcon.Visibility = IsUnlimited ? ViewStates.Visible : ViewStates.Invisible;
            }
        }

        public double DataPercentageAvailable
        {
            get => _dataPercentageAvailable;
            set
            {
                _dataPercentageAvailable = value;
                // When DidBecomeVisible is true the ring animates to the new value at once;
                // otherwise clearing the flag defers the animation to ViewDidAppear.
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

        #endregion

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = inflater.Inflate(Resource.Layout.view_main_internet_content, container, false);

            // The same light typeface is applied to every label and to both buttons below.
            var font = Typeface.CreateFromAsset(Activity.Assets, FontHelper.LightFontFile);

            var colorWhite = CoreColorConverter.GetColor(ColorConstants.DefaultText);

            var dalvedorLogo = view.FindViewById<ImageView>(Resource.Id.view_main_internet_content_logo_image_imageview);
            dalvedorLogo.SetImageResource(Resource.Drawable.ic_dalvedor_logo);

            var productNameLabel = view.FindViewById<TextView>(Resource.Id.view_main_internet_content_product_name_label_textview);
            productNameLabel.SetTextColor(colorWhite);
            productNameLabel.Typeface = font;

            var dataUsedTextLabel = view.FindViewById<TextView>(Resource.Id.view_main_internet_content_data_used_text_label_textview);
            dataUsedTextLabel.SetTextColor(colorWhite);
            dataUsedTextLabel.Typeface = font;

            var dataUnitsLabel = view.FindViewById<TextView>(Resource.Id.view_main_internet_content_data_units_label_textview);
            dataUnitsLabel.SetTextColor(colorWhite);
            dataUnitsLabel.Typeface = font;

            var dataCapTextLabel = view.FindViewById<TextView>(Resource.Id.view_main_internet_content_cap_text_label_textview);
            dataCapTextLabel.SetTextColor(colorWhite);
            dataCapTextLabel.Typeface = font;

            _topUpButton = view.FindViewById<Button>(Resource.Id.view_main_internet_content_top_up_button);
            _topUpButton.SetTextColor(colorWhite);
            _topUpButton.Typeface = font;

            _changePlanButton = view.FindViewById<Button>(Resource.Id.view_main_internet_content_change_plan_button);
            _changePlanButton.SetTextColor(colorWhite);
            _changePlanButton.Typeface = font;

            _unlimitedIcon = view.FindViewById<ImageView>(Resource.Id.view_main_internet_content_unlimited_button);
            _unlimitedIcon.SetImageResource(Resource.Drawable.ic_data_unlimited);

            // This lookup uses the same resource id as _semiTransparentCircle below, so both refer
            // to the same view.
            var semiTransAnimationCircle = view.FindViewById<Circle>(Resource.Id.view_main_internet_content_semitransparent_circle_imageview);
            semiTransAnimationCircle.Color = CoreColorConverter.GetColor(ColorConstants.SemiTransparentCircle);
            // A zero-duration animation to 360 draws the semi-transparent ring as a full circle
            // straight away, before any usage animation.
            var semiTransStartingAnimation = new CircleAngleAnimation(semiTransAnimationCircle, _circleMaxValue);
            semiTransStartingAnimation.Duration = 0;
            semiTransAnimationCircle.StartAnimation(semiTransStartingAnimation);

            _drawingCircle = view.FindViewById<Circle>(Resource.Id.view_main_internet_content_drawing_circle_imageview);
            _semiTransparentCircle = view.FindViewById<Circle>(Resource.Id.view_main_internet_content_semitransparent_circle_imageview);

            // The binding set is applied only after the buttons, icon and circles are assigned,
            // since the setters of the bound view properties dereference those fields.
            var set = this.CreateBindingSet<InternetPagedView, InternetPagedViewModel>();
            set.Bind(productNameLabel).To(vm => vm.ProductName);
            set.Bind(dataUsedTextLabel).To(vm => vm.DataUsedText);
            set.Bind(dataUnitsLabel).To(vm => vm.DataUnits);
            set.Bind(dataCapTextLabel).To(vm => vm.DataCapText);
            // The second binding for each button has no For, so it uses the Button's default
            // binding target for the command.
            set.Bind(_topUpButton).For(v => v.Text).To(vm => vm.TopUpButtonText);
            set.Bind(_topUpButton).To(vm => vm.TopUpButtonCommand);
            set.Bind(_changePlanButton).For(v => v.Text).To(vm => vm.ChangePlanButtonText);
            set.Bind(_changePlanButton).To(vm => vm.ChangePlanButtonCommand);
            set.Bind(this).For(v => v.IsTopUpAvailable).To(vm => vm.IsTopUpAvailable);
            set.Bind(this).For(v => v.IsUnlimited).To(vm => vm.IsUnlimited);
            set.Bind(this).For(v => v.IsChangePlanAvailable).To(vm => vm.IsChangePlanAvailable);
            set.Bind(this).For(v => v.DataPercentageAvailable).To(vm => vm.DataPercentageAvailable);
            set.Apply();

            return view;
        }

        public override void ViewDidAppear()
        {
            // The animation runs only if no run has happened for the pending value; _drawingCircle
            // is null until OnCreateView has run.
            if (!_hasViewDidAppearedOnce)
            {
                if (_drawingCircle != null)
                {
                    AnimateDataPercentageAvailableGraph();
                }
            }
        }

        private void AnimateDataPercentageAvailableGraph()
        {
            const int animationMillis = 1000;

            // The target angle is DataPercentageAvailable times 360; for example, 0.25 gives 90
            // degrees and 1.0 gives a full ring.
            var animation = new CircleAngleAnimation(_drawingCircle, (float)DataPercentageAvailable * _circleMaxValue);
            animation.Duration = animationMillis;
            _drawingCircle.Color = Color.White;

            // For unlimited plans the semi-transparent ring is first animated to a full circle
            // over one second, and the white ring's animation is handed to that animation's
            // listener instead of being started here.
            if (IsUnlimited)
            {
                var transparentCircleAnimation = new CircleAngleAnimation(_semiTransparentCircle, _circleMaxValue);
                transparentCircleAnimation.Duration = animationMillis;
                _semiTransparentCircle.Color = CoreColorConverter.GetColor(ColorConstants.SemiTransparentCircle);

                transparentCircleAnimation.SetAnimationListener(new AnimationListener(new MvxCommand(() =>
                {
                    _drawingCircle.StartAnimation(animation);
                })));

                _semiTransparentCircle.StartAnimation(transparentCircleAnimation);
            }
            else
            {
                // Otherwise the white ring starts its one-second animation immediately.
                _drawingCircle.StartAnimation(animation);
            }
            
            // The flag is set even for the unlimited chain, whose second animation has not started
            // yet.
            _hasViewDidAppearedOnce = true;
        }
    }
}
