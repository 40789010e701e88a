/*
 * Presents one maintenance notifications row in a RecyclerView list. It styles the row's single
 * text view with the light font and highlight colour, and colours the separator lines above and
 * below it. Once the holder gets a MaintenanceNotificationsItemViewModel as its data context, the
 * text shows that model's title, and a tap on it runs the model's settings command.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Form.MaintenanceAndFaults;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.Form.MaintenanceAndFaults
{
    public class MaintenanceNotificationsItemViewHolder : MvxRecyclerViewHolder
    {
        public MaintenanceNotificationsItemViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) 
            : base(view, context)
        {
            TextView textView = view.FindViewById<TextView>(Resource.Id.itemFormMaintenanceNotificationsText);
            View topLine = view.FindViewById<View>(Resource.Id.itemMaintenanceNotificationLineTop);
            View bottomLine = view.FindViewById<View>(Resource.Id.itemMaintenanceNotificationLineBottom);

            Typeface normalTypeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);

            textView.Typeface = normalTypeface;
            textView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultHighlightColor));

            topLine.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));
            bottomLine.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));

            // Binding waits for the data context, so the row follows whichever model it is given.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<MaintenanceNotificationsItemViewHolder, MaintenanceNotificationsItemViewModel>();

                set.Bind(textView).To(res => res.MaintenanceNotificationsTitle);
                // The same text view is bound twice: its text to the title and its Click event to
                // the command.
                set.Bind(textView).For("Click").To(res => res.OpenSettingsCommand);

                set.Apply();
            });
        }
    }
}
