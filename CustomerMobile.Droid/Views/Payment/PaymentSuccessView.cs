/*
 * Shows the payment-success screen: a tick, a heading and subheading, and two action rows, one for
 * saving a credit card and one for setting up direct debit. OnCreate inflates the layout, looks up
 * the widgets, applies colours and fonts, then binds everything to PaymentSuccessViewModel through
 * an MvvmCross binding set. Several values bind to properties on the activity itself, whose
 * setters push them onto cached widgets. Those fields must therefore be assigned in OnCreate
 * before Apply runs. The subheading is bound twice: as plain text, and through SpannableString,
 * which adds a tappable link.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Payment;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;

namespace CustomerMobile.Droid.Views.Payment
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/ActionBarActivityTheme")]
    public class PaymentSuccessView : BaseModalActionBarActivity
    {
        private Android.Views.View _saveCreditCardView;
        private TextView _subHeadingTextView;
        private Button _saveCreditCardButton;

        private bool _displaySaveCreditCard;

        public string LinkText { get; set; }

        public IMvxCommand LinkAction { get; set; }

        /// <summary>
        /// Both accessors use _saveCreditCardButton, so this only works after OnCreate has found
        /// the button. The setter also swaps the text colour between the normal and disabled
        /// constants, so a disabled button looks greyed out.
        /// </summary>
        public bool IsSavedCreditCardButtonEnabled
        {
            get => _saveCreditCardButton.Enabled;
            set
            {
                _saveCreditCardButton.Enabled = value;
                var color = _saveCreditCardButton.Enabled
                    ? CoreColorConverter.GetColor(ColorConstants.DefaultText)
                    : CoreColorConverter.GetColor(ColorConstants.DefaultTextDisabled);
                _saveCreditCardButton.SetTextColor(color);
            }
        }

        /// <summary>
        /// Gone rather than Invisible, so the hidden save-card row takes no space and the rows
        /// below move up.
        /// </summary>
        public bool DisplaySaveCreditCard
        {
            get => _displaySaveCreditCard;
            set
            {
                _displaySaveCreditCard = value;
                _saveCreditCardView.Visibility = DisplaySaveCreditCard ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
            }
        }

        /// <summary>
        /// The getter returns whatever the TextView shows, not the last value set. The setter does
        /// nothing when LinkText is null or whitespace, which leaves the plain SubheadingText
        /// binding in place. Changing LinkText later does not rerun this setter.
        /// </summary>
        public string SpannableString
        {
            get => _subHeadingTextView.Text;
            set
            {
                if (!string.IsNullOrWhiteSpace(LinkText))
                {
                    ClickableSpanHelper.SetClickableSpan(_subHeadingTextView, value, LinkText, LinkAction);
                }
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.view_payment_success);

            SetUpActionBar();
            var mainLinearLayout = FindViewById<LinearLayout>(Resource.Id.MainLinearLayout);
            var headingTextView = FindViewById<TextView>(Resource.Id.HeadingText);
            _subHeadingTextView = FindViewById<TextView>(Resource.Id.SubheadingText);
            // This id is looked up again below as _saveCreditCardView. Both names refer to the
            // same row: one is used for inner lookups, the other for visibility.
            var saveCreditCardLayout = FindViewById<LinearLayout>(Resource.Id.save_credit_card);
            var directDebitLayout = FindViewById<LinearLayout>(Resource.Id.thankyou_change_password);
            var tickImageView = FindViewById<ImageView>(Resource.Id.TickImageView);
            _saveCreditCardView = FindViewById(Resource.Id.save_credit_card);

            tickImageView.SetImageResource(Resource.Drawable.baseline_check_circle_24px);
            mainLinearLayout.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormBackground));
            headingTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));
            _subHeadingTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormSemiTransparentText));

            // Both rows share the same child ids (button_icon, button_title, button_button). Each
            // lookup is scoped to its row's layout, because an activity-wide FindViewById would
            // return the first match.
            var cardIcon = saveCreditCardLayout.FindViewById<ImageView>(Resource.Id.button_icon);
            cardIcon.SetImageResource(Resource.Drawable.baseline_credit_card_24px);
            var cardTitle = saveCreditCardLayout.FindViewById<TextView>(Resource.Id.button_title);
            cardTitle.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));
            _saveCreditCardButton = saveCreditCardLayout.FindViewById<Button>(Resource.Id.button_button);
            _saveCreditCardButton.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.DefaultHighlightColor));

            var cloudIcon = directDebitLayout.FindViewById<ImageView>(Resource.Id.button_icon);
            cloudIcon.SetImageResource(Resource.Drawable.baseline_cloud_24px);
            var directDebitTitle = directDebitLayout.FindViewById<TextView>(Resource.Id.button_title);
            directDebitTitle.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));
            var directDebitButton = directDebitLayout.FindViewById<Button>(Resource.Id.button_button);
            // Only the direct debit button gets a fixed text colour. The save-card button's colour
            // is set through IsSavedCreditCardButtonEnabled when that binding applies.
            directDebitButton.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
            directDebitButton.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.DefaultHighlightColor));

            // Labels use the light font and both buttons use the regular font.
            var typeface = Typeface.CreateFromAsset(Assets, FontHelper.LightFontFile);
            headingTextView.Typeface = typeface;
            _subHeadingTextView.Typeface = typeface;
            directDebitTitle.Typeface = typeface;
            cardTitle.Typeface = typeface;
            var buttonFont = Typeface.CreateFromAsset(Assets, FontHelper.RegularFontFile);
            _saveCreditCardButton.Typeface = buttonFont;
            directDebitButton.Typeface = buttonFont;

            var bindingSet = this.CreateBindingSet<PaymentSuccessView, PaymentSuccessViewModel>();
                bindingSet.Bind(headingTextView).To(vm => vm.HeadingText);
                bindingSet.Bind(_subHeadingTextView).To(vm => vm.SubheadingText);
                bindingSet.Bind(cardTitle).To(vm => vm.SaveCreditCardActionText);
                bindingSet.Bind(directDebitTitle).To(vm => vm.SetupDirectDebitActionText);
                // Without For, the button's default binding target is used, so a tap runs
                // SaveCreditCardCommand. The next line binds the label separately.
                bindingSet.Bind(_saveCreditCardButton).To(vm => vm.SaveCreditCardCommand);
                bindingSet.Bind(_saveCreditCardButton).For(v => v.Text).To(vm => vm.SaveCreditCardButtonText);
                bindingSet.Bind(directDebitButton).To(vm => vm.SetupDirectDebitCommand);
                bindingSet.Bind(directDebitButton).For(v => v.Text).To(vm => vm.SetupDirectDebitButtonText);
                // These targets are the activity's own properties, so the view model reaches the
                // widgets through their setters.
                bindingSet.Bind(this).For(v => v.IsSavedCreditCardButtonEnabled).To(vm => vm.IsSavedCreditCardButtonEnabled);
                bindingSet.Bind(this).For(v => v.DisplaySaveCreditCard).To(vm => vm.DisplaySaveCreditCard);
                // LinkAction and LinkText are bound before SpannableString, so the link values are
                // already present when the SubheadingText value reaches the SpannableString setter
                // and is checked against LinkText.
                bindingSet.Bind(this).For(v => v.LinkAction).To(vm => vm.LinkAction);
                bindingSet.Bind(this).For(v => v.LinkText).To(vm => vm.LinkText);
                bindingSet.Bind(this).For(v => v.SpannableString).To(vm => vm.SubheadingText);
            bindingSet.Apply();

            SetUpBackButton(true, false);
        }
    }
}
