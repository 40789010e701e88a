/*
 * Reports the internet as reachable only when the connectivity manager has an active network and
 * that network is connected; no active network counts as unreachable.
 */
using Android.App;
using Android.Content;
using Android.Net;
using CustomerMobile.Core.Services.Interfaces;

namespace CustomerMobile.Droid.Services
{
    public class ReachabilityService : IReachabilityService
    {
        public bool IsInternetReachable()
        {
            var connectivityManager = (ConnectivityManager)Application.Context.GetSystemService(Context.ConnectivityService);
            var activeNetworkInfo = connectivityManager.ActiveNetworkInfo;
            return activeNetworkInfo != null && activeNetworkInfo.IsConnected;
        }
    }
}
