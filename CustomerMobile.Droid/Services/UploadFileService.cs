/*
 * Uploads image bytes to a URL with an HTTP PUT carrying a BlockBlob blob-type header. Progress is
 * reported as a whole percentage and the result as a failure flag, both through caller handlers.
 * Only one upload is tracked at a time, because assigning Client cancels the client that was
 * current. As a result, Cancel and each new Upload abort the previous transfer.
 */
using System;
using Android.Graphics;
using CustomerMobile.Core.Services.Interfaces;
using System.Net;

namespace CustomerMobile.Droid.Services
{
    public class UploadFileService : IUploadFileService
    {
        private WebClient _client;

        WebClient Client
        {
            get => _client;
            // Cancels the previous client before replacing it, so setting null is how a cancel
            // happens.
            set
            {
                if (_client != null)
                {
                    _client.CancelAsync();
                }

                _client = value;
            }
        }
        public void Cancel()
        {
            Client = null;
        }

        public void Upload(string url, byte[] image, UploadProgressHandler progressHandler, UploadCompleteHandler completeHandler)
        {
            Cancel();

            using (var client = new WebClient())
            {
                try
                {
                    Client = client;
                    client.UploadProgressChanged += (object sender, UploadProgressChangedEventArgs e) =>
                    {
                        // Percentage of the payload sent: 250,000 of 1,000,000 bytes reports 25.
                        float percentage = ((float)e.BytesSent / (float)image.Length) * 100;
                        progressHandler.Invoke(Convert.ToInt32(percentage));
                    };

                    client.UploadDataCompleted += (object sender, UploadDataCompletedEventArgs e) =>
                    {
                        // A cancelled upload does not call its completion handler, so a superseded
                        // upload stays silent.
                        if (e.Cancelled)
                            return;

                        // The flag is true on error and false on success.
                        completeHandler.Invoke(e.Error != null);
                    };
                    client.Headers.Add("Content-Type", "image/jpeg");
                    //x-ms is required else error is returned. 
                    //https://stackoverflow.com/questions/38387836/azure-storage-put-request-with-x-ms-blob-type-block-not-reflecting
                    client.Headers.Add("x-ms-blob-type", "BlockBlob");
                    client.Headers.Add("Content-Type", "image/jpeg");
                    // Starts the PUT asynchronously. The method returns before the transfer
                    // finishes.
                    client.UploadDataAsync(new Uri(url), "PUT", image);
                }
                catch (Exception)
                {
                    // Exceptions thrown while setting up or starting the upload are reported as a
                    // failure.
                    completeHandler.Invoke(true);
                }
            }
        }
    }
}
