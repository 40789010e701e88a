/*
 * Recycler view holder for the manage-plan footer row. The constructor finds the footer button and
 * two text views, then styles them with a regular font and core colours. It defers MvvmCross
 * bindings until a view model is attached. The button takes its text and click command from the
 * view model, and the two texts take its title and body. A bound flag on the holder shows or hides
 * both texts together.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Text.Util;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.Dashboard.Mobile.ManagePlan
{
    internal class ManagePlanFooterViewHolder : MvxRecyclerViewHolder
    {
        /// <summary>
        /// Holds the last value pushed by the binding, and UpdateFooterTextVisibility reads it back
        /// through the property.
        /// </summary>
        private bool _showFooterText;

        private TextView _titleTextView;
        private TextView _subTextView;

        /// <summary>
        /// Each set reapplies visibility immediately, so both text views must already be found. The
        /// constructor finds them before any binding can set this.
        /// </summary>
        public bool ShowFooterText
        {
            get { return _showFooterText; }
            set
            {
                _showFooterText = value;
                UpdateFooterTextVisibility();
            }
        }

        public ManagePlanFooterViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            // The font is loaded from the activity's assets once per holder and shared by the
            // button and both text views.
            Typeface regularFont = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);

            var headerTextColor = CoreColorConverter.GetColor(ColorConstants.ManagePlanHeaderText);
            var buttonBackgroundColor = CoreColorConverter.GetColor(ColorConstants.FormButton);
            var footerButton = view.FindViewById<Button>(Resource.Id.ocFooterButton);
            _titleTextView = view.FindViewById<TextView>(Resource.Id.footerTitle);
            _subTextView = view.FindViewById<TextView>(Resource.Id.footerSubTitle);
            footerButton.SetBackgroundColor(buttonBackgroundColor);
            footerButton.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
            footerButton.Typeface = regularFont;
            _titleTextView.Typeface = regularFont;
            _titleTextView.SetTextColor(headerTextColor);
            _subTextView.Typeface = regularFont;
            _subTextView.SetTextColor(headerTextColor);

            // DelayBind runs this block once the holder's data context is set, so the bindings
            // resolve against a ManagePlanFooterViewModel.
            this.DelayBind(() =>
            {
                var bindingSet = this.CreateBindingSet<ManagePlanFooterViewHolder, ManagePlanFooterViewModel>();

                bindingSet.Bind(footerButton).For(v => v.Text).To(vm => vm.AddonTitle);
                bindingSet.Bind(footerButton).For("Click").To(vm => vm.BuyAddOnsCommand);
                bindingSet.Bind(_titleTextView).To(vm => vm.FooterTitle);
                bindingSet.Bind(_subTextView).To(vm => vm.FooterText);

                // This binds the holder itself rather than a view, so the custom ShowFooterText
                // setter runs on every change.
                bindingSet.Bind(this).For(v => v.ShowFooterText).To(vm => vm.ShowFooterText);
                bindingSet.Apply();
            });
        }

        private void UpdateFooterTextVisibility()
        {
            // Gone rather than Invisible, so hidden texts take no layout space. For example, a
            // value of false hides both the title and the subtitle.
            _titleTextView.Visibility = ShowFooterText ? ViewStates.Visible : ViewStates.Gone;
            _subTextView.Visibility = ShowFooterText ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
