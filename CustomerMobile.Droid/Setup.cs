/*
 * Bootstraps MvvmCross for the Android app. It creates a high-importance notification channel on
 * API level 26 and above, registers service types, builds the core app object and installs the
 * custom view presenter. On those API levels the constructor reads the static Context field, so
 * Context must be assigned before a Setup is constructed.
 */
using Android.Content;
using Android.OS;
using CustomerMobile.Droid.Navigation;
using CustomerMobile.Droid.Services;
using CustomerMobile.Core;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Logging;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Views;
using Android.App;
using MvvmCross.IoC;
using MvvmCross.ViewModels;

namespace CustomerMobile.Droid
{
    public class Setup : MvxAndroidSetup<Core.App>
    {
        public static Context Context;
        public Setup()
        {
            // Notification channels exist from API level 26 (Android 8.0); on earlier versions
            // this step is skipped.
            if ((int)Build.VERSION.SdkInt >=  26) 
            {
                NotificationManager mNotificationManager;
                NotificationChannel mChannel;
                mChannel = new NotificationChannel("nz.co.pelbedor.PushNotificationDefaultChannelId", "Pelbedor", NotificationImportance.High)
                {
                    Description = "Pelbedor Notification Channel"
                };
                mChannel.EnableVibration(true);
                mChannel.LockscreenVisibility = NotificationVisibility.Public;
                // A null Context here throws NullReferenceException.
                mNotificationManager = (NotificationManager)Context.GetSystemService(Java.Lang.Class.FromType(typeof(NotificationManager)));
                mNotificationManager.CreateNotificationChannel(mChannel);
            }
        }

        /// <summary>
        /// Creatable types whose names end in Service are registered against each of their
        /// interfaces as lazily created singletons before the app object is built.
        /// </summary>
        protected override IMvxApplication CreateApp()
        { 
            //registering services    
            CreatableTypes().EndingWith("Service").AsInterfaces().RegisterAsLazySingleton();
            var app = new Core.App();
            return app;
        }

        protected override IMvxAndroidViewPresenter CreateViewPresenter()
        {
            var mvxAndroidViewPresenter = new CustomAndroidViewPresenter(AndroidViewAssemblies);
            // The same presenter instance is also registered in the IoC container so it can be
            // resolved as IMvxAndroidViewPresenter.
            Mvx.IoCProvider.RegisterSingleton<IMvxAndroidViewPresenter>(mvxAndroidViewPresenter);
            return mvxAndroidViewPresenter;
        }
    }
}
