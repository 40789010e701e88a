/*
 * Shows a portrait-only screen built from the view_expired_token layout and connects it to
 * ExpiredTokenViewModel through MvvmCross. OnCreate first sets the layout, then finds its views,
 * gives them fonts, and binds their texts and taps to view model properties and commands. OnResume
 * reports the screen to analytics.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using CustomerMobile.Core.ViewModels.Register;
using MvvmCross.Binding.BindingContext;
using CustomerMobile.Droid.Views.Base;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Core.ViewModels.Base;
using Android.Graphics;
using Android.Text.Method;

namespace CustomerMobile.Droid.Views.Register
{

    [Activity(Theme = "@style/MainTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class ExpiredTokenView : BaseModalActionBarActivity
    {
        /// <summary>
        /// These view references are null until OnCreate looks them up.
        /// </summary>
        private TextView _expiredTokenTitle;
        private TextView _expiredTokenDescription;
        private TextView _contactUsLinkText;
        private TextView _backbuttonText;
        private ImageView _backButtonImage;
        private Button _resendButton;
        private TextView _bottomDescriptionText;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The layout must be set before the FindViewById calls below, or they find nothing.
            SetContentView(Resource.Layout.view_expired_token);

            _expiredTokenTitle = FindViewById<TextView>(Resource.Id.expired_token_title);
            _expiredTokenDescription = FindViewById<TextView>(Resource.Id.expired_token_description);
            _backbuttonText = FindViewById<TextView>(Resource.Id.back_from_token_view);
            _backButtonImage = FindViewById<ImageView>(Resource.Id.back_button_image);
            _contactUsLinkText = FindViewById<TextView>(Resource.Id.expired_token_bottom_link);
            _resendButton = FindViewById<Button>(Resource.Id.resend_email_button);
            _bottomDescriptionText = FindViewById<TextView>(Resource.Id.expired_token_bottom_description);


            // LinkMovementMethod lets links inside this text react to taps instead of showing as
            // plain text.
            _contactUsLinkText.MovementMethod = LinkMovementMethod.Instance;

            // Each call builds a Typeface from a file in the app's assets, once per OnCreate.
            var LightFont = Typeface.CreateFromAsset(Assets, CustomerMobile.Droid.Helpers.FontHelper.LightFontFile);
            var MediumFont = Typeface.CreateFromAsset(Assets, CustomerMobile.Droid.Helpers.FontHelper.MediumFontFile);
            var RegularBold = Typeface.CreateFromAsset(Assets, CustomerMobile.Droid.Helpers.FontHelper.RegularFontFile);

            _expiredTokenTitle.Typeface = MediumFont;
            _expiredTokenDescription.Typeface = LightFont;
            _contactUsLinkText.Typeface = MediumFont;
            _bottomDescriptionText.Typeface = LightFont;
            _resendButton.Typeface = RegularBold;

            // The bindings below are only collected here and take effect when Apply is called.
            var set = this.CreateBindingSet<ExpiredTokenView, ExpiredTokenViewModel>();
            set.Bind(_expiredTokenTitle).For(v => v.Text).To(vm => vm.ExpiredTokenTitle);
            set.Bind(_expiredTokenDescription).For(v => v.Text).To(vm => vm.Description);
            set.Bind(_bottomDescriptionText).For(v => v.Text).To(vm => vm.BottomDescriptionkText);
            set.Bind(_contactUsLinkText).For(v => v.Text).To(vm => vm.BottomLinkText);
            // The "Click" target binds the tap to ContactUsCommand, apart from the text binding
            // above.
            set.Bind(_contactUsLinkText).For("Click").To(vm => vm.ContactUsCommand);
            set.Bind(_resendButton).For(v => v.Text).To(vm => vm.ResendEmailButtonText);
            // With no For target, MvvmCross uses the button's default binding, its click, so a tap
            // runs ResendEmailCommand.
            set.Bind(_resendButton).To(vm => vm.ResendEmailCommand);
            set.Bind(_backbuttonText).For(v => v.Text).To(vm => vm.Title);
            // The back text and the back image both run DismissModalViews, so either one closes
            // the screen.
            set.Bind(_backbuttonText).For("Click").To(vm => vm.DismissModalViews);
            set.Bind(_backButtonImage).For("Click").To(vm => vm.DismissModalViews);
            set.Apply();
        }

        protected override void OnResume()
        {
            base.OnResume();


            // This runs on every resume, so coming back to the screen logs another view.
            AnalyticsUtil.TrackScreen(this, "Register", "ExpiredTokenView");
        }
    }
}
