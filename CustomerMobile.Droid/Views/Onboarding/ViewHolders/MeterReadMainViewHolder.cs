/*
 * Sets the activity's content to the meter_read_main_page layout and keeps references to its
 * title, address, scroll container, card container and submit button. It also wraps the success
 * panel in its own holder. Because it calls SetContentView, building it replaces whatever the
 * activity showed before.
 */
using Android.App;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;

namespace CustomerMobile.Droid.Views.Onboarding.ViewHolders
{
    public class MeterReadMainViewHolder
    {
        public TextView TitleTextView { get; private set; }
        public TextView AddressTextView { get; private set; }
        public ViewGroup CardMetersContainer { get; private set; }
        public Button SubmitButton { get; private set; }
        public ViewGroup MetersContainerView { get; private set; }
        public MeterReadSucessViewHolder SuccessViewHolder { get; private set; }

        public MeterReadMainViewHolder (AppCompatActivity activity)
        {
            activity.SetContentView (Resource.Layout.meter_read_main_page);
            MetersContainerView = (ViewGroup)activity.FindViewById (Resource.Id.scroll_view_meters_container);

            TitleTextView = (TextView)activity.FindViewById (Resource.Id.meter_add_title);
            // LinkMovementMethod makes link spans in the text respond to taps; the address text
            // gets the same treatment.
            TitleTextView.MovementMethod = LinkMovementMethod.Instance;

            AddressTextView = (TextView)activity.FindViewById (Resource.Id.address);
            AddressTextView.MovementMethod = LinkMovementMethod.Instance;

            CardMetersContainer = (ViewGroup)activity.FindViewById (Resource.Id.card_meters_viewgroup);
            SubmitButton = (Button)activity.FindViewById (Resource.Id.submit_button);
            SuccessViewHolder = new MeterReadSucessViewHolder ((ViewGroup)activity.FindViewById (Resource.Id.meter_read_success_container));
        }
    }
}
