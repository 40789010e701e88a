/*
 * Android activity for the screen shown after registration. OnCreate inflates the layout, finds
 * its text and link views, sets their fonts and link handling, then binds them to
 * ThanksForRegisteringViewModel through one MvvmCross binding set. Two description texts arrive as
 * HTML through bindable properties on the activity itself, and each setter renders its text into a
 * TextView. A boolean from the view model swaps between a row of bottom links and a single
 * contact-us link. OnResume logs the screen view to analytics.
 */
using Android.App;
using Android.Text;
using Android.Graphics;
using Android.Widget;
using Android.Views;

using AndroidX.ConstraintLayout.Widget;
using AndroidX.AppCompat.Widget;

using MvvmCross.Binding.BindingContext;

using CustomerMobile.Core.ViewModels.Base;
using CustomerMobile.Core.ViewModels.Register;
using CustomerMobile.Core.Constants;

using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Views.Base;
using CustomerMobile.Droid.Converters;

namespace CustomerMobile.Droid.Views.Register
{
    [Activity(Theme = "@style/MainTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class ThanksForRegisteringView : BaseModalActionBarActivity
    {
        TextView _registeredTitle;
        TextView _registeredOrTitle;
        TextView _registeredDescription1;
        TextView _registeredDescription2;
        TextView _registeredBottomDescription;
        TextView _resendEmailLink;
        TextView _contactUsLink;
        TextView _contactUsAloneLink;
        ConstraintLayout _bottomLinksLayout;
        TextView _backbuttonText;
        ImageView _backButtonImage;
        /// <summary>
        /// Set in OnCreate before the bindings are applied, because the HTML setters below pass it
        /// as the default text color.
        /// </summary>
        Color _defaultTextColor;
        string _description1HtmlText;
        /// <summary>
        /// The setter writes straight to _registeredDescription1, so it only works once OnCreate
        /// has found that view; the binding to VerificationEmailText calls it.
        /// </summary>
        public string Description1HtmlText
        {
            get => _description1HtmlText;
            set
            {
                _description1HtmlText = value;
                _registeredDescription1.SetHtmlString(_description1HtmlText, defaultTextColor: _defaultTextColor);
            }
        }
		string _description2HtmlText;
        public string Description2HtmlText
        {
            get => _description2HtmlText;
            set
            {
                _description2HtmlText = value;
                _registeredDescription2.SetHtmlString(_description2HtmlText, defaultTextColor: _defaultTextColor);
            }
        }
		bool _hideResendButton;
        /// <summary>
        /// True hides the bottom links layout and shows the single contact link; false does the
        /// reverse. Invisible, not Gone, keeps the hidden view's space in the layout.
        /// </summary>
        public bool HideResendButton
        {
            get => _hideResendButton;
            set
            {
                _hideResendButton = value;
                _bottomLinksLayout.Visibility = value ? ViewStates.Invisible : ViewStates.Visible;
                _contactUsAloneLink.Visibility = value ? ViewStates.Visible : ViewStates.Invisible;
            }
        }

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.view_thanks_for_registering);

            // Read before the binding set is applied, since the description setters use this color
            // as soon as the bindings run.
            _defaultTextColor = CoreColorConverter.GetColor(ColorConstants.DefaultBackgroundColor);

            _registeredOrTitle = FindViewById<TextView>(Resource.Id.registered_or);
            _registeredTitle = FindViewById<TextView>(Resource.Id.registered_title);
            _registeredDescription1 = FindViewById<TextView>(Resource.Id.registered_description1);
			_registeredDescription2 = FindViewById<TextView>(Resource.Id.registered_description2);
            _registeredBottomDescription = FindViewById<TextView>(Resource.Id.registered_description3);

            _resendEmailLink = FindViewById<TextView>(Resource.Id.registered_resend_verfication_email);
            _contactUsLink = FindViewById<TextView>(Resource.Id.registered_contact_us);
            _contactUsAloneLink = FindViewById<TextView>(Resource.Id.registered_contact_us_alone);
            _bottomLinksLayout = FindViewById<ConstraintLayout>(Resource.Id.bottomLinksLayout);

            _backbuttonText = FindViewById<TextView>(Resource.Id.backButton);
            _backButtonImage = FindViewById<ImageView>(Resource.Id.backButtonImageView);

            // LinkMovementMethod makes the link spans in these TextViews react to taps instead of
            // showing as plain text.
            _resendEmailLink.MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;
            _contactUsLink.MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;
            _contactUsAloneLink.MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;

            var lightFont = Typeface.CreateFromAsset(Assets, FontHelper.LightFontFile);
            var mediumFont = Typeface.CreateFromAsset(Assets, FontHelper.MediumFontFile);

            _registeredTitle.Typeface = mediumFont;
            _registeredDescription1.Typeface = mediumFont;
            _registeredDescription2.Typeface = mediumFont;
            _registeredBottomDescription.Typeface = lightFont;

            _resendEmailLink.Typeface = mediumFont;
            _contactUsLink.Typeface = mediumFont;
            _contactUsAloneLink.Typeface = mediumFont;

            // None of these bindings take effect until set.Apply at the end of the method.
            var set = this.CreateBindingSet<ThanksForRegisteringView, ThanksForRegisteringViewModel>();
            set.Bind(_registeredTitle).For(x => x.Text).To(vm => vm.ThanksForRegisteringTitle);
            set.Bind(_registeredBottomDescription).For(x => x.Text).To(vm => vm.BottomDescriptionText);
            set.Bind(_resendEmailLink).For(x => x.Text).To(vm => vm.ResendLinkText);
            set.Bind(_resendEmailLink).For("Click").To(vm => vm.ResendEmailLinkCommand);
            // The bottom contact link and the single contact link share the same text and command,
            // so whichever one is visible behaves the same.
            set.Bind(_contactUsLink).For(x => x.Text).To(vm => vm.ConatctUsLinkText);
            set.Bind(_contactUsLink).For("Click").To(vm => vm.ContactUsLinkCommand);
            set.Bind(_contactUsAloneLink).For(x => x.Text).To(vm => vm.ConatctUsLinkText);
            set.Bind(_contactUsAloneLink).For("Click").To(vm => vm.ContactUsLinkCommand);
            // Binding to the activity itself routes the HTML text through the Description1HtmlText
            // setter rather than a plain Text binding.
            set.Bind(this).For(v => v.Description1HtmlText).To(vm => vm.VerificationEmailText);
            set.Bind(this).For(v => v.HideResendButton).To(vm => vm.HideResendButton);
            set.Bind(this).For(v => v.Description2HtmlText).To(vm => vm.VerifiyAccountText);
            set.Bind(_backbuttonText).For(x => x.Text).To(vm => vm.Title);
            // Both the back text and the back image run DismissModalViews, so either one closes
            // the screen.
            set.Bind(_backbuttonText).For("Click").To(vm => vm.DismissModalViews);
            set.Bind(_backButtonImage).For("Click").To(vm => vm.DismissModalViews);
            set.Apply();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Runs on every resume, so returning to this screen from another one logs a new screen
            // view.
            AnalyticsUtil.TrackScreen(this, "Register", "ThanksForRegisteringView");
        }
    }
}
