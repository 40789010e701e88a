/*
 * Wraps the choose-photo panel. It sets the camera icon's drawable and exposes the text view,
 * which the item fragment fills with HTML link text. The container is kept so the fragment can
 * show or hide the whole panel.
 */
using static Android.Views.View;
using Android.Content;
using Java.Lang;
using Android.Graphics.Drawables;
using Android.Views.InputMethods;
using Android.Views;
using Android.Widget;

namespace CustomerMobile.Droid.Views.Onboarding.ViewHolders
{
    public class MeterReadSelectImageViewHolder
    {
        public ImageView BrowsePhotoButton { get; private set; }
        public TextView BrowsePhotoTextView { get; private set; }
        public ViewGroup container { get; private set; }

        public MeterReadSelectImageViewHolder (ViewGroup container)
        {
            BrowsePhotoButton = container.FindViewById<ImageView> (Droid.Resource.Id.browse_icon);
            BrowsePhotoButton.SetImageResource (Resource.Drawable.img_camera);

            BrowsePhotoTextView = container.FindViewById<TextView> (Droid.Resource.Id.browse_button);

            this.container = container;
        }
    }
}
