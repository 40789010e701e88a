/*
 * Inflates the meter_read_item layout for one card and keeps references to its widgets for the
 * fragment to bind and toggle. The layout is inflated with attachToRoot false, so MainView is
 * returned unattached and the caller hands it to its parent. The constructor also sets the close
 * icon's drawable. It then builds one holder for each of the three sub-panels, each from its own
 * container view. Every property has a private setter and is assigned only here.
 */
using Android.Content;
using Android.Views;
using Android.Widget;

namespace CustomerMobile.Droid.Views.Onboarding.ViewHolders
{
    public class MeterReadCardViewHolder
    {
        public ViewGroup MainView { get; private set; }
        public TextView MeterIdTextView { get; private set; }
        public TextView MeterIdTitleTextView { get; private set; }
        public ImageView CloseButton { get; private set; }
        public MeterReadSelectImageViewHolder MeterReadSelectImageViewHolder { get; private set; }
        public MeterReadSelectedImageViewHolder MeterReadSelectedImageViewHolder { get; private set; }
        public MeterReadUploadImageViewHolder MeterReadUploadImageViewHolder { get; private set; }

        public MeterReadCardViewHolder (LayoutInflater inflater, ViewGroup container)
        {
            // Passing the container supplies layout parameters without attaching the view to it.
            MainView = (ViewGroup)inflater.Inflate (Resource.Layout.meter_read_item, container, false);
            MeterIdTextView = MainView.FindViewById<TextView> (Droid.Resource.Id.meter_no_text_value);
            MeterIdTitleTextView = MainView.FindViewById<TextView> (Droid.Resource.Id.label1);

            CloseButton = MainView.FindViewById<ImageView> (Resource.Id.closeImageView);
            CloseButton.SetImageResource (Resource.Drawable.img_cancel_primary);

            // Each sub-holder looks up its widgets only inside the container it is given.
            var selectImageContainer = MainView.FindViewById<ViewGroup> (Resource.Id.container_select_image);
            MeterReadSelectImageViewHolder = new MeterReadSelectImageViewHolder (selectImageContainer);

            var selectedImageContainer = MainView.FindViewById<ViewGroup> (Resource.Id.container_selected_image);
            MeterReadSelectedImageViewHolder = new MeterReadSelectedImageViewHolder (selectedImageContainer);

            var uploadImageContainer = MainView.FindViewById<ViewGroup> (Resource.Id.container_upload_image);
            MeterReadUploadImageViewHolder = new MeterReadUploadImageViewHolder (uploadImageContainer);
        }
    }
}
