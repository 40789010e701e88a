/*
 * Shows a modal maintenance screen that the back key cannot dismiss, with a title, a message and
 * an optional update button, all bound to MaintenanceModeViewModel. OnCreate looks up and styles
 * the views, then applies the bindings. The IsStoreLink binding drives the button's visibility
 * through the property setter below.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Views.Base;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels;

namespace CustomerMobile.Droid.Views
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/ActionBarActivityTheme")]
    public class MaintenanceModeView : BaseModalActionBarActivity
    {
        private TextView _messageTextView;
        private Button _updateButton;
        private bool _isStoreLink;

        /// <summary>
        /// Bound from the view model's IsStoreLink: true shows the update button, and false hides
        /// it with Gone, so it takes no space in the layout. The setter dereferences _updateButton,
        /// so it must not run before OnCreate has looked the button up.
        /// </summary>
        public bool IsStoreLink
        {
            get => _isStoreLink;
            set
            {
                _isStoreLink = value;
                if (IsStoreLink)
                {
                    _updateButton.Visibility = ViewStates.Visible;
                }
                else
                {
                    _updateButton.Visibility = ViewStates.Gone;
                }
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            
            SetContentView(Resource.Layout.MaintenanceMode);

            SetUpActionBar();

            var icon = FindViewById<ImageView>(Resource.Id.logoImageView);
            // The layout's logo is hidden on this screen.
            icon.Visibility = ViewStates.Gone;

            var headerTextView = FindViewById<TextView>(Resource.Id.headerTextView);
            _messageTextView = FindViewById<TextView>(Resource.Id.messageTextView);
            _updateButton = FindViewById<Button>(Resource.Id.updateButton);

            headerTextView.Typeface = Typeface.CreateFromAsset(Assets, FontHelper.RegularFontFile);
            headerTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));

            _messageTextView.Typeface = Typeface.CreateFromAsset(Assets, FontHelper.LightFontFile);
            _messageTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));

            _updateButton.Typeface = Typeface.CreateFromAsset(Assets, FontHelper.RegularFontFile);
            _updateButton.SetTextColor(CoreColorConverter.GetColor(ColorConstants.BillBreakdownBoldBlackText));
            _updateButton.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.MercuryPrimaryYellow));

            var set = this.CreateBindingSet<MaintenanceModeView, MaintenanceModeViewModel>();
            set.Bind(headerTextView).To(vm => vm.MessageTitle);
            set.Bind(_messageTextView).To(vm => vm.Message);
            // Binds to the activity itself so each change goes through the IsStoreLink setter.
            // Apply pushes the current value at once, which is why it comes after the views are
            // assigned.
            set.Bind(this).For(v => v.IsStoreLink).To(vm => vm.IsStoreLink);
            set.Bind(_updateButton).For(v => v.Text).To(vm => vm.UpdateButtonTitle);
            set.Bind(_updateButton).To(vm => vm.UpdateButtonTappedCommand);

            set.Apply();
        }

        /// <summary>
        /// This empty override swallows the back key, so this screen is not dismissed by it.
        /// </summary>
        public override void OnBackPressed() { }
    }
}
