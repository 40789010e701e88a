/*
 * Renders the header row of a plan-management list in a RecyclerView and keeps it in step with a
 * ManagePlanHeaderViewModel. The constructor finds the child views, applies fonts, colours and
 * images, and then defers its bindings until a data context arrives. Two bound bool properties
 * turn view-model changes into view changes: IsCurrentlyRoaming shows or hides the switcher, and
 * IsRoamingPackActive restyles its two buttons. The setters use fields that the constructor
 * assigns, so the lookups must happen before any binding runs.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan;
using CustomerMobile.Droid.Converters;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using CustomerMobile.Droid.Helpers;

namespace CustomerMobile.Droid.Views.Dashboard.Mobile.ManagePlan
{
    public class ManagePlanHeaderViewHolder : MvxRecyclerViewHolder
    {
        private bool _isCurrentlyRoaming;
        /// <summary>
        /// The setter updates the layout whenever a value is pushed. Gone removes the switcher from
        /// the layout entirely rather than only hiding it.
        /// </summary>
        public bool IsCurrentlyRoaming
        {
            get => _isCurrentlyRoaming;
            set
            {
                _isCurrentlyRoaming = value;
                _roamingSwitcherLayout.Visibility = _isCurrentlyRoaming ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        private Button _editNicknameButton;
        private LinearLayout _roamingSwitcherLayout;
        private TextView _roamingButton;
        private TextView _nationalButton;
        /// <summary>
        /// Used as the text colour of the unselected button and as the fill colour of the selected
        /// one.
        /// </summary>
        private Color _switcherUnselectedColor;
        private Color _selectedColor;

        private bool _isRoamingPackActive;
        /// <summary>
        /// Each assignment calls ToggleRoamingPack, which reads this property back, so the field
        /// must be stored first.
        /// </summary>
        public bool IsRoamingPackActive
        {
            get => _isRoamingPackActive;
            set
            {
                _isRoamingPackActive = value;
                ToggleRoamingPack();
            }
        }

        /// <summary>
        /// The activity is used only to reach its Assets for loading the font files.
        /// </summary>
        public ManagePlanHeaderViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            var lightTypeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            var regularTypeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);
            var headerColor = CoreColorConverter.GetColor(ColorConstants.ManagePlanHeaderText);
            _switcherUnselectedColor = CoreColorConverter.GetColor(ColorConstants.ManagePlanHeaderSwitcher);
            _selectedColor = CoreColorConverter.GetColor(ColorConstants.DefaultText);

            var nicknameTextView = view.FindViewById<TextView>(Resource.Id.contractAndNicknameManagePlanHeader);
            var phoneNumberTextView = view.FindViewById<TextView>(Resource.Id.manageTariffYourNumberTextView);
            _editNicknameButton = view.FindViewById<Button>(Resource.Id.editNickNameManagePlanHeaderButton);
            _roamingSwitcherLayout = view.FindViewById<LinearLayout>(Resource.Id.roaming_switcher_layout);
            _roamingButton = view.FindViewById<TextView>(Resource.Id.roamingButtonTextView);
            _nationalButton = view.FindViewById<TextView>(Resource.Id.nationalButtonTextView);
            
            phoneNumberTextView.Typeface = lightTypeface;
            phoneNumberTextView.SetTextColor(headerColor);

            nicknameTextView.Typeface = regularTypeface;
            nicknameTextView.SetTextColor(headerColor);

            var paint = view.FindViewById<ImageView>(Resource.Id.paintImageView);
            paint.SetImageResource(Resource.Drawable.cpaint);

            var chevron = view.FindViewById<ImageView>(Resource.Id.rightChevronImageView);
            chevron.SetImageResource(Resource.Drawable.chevron);


            // Both switcher buttons start in the unselected style until the binding supplies
            // IsRoamingPackActive.
            _roamingButton.Typeface = regularTypeface;
            _roamingButton.SetTextColor(_switcherUnselectedColor);
            _roamingButton.SetBackgroundResource(Resource.Drawable.switcher_shape);
            _nationalButton.Typeface = regularTypeface;
            _nationalButton.SetTextColor(_switcherUnselectedColor);
            _nationalButton.SetBackgroundResource(Resource.Drawable.switcher_shape);

            // DelayBind postpones this block until the holder gets a DataContext. The block
            // captures views that were looked up above.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<ManagePlanHeaderViewHolder, ManagePlanHeaderViewModel>();
                set.Bind(nicknameTextView).To(vm => vm.Nickname);
                set.Bind(phoneNumberTextView).To(vm => vm.PhoneNumber);
                set.Bind(_editNicknameButton).To(vm => vm.EditNickNameButtonCommand);
                // Binding to the holder itself makes MvvmCross assign these properties, which runs
                // their setters and updates the views.
                set.Bind(this).For(v => v.IsCurrentlyRoaming).To(vm => vm.IsCurrentlyRoaming);
                set.Bind(this).For(v => v.IsRoamingPackActive).To(vm => vm.IsRoamingSelected);
                set.Bind(_roamingButton).To(vm => vm.RoamingSwitcherText);
                set.Bind(_nationalButton).To(vm => vm.NationalSwitcherText);
                // nameof yields "Click", so taps on this TextView run the view model's command.
                set.Bind(_roamingButton).For(nameof(_roamingButton.Click)).To(vm => vm.RoamingSwitcherCommand);
                set.Bind(_nationalButton).For(nameof(_nationalButton.Click)).To(vm => vm.NationalSwitcherCommand);
                set.Apply();
            });
        }

        /// <summary>
        /// Styles the two buttons as a pair, with one selected and one outlined. For example, true
        /// gives roaming DefaultText text on a solid fill of the switcher colour, while national
        /// gets switcher-coloured text on the switcher_shape drawable. False gives the mirror
        /// image.
        /// </summary>
        private void ToggleRoamingPack()
        {
            if(IsRoamingPackActive)
            {
                _roamingButton.SetTextColor(_selectedColor);
                _roamingButton.SetBackgroundColor(_switcherUnselectedColor);
                _nationalButton.SetTextColor(_switcherUnselectedColor);
                _nationalButton.SetBackgroundResource(Resource.Drawable.switcher_shape);
            }
            else 
            {
                _roamingButton.SetTextColor(_switcherUnselectedColor);
                _roamingButton.SetBackgroundResource(Resource.Drawable.switcher_shape);
                _nationalButton.SetTextColor(_selectedColor);
                _nationalButton.SetBackgroundColor(_switcherUnselectedColor);
            }
        }
    }
}
