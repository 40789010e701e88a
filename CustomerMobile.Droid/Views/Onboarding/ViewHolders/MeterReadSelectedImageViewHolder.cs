/*
 * Wraps the preview panel. It exposes the ImageView that receives the chosen bitmap and sets the
 * drawable of a fixed icon that is not exposed. The container is kept for visibility switching.
 */
using Android.Content;
using Android.Views;
using Android.Widget;

namespace CustomerMobile.Droid.Views.Onboarding.ViewHolders
{
    public class MeterReadSelectedImageViewHolder
    {
        public ImageView SelectedImage { get; private set; }
        public ViewGroup container { get; private set; }

        public MeterReadSelectedImageViewHolder (ViewGroup container)
        {
            SelectedImage = container.FindViewById<ImageView> (Droid.Resource.Id.img_selected_image_preview);

            var selectedImageIcon = container.FindViewById<ImageView> (Resource.Id.selected_image_icon);
            selectedImageIcon.SetImageResource (Resource.Drawable.img_image);
            this.container = container;
        }
    }
}
