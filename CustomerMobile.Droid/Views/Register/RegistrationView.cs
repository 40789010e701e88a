/*
 * Runs the Android registration screen. OnCreate inflates the layout, looks up every view, applies
 * light and medium fonts, attaches editor-action, click and focus handlers, and then binds view
 * text, hints, commands and view-side properties to RegistrationViewModel through one MvvmCross
 * binding set. View-model flags flow back through the IsVerifyButtonEnable, IsFormHidden and
 * HasUnmatchedEmail setters, which change button state, form opacity and the account-details
 * section. Touches, the verify button, keyboard actions and pausing all share ClearEditTextFocus
 * or HideSoftKeyboard. Every view field is assigned in OnCreate, so no bound property or helper
 * may run before it.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Register;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using Google.Android.Material.TextField;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;

namespace CustomerMobile.Droid.Views.Register
{
    /// <summary>
    /// The screen is locked to portrait and uses the app's main theme.
    /// </summary>
    [Activity(Theme = "@style/MainTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class RegistrationView : MvxActivity
    {
        LinearLayout _backbuttonLinearLayout;
        TextView _backbuttonText;
        ImageView _backButtonImage;
        TextView _registerTitle;
        TextView _registerSubTitle;
        TextView _registerDescription;
        TextView _emailErrorDescription;
        TextView _accountDetailsTitle;
        Button _verifyButton;
        TextInputEditText _emailEditText;
        TextInputLayout _emailTextInputLayout;
        TextInputEditText _firstNameEditText;
        TextInputLayout _firstNameTextInputLayout;
        TextInputEditText _lastNameEditText;
        TextInputLayout _lastNameTextInputLayout;
        TextInputEditText _accountNumberEditText;
        TextInputLayout _accountNumberTextInputLayout;
        LinearLayout _accountDetailsLinearLayout;

        ConstraintLayout _registerConstraintLayout;

        /// <summary>
        /// Backing store for HasUnmatchedEmail. ShowAcountDetails reads it back through the
        /// property getter.
        /// </summary>
        bool _hasUnmatchedEmail;

        /// <summary>
        /// Setting the property also dims the button when it is disabled. For example, false gives
        /// Enabled false and Alpha 0.5, and true restores Alpha 1.
        /// </summary>
        public bool IsVerifyButtonEnable
        {
            get { return _verifyButton.Enabled != false; }
            set
            {
                _verifyButton.Enabled = value;
                _verifyButton.Alpha = (value != false ? 1f : 0.5f);
            }
        }

        /// <summary>
        /// Hides the form through opacity, not Visibility, so its views stay laid out. The getter
        /// truncates alpha to int, so any value below 1 reads as hidden. For example, an alpha of
        /// 0.5 becomes 0, which counts as hidden.
        /// </summary>
        public bool IsFormHidden
        {
            get { return (int)_registerConstraintLayout.Alpha == 0; }
            set { _registerConstraintLayout.Alpha = (value != false ? 0 : 1); }
        }

        /// <summary>
        /// Stores the flag and then redraws the account-details section at once, so the section
        /// always follows the latest view-model value.
        /// </summary>
        public bool HasUnmatchedEmail
        {
            get { return _hasUnmatchedEmail; }
            set
            {
                _hasUnmatchedEmail = value;

                ShowAcountDetails();
            }
        }

        /// <summary>
        /// The getter reads the live field. The setter receives view-model text through the binding
        /// on this view, while the text itself reaches the field through the direct EditText
        /// binding. The setter only restores top padding when the field is unfocused and empty.
        /// </summary>
        public string EmailText
        {
            get { return _emailEditText.Text; }
            set
            {
                if (!_emailEditText.HasFocus && _emailEditText.Text.Length <= 0)
                {
                    ResetPaddingForTextfield(_emailEditText);
                }
            }
        }

        /// <summary>
        /// Same padding rule as EmailText, applied to the first-name field.
        /// </summary>
        public string FirstNameText
        {
            get { return _firstNameEditText.Text; }
            set
            {
                if (!_firstNameEditText.HasFocus && _firstNameEditText.Text.Length <= 0)
                {
                    ResetPaddingForTextfield(_firstNameEditText);
                }
            }
        }

        /// <summary>
        /// Same padding rule as EmailText, applied to the last-name field.
        /// </summary>
        public string LastNameText
        {
            get { return _lastNameEditText.Text; }
            set
            {
                if (!_lastNameEditText.HasFocus && _lastNameEditText.Text.Length <= 0)
                {
                    ResetPaddingForTextfield(_lastNameEditText);
                }
            }
        }

        /// <summary>
        /// Same padding rule as EmailText, applied to the account-number field.
        /// </summary>
        public string AccountNumberText
        {
            get { return _accountNumberEditText.Text; }
            set
            {
                if (!_accountNumberEditText.HasFocus && _accountNumberEditText.Text.Length <= 0)
                {
                    ResetPaddingForTextfield(_accountNumberEditText);
                }
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The content view must be set before any FindViewById call, because the lookups
            // search the inflated layout.
            SetContentView(Resource.Layout.activity_register_view);

            _backbuttonLinearLayout = FindViewById<LinearLayout>(Resource.Id.backbuttonLinearLayout);
            _backbuttonText = FindViewById<TextView>(Resource.Id.backbuttonText);
            _backButtonImage = FindViewById<ImageView>(Resource.Id.backButtonImage);

            _registerTitle = FindViewById<TextView>(Resource.Id.registerTitle);
            _registerSubTitle = FindViewById<TextView>(Resource.Id.registerSubTitle);
            _registerDescription = FindViewById<TextView>(Resource.Id.registerDescription);
            _emailErrorDescription = FindViewById<TextView>(Resource.Id.emailErrorDescription);
            _accountDetailsTitle = FindViewById<TextView>(Resource.Id.accountDetailsTitle);
            _registerConstraintLayout = FindViewById<ConstraintLayout>(Resource.Id.registrationConstraintLayout);
            _accountDetailsLinearLayout = FindViewById<LinearLayout>(Resource.Id.emailLinearLayout);
            _verifyButton = FindViewById<Button>(Resource.Id.registerButton);
            _emailEditText = FindViewById<TextInputEditText>(Resource.Id.emailText);
            _firstNameEditText = FindViewById<TextInputEditText>(Resource.Id.firstNameText);
            _lastNameEditText = FindViewById<TextInputEditText>(Resource.Id.lastNameText);
            _accountNumberEditText = FindViewById<TextInputEditText>(Resource.Id.emailErrorAccount);
            _emailTextInputLayout = FindViewById<TextInputLayout>(Resource.Id.emailTextInputLayout);
            _firstNameTextInputLayout = FindViewById<TextInputLayout>(Resource.Id.firstNameTextInputLayout);
            _lastNameTextInputLayout = FindViewById<TextInputLayout>(Resource.Id.lastNameTextInputLayout);
            _accountNumberTextInputLayout = FindViewById<TextInputLayout>(Resource.Id.emailErrorTextInputLayout);

            _backbuttonLinearLayout.Visibility = ViewStates.Visible;
            // LinkMovementMethod makes links inside the back-button text respond to taps.
            _backbuttonText.MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;

            // Each font is loaded from assets once and shared by every view that uses it.
            Typeface LigthTypefaceValue = Typeface.CreateFromAsset(Assets, FontHelper.LightFontFile);
            Typeface MediumTypeFaceValue = Typeface.CreateFromAsset(Assets, FontHelper.MediumFontFile);

            _registerTitle.Typeface = MediumTypeFaceValue;
            _registerSubTitle.Typeface = LigthTypefaceValue;
            _registerDescription.Typeface = LigthTypefaceValue;
            _emailErrorDescription.Typeface = MediumTypeFaceValue;

            _accountDetailsTitle.Typeface = LigthTypefaceValue;
            _emailEditText.Typeface = LigthTypefaceValue;

            _firstNameEditText.Typeface = LigthTypefaceValue;
            _lastNameEditText.Typeface = LigthTypefaceValue;
            _accountNumberEditText.Typeface = LigthTypefaceValue;

            _emailTextInputLayout.Typeface = LigthTypefaceValue;
            _firstNameTextInputLayout.Typeface = LigthTypefaceValue;
            _lastNameTextInputLayout.Typeface = LigthTypefaceValue;
            _accountNumberTextInputLayout.Typeface = LigthTypefaceValue;

            _verifyButton.Typeface = MediumTypeFaceValue;

            // The account-details section starts as Gone, so it takes no space. The error text
            // starts as Invisible, so it keeps its space. Both change only when HasUnmatchedEmail
            // is set.
            _accountDetailsLinearLayout.Visibility = ViewStates.Gone;
            _emailErrorDescription.Visibility = ViewStates.Invisible;

            //Default event handles
            _emailEditText.EditorAction +=(object sender, TextView.EditorActionEventArgs e) => { PerformVerifyButton(_emailEditText.Length()); };
            // The keyboard action on the account-number field also submits. Like the email field's
            // action, it checks the length of the email, not of the account number.
            _accountNumberEditText.EditorAction += (object sender, TextView.EditorActionEventArgs e) =>
            {
                PerformVerifyButton(_emailEditText.Length());
            };

            // This only clears focus and the keyboard. The command itself runs through the
            // button's binding to RegistrationCommand.
            _verifyButton.Click += (object sender, EventArgs e) =>
            {
                ClearEditTextFocus();
            };

            // All four fields share one helper that repositions the text when focus changes, to
            // suit the floating placeholder.
            _emailEditText.FocusChange += FloatingPlaceholderTextFieldHelper.AdjustTextInputEditTextPositionManually;
            _firstNameEditText.FocusChange += FloatingPlaceholderTextFieldHelper.AdjustTextInputEditTextPositionManually;
            _lastNameEditText.FocusChange += FloatingPlaceholderTextFieldHelper.AdjustTextInputEditTextPositionManually;
            _accountNumberEditText.FocusChange += FloatingPlaceholderTextFieldHelper.AdjustTextInputEditTextPositionManually;

            var set = this.CreateBindingSet<RegistrationView, RegistrationViewModel>();

            // Each field's text, and the hint on its surrounding layout, come from the matching
            // view-model text field.
            set.Bind(_emailEditText).For(v => v.Text).To(vm => vm.EmailTextField.Text);

            set.Bind(_emailTextInputLayout).For(v => v.Hint).To(vm => vm.EmailTextField.Placeholder);

            set.Bind(_firstNameEditText).For(v => v.Text).To(vm => vm.FirstNameTextField.Text);

            set.Bind(_firstNameTextInputLayout).For(v => v.Hint).To(vm => vm.FirstNameTextField.Placeholder);

            set.Bind(_lastNameEditText).For(v => v.Text).To(vm => vm.LastNameTextField.Text);

            set.Bind(_lastNameTextInputLayout).For(v => v.Hint).To(vm => vm.LastNameTextField.Placeholder);

            set.Bind(_accountNumberEditText).For(v => v.Text).To(vm => vm.AccountNumberTextField.Text);

            set.Bind(_accountNumberTextInputLayout).For(v => v.Hint).To(vm => vm.AccountNumberTextField.Placeholder);

            set.Bind(_verifyButton).For(v => v.Text).To(vm => vm.VerifyButtonTitle);
            // A binding with no For target uses the button's default click-to-command binding.
            set.Bind(_verifyButton).To(vm => vm.RegistrationCommand);

            // These bindings send view-model flags into the setters above, which update the views
            // by hand.
            set.Bind(this).For(v => v.IsVerifyButtonEnable).To(vm => vm.IsVerifyEnabled);
            set.Bind(this).For(v => v.IsFormHidden).To(vm => vm.IsFormHidden);
            set.Bind(this).For(v => v.HasUnmatchedEmail).To(vm => vm.HasUnmatchedEmail);

            set.Bind(_backbuttonText).For(v => v.Text).To(vm => vm.Title);
            // Both the back text and the back arrow image run the same back command on click.
            set.Bind(_backbuttonText).For("Click").To(vm => vm.BackButtonCommand);

            set.Bind(_backButtonImage).For("Click").To(vm => vm.BackButtonCommand);

            set.Bind(_registerTitle).For(v => v.Text).To(vm => vm.RegisterTitle);
            set.Bind(_registerSubTitle).For(v => v.Text).To(vm => vm.SubTitle);
            set.Bind(_accountDetailsTitle).For(v => v.Text).To(vm => vm.AccountDetailsTitle);
            set.Bind(_registerDescription).For(v => v.Text).To(vm => vm.Description);
            set.Bind(_emailErrorDescription).For(v => v.Text).To(vm => vm.EmailNotLinkedErrorMessage);

            // The view-model text is bound to this view a second time so that the padding setters
            // run on every text change.
            set.Bind(this).For(v => v.EmailText).To(vm => vm.EmailTextField.Text);
            set.Bind(this).For(v => v.FirstNameText).To(vm => vm.FirstNameTextField.Text);
            set.Bind(this).For(v => v.LastNameText).To(vm => vm.LastNameTextField.Text);
            set.Bind(this).For(v => v.AccountNumberText).To(vm => vm.AccountNumberTextField.Text);

            // No binding takes effect until Apply is called. Views keep their layout values until
            // then.
            set.Apply();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // A screen view is logged on every resume, including when the user returns to this
            // screen.
            AnalyticsUtil.TrackScreen(this, "Register", "RegistrationView");
        }

        protected override void OnPause()
        {
            // The keyboard is hidden before the base pause runs, so it does not stay open over the
            // next screen.
            HideSoftKeyboard();

            base.OnPause();
        }

        /// <summary>
        /// Only touches that no child view consumes reach the activity. Tapping empty space
        /// therefore clears focus and closes the keyboard.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            ClearEditTextFocus();

            return base.OnTouchEvent(e);
        }

        void ResetPaddingForTextfield(TextInputEditText editText)
        {
            // Sets the top padding to 2 dp converted to pixels and keeps the other three sides.
            // For example, a density of 3.0 gives a top padding of 6 px.
            editText.SetPadding(editText.PaddingLeft,(int)(2f * Resources.DisplayMetrics.Density), editText.PaddingRight, editText.PaddingBottom);
        }

        void HideSoftKeyboard()
        {
            // Issues a hide request with each field's window token and flag 0, so the keyboard
            // closes whichever field opened it.
            InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(InputMethodService);
            inputMethodManager.HideSoftInputFromWindow(_emailEditText.WindowToken, 0);
            inputMethodManager.HideSoftInputFromWindow(_firstNameEditText.WindowToken, 0);
            inputMethodManager.HideSoftInputFromWindow(_lastNameEditText.WindowToken, 0);
            inputMethodManager.HideSoftInputFromWindow(_accountNumberEditText.WindowToken, 0);
        }

        /// <summary>
        /// Focus is always cleared first. The registration command runs only when the email has at
        /// least one character. For example, an empty email closes the keyboard but does not
        /// submit.
        /// </summary>
        void PerformVerifyButton(int emailLength)
        {
            ClearEditTextFocus();

            if (emailLength > 0)
            {
                ((RegistrationViewModel)ViewModel).RegistrationCommand.Execute();
            }
        }

        void ClearEditTextFocus()
        {
            // Clearing focus on each field fires its FocusChange handler, which repositions that
            // field's text. The keyboard is hidden afterwards.
            _emailEditText.ClearFocus();
            _firstNameEditText.ClearFocus();
            _lastNameEditText.ClearFocus();
            _accountNumberEditText.ClearFocus();

            HideSoftKeyboard();
        }

        void ShowAcountDetails()
        {
            // For an unmatched email, the email field is locked and greyed, the account fields
            // appear, and the description is swapped for the error text. Invisible keeps the
            // description's space, so the rest of the layout does not shift.
            if (HasUnmatchedEmail)
            {
                _emailEditText.Enabled = false;
                _accountDetailsLinearLayout.Visibility = ViewStates.Visible;
                _registerDescription.Visibility = ViewStates.Invisible;
                _emailErrorDescription.Visibility = ViewStates.Visible;

                _emailTextInputLayout.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.EmailDisabledGrey));
            }
            else
            {
                // This branch restores the starting state: the email field is editable, account
                // details are Gone, and the default background is back.
                _emailEditText.Enabled = true;
                _accountDetailsLinearLayout.Visibility = ViewStates.Gone;
                _registerDescription.Visibility = ViewStates.Visible;
                _emailErrorDescription.Visibility = ViewStates.Invisible;

                _emailTextInputLayout.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.DefaultBackgroundColor));
            }
        }
    }
}
