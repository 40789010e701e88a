/*
 * Builds one page of a paged dashboard for a pending customer. The fragment inflates its own
 * layout, colours the separator and both text views from the shared colour constants, and loads
 * two fonts from the app assets. It then binds the title and message text to the view model's
 * SystemMessages, so the page shows whatever that object holds.
 */
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Dashboard.Onboarding;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.Dashboard
{
    [Register("PendingCustomerPagedView")]
    public class PendingCustomerPagedView : BasePagedView
    {
        TextView _titleTextView;
        TextView _messageTextView;
        View _separator;
        private Typeface _regularTypeface;
        private Typeface _lightTypeface;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base result is discarded. The view inflated on the next line is the one
            // returned, and attachToRoot is false because the fragment's host adds the returned
            // view to the container.
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = inflater.Inflate(Resource.Layout.fragment_pending_customer, container,false);

            _separator = view.FindViewById<View>(Resource.Id.view_Separator);
            _titleTextView = view.FindViewById<TextView>(Resource.Id.textView_Title);
            _messageTextView = view.FindViewById<TextView>(Resource.Id.textView_Message);

            _separator.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));
            _titleTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));
            _messageTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));

            // Fonts are read from the assets through the host context. The regular face goes to
            // the title and the light face to the message.
            _regularTypeface = Typeface.CreateFromAsset(Context.Assets, FontHelper.RegularFontFile);
            _lightTypeface = Typeface.CreateFromAsset(Context.Assets, FontHelper.LightFontFile);

            _titleTextView.Typeface = _regularTypeface;
            _messageTextView.Typeface = _lightTypeface;

            var set = this.CreateBindingSet<PendingCustomerPagedView, PendingCustomerPagedViewModel>();

            set.Bind(_titleTextView).To(vm => vm.SystemMessages.Title);
            set.Bind(_messageTextView).To(vm => vm.SystemMessages.Message);

            // The text views stay unbound until Apply runs. After that, changes the view model
            // reports on SystemMessages.Title or Message are pushed to them.
            set.Apply();

            return view;
        }
    }
}
