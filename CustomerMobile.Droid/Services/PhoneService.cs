/*
 * Opens the phone dialer with the number filled in, after logging a "phone_call" analytics event.
 * The user still has to place the call.
 */
using Android.Content;
using CustomerMobile.Core.Services.Interfaces;

namespace CustomerMobile.Droid.Services
{
    public class PhoneService : IPhoneService
    {
        private IAnalyticsService _analyticsService;

        public PhoneService(IAnalyticsService analyticsService)
        {
            _analyticsService = analyticsService;
        }

        public void Call(string phoneNumber)
        {
            _analyticsService.TrackEvent("phone_call");

            var uriString = phoneNumber;

            // Input already containing "tel" is parsed as is. Anything else gets a tel: scheme
            // with spaces removed, so "09 123 4567" becomes "tel:091234567".
            if (!phoneNumber.Contains("tel"))
            {
                uriString = $"tel:{phoneNumber.Replace(" ", string.Empty)}";
            }

            var uri = Android.Net.Uri.Parse(uriString);

            var intent = new Intent(Intent.ActionDial, uri);
            intent.SetFlags(ActivityFlags.NewTask);
            Setup.Context.StartActivity(intent);
        }
    }
}
