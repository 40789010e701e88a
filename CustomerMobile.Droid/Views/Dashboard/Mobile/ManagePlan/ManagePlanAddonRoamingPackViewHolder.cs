/*
 * Builds one row of a recycler list that shows a roaming add-on pack, with a title, an optional
 * description, a validity line and a footer. The constructor finds the row's views, sets their
 * fonts and colors, then registers MvvmCross bindings to a ManagePlanAddonRoamingPackViewModel.
 * Three view-model values bind to properties on this holder rather than to views. Their setters
 * then render HTML, enable and tint the footer, or hide the description.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;

namespace CustomerMobile.Droid.Views.Dashboard.Mobile.ManagePlan
{
    class ManagePlanAddonRoamingPackViewHolder : MvxRecyclerViewHolder
    {
        private TextView _footerTextView;
        private TextView _roamingValidTextView;
        private TextView _roamingPackInfoTextView;

        private string _validText;
        private bool _isFooterLink;
        private bool _showPackDescription;

        public ManagePlanAddonRoamingPackViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            // Both typefaces are built from asset files each time a holder is created, and are
            // shared by all of this row's text views.
            var titleFont = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            var regularFont = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);

            var textColor = ColorConstants.ManagePlanHeaderText.GetColor();
            var subTextColor = ColorConstants.FormSectionHeaderSubText.GetColor();
            var separatorColor = ColorConstants.BalancesSummaryItemSeparator.GetColor();

            // The title stays a local because only the binding closure uses it; the other views
            // are kept in fields so the property setters below can reach them.
            var roamingPackTitle = view.FindViewById<TextView>(Resource.Id.roamingPackTitle);
            _roamingPackInfoTextView = view.FindViewById<TextView>(Resource.Id.roamingPackInfoTextView);
            _roamingValidTextView = view.FindViewById<TextView>(Resource.Id.roamingValidTextView);
            var footerSeparatorView = view.FindViewById<View>( Resource.Id.footerSeparatorView);
            _footerTextView = view.FindViewById<TextView>(Resource.Id.footerTextView);

            roamingPackTitle.Typeface = titleFont;
            roamingPackTitle.SetTextColor(textColor);
            _roamingPackInfoTextView.Typeface = regularFont;
            _roamingPackInfoTextView.SetTextColor(textColor);
            _roamingValidTextView.Typeface = regularFont;
            _roamingValidTextView.SetTextColor(textColor);

            footerSeparatorView.SetBackgroundColor(separatorColor);
            _footerTextView.Typeface = regularFont;
            _footerTextView.SetTextColor(textColor);

            // DelayBind defers the binding set until the holder gets its data context, so the
            // lambda still sees the views found above.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<ManagePlanAddonRoamingPackViewHolder, ManagePlanAddonRoamingPackViewModel>();
                set.Bind(roamingPackTitle).To(vm => vm.PackTitle);
                set.Bind(_roamingPackInfoTextView).To(vm => vm.PackDescription);
                // Binding to the holder's own property lets the setter render the text as HTML
                // instead of assigning plain text.
                set.Bind(this).For(v => v.ValidText).To(vm => vm.ValidToText);
                set.Bind(_footerTextView).To(vm => vm.FooterText);
                // Click runs the command; IsFooterLink also sets Enabled, and a disabled view does
                // not report clicks.
                set.Bind(_footerTextView).For("Click").To(vm => vm.GetMorePacksCommand);
                set.Bind(this).For(v => v.IsFooterLink).To(vm => vm.IsFooterLink);
                set.Bind(this).For(v => v.ShowPackDescription).To(vm => vm.ShowPackDescription);
                set.Apply();
            });
        }

        public string ValidText
        {
            get => _validText;
            set
            {
                _validText = value;
                _roamingValidTextView.SetHtmlString(ValidText, null);
            }
        }
        
        public bool IsFooterLink
        {
            get => _isFooterLink;
            set
            {
                _isFooterLink = value;

                _footerTextView.Enabled = _isFooterLink;
                // The highlight color is applied only when true; otherwise the text color set in
                // the constructor stays in place.
                if (_isFooterLink)
                {
                    _footerTextView.SetTextColor(ColorConstants.DefaultHighlightColor.GetColor());
                }
            }
        }
        
        public bool ShowPackDescription
        {
            get => _showPackDescription;
            set
            {
                _showPackDescription = value;
                // Gone, unlike Invisible, removes the description from layout so the row takes no
                // space for it.
                _roamingPackInfoTextView.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
            }
        }
    }
}
