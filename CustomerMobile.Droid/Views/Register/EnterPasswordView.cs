/*
 * An Android registration screen that collects a password and hands submission to the view model's
 * reset-password command. OnCreate inflates the layout, caches the widgets, applies fonts and
 * wires the keyboard and click handlers. It then binds widgets and three view properties to the
 * view model through an MvvmCross binding set. The view model drives whether the form is hidden,
 * whether submit is enabled, and the password text. Focus is cleared and the soft keyboard hidden
 * on submit, on touches that reach the activity, and on pause.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using CustomerMobile.Core.ViewModels.Register;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Views.Base;
using Google.Android.Material.TextField;
using static Android.Views.View;
using Android.Views.InputMethods;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;

namespace CustomerMobile.Droid.Views.Register
{
    [Activity(
        Theme = "@style/MainTheme",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class EnterPasswordView : BaseModalActionBarActivity
    {
        TextView _enterPasswordTitle;
        TextView _enterPasswordEmail;
        TextView _enterPasswordTitleSubText;
        TextView _enterPasswordText;
        TextView _enterPasswordSubDescription;
        TextInputEditText _passwordEditText;
        TextInputLayout _passwordTextInputLayout;
        Button _submitButton;

        ConstraintLayout _registerConstraintLayout;

        public string PasswordText
        {
            get
            {
                return _passwordEditText.Text;
            }
            set
            {
                // The incoming value is ignored; this binding only acts as a trigger on every text
                // change. When the field is both unfocused and empty, its top padding is reset to
                // 2 dp.
                if (!_passwordEditText.HasFocus && _passwordEditText.Text.Length <= 0)
                {
                    ResetPaddingForTextfield(_passwordEditText);
                }
            }
        }

        public bool IsFormHidden
        {
            get
            {
                // Casting Alpha to int truncates, so any alpha below 1 counts as hidden. For
                // example, an alpha of 0.5 becomes 0 and reads as hidden.
                return (int)_registerConstraintLayout.Alpha == 0;
            }
            set
            {
                _registerConstraintLayout.Alpha = value ? 0 : 1;
            }
        }

        public bool IsSubmitButtonEnable
        {
            get
            {
                return _submitButton.Enabled;
            }
            set
            {
                _submitButton.Enabled = value;
                // Half opacity shows the disabled state, because the button's look otherwise stays
                // the same.
                _submitButton.Alpha = value ? 1.0f : 0.5f;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.view_enter_password);

            _enterPasswordTitle = FindViewById<TextView>(Resource.Id.viewEnterPasswordTitle);
            _enterPasswordEmail = FindViewById<TextView>(Resource.Id.viewEnterPasswordEmail);
            _enterPasswordTitleSubText = FindViewById<TextView>(Resource.Id.viewEnterPasswordTitleSubText);
            _enterPasswordText = FindViewById<TextView>(Resource.Id.viewEnterPasswordText);
            _enterPasswordSubDescription = FindViewById<TextView>(Resource.Id.viewEnterPasswordSubDescription);

            _passwordEditText = FindViewById<TextInputEditText>(Resource.Id.viewEnterPasswordField);
            _passwordTextInputLayout = FindViewById<TextInputLayout>(Resource.Id.viewEnterPasswordLayout);

            _submitButton = FindViewById<Button>(Resource.Id.viewEnterPasswordButton);

            _registerConstraintLayout = FindViewById<ConstraintLayout>(Resource.Id.viewEnterPasswordConstraintLayout);

            var tfLight = Typeface.CreateFromAsset(Assets, FontHelper.LightFontFile);
            var tfMedium = Typeface.CreateFromAsset(Assets, FontHelper.MediumFontFile);
            var tfRegular = Typeface.CreateFromAsset(Assets, FontHelper.RegularFontFile);

            _enterPasswordTitle.Typeface = tfMedium;
            _enterPasswordEmail.Typeface = tfLight;
            _enterPasswordTitleSubText.Typeface = tfRegular;
            _enterPasswordText.Typeface = tfLight;
            _enterPasswordSubDescription.Typeface = tfRegular;
            _submitButton.Typeface = tfRegular;

            // The keyboard's action key submits through PerformSubmitButton, which skips the
            // command when the field is empty.
            _passwordEditText.EditorAction += (sender, e) =>
            {
                PerformSubmitButton(_passwordEditText.Length());
            };
            _passwordEditText.FocusChange += FloatingPlaceholderTextFieldHelper.AdjustTextInputEditTextPositionManually;

            // This handler only dismisses the keyboard; the command itself runs through the
            // ResetPasswordCommand binding below.
            _submitButton.Click += (sender, e) =>
            {
                ClearEditTextFocus();
            };

            var set = this.CreateBindingSet<EnterPasswordView, EnterPasswordViewModel>();
            set.Bind(_passwordEditText).For(v => v.Text).To(vm => vm.PasswordTextField.Text);
            set.Bind(_passwordTextInputLayout).For(v => v.Hint).To(vm => vm.PasswordTextField.Placeholder);
            set.Bind(_submitButton).For(v => v.Text).To(vm => vm.SubmitButtonTitle);
            set.Bind(_submitButton).To(vm => vm.ResetPasswordCommand);
            set.Bind(_enterPasswordTitle).For(v => v.Text).To(vm => vm.EnterPasswordTitle);
            set.Bind(_enterPasswordEmail).For(v => v.Text).To(vm => vm.EmailAddress);
            set.Bind(_enterPasswordTitleSubText).For(v => v.Text).To(vm => vm.EnterPasswordTitleSubText);
            set.Bind(_enterPasswordText).For(v => v.Text).To(vm => vm.EnterPasswordText);
            set.Bind(_enterPasswordSubDescription).For(v => v.Text).To(vm => vm.Description);
            set.Bind(this).For(v => v.IsFormHidden).To(vm => vm.IsFormHidden);
            set.Bind(this).For(v => v.IsSubmitButtonEnable).To(vm => vm.IsSubmitEnabled);
            // This binds to the same source as the field's Text binding, so each view-model text
            // change also reaches the PasswordText setter and its padding reset.
            set.Bind(this).For(v => v.PasswordText).To(vm => vm.PasswordTextField.Text);
            set.Apply();
        }

        protected override void OnResume()
        {
            base.OnResume();
            AnalyticsUtil.TrackScreen(this, "Register", "EnterPasswordView");
        }

        protected override void OnPause()
        {
            // The keyboard is hidden before the base pause, so it does not stay open over whatever
            // screen comes next.
            HideSoftKeyboard();
            base.OnPause();
        }

        /// <summary>
        /// Touches that no child view consumes reach this method, so tapping the background drops
        /// focus and closes the keyboard.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            ClearEditTextFocus();
            return base.OnTouchEvent(e);
        }

        void ClearEditTextFocus()
        {
            _passwordEditText.ClearFocus();
            HideSoftKeyboard();
        }

        void ResetPaddingForTextfield(TextInputEditText editText)
        {
            // The top padding is set to 2 dp, converted to pixels with the screen density. At a
            // density of 3.0 that gives 6 px. The left, right and bottom padding keep their
            // current values.
            editText.SetPadding(
                editText.PaddingLeft, 
                (int)(2f * Resources.DisplayMetrics.Density), 
                editText.PaddingRight, 
                editText.PaddingBottom
            );
        }

        void HideSoftKeyboard()
        {
            InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
            // The keyboard is hidden through the field's window token, and a flag value of 0 hides
            // it unconditionally.
            inputMethodManager.HideSoftInputFromWindow(_passwordEditText.WindowToken, 0);
        }

        void PerformSubmitButton(int passwordLength)
        {
            ClearEditTextFocus();

            // With an empty field, the keyboard is still dismissed above, but the command does not
            // run.
            if (passwordLength > 0)
            {
                ((EnterPasswordViewModel)ViewModel).ResetPasswordCommand.Execute();
            }
        }
    }
}
