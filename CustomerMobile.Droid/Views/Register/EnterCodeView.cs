/*
 * Registration screen where the user types a code, bound to EnterCodeViewModel through MvvmCross.
 * OnCreate looks up the views, sets their fonts, wires keyboard and focus events, and binds texts,
 * hints, clicks and three of the activity's own properties to the view model. Pressing the
 * keyboard action key or the submit button clears the field's focus and hides the keyboard. The
 * action key also runs the submit command itself, but only when the field holds text. The keyboard
 * is hidden again on pause, and background taps clear focus.
 */
using MvvmCross.Platforms.Android.Views;
using CustomerMobile.Core.ViewModels.Register;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Google.Android.Material.TextField;
using Android.OS;
using Android.Widget;
using Android.Graphics;
using CustomerMobile.Droid.Helpers;
using Android.Text.Method;
using Android.Text;
using MvvmCross.Binding.BindingContext;
using AndroidX.ConstraintLayout.Widget;
using Android.Views.InputMethods;
using Android.Content;

namespace CustomerMobile.Droid.Views.Register
{
    [Activity(Theme = "@style/MainTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class EnterCodeView : MvxActivity
    {
        LinearLayout _backbuttonLinearLayout;
        TextView _backbuttonText, _enterCodeTitle, _enterCodeSubTitle, _enterCodeBottomText, _enterCodeBottomLinkText;
        ImageView _backButtonImage;
        Button _submitButton;
        TextInputEditText _enterCodeEditText;
        TextInputLayout _enterCodeTextInputLayout;
        ConstraintLayout _enterCodeConstraintLayout;

        /// <summary>
        /// Hides the form by fading the constraint layout to alpha 0, so its layout stays in place.
        /// The getter truncates alpha to int, so any value below 1 (for example 0.5 becomes 0)
        /// reads as hidden.
        /// </summary>
        public bool IsFormHidden
        {
            get => (int)_enterCodeConstraintLayout.Alpha == 0;
            set => _enterCodeConstraintLayout.Alpha = value ? 0 : 1;
        }

        /// <summary>
        /// A disabled button is dimmed to half alpha, so its look follows the view model's enabled
        /// flag.
        /// </summary>
        public bool IsSubmitButtonEnabled
        {
            get { return _submitButton.Enabled; }
            set
            {
                _submitButton.Enabled = value;
                _submitButton.Alpha = value ? 1 : 0.5f;
            }
        }

        public string CodeText
        {
            get => _enterCodeEditText.Text;
            set
            {
                if (!_enterCodeEditText.HasFocus && _enterCodeEditText.Text.Length <= 0)
                {
                    ResetPaddingForTextfield(_enterCodeEditText);
                }
            }
        }

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.view_register_enter_code);

            _backbuttonLinearLayout = FindViewById<LinearLayout>(Resource.Id.enterCode_backbutton_linearlayout);
            _backbuttonText = FindViewById<TextView>(Resource.Id.enterCode_backbutton_text);
            _backButtonImage = FindViewById<ImageView>(Resource.Id.enterCode_backButton);
            _enterCodeConstraintLayout = FindViewById<ConstraintLayout>(Resource.Id.enterCode_constraint_layout);
            _enterCodeTitle = FindViewById<TextView>(Resource.Id.enterCode_title_text);
            _enterCodeSubTitle = FindViewById<TextView>(Resource.Id.enterCode_sub_title_text);
            _enterCodeBottomText = FindViewById<TextView>(Resource.Id.enterCode_bottom_text);
            _enterCodeBottomLinkText = FindViewById<TextView>(Resource.Id.enterCode_bottom_link_text);
            _submitButton = FindViewById<Button>(Resource.Id.enterCode_submit_button);
            _enterCodeEditText = FindViewById<TextInputEditText>(Resource.Id.enterCode_edit_text);
            _enterCodeTextInputLayout = FindViewById<TextInputLayout>(Resource.Id.enterCode_text_input_layout);

            Typeface titleTypeface = Typeface.CreateFromAsset(Assets, FontHelper.LightFontFile);
            Typeface defaultFont = Typeface.CreateFromAsset(Assets, FontHelper.RegularFontFile);
            Typeface mediumFont = Typeface.CreateFromAsset(Assets, FontHelper.MediumFontFile);

            _enterCodeTitle.Typeface = titleTypeface;
            _enterCodeSubTitle.Typeface = defaultFont;
            _enterCodeBottomText.Typeface = titleTypeface;
            _enterCodeBottomLinkText.Typeface = mediumFont;
            _submitButton.Typeface = defaultFont;
            _enterCodeEditText.Typeface = defaultFont;
            _enterCodeTextInputLayout.Typeface = defaultFont;

            _backbuttonText.MovementMethod = LinkMovementMethod.Instance;
            _enterCodeBottomLinkText.MovementMethod = LinkMovementMethod.Instance;

            _submitButton.Click += (sender, e) => ClearEditTextFocus();
            // Passes the current text length, so an action key press on an empty field hides the
            // keyboard but submits nothing.
            _enterCodeEditText.EditorAction += (sender, e) => PerformSubmitButton(_enterCodeEditText.Length());
            _enterCodeEditText.FocusChange += FloatingPlaceholderTextFieldHelper.AdjustTextInputEditTextPositionManually;
            // Input is forced to upper case and capped at 6 characters. SetFilters replaces the
            // whole filter list rather than adding to it.
            _enterCodeEditText.SetFilters(new IInputFilter[]{new InputFilterAllCaps(), new InputFilterLengthFilter(6) });

            var bindingSet = this.CreateBindingSet<EnterCodeView, EnterCodeViewModel>();

            bindingSet.Bind(_backbuttonText).To(vm => vm.Title);
            bindingSet.Bind(_backbuttonText).For("Click").To(vm => vm.BackButtonCommand);
            bindingSet.Bind(_backButtonImage).For("Click").To(vm => vm.BackButtonCommand);
            bindingSet.Bind(_enterCodeTitle).To(vm => vm.EnterCodeTitle);
            bindingSet.Bind(_enterCodeSubTitle).To(vm => vm.EnterCodeSubtitle);
            bindingSet.Bind(_enterCodeBottomText).To(vm => vm.CodeExpiredText);
            bindingSet.Bind(_enterCodeBottomLinkText).To(vm => vm.RegisterWithEmailText);
            bindingSet.Bind(_enterCodeBottomLinkText).For("Click").To(vm => vm.RegisterWithEmailCommand);
            bindingSet.Bind(_enterCodeEditText).To(vm => vm.EnterCodeTextFieldText);
            bindingSet.Bind(_enterCodeTextInputLayout).For(v => v.Hint).To(vm => vm.EnterCodeTextFieldPlaceholder);
            bindingSet.Bind(_submitButton).For(v => v.Text).To(vm => vm.SubmitButtonText);
            bindingSet.Bind(_submitButton).To(vm => vm.SubmitButtonCommand);
            // These bindings target this activity's properties, so view model changes go through
            // the setters above.
            bindingSet.Bind(this).For(v => v.IsFormHidden).To(vm => vm.IsFormHidden);
            bindingSet.Bind(this).For(v => v.CodeText).To(vm => vm.EnterCodeTextFieldText);
            bindingSet.Bind(this).For(v => v.IsSubmitButtonEnabled).To(vm => vm.IsSubmitButtonEnabled);
            bindingSet.Apply();
        }


        protected override void OnResume()
        {
            base.OnResume();

            AnalyticsUtil.TrackScreen(this, "Register", "EnterCodeView");
        }

        protected override void OnPause()
        {
            // Hides the keyboard whenever the screen leaves the foreground.
            HideSoftKeyboard();
            base.OnPause();
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // An activity only gets touches that no child view consumed, so tapping empty
            // background clears focus.
            ClearEditTextFocus();
            return base.OnTouchEvent(e);
        }

        #region Helper methods

        void ResetPaddingForTextfield(TextInputEditText editText)
        {
            editText.SetPadding(editText.PaddingLeft, (int)(2 * Resources.DisplayMetrics.Density), editText.PaddingRight, editText.PaddingBottom);
        }

        void PerformSubmitButton(int codeLength)
        {
            ClearEditTextFocus();

            // Guards against submitting an empty code from the keyboard, since that path bypasses
            // the button.
            if (codeLength > 0)
            {
                ((EnterCodeViewModel)ViewModel).SubmitButtonCommand.Execute();
            }
        }

        void HideSoftKeyboard()
        {
            InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
            // Uses the edit text's window token, so the keyboard is hidden for the window that
            // holds the field; flag 0 adds no hide options.
            inputMethodManager.HideSoftInputFromWindow(_enterCodeEditText.WindowToken, 0);
        }

        void ClearEditTextFocus()
        {
            _enterCodeEditText.ClearFocus();
            HideSoftKeyboard();
        }
        #endregion
    }
}
