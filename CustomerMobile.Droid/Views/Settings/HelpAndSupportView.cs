/*
 * Builds the help and support screen as a portrait activity that shows four tappable rows, each
 * reusing the same icon-and-text child layout. The activity styles the rows and gives each one an
 * icon, then binds them through MvvmCross to HelpAndSupportViewModel. A row's click runs a
 * view-model command and its label shows a view-model title. The bottom section's visibility
 * follows IsContentVisible. All setup happens once in OnCreate, and every resume then tells the
 * view model the screen is visible.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.ViewModels.Settings;
using CustomerMobile.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using CustomerMobile.Core.Constants;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;

namespace CustomerMobile.Droid.Views.Settings
{
	[Activity(Theme = "@style/ActionBarActivityTheme",
		ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	public class HelpAndSupportView : BaseModalActionBarActivity
	{
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// The layout must be set before the FindViewById calls below, since they search this
			// content view.
			SetContentView(Resource.Layout.HelpAndSupport);

			SetUpActionBar();
			SetUpBackButton(false, false);

			var bottomLayout = FindViewById<LinearLayout>(Resource.Id.BottomLayout);
			// Each row container includes the same child layout, so the icon and text are looked
			// up inside their own container; an activity-wide lookup of those shared ids would
			// return one row's views for every row.
			var faqsContainerLayout = FindViewById<LinearLayout>(Resource.Id.QuickRegisterPromotionalHeroContainerLayout);
			var faqsIcon = faqsContainerLayout.FindViewById<ImageView>(Resource.Id.LoyaltyLevelDetailContainerImageView);
			var faqsText = faqsContainerLayout.FindViewById<TextView>(Resource.Id.LoyaltyLevelDetailContainerTextView);

			var chatToUsContainerLayout = FindViewById<LinearLayout>(Resource.Id.ChatToUsContainerLayout);
			var chatToUsIcon = chatToUsContainerLayout.FindViewById<ImageView>(Resource.Id.LoyaltyLevelDetailContainerImageView);
			var chatToUsText = chatToUsContainerLayout.FindViewById<TextView>(Resource.Id.LoyaltyLevelDetailContainerTextView);

			var enquiryContainerLayout = FindViewById<LinearLayout>(Resource.Id.EnquiryContainerLayout);
			var enquiryIcon = enquiryContainerLayout.FindViewById<ImageView>(Resource.Id.LoyaltyLevelDetailContainerImageView);
			var enquiryText = enquiryContainerLayout.FindViewById<TextView>(Resource.Id.LoyaltyLevelDetailContainerTextView);

			var callUsContainerLayout = FindViewById<LinearLayout>(Resource.Id.CallUsContainerLayout);
			var callUsIcon = callUsContainerLayout.FindViewById<ImageView>(Resource.Id.LoyaltyLevelDetailContainerImageView);
			var callUsText = callUsContainerLayout.FindViewById<TextView>(Resource.Id.LoyaltyLevelDetailContainerTextView);

			// Each label gets the light font from assets and the default text colour here; the
			// bindings below only set the text, so this styling is kept.
			faqsText.Typeface = Typeface.CreateFromAsset(Assets, FontHelper.LightFontFile);
			faqsText.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));

			chatToUsText.Typeface = Typeface.CreateFromAsset(Assets, FontHelper.LightFontFile);
			chatToUsText.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));

			enquiryText.Typeface = Typeface.CreateFromAsset(Assets, FontHelper.LightFontFile);
			enquiryText.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));

			callUsText.Typeface = Typeface.CreateFromAsset(Assets, FontHelper.LightFontFile);
			callUsText.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));

			faqsIcon.SetImageResource(Resource.Drawable.ic_question);
			chatToUsIcon.SetImageResource(Resource.Drawable.ic_chat_sms);
			enquiryIcon.SetImageResource(Resource.Drawable.ic_person_inquiry_black);
			callUsIcon.SetImageResource(Resource.Drawable.ic_dial);

			// Ties this activity to HelpAndSupportViewModel; none of the bindings declared below
			// take effect until Apply is called.
			var bindingSet = this.CreateBindingSet<HelpAndSupportView, HelpAndSupportViewModel>();

			// The boolean IsContentVisible is converted to a view visibility, so the whole bottom
			// area shows or hides with it.
			bindingSet.Bind(bottomLayout).For(v => v.Visibility).To(vm => vm.IsContentVisible).WithConversion(new VisibleOrGoneBooleanValueConverter(), null);

			// Click is bound on the row container rather than on the icon or text, so the
			// container is the target that runs the command.
			bindingSet.Bind(faqsContainerLayout).For("Click").To(vm => vm.FaqsTappedCommand);
			bindingSet.Bind(faqsText).To(vm => vm.FaqsTitle);

			// The chat row binds to the Android-specific command instead of a shared one.
			bindingSet.Bind(chatToUsContainerLayout).For("Click").To(vm => vm.ChatToUsTappedCommandAndroid);
			bindingSet.Bind(chatToUsText).To(vm => vm.ChatToUsTitle);

			bindingSet.Bind(enquiryContainerLayout).For("Click").To(vm => vm.EnquiryTappedCommand);
			bindingSet.Bind(enquiryText).To(vm => vm.EnquiryTitle);

			bindingSet.Bind(callUsContainerLayout).For("Click").To(vm => vm.CallUsTappedCommand);
			bindingSet.Bind(callUsText).To(vm => vm.CallUsTitle);
			bindingSet.Apply();
		}

		protected override void OnResume()
		{
			// Runs on every resume, including the first one after OnCreate, so the view model is
			// told each time the screen comes back to the foreground.
			base.OnResume();
			(ViewModel as HelpAndSupportViewModel).ViewDidBecomeVisible();
		}
    }
}
