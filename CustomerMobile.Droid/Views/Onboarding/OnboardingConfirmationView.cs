/*
 * Shows an onboarding confirmation screen with a title, an HTML description, a list of title/value
 * rows, a confirmation checkbox, an HTML footer and a submit button. OnCreate inflates the layout,
 * looks up the views, applies fonts and colours, and then binds view-model properties to the
 * public properties below. Each property setter updates the views directly, so the bindings are
 * applied only after every view has been found. Links tapped in either HTML text are passed, as
 * their link text, to the view model's PerformAction.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Onboarding;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;

namespace CustomerMobile.Droid.Views.Onboarding
{
    /// <summary>
    /// The screen is locked to portrait orientation.
    /// </summary>
    [Activity(
    Theme = "@style/ActionBarActivityTheme",
    ScreenOrientation = ScreenOrientation.Portrait)]
    public class OnboardingConfirmationView : BaseModalActionBarActivity
    {
        /// <summary>
        /// The typefaces are loaded once in OnCreate and reused for every item row that UpdateItems
        /// builds.
        /// </summary>
        private ImageView _backButtonIconImageView;
        private Typeface _lightTypeface;
        private Typeface _regularTypeface;

        private LinearLayout _itemsLayout;
        private TextView _footerTextView;
        private TextView _confirmationDescriptionTextView;
        private Button _submitButton;
        private CheckBox _checkBox;
        private LinearLayout _checkBoxLayout;
        private View _topSeparator;
        private View _bottomSeparator;

        private bool _isConfirmationRequired;
        private OnboardingConfirmationItemViewModel[] _items;

        private string _htmlDescription;
        private string _htmlFooter;

        private bool _isCheckBoxTicked;

        /// <summary>
        /// When true, this setter shows the checkbox, submit button and footer and uses a back
        /// arrow. When false, it only switches the back button to a close icon and leaves those
        /// three views as the layout declares them.
        /// </summary>
        public bool IsConfirmationRequired
        {
            get => _isConfirmationRequired;
            set
            {
                _isConfirmationRequired = value;

                if (IsConfirmationRequired)
                {
                    _checkBoxLayout.Visibility = ViewStates.Visible;
                    _submitButton.Visibility = ViewStates.Visible;
                    _footerTextView.Visibility = ViewStates.Visible;

                    // The two flags are passed straight to the base class's back-button setup; the
                    // icon is set afterwards so it replaces whatever that setup shows.
                    SetUpBackButton(false, false);
                    _backButtonIconImageView.SetImageResource(Resource.Drawable.ic_back_arrow);
                }
                else
                {
                    SetUpBackButton(true, false);
                    _backButtonIconImageView.SetImageResource(Resource.Drawable.round_close);
                }
            }
        }

        /// <summary>
        /// Assigning a new array rebuilds every row immediately, so replacing the array is the only
        /// way to refresh the list.
        /// </summary>
        public OnboardingConfirmationItemViewModel[] Items
        {
            get => _items;
            set
            {
                _items = value;
                UpdateItems();
            }
        }

        public string HtmlDescription
        {
            get => _htmlDescription;
            set
            {
                _htmlDescription = value;

                // A null or blank value returns without changing the text view, so any earlier
                // description stays on screen.
                if (!String.IsNullOrWhiteSpace(HtmlDescription))
                {
                    // Each tapped link sends its link text to the view model, which decides what
                    // action to take.
                    _confirmationDescriptionTextView.SetHtmlString(HtmlDescription, new MvxCommand<string>(linkText =>
                    {
                        (ViewModel as OnboardingConfirmationViewModel).PerformAction(linkText);
                    }));
                }
            }
        }

        public string HtmlFooter
        {
            get => _htmlFooter;
            set
            {
                _htmlFooter = value;

                // As with the description, a null or blank footer leaves the current footer text
                // unchanged.
                if (!String.IsNullOrWhiteSpace(HtmlFooter))
                {
                    _footerTextView.SetHtmlString(HtmlFooter, new MvxCommand<string>(linkText =>
                    {
                        (ViewModel as OnboardingConfirmationViewModel).PerformAction(linkText);
                    }));
                }
            }
        }

        public bool IsCheckBoxTicked
        {
            get => _isCheckBoxTicked;
            set
            {
                _isCheckBoxTicked = value;
                // Only the opacity changes: 1 when ticked, 0.5 otherwise. The button's command
                // binding is not touched here.
                _submitButton.Alpha = IsCheckBoxTicked ? 1f : 0.5f;
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            this.SetContentView(Resource.Layout.OnboardingConfirmationView);

            SetUpActionBar();

            _checkBoxLayout = FindViewById<LinearLayout>(Resource.Id.checkbox_layout);
            _itemsLayout = FindViewById<LinearLayout>(Resource.Id.infoItemsLayout);
            _submitButton = FindViewById<Button>(Resource.Id.submitButton);
            _backButtonIconImageView = FindViewById<ImageView>(Resource.Id.back_button_icon_image_view);
            _topSeparator = FindViewById<View>(Resource.Id.top_separator_view);
            _bottomSeparator = FindViewById<View>(Resource.Id.bottom_separator_view);
            _footerTextView = FindViewById<TextView>(Resource.Id.footer_text_view);
            _confirmationDescriptionTextView = FindViewById<TextView>(Resource.Id.confirmation_description_text_view);
            var confirmationMessageTextView = FindViewById<TextView>(Resource.Id.confirmation_description_title_text_view);
            _checkBox = FindViewById<CheckBox>(Resource.Id.confirm_checkbox);

            _lightTypeface = Typeface.CreateFromAsset(Assets, FontHelper.LightFontFile);
            _regularTypeface = Typeface.CreateFromAsset(Assets, FontHelper.RegularFontFile);

            _footerTextView.Typeface = _lightTypeface;
            _confirmationDescriptionTextView.Typeface = _lightTypeface;
            confirmationMessageTextView.Typeface = _lightTypeface;
            _submitButton.Typeface = _regularTypeface;

            _confirmationDescriptionTextView.SetTextColor(ColorConstants.FormText.GetColor());
            confirmationMessageTextView.SetTextColor(ColorConstants.FormText.GetColor());
            _footerTextView.SetTextColor(ColorConstants.FormText.GetColor());
            _submitButton.SetTextColor(ColorConstants.DefaultText.GetColor());

            _topSeparator.SetBackgroundColor(ColorConstants.FormSeparator.GetColor());
            _bottomSeparator.SetBackgroundColor(ColorConstants.FormSeparator.GetColor());

            _submitButton.SetBackgroundColor(ColorConstants.DefaultHighlightColor.GetColor());

            // The checkbox and IsCheckBoxTicked are both bound to IsConfirmationBoxTicked. Ticking
            // the box updates the view model, and that change flows back to set the button's
            // opacity.
            var set = this.CreateBindingSet<OnboardingConfirmationView, OnboardingConfirmationViewModel>();
            set.Bind(this).For(v => v.HtmlDescription).To(vm => vm.HtmlDescription);
            set.Bind(confirmationMessageTextView).To(vm => vm.ConfirmationMessage);
            set.Bind(this).For(v => v.HtmlFooter).To(vm => vm.HtmlFooter);
            set.Bind(this).For(v => v.IsConfirmationRequired).To(vm => vm.IsConfirmationRequired);
            set.Bind(_checkBox).To(vm => vm.IsConfirmationBoxTicked);
            set.Bind(this).For(v => v.IsCheckBoxTicked).To(vm => vm.IsConfirmationBoxTicked);
            set.Bind(this).For(v => v.Items).To(vm => vm.Items);
            // The button title comes from the view model, and the next binding attaches its click
            // to SubmitButtonTappedCommand.
            set.Bind(_submitButton).For(v => v.Text).To(vm => vm.SubmitButtonTitle);
            set.Bind(_submitButton).To(vm => vm.SubmitButtonTappedCommand);

            // Applying the set pushes the view model's current values, so each property setter
            // runs once here with its initial value.
            set.Apply();
        }

        #region Utility
        /// <summary>
        /// Rebuilds the item rows from Items and shows the separators only when there is at least
        /// one row.
        /// </summary>
        void UpdateItems()
        {
            // Clearing first keeps repeated assignments of Items from stacking duplicate rows.
            _itemsLayout.RemoveAllViews();

            if (Items == null || Items.Length == 0)
            {
                // Invisible keeps the separators' space in the layout, so the screen does not
                // shift when the list is empty.
                _topSeparator.Visibility = ViewStates.Invisible;
                _bottomSeparator.Visibility = ViewStates.Invisible;
                return;
            }

            _topSeparator.Visibility = ViewStates.Visible;
            _bottomSeparator.Visibility = ViewStates.Visible;

            foreach (var item in Items)
            {
                // Passing the parent supplies the right layout parameters, while false defers
                // attaching until AddView below. For example, three items produce three inflated
                // rows added in array order.
                var layout = LayoutInflater.From(this).Inflate(Resource.Layout.OnboardingConfirmationItemView, _itemsLayout, false);
                var titleText = layout.FindViewById<TextView>(Resource.Id.itemTitleText);
                var valueText = layout.FindViewById<TextView>(Resource.Id.itemValueText);
                titleText.SetTextColor(ColorConstants.FormText.GetColor());
                valueText.SetTextColor(ColorConstants.FormText.GetColor());
                titleText.Typeface = _lightTypeface;
                // Titles use the light font and values the regular font, so each value stands out
                // from its label.
                valueText.Typeface = _regularTypeface;
                titleText.Text = item.Title;
                valueText.Text = item.Value;
                _itemsLayout.AddView(layout);
            }
        }
        #endregion
    }
}
