/*
 * Wraps the success panel that MeterReadMainViewHolder finds in the page. It keeps the container,
 * the confirmation icon and the confirmation text view, and sets no content on them itself.
 */
using Android.Content;
using Android.Views;
using Android.Widget;

namespace CustomerMobile.Droid.Views.Onboarding.ViewHolders
{
    public class MeterReadSucessViewHolder
    {
        public ImageView ConfirmationIcon { get; private set; }
        public TextView ConfirmationTextView { get; private set; }
        public ViewGroup Container { get; private set; }

        public MeterReadSucessViewHolder (ViewGroup container)
        {
            Container = container;
            ConfirmationIcon = container.FindViewById<ImageView> (Droid.Resource.Id.image_done);
            ConfirmationTextView = container.FindViewById<TextView> (Droid.Resource.Id.meter_added_confirmation);
        }
    }
}
