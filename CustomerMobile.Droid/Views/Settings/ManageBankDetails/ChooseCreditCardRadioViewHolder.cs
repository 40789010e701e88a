/*
 * Radio line item for choosing a credit card, with an expired label and dimmed title and radio for
 * expired cards. The view model's expired text and HideExpired flag are bound once the item's data
 * context is available. The HideExpired setter shows or hides the label and sets both alphas, and
 * selection is mirrored onto the container view.
 */
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.DirectDebit;
using CustomerMobile.Droid.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using static CustomerMobile.Core.Constants.ColorConstants;

namespace CustomerMobile.Droid.Views.Settings.ManageBankDetails
{
    public class ChooseCreditCardRadioViewHolder : Form.FormRadioButtonLineItemViewHolder
    {
        TextView ExpiredTextView;

        bool _hideExpired;
        /// <summary>
        /// Each assignment reapplies the expired look through ToogleExpiry.
        /// </summary>
        public bool HideExpired
        {
            get => _hideExpired;
            set
            {
                _hideExpired = value;
                ToogleExpiry();
            }
        }

        ViewGroup Container;
        TextView TitleTextView;

        /// <summary>
        /// Also marks the container view as selected, so it tracks the radio button's state.
        /// </summary>
        public override bool IsSelected
        {
            get => base.IsSelected;
            set
            {
                base.IsSelected = value;
                Container.Selected = value;
            }
        }


        public ChooseCreditCardRadioViewHolder(Android.App.Activity activity, View view, IMvxAndroidBindingContext context) : base(activity, view, context)
        {
            // All views are looked up before the deferred binding below, because the HideExpired
            // setter uses the label and title.
            ExpiredTextView = view.FindViewById<TextView>(Resource.Id.ExpiredTextView);
            Container = view.FindViewById<ViewGroup>(Resource.Id.ChooseCreditCardRadioContainer);
            ExpiredTextView.Typeface = Android.Graphics.Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);
            TitleTextView = view.FindViewById<TextView>(Resource.Id.inline_radio_text);

            // DelayBind defers the binding until the item has a data context, so each recycled
            // item binds to its own card.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<ChooseCreditCardRadioViewHolder, ChooseCreditCardRadioViewModel>();
                set.Bind(ExpiredTextView).To(vm => vm.ExpiredText);
                set.Bind(this).For(v => v.HideExpired).To(vm => vm.HideExpired);
                set.Apply();
            });
        }

        /// <summary>
        /// Hidden expiry means a usable card: label gone and full opacity; otherwise the label
        /// shows and title and radio drop to 0.7 alpha.
        /// </summary>
        void ToogleExpiry()
        {
            if (_hideExpired)
            {
                ExpiredTextView.Visibility = ViewStates.Gone;
                TitleTextView.Alpha = 1f;
                _radioButton.Alpha = 1f; ;
            }
            else
            {
                ExpiredTextView.Visibility = ViewStates.Visible;
                TitleTextView.Alpha = 0.7f;
                _radioButton.Alpha = 0.7f;
            }
        }
    }
}
