/*
 * Shows a portrait-only modal screen for an expired code and binds its texts, button visibility
 * and click commands to ExpiredCodeViewModel. OnCreate must run its steps in order: set the
 * layout, look up the views, apply fonts, then create and apply the bindings, because binding
 * writes straight into the looked-up widgets. Two properties on the activity serve as binding
 * targets: one toggles the resend button and the other renders HTML into the description. Each
 * resume also records a screen view for analytics.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.ViewModels.Register;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.Register
{
    [Activity(Theme = "@style/MainTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ExpiredCodeView : BaseModalActionBarActivity
    {
        TextView expiredCodeTitle;
        TextView expiredCodeDescription;
        Button resendEmailButton;
        Button reEnterCodeButton;
        TextView bottomLinkText;
        TextView bottomDescriptionText;
        TextView backbuttonText;
        ImageView backButtonImage;
		string htmlDescription;
        /// <summary>
        /// Binding target for the view model flag. False uses Gone rather than Invisible, so the
        /// hidden button takes no layout space.
        /// </summary>
        public bool ShouldShowSendEmailButton
        {
            get => resendEmailButton.Visibility == ViewStates.Visible;
            set => this.resendEmailButton.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Binding target for ErrorDescriptionText. The value is always stored, but only non-blank
        /// text is rendered, so setting null or spaces after real text leaves the earlier HTML on
        /// screen.
        /// </summary>
        public string HtmlDescription {
            get => htmlDescription; 
            set {
                htmlDescription = value;
                if (!string.IsNullOrWhiteSpace(HtmlDescription))
                {
                    HtmlTextViewHelper.SetHtmlString(expiredCodeDescription, HtmlDescription, null);
                }
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.activity_expiredcode);

            expiredCodeTitle = FindViewById<TextView>(Resource.Id.expiredcode_title);
            expiredCodeDescription = FindViewById<TextView>(Resource.Id.expiredcode_description);
            resendEmailButton = FindViewById<Button>(Resource.Id.resend_email_button);
            reEnterCodeButton = FindViewById<Button>(Resource.Id.reenter_code_button);
            bottomLinkText = FindViewById<TextView>(Resource.Id.expiredcode_modal_link_text);
            bottomDescriptionText = FindViewById<TextView>(Resource.Id.expiredcode_modal_text);
            backbuttonText = FindViewById<TextView>(Resource.Id.back_button);
            backButtonImage = FindViewById<ImageView>(Resource.Id.button_back);

            // Three typefaces are created from asset files on every OnCreate and shared across the
            // widgets below.
            Typeface lightFont = Typeface.CreateFromAsset(Assets, FontHelper.LightFontFile);
            Typeface mediumFont = Typeface.CreateFromAsset(Assets, FontHelper.MediumFontFile);
            Typeface regularFont = Typeface.CreateFromAsset(Assets, FontHelper.RegularFontFile);
            
            expiredCodeTitle.Typeface = mediumFont;
            expiredCodeDescription.Typeface = lightFont;
            resendEmailButton.Typeface = regularFont;
            reEnterCodeButton.Typeface = regularFont;
            bottomLinkText.Typeface = mediumFont;
            // Without a movement method, links inside this text would not respond to taps.
            bottomLinkText.MovementMethod = LinkMovementMethod.Instance;
            bottomDescriptionText.Typeface = lightFont;

            // Bindings are created only after every widget lookup, since applying them pushes
            // current values into the properties above, which dereference those widgets.
            var bindingSet = this.CreateBindingSet<ExpiredCodeView, ExpiredCodeViewModel>();
            bindingSet.Bind(expiredCodeTitle).For(v => v.Text).To(vm => vm.ExpiredCodeTitle);
            bindingSet.Bind(this).For(v => v.HtmlDescription).To(vm => vm.ErrorDescriptionText);
            bindingSet.Bind(bottomDescriptionText).For(v => v.Text).To(vm => vm.BottomDescriptionkText);
            bindingSet.Bind(bottomLinkText).For(v => v.Text).To(vm => vm.BottomLinkText);
            bindingSet.Bind(bottomLinkText).For("Click").To(vm => vm.RegisterCommand);
            bindingSet.Bind(resendEmailButton).For(v => v.Text).To(vm => vm.ResendCodeButtonText);
            // With no For target, the command attaches to the button's default click binding.
            bindingSet.Bind(resendEmailButton).To(vm => vm.ResendCodeCommand);
            bindingSet.Bind(reEnterCodeButton).For(v => v.Text).To(vm => vm.ReEnterCodeButtonText);
            bindingSet.Bind(reEnterCodeButton).To(vm => vm.EnterCodeAgainCommand);
            bindingSet.Bind(this).For(v => v.ShouldShowSendEmailButton).To(vm => vm.ShouldShowSendEmailButton);
            bindingSet.Bind(backbuttonText).For(v => v.Text).To(vm => vm.Title);
            // The back text and the back arrow both dismiss the modal through the same command.
            bindingSet.Bind(backbuttonText).For("Click").To(vm => vm.DismissModalViews);
            bindingSet.Bind(backButtonImage).For("Click").To(vm => vm.DismissModalViews);
            bindingSet.Apply();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Runs on every resume, so returning to this screen logs another view.
            AnalyticsUtil.TrackScreen(this, "Register", "ExpiredCodeView");
        }
    }
}
