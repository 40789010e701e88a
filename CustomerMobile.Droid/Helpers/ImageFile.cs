/*
 * Common shape for a picked or captured image: its URI and its rotation in degrees.
 */
using Android.Content;
using Android.Net;

namespace CustomerMobile.Droid.Helpers
{
    public interface ImageFile
    {
        Uri Uri { get; }

        int GetOrientation(Context context);
    }
}
