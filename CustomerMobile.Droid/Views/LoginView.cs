/*
 * An MvvmCross Android activity for the login screen. When the view model is attached, it inflates
 * the layout, finds the widgets, applies one light font and binds text, hints, click commands and
 * several of its own properties to LoginViewModel. The lifecycle overrides store push-notification
 * navigation extras, hide the keyboard and cancel the login call on pause, and on resume drop the
 * push token when a stored auth token exists but the user is no longer logged in. The widget
 * fields are assigned only in OnViewModelSet, so every other member that touches them relies on
 * that having run first.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Content;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Services;
using CustomerMobile.Droid.Views.Dashboard;
using Firebase.Analytics;
using Google.Android.Material.TextField;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using Java.Lang;
namespace CustomerMobile.Droid.Views
{
    [Activity(Theme = "@style/MainTheme", ScreenOrientation = ScreenOrientation.Portrait)]

    public class LoginView : MvxActivity
    {
        #region Private Fields

        private Button _loginButton;
        private TextView _loginDescriptionText;
        private TextInputEditText _emailEditText;
        private TextInputEditText _passwordEditText;
        private TextInputLayout _emailTextInputLayout;
        private TextInputLayout _passwordTextInputLayout;
        private TextView _forgotPasswordTextView;
        private TextView _signUpTextView;
        private LinearLayout _backButtonLinearLayout;
        private TextView _backbuttonText;
        private ImageView _backButtonImage;
        private FirebaseAnalytics firebaseAnalytics;
        private ConstraintLayout _loginScreenConstraintLayout;
        /// <summary>
        /// Backing value for IsNavigationBarVisible; the getter reads this instead of the layout's
        /// visibility.
        /// </summary>
        private bool _isNavigationBarVisible;

        #endregion


        #region Constructors
        public LoginView() : base()
        {
        }

        #endregion


        #region Overrides

        /// <summary>
        /// Any touch that reaches the activity, rather than being consumed by a child view, clears
        /// field focus and hides the keyboard before normal handling.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            ClearTextfieldFocus();
            return base.OnTouchEvent(e);
        }
        protected override void OnCreate(Bundle bundle)
        {
            // GetStringExtra returns null when the launching Intent lacks the key, so a plain
            // launch resets both static navigation targets to null.
            base.OnCreate(bundle);
            // Get the target screen from payload for push notification navigation            
            MyFirebaseMessagingService.PushNotificationNavigationScreenName = Intent.GetStringExtra("PushNotificationNavigateToScreenKey");
            MyFirebaseMessagingService.PushNotificationNavigationAccountNumber = Intent.GetStringExtra("PushNotificationNavigateToScreenAccountNumberKey");
        }

        protected override void OnPause()
        {
            InputMethodManager keyboard = (InputMethodManager)GetSystemService(Context.InputMethodService);
            // The keyboard is hidden for both fields because either one may hold it. The pending
            // login API call is cancelled after base.OnPause.
            keyboard.HideSoftInputFromWindow(_emailEditText.WindowToken, HideSoftInputFlags.None);
            keyboard.HideSoftInputFromWindow(_passwordEditText.WindowToken, HideSoftInputFlags.None);
            base.OnPause();

            (ViewModel as LoginViewModel).CancelLoginApiCall();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Resets the static dashboard page index to 0 each time the login screen resumes.
            DashboardView.CachedPageIndex = 0;

            //Check if Token is valid, here user will unregister from PN if session is expired
            if (!string.IsNullOrWhiteSpace(MvvmCross.Mvx.IoCProvider.Resolve<ISecureStorageService>().GetValue("Storage.AuthenticationToken")) && !MvvmCross.Mvx.IoCProvider.Resolve<IAuthenticationService>().IsLoggedIn())
            {
                // A stored token combined with IsLoggedIn returning false means the session is
                // gone, so the device's push notification token is deleted.
                MvvmCross.Mvx.IoCProvider.Resolve<IPushNotificationService>().DeleteNotificationToken();
            }
            // Runs on every resume, unlike the Firebase screenview event, which is logged once in
            // OnViewModelSet.
            AnalyticsUtil. TrackScreen(this, "Login", "LoginView");
        }
        public override void OnBackPressed()
        {
            base.OnBackPressed();
            return;
        }
        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();
            // The layout is inflated here rather than in OnCreate, so the widgets exist right
            // before the binding set below needs them.
            SetContentView(Resource.Layout.login_view);
            firebaseAnalytics = FirebaseAnalytics.GetInstance(this);
            Bundle analyticsBundle = new Bundle(1);
            analyticsBundle.PutString(FirebaseAnalytics.Param.ItemCategory, "screen_title");
            analyticsBundle.PutString(FirebaseAnalytics.Param.ItemName, "LoginView");
            // Logs a custom "screenview" event carrying the screen name as an item with category
            // "screen_title".
            firebaseAnalytics.LogEvent("screenview", analyticsBundle);
            // lets find the views
            _loginScreenConstraintLayout = FindViewById<ConstraintLayout>(Resource.Id.loginScreenConstraintLayout);
            _loginDescriptionText = FindViewById<TextView>(Resource.Id.loginDescriptionTextView);
            _loginButton = FindViewById<Button>(Resource.Id.loginButton);
            _emailEditText = FindViewById<TextInputEditText>(Resource.Id.emailTextInputEditText);
            _passwordEditText = FindViewById<TextInputEditText>(Resource.Id.passwordTextInputEditText);
            _emailTextInputLayout = FindViewById<TextInputLayout>(Resource.Id.emailTextInputLayout);
            _passwordTextInputLayout = FindViewById<TextInputLayout>(Resource.Id.passwordTextInputLayout);
            _forgotPasswordTextView = FindViewById<TextView>(Resource.Id.forgotPasswordTextView);
            _signUpTextView = FindViewById<TextView>(Resource.Id.signUpTextView);
            _backButtonLinearLayout = FindViewById<LinearLayout>(Resource.Id.backNavBarLinearLayout);
            _backbuttonText = FindViewById<TextView>(Resource.Id.backButtonTextView);
            _backButtonImage = FindViewById<ImageView>(Resource.Id.backIcon);

            // enable text hyper link and make it clickable
            _forgotPasswordTextView.MovementMethod = LinkMovementMethod.Instance;
            // LinkMovementMethod lets link spans inside these texts respond to taps.
            _signUpTextView.MovementMethod = LinkMovementMethod.Instance;

            // bind your labels and labelviews to font styles
            Typeface lightFont = Typeface.CreateFromAsset(Assets, FontHelper.LightFontFile);
            // One Typeface instance loaded from the asset file is shared by every styled view.
            _loginDescriptionText.Typeface = lightFont;
            _loginButton.Typeface = lightFont;
            _emailEditText.Typeface = lightFont;
            _passwordEditText.Typeface = lightFont;
            _emailTextInputLayout.Typeface = lightFont;
            _passwordTextInputLayout.Typeface = lightFont;
            _forgotPasswordTextView.Typeface = lightFont;
            _signUpTextView.Typeface = lightFont;
            
            // bind logic for editText enter button focus
            _passwordEditText.EditorAction += (sender, e) => PerformSubmitButton(_passwordEditText.Length());
            // bind logic for login button
            _loginButton.Click += (sender, e) => ClearTextfieldFocus();
            // Both fields run the floating-placeholder helper whenever they gain or lose focus.
            _emailEditText.FocusChange += FloatingPlaceholderTextFieldHelper.AdjustTextInputEditTextPositionManually;
            _passwordEditText.FocusChange += FloatingPlaceholderTextFieldHelper.AdjustTextInputEditTextPositionManually;

            // The button binding without a target property uses the default Click event for LogIn.
            // The activity itself is bound so that view-model changes reach the properties
            // declared below.
            var set = this.CreateBindingSet<LoginView, LoginViewModel>();
            set.Bind(_loginDescriptionText).For(v => v.Text).To(vm => vm.LoginDescriptionText);
            set.Bind(_emailEditText).For(v => v.Text).To(vm => vm.UsernameTextField.Text);
            set.Bind(_emailTextInputLayout).For(v => v.Hint).To(vm => vm.UsernameTextField.Placeholder);
            set.Bind(_passwordEditText).For(v => v.Text).To(vm => vm.PasswordTextField.Text);
            set.Bind(_passwordTextInputLayout).For(v => v.Hint).To(vm => vm.PasswordTextField.Placeholder);
            set.Bind(_loginButton).For(v => v.Text).To(vm => vm.LoginButtonText);
            set.Bind(_loginButton).To(vm => vm.LogIn);
            set.Bind(_forgotPasswordTextView).For("Click").To(vm => vm.OpenForgotPasswordLink);
            set.Bind(_forgotPasswordTextView).For(v => v.Text).To(vm => vm.ForgotPasswordButtonText);
            set.Bind(_signUpTextView).For("Click").To(vm => vm.RegisterCommand);
            set.Bind(_signUpTextView).For(v => v.Text).To(vm => vm.SignUpButtonText);
            set.Bind(this).For(v => v.IsLoginEnabled).To(vm => vm.IsLoginEnabled);
            set.Bind(this).For(v => v.IsFormHidden).To(vm => vm.IsFormHidden);
            // UsernameText and PasswordText ignore the incoming value. These bindings exist only
            // to trigger their setters each time the view-model text changes.
            set.Bind(this).For(v => v.UsernameText).To(vm => vm.UsernameTextField.Text);
            set.Bind(this).For(v => v.PasswordText).To(vm => vm.PasswordTextField.Text);
            set.Bind(_backbuttonText).For("Click").To(vm => vm.DismissModalViews);
            set.Bind(_backButtonImage).For("Click").To(vm => vm.DismissModalViews);
            // AllowBack in the view model decides whether the back bar is shown.
            set.Bind(this).For(v => v.IsNavigationBarVisible).To(vm => vm.AllowBack);
            // None of the bindings above take effect until Apply runs.
            set.Apply();
        }

        #endregion

        #region Methods

        private void ResetPaddingForTextfield(TextInputEditText editText)
        {
            // Sets only the top padding to 2 density-independent pixels. At density 3.0 that is 6
            // px; at 1.5 it is 3 px, since the cast truncates.
            editText.SetPadding(editText.PaddingLeft, (int)(2 * Resources.DisplayMetrics.Density), editText.PaddingRight, editText.PaddingBottom);
        }

        /// <summary>
        /// Focus is cleared from both fields, and the keyboard is hidden using each field's window
        /// token.
        /// </summary>
        private void ClearTextfieldFocus()
        {
            _emailEditText.ClearFocus();
            _passwordEditText.ClearFocus();
            InputMethodManager keyboard = (InputMethodManager)GetSystemService(Context.InputMethodService);
            keyboard.HideSoftInputFromWindow(_emailEditText.WindowToken, HideSoftInputFlags.None);
            keyboard.HideSoftInputFromWindow(_passwordEditText.WindowToken, HideSoftInputFlags.None);
        }

        private void PerformSubmitButton(int passwordLength)
        {
            ClearTextfieldFocus();
            // Any editor action from the password field lands here. With an empty password it only
            // dismisses the keyboard; with one or more characters it runs the LogIn command.
            if (passwordLength > 0)
            {
                (ViewModel as LoginViewModel).LogIn.Execute();
            }
        }

        #endregion


        #region Properties

        public bool IsLoginEnabled
        {
            get => _loginButton.Enabled;
            set
            {
                _loginButton.Enabled = value;
                // A disabled button is drawn at half opacity as well as being unclickable.
                _loginButton.Alpha = value ? 1f : 0.5f;
            }
        }

        public bool IsNavigationBarVisible
        {
            get => _isNavigationBarVisible;
            set
            {
                _isNavigationBarVisible = value;
                // Invisible keeps the bar's layout space, so content below does not shift when it
                // toggles.
                _backButtonLinearLayout.Visibility = _isNavigationBarVisible ? ViewStates.Visible : ViewStates.Invisible;
            }
        }
        public bool IsFormHidden
        {
            // The cast truncates alpha, so any value below 1 reads as hidden. For example, 0.5
            // becomes 0 and the getter returns true.
            get => (int)_loginScreenConstraintLayout.Alpha == 0;
            set
            {
                // Hiding only sets alpha to 0. The sign-up text gets its own alpha alongside the
                // main layout.
                _loginScreenConstraintLayout.Alpha = value ? 0 : 1;
                _signUpTextView.Alpha = value ? 0 : 1;
            }
        }

        public string UsernameText
        {
            get => _emailEditText.Text;
            set
            {
                // The padding is reset only when the field is unfocused and currently empty, which
                // is the state where the placeholder sits inside the box.
                if (!_emailEditText.HasFocus && _emailEditText.Text.Length <= 0)
                {
                    ResetPaddingForTextfield(_emailEditText);
                }
            }
        }

        public string PasswordText
        {
            get => _passwordEditText.Text;
            set
            {
                // Mirrors UsernameText for the password field: the new value is ignored, and the
                // widget's own text and focus decide whether padding is reset.
                if (!_passwordEditText.HasFocus && _passwordEditText.Text.Length <= 0)
                {
                    ResetPaddingForTextfield(_passwordEditText);
                }
            }
        }

        #endregion
    }
}
