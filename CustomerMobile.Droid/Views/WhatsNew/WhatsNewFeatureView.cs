/*
 * A ViewPager page fragment that shows one feature. It inflates its layout and binds the title and
 * description text to the feature view model. It also binds PictureUri, and each new value starts
 * a background download and decode of the image. The bitmap is set on the UI thread only if the
 * URI is still current and the view holder exists. The view holder looks up the three widgets and
 * makes the description scrollable.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.ViewModels.WhatsNew;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views.Fragments;
using ViewModels = CustomerMobile.Core.ViewModels;

namespace CustomerMobile.Droid.Views.WhatsNew
{
    /// <summary>
    /// The pager adapter's FragmentFactory.Instantiate call creates this fragment through this
    /// registered name.
    /// </summary>
    [Register("WhatsNewFeatureView")]
    public class WhatsNewFeatureView : MvxFragment
    {
        WhatsNewFeatureViewHolder _viewHolder;
        string _pictureUri;

        public string PictureUri
        {
            get { return _pictureUri; }
            // Runs on every binding update, and each call starts a new download, even when the
            // value is unchanged.
            set
            {
                _pictureUri = value;
                UpdateImage();
            }
        }

        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = inflater.Inflate(Resource.Layout.WhatsNewView_FeatureView, container, false);

            // Created before the binding set is applied, because applying pushes current values
            // and the image callback checks _viewHolder.
            _viewHolder = new WhatsNewFeatureViewHolder(view);

            var set = this.CreateBindingSet<WhatsNewFeatureView, WhatsNewFeatureViewModel>();
            set.Bind(_viewHolder.Title).For(v => v.Text).To(vm => vm.Title);
            set.Bind(_viewHolder.Description).For(v => v.Text).To(vm => vm.Content);
            set.Bind(this).For(v => v.PictureUri).To(vm => vm.PictureUri);
            set.Apply();

            return view;
        }

        void UpdateImage()
        {
            // Captures the URI this download is for, so the later check can tell whether a newer
            // URI has replaced it.
            var url = PictureUri;
            System.Threading.Tasks.Task.Run(() =>
            {
                Bitmap bitmap;
                try
                {
                    bitmap = GetImageBitmapFromUrl(url);
                }
                catch (System.Exception)
                {
                    // Any exception from the download or decoding leaves the current image
                    // unchanged.
                    return;
                }
                // Activity is null once the fragment is detached, and then the bitmap is dropped.
                Activity?.RunOnUiThread(() =>
                {
                    // For example, if the URI changes from A to B and A's download finishes last,
                    // A differs from B and the stale bitmap is discarded. The bitmap may still be
                    // null here.
                    if (url == _pictureUri && _viewHolder != null)
                        _viewHolder.ImageView.SetImageBitmap(bitmap);
                });
            });
        }

        /// <summary>
        /// Blocking call, made only from the background task in UpdateImage. It returns null for an
        /// empty response or bytes that BitmapFactory cannot decode.
        /// </summary>
        private Bitmap GetImageBitmapFromUrl(string url)
        {
            Bitmap imageBitmap = null;

            using (var webClient = new System.Net.WebClient())
            {
                var imageBytes = webClient.DownloadData(url);
                if (imageBytes != null && imageBytes.Length > 0)
                {
                    imageBitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                }
            }
            return imageBitmap;
        }
    }

    public class WhatsNewFeatureViewHolder
    {
        public TextView Title { get; private set; }
        public TextView Description { get; private set; }
        public ImageView ImageView { get; private set; }
        public View Container { get; private set; }

        public WhatsNewFeatureViewHolder(View container)
        {
            Container = container;
            Title = container.FindViewById<TextView>(Resource.Id.views_StartPay_LandingLayout_activit_items_list_page_title_headerTitle);
            Description = container.FindViewById<TextView>(Resource.Id.views_StartPay_LandingLayout_activit_items_list_page_title_desc);
            ImageView = container.FindViewById<ImageView>(Resource.Id.views_StartPay_LandingLayout_activit_items_list_page_title_image);
            // Lets a long description scroll inside its TextView.
            Description.MovementMethod = new ScrollingMovementMethod();
        }
    }
}
