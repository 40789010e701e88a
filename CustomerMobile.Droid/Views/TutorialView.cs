/*
 * Shows the tutorial as a modal screen. Its skip button is styled in OnCreate and takes its text
 * and tap command from TutorialViewModel through bindings.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Views.Base;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels;

namespace CustomerMobile.Droid.Views
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/ActionBarActivityTheme")]
    public class TutorialView : BaseModalActionBarActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.TutorialLayout);

            var skipButton = FindViewById<Button>(Resource.Id.skipButton);
            skipButton.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.BalanceSummaryBlue));
            skipButton.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
            skipButton.Typeface = Typeface.CreateFromAsset(Assets, FontHelper.RegularFontFile);

            var set = this.CreateBindingSet<TutorialView, TutorialViewModel>();
            // With no For, the skip command binds to the button's default click target, and the
            // next binding targets its Text.
            set.Bind(skipButton).To(vm => vm.SkipTutorialButtonCommand);
            set.Bind(skipButton).For(v => v.Text).To(vm => vm.SkipButtonTitle);

            set.Apply();
        }

        /// <summary>
        /// This empty override swallows the back key, so back does not close the tutorial.
        /// </summary>
        public override void OnBackPressed() { }
    }
}
