/*
 * Wraps an Android Bitmap behind the shared IImage interface, so core code can hold, export or
 * release an image without Android types.
 */
using System.IO;
using Android.Graphics;
using CustomerMobile.Core.Services.Interfaces;

namespace CustomerMobile.Droid.Services
{
    public class AndroidImage : IImage
    {
        private Bitmap Bitmap { get; }

        public AndroidImage(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public void FreeMemory()
        {
            // A bitmap is recycled at most once. A missing bitmap is skipped rather than failing.
            if (Bitmap != null && !Bitmap.IsRecycled)
            {
                Bitmap.Recycle();
            }
        }

        public object GetImage()
        {
            return Bitmap;
        }

        public byte[] GetImageBytes()
        {
            using (var memory = new MemoryStream())
            {
                // PNG is lossless, so the quality argument of 0 does not lower fidelity. The whole
                // encoded image is returned as one byte array.
                Bitmap.Compress(Bitmap.CompressFormat.Png, 0, memory);
                return memory.ToArray();
            }
        }


    }
}
