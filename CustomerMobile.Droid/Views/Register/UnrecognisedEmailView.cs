/*
 * Shows a portrait-only screen that fills its layout with text, fonts and actions from
 * UnrecognisedEmailViewModel. OnCreate inflates the layout first, then looks up each view, sets
 * fonts, and binds text and taps to the view model. The bindings take effect together when the
 * binding set is applied. Each resume also logs the screen view to analytics.
 */
using Android.App;
using Android.OS;
using Android.Text.Method;
using Android.Widget;
using CustomerMobile.Core.ViewModels.Register;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Views.Base;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.Register
{
    [Activity(Theme = "@style/MainTheme", ScreenOrientation= Android.Content.PM.ScreenOrientation.Portrait)]
    public class UnrecognisedEmailView : BaseModalActionBarActivity
    {
        /// <summary>
        /// These fields hold views looked up in OnCreate and stay null until then.
        /// </summary>
        TextView _titleTextView, _descriptionTextView, _bottomDescriptionTextView, _bottomLinkTextView;
        Button _retryButton;
        LinearLayout _backbuttonLinearLayout;
        TextView _backbuttonText;
        ImageView _backButtonImage;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The layout must be inflated before any FindViewById call, or the lookups return null
            // and the typeface lines throw.
            SetContentView(Resource.Layout.UnrecognisedEmailView);
            _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            _descriptionTextView = FindViewById<TextView>(Resource.Id.infoTextView);
            _bottomDescriptionTextView = FindViewById<TextView>(Resource.Id.registerButtonText);
            _bottomLinkTextView = FindViewById<TextView>(Resource.Id.loginButtonText);
            _retryButton = FindViewById<Button>(Resource.Id.secondaryButton);
            _backbuttonLinearLayout = FindViewById<LinearLayout>(Resource.Id.backButtonLayout);
            _backbuttonText = FindViewById<TextView>(Resource.Id.backbuttonTextView);
            _backButtonImage = FindViewById<ImageView>(Resource.Id.backbuttonImage);

            // LinkMovementMethod makes taps on link spans inside the text act on them, rather than
            // leaving the text inert.
            _bottomLinkTextView.MovementMethod = LinkMovementMethod.Instance;
            _backbuttonText.MovementMethod = LinkMovementMethod.Instance;

            // Both typefaces are loaded from the asset files on every OnCreate.
            var fontLight = Android.Graphics.Typeface.CreateFromAsset(Assets, FontHelper.LightFontFile);
            var fontMedium = Android.Graphics.Typeface.CreateFromAsset(Assets, FontHelper.MediumFontFile);

            _titleTextView.Typeface = fontMedium;
            _descriptionTextView.Typeface = fontLight;
            _bottomDescriptionTextView.Typeface = fontLight;
            _bottomLinkTextView.Typeface = fontMedium;
            _retryButton.Typeface = fontMedium;

            // Bindings declared on this set do nothing until Apply is called at the end.
            var set = this.CreateBindingSet<UnrecognisedEmailView, UnrecognisedEmailViewModel>();
            set.Bind(_titleTextView).For(v => v.Text).To(vm => vm.UnrecognisedEmailTitle);
            set.Bind(_descriptionTextView).For(v => v.Text).To(vm => vm.Description);
            set.Bind(_bottomDescriptionTextView).For(v => v.Text).To(vm => vm.BottomDescriptionText);
            set.Bind(_bottomLinkTextView).For(v => v.Text).To(vm => vm.BottomDescriptionLinkText);
            // Binding "Click" wires the view's click event to the view model command.
            set.Bind(_bottomLinkTextView).For("Click").To(vm => vm.ContactUsLinkCommand);
            set.Bind(_retryButton).For(v => v.Text).To(vm => vm.ButtonTitle);
            // With no For target, a Button binds by default to its Click event, so this runs
            // RetryButtonCommand.
            set.Bind(_retryButton).To(vm => vm.RetryButtonCommand);
            set.Bind(_backbuttonText).For(v => v.Text).To(vm => vm.Title);
            // The back text and the back image both run the same dismiss command.
            set.Bind(_backbuttonText).For("Click").To(vm => vm.DismissModalViews);
            set.Bind(_backButtonImage).For("Click").To(vm => vm.DismissModalViews);
            set.Apply();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // This runs on every resume, including a return from another screen, so each return is
            // logged again.
            AnalyticsUtil.TrackScreen(this, "Register", "UnrecognisedEmailView");
        }
    }
}
