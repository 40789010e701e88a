/*
 * The launcher activity sets up MvvmCross with the application context, starts the app's first
 * view model and finishes itself. NoHistory keeps it off the back stack.
 */
using Android.App;
using Android.OS;
using MvvmCross;
using MvvmCross.ViewModels;

namespace CustomerMobile.Droid
{
    [Activity(MainLauncher = true, NoHistory = true, Theme = "@style/SplashScreen")]
    public class SplashScreen : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Setup.Context = ApplicationContext;
            new Setup().Initialize();
            Mvx.IoCProvider.Resolve<IMvxAppStart>().Start();

            Finish();
        }
    }
}
