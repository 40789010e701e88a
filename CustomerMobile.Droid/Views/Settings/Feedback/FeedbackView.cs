/*
 * Feedback form screen built on the generic form views, whose back press asks the view model to
 * warn before closing instead of closing at once.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using CustomerMobile.Core.ViewModels.Settings.Feedback;
using CustomerMobile.Droid.Views.Base;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Xamarin.Essentials;

namespace CustomerMobile.Droid.Views.Settings.Feedback
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/ActionBarActivityTheme")]
    public class FeedbackView : BaseModalActionBarActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetUpGenericFormViews();

            SetUpActionBar();

            // The second flag differs from the other modal screens here, which pass false for
            // both.
            SetUpBackButton(false, true);
        }

        /// <summary>
        /// Back runs the view model's warning command rather than closing the activity directly.
        /// </summary>
        public override void OnBackPressed() => (ViewModel as FeedbackViewModel).DisplayWarningCloseSelf.Execute();
    }
}
