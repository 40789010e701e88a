/*
 * Shows the welcome screen, with options to enter a received code, sign in or register. OnCreate
 * finds each view by id, sets one of three asset fonts on each and binds their texts and actions
 * to WelcomeViewModel, so the view model supplies every label and handles every choice. Each
 * resume logs a screen view. Back closes this activity and every activity below it in the task.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels;
using CustomerMobile.Droid.Helpers;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Views;

namespace CustomerMobile.Droid.Views
{
    [Activity(Theme = "@style/MainTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class WelcomeView : MvxActivity
    {
        #region Private fields
        /// <summary>
        /// These are filled by FindViewById in OnCreate and are null until then.
        /// </summary>
        private TextView _welcomeSmallTitleText;
        private TextView _welcomeLargeTitleText;
        private TextView _welcomeReceivedCodeText;
        private TextView _welcomeAlreadyRegisteredText;
        private Button _enterCodeButton;
        private Button _signInButton;
        private TextView _bottomDescriptionText;
        private TextView _bottomLinkText;
        private ConstraintLayout _welcomeMainLayout;
        #endregion
        #region Lifecycle

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.view_Welcome);
            
            _welcomeMainLayout = FindViewById<ConstraintLayout>(Resource.Id.welcome_mainLayout);
            _welcomeSmallTitleText = FindViewById<TextView>(Resource.Id.welcome_smallTitle);
            _welcomeLargeTitleText = FindViewById<TextView>(Resource.Id.welcome_largeTitle);
            _welcomeReceivedCodeText = FindViewById<TextView>(Resource.Id.welcome_receivedCode_title);
            _welcomeAlreadyRegisteredText = FindViewById<TextView>(Resource.Id.welcome_alreadyRegistered_title);
            _enterCodeButton = FindViewById<Button>(Resource.Id.welcome_enterCode_button);
            _signInButton = FindViewById<Button>(Resource.Id.welcome_signIn_button);
            _bottomDescriptionText = FindViewById<TextView>(Resource.Id.welcome_bottomDescriptionText);
            _bottomLinkText = FindViewById<TextView>(Resource.Id.welcome_bottomLinkText);

            // LinkMovementMethod makes links inside the bottom text respond to taps, not just show
            // as styled text.
            _bottomLinkText.MovementMethod = LinkMovementMethod.Instance;

            // The three typefaces are read from asset files on every OnCreate and shared by the
            // views below; a missing font file fails here.
            var lightFont = Typeface.CreateFromAsset(Assets, FontHelper.LightFontFile);
            var mediumFont = Typeface.CreateFromAsset(Assets, FontHelper.MediumFontFile);
            var regularFont = Typeface.CreateFromAsset(Assets, FontHelper.RegularFontFile);

            _welcomeSmallTitleText.Typeface = regularFont;
            _welcomeLargeTitleText.Typeface = mediumFont;
            _welcomeReceivedCodeText.Typeface = lightFont;
            _welcomeAlreadyRegisteredText.Typeface = lightFont;
            _enterCodeButton.Typeface = regularFont;
            _signInButton.Typeface = regularFont;
            _bottomDescriptionText.Typeface = lightFont;
            _bottomLinkText.Typeface = mediumFont;

            // Text for every label and button comes from the view model, so text set in the layout
            // is replaced once Apply runs.
            var set = this.CreateBindingSet<WelcomeView, WelcomeViewModel>();
            set.Bind(_welcomeSmallTitleText).For(v => v.Text).To(vm => vm.SmallTitle);
            set.Bind(_welcomeLargeTitleText).For(v => v.Text).To(vm => vm.LargeTitle);
            set.Bind(_welcomeReceivedCodeText).For(v => v.Text).To(vm => vm.ReceivedCodeText);
            set.Bind(_welcomeAlreadyRegisteredText).For(v => v.Text).To(vm => vm.AlreadyRegisteredText);
            set.Bind(_bottomDescriptionText).For(v => v.Text).To(vm => vm.BottomDescriptionText);
            set.Bind(_bottomLinkText).For(v => v.Text).To(vm => vm.BottomLinkText);
            // The bottom link text also has a click binding to RegisterCommand, so tapping
            // anywhere on it starts registration.
            set.Bind(_bottomLinkText).For("Click").To(vm => vm.RegisterCommand);
            set.Bind(_enterCodeButton).For(v=>v.Text).To(vm => vm.ReceivedCodeButtonText);
            // With no For, the button's default binding target is used, which for a Button is its
            // click, so a tap runs EnterCodeCommand.
            set.Bind(_enterCodeButton).To(vm => vm.EnterCodeCommand);
            set.Bind(_signInButton).For(v=>v.Text).To(vm => vm.AlreadyRegisteredButtonText);
            set.Bind(_signInButton).To(vm => vm.SignInCommand);

            // Apply must come after all Bind calls. Bindings declared after it would not take
            // effect.
            set.Apply();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Logs a screen view on every resume, including a return from another screen, not only
            // on first display.
            AnalyticsUtil.TrackScreen(this, "Welcome", "WelcomeView");
        }

        #endregion

        #region Overrides

        /// <summary>
        /// base.OnBackPressed finishes this activity, and FinishAffinity also closes the activities
        /// below it in the task, so back leaves the app instead of showing an earlier screen.
        /// </summary>
        public override void OnBackPressed()
        {
            base.OnBackPressed();
            FinishAffinity();
        }

        #endregion
    }
}
