/*
 * Wraps the upload panel. The item fragment binds its cancel button's title and click, the file
 * name text and the progress bar's value to the view model. The container is kept so the fragment
 * can show or hide the panel.
 */
using Android.Views;
using Android.Widget;

namespace CustomerMobile.Droid.Views.Onboarding.ViewHolders
{
    public class MeterReadUploadImageViewHolder
    {
        public Button CancelUploadButton { get; private set; }
        public TextView FileNameUploadTextView { get; private set; }
        public ProgressBar ProgressBar { get; private set; }
        public ViewGroup container { get; private set; }

        public MeterReadUploadImageViewHolder (ViewGroup container)
        {
            CancelUploadButton = container.FindViewById<Button> (Droid.Resource.Id.upload_cancel_button);
            FileNameUploadTextView = container.FindViewById<TextView> (Resource.Id.meter_read_file_name_text);
            ProgressBar = container.FindViewById<ProgressBar> (Droid.Resource.Id.image_progress_bar);
            this.container = container;
        }
    }
}
