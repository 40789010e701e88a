/*
 * Builds a recycler row for a credit card: the constructor looks up the row's views, gives the
 * title a light font and form colours, gives the expired label a regular font, and defers its
 * bindings until a view model is attached. The bindings then push the title text, the expired text
 * and the HideExpired flag from ManageCreditCardItemViewModel into the row, and that flag's setter
 * shows or collapses the expired label.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Services;
using CustomerMobile.Core.Utilities;
using CustomerMobile.Core.ViewModels;
using CustomerMobile.Core.ViewModels.Settings.ManageCreditCards;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.Converters;
using MvvmCross.Plugin;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;

namespace CustomerMobile.Droid.Views.Settings.ManageBankDetails
{
    public class ManageCreditCardItemLayout: MvxRecyclerViewHolder
    {
        TextView ExpiredTextView { get; set; }

        private bool _hideExpired;

        /// <summary>
        /// Uses Gone rather than Invisible, so a hidden label takes no space in the row; the setter
        /// reads ExpiredTextView, which the constructor assigns before any binding can call it.
        /// </summary>
        public bool HideExpired
        {
            get { return _hideExpired; }
            set {
                _hideExpired = value;
                if(_hideExpired)
                {
                    this.ExpiredTextView.Visibility = ViewStates.Gone;
                }
                else
                {
                    this.ExpiredTextView.Visibility = ViewStates.Visible;
                }
            }
        }
        public ManageCreditCardItemLayout(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {

            var containerLayout = view.FindViewById<LinearLayout>(Resource.Id.ContainerLayout);
            var titleTextView = view.FindViewById<TextView>(Resource.Id.TitleTextView);
            var separatorView = view.FindViewById<View>(Resource.Id.Separator);
            var expiredTextView = view.FindViewById<TextView>(Resource.Id.ExpiredTextView);
            // Kept on the holder because the HideExpired setter needs it after the constructor
            // returns.
            this.ExpiredTextView = expiredTextView;

            var typeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            titleTextView.Typeface = typeface;
            titleTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));

            separatorView.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));


            expiredTextView.Typeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);

            // DelayBind waits until the holder's data context is set, so each recycled row binds
            // to the item view model it is showing.
            this.DelayBind(() =>
            {
                var bindingSet = this.CreateBindingSet<ManageCreditCardItemLayout, ManageCreditCardItemViewModel>();

                
                bindingSet.Bind(titleTextView).To(vm => vm.TitleText);
                bindingSet.Bind(expiredTextView).To(vm => vm.ExpiredText);
                bindingSet.Bind(this).For(v => v.HideExpired).To(vm => vm.HideExpired);
                

                bindingSet.Apply();
            });



        }
    }
}
