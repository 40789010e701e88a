/*
 * Receives app launches, whether ordinary or from a link on the custom scheme or the https signup
 * paths, and at once hands control to AppViewModel through the MvvmCross navigation service. A
 * link's query values are packed into ResetPasswordDeepLinkingData and passed along; otherwise
 * AppViewModel opens with no parameter. Both routes ask for the same NewTask navigation bundle.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using System;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.Platforms.Android.Views;
using CustomerMobile.Droid.Views;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.ViewModels;
using CustomerMobile.Core.Services;
using CustomerMobile.Core.Navigation;

namespace CustomerMobile.Droid.Views
{
    /// <summary>
    /// SingleTask keeps at most one instance of this activity in its task, and Exported lets the
    /// browser and other apps start it. Android matches URI paths case-sensitively, so the two
    /// https filters cover /signup and /Signup separately.
    /// </summary>
    [Activity(Theme = "@style/MainTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, LaunchMode = Android.Content.PM.LaunchMode.SingleTask,
        Exported = true)]
    [IntentFilter(new[] { Android.Content.Intent.ActionView }, Categories = new[] { Android.Content.Intent.CategoryDefault, Intent.CategoryBrowsable },
        DataScheme = "pelbedorqa", DataHost = "*")]
    [IntentFilter(new[] { Android.Content.Intent.ActionView }, Categories = new[] { Android.Content.Intent.CategoryBrowsable, Android.Content.Intent.CategoryDefault },
        DataScheme = "https", DataHost = "www.pelbedor.example", DataPathPrefix = "/signup", AutoVerify = true)]
    [IntentFilter(new[] { Android.Content.Intent.ActionView }, Categories = new[] { Android.Content.Intent.CategoryBrowsable, Android.Content.Intent.CategoryDefault },
        DataScheme = "https", DataHost = "www.pelbedor.example", DataPathPrefix = "/Signup", AutoVerify = true)]
    public class LinkingActivity : MvxActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            var uri = Intent.Data;

            // A launch from the recent-apps list replays the intent that first started the task,
            // link data included. Treating it as a normal entry keeps an old link from being acted
            // on a second time.
            if (Intent.Flags.HasFlag(ActivityFlags.LaunchedFromHistory))
            {
                StartWithNormallyEntrance();
                return;
            }

            if (uri != null)
            {
                StartWithDeepLinking(uri);
            }
            else
            {
                StartWithNormallyEntrance();
            }
        }

        private Task StartWithDeepLinking(Android.Net.Uri uri)
        {
            var message = CreateResetPasswordMessage(uri);
            var navigationService = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
            return navigationService.Navigate<AppViewModel, ResetPasswordDeepLinkingData>(message, MvxBundleCreator.GetNavigationBundle(NavigationType.NewTask, true));
        }

        // Any query parameter absent from the link becomes null in the message, and the uid value
        // is what fills Email.
        private ResetPasswordDeepLinkingData CreateResetPasswordMessage(Android.Net.Uri uri)
        {
            var email = uri.GetQueryParameter("uid");
            var token = uri.GetQueryParameter("token");
            var code = uri.GetQueryParameter("code");

            return new ResetPasswordDeepLinkingData
            {
                Email = email,
                Token = token,
                Code = code
            };
        }

        private Task StartWithNormallyEntrance()
        {
            var navigationService = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
            return navigationService.Navigate<AppViewModel>(MvxBundleCreator.GetNavigationBundle(NavigationType.NewTask, true));
        }
    }
}
