/*
 * Hosts the app's starting Android activity. OnCreate loads the layout, sets up
 * Xamarin.Essentials, checks Google Play Services, starts diagnostics and then starts the Facebook
 * SDK and app-event logging with the Android app id. It ends by applying an empty binding set to
 * AppViewModel.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Gms.Common;
using Android.OS;
using Xamarin.Facebook.AppEvents;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels;
using CustomerMobile.Droid.Services;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using Firebase;
using Android.Util;
using Android.Gms.Tasks;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Services.Interfaces;
using MvvmCross;
using Newtonsoft.Json;
using Xamarin.Facebook;
using Firebase.Messaging;
using Xamarin.Essentials;
using MvvmCross.Plugin.Messenger;
using AndroidX.Core.Graphics.Drawable;
using CustomerMobile.Droid.Helpers;
using Microsoft.AppCenter.Crashes;

namespace CustomerMobile.Droid.Views
{
    [Activity(Theme = "@style/MainTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class AppView : MvxActivity
    {
        [Obsolete]
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.view_App);

            //  Required to use these name spaces
            Xamarin.Essentials.Platform.Init(this, bundle);

            // Finish only schedules the activity to close, so the rest of the setup below still
            // runs even when Play Services is unusable.
            IsPlayServicesAvailable();

            DiagnosticsService.Initialise(this);

            // The app id is assigned before SdkInitialize so the SDK starts with it, and the same
            // id is passed to ActivateApp for event logging.
            FacebookSdk.ApplicationId = StringConstants.FacebookIntegration.AndroidFacebookAppId;
            FacebookSdk.SdkInitialize(ApplicationContext);
            AppEventsLogger.ActivateApp(this, StringConstants.FacebookIntegration.AndroidFacebookAppId);

            // No bindings are declared, so Apply only ties this view to AppViewModel.
            var set = this.CreateBindingSet<AppView, AppViewModel>();
            set.Apply();

        }

        /// <summary>
        /// The activity is finished only when the Play Services error cannot be resolved by the
        /// user. On success, or on a resolvable error, nothing happens here and the activity stays
        /// open.
        /// </summary>
        private void IsPlayServicesAvailable()
        {
            var resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
            if (resultCode != ConnectionResult.Success)
            {
                if (!GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
                {
                    Finish();
                }
            }
        }
    }
}
