/*
 * Shows one notification in a portrait modal activity. It inflates the detail layout and gives the
 * heading, date, paragraph and link text views asset fonts and themed colours. It then binds them
 * to NotificationDetailViewModel, so their text comes from the view model and a tap on the link
 * runs LinkTapped.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Notifications;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.Notifications
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/ActionBarActivityTheme")]
    public class NotificationDetailView : BaseModalActionBarActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The layout must be set before the FindViewById calls below; without it they return
            // null and the styling lines fail.
            SetContentView(Resource.Layout.notification_detail_layout);
            SetUpActionBar();
            SetUpBackButton(false);

            var headingTextView = FindViewById<TextView>(Resource.Id.notificationHeading);
            var dateTextView = FindViewById<TextView>(Resource.Id.notificationDate);
            var paragraphTextView = FindViewById<TextView>(Resource.Id.notificationParagraph);
            var linkTextView = FindViewById<TextView>(Resource.Id.notificationLink);

            // The heading uses the regular font, while the date, paragraph and link share one
            // light Typeface instance loaded from the app assets.
            var regularTypeface = Typeface.CreateFromAsset(Assets, FontHelper.RegularFontFile);
            headingTextView.Typeface = regularTypeface; 

            var lightTypeface = Typeface.CreateFromAsset(Assets, FontHelper.LightFontFile);
            dateTextView.Typeface = lightTypeface;
            paragraphTextView.Typeface = lightTypeface;
            linkTextView.Typeface = lightTypeface;

            headingTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.NotificationsHeadingText));
            dateTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.NotificationsDateText));
            paragraphTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.NotificationsParagraphText));
            linkTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultHighlightColor));

            var set = this.CreateBindingSet<NotificationDetailView, NotificationDetailViewModel>();
            set.Bind(headingTextView).To(vm => vm.HeadingText);
            set.Bind(paragraphTextView).To(vm => vm.ParagraphText);
            set.Bind(linkTextView).To(vm => vm.LinkText);
            // The link view carries two bindings: its text, and its Click event, which invokes
            // LinkTapped on each tap.
            set.Bind(linkTextView).For("Click").To(vm => vm.LinkTapped);
            set.Bind(dateTextView).To(vm => vm.DateText);
            // No binding takes effect until Apply runs, so it comes after every Bind call above.
            set.Apply();
        }
    }
}
