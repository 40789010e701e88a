/*
 * Builds the "understanding your bill" dashboard card as an MvvmCross fragment. It inflates the
 * card layout and fetches the heading, title, description, button and separator. It applies light
 * and regular fonts from the app's assets and colors from the core color constants, then binds the
 * texts and the button's command to UnderstandingYourBillCardViewModel.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;

using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Dashboard.CardViewModels;

using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;

using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.Views.Fragments;

using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Content;
using CustomerMobile.Core.ViewModels;
using MvvmCross.Binding.BindingContext;
using Android.Graphics;
using Android.Widget;

namespace CustomerMobile.Droid.Views.Dashboard.CardViews
{
    /// <summary>
    /// Registers the Java peer under the plain class name so Android can refer to the fragment by
    /// it.
    /// </summary>
    [Register(nameof(UnderstandingYourBillCardView))]

    public class UnderstandingYourBillCardView: MvxFragment
    {
        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // The view is not attached to the container because the fragment manager adds the
            // returned view; the container only supplies layout parameters.
            var view = inflater.Inflate(Resource.Layout.view_understanding_your_bill_card, container, false);
            var findOutMore = view.FindViewById<Button>(Resource.Id.buttonFindOutMore);
            var title = view.FindViewById<TextView>(Resource.Id.title);
            var backgroundHeading = view.FindViewById<TextView>(Resource.Id.backgroundHeading);
            var description = view.FindViewById<TextView>(Resource.Id.description);
            var separatorLine = view.FindViewById<View>(Resource.Id.separatorLine);

            // Only the description uses the light font, while the headings and button use the
            // regular one; both reads of Activity.Assets need the fragment attached to an
            // activity.
            var lightTypeface = Typeface.CreateFromAsset(Activity.Assets, FontHelper.LightFontFile);
            description.Typeface = lightTypeface;

            var regularTypeface = Typeface.CreateFromAsset(Activity.Assets, FontHelper.RegularFontFile);
            backgroundHeading.Typeface = regularTypeface;
            title.Typeface = regularTypeface;
            findOutMore.Typeface = regularTypeface;

            // The background heading uses the same card text color as the heading on the
            // prompt-payment card, so the two cards match.
            backgroundHeading.SetTextColor(CoreColorConverter.GetColor(ColorConstants.BalanceSummaryCardText));
            title.SetTextColor(CoreColorConverter.GetColor(ColorConstants.UnderstandingYourBillCardTitle));
            description.SetTextColor(CoreColorConverter.GetColor(ColorConstants.UnderstandingYourBillCardDescription));
            findOutMore.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
            findOutMore.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.BalanceSummaryBlue));
            separatorLine.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.BalancesSummaryItemSeparator));

            var bindingSet = this.CreateBindingSet<UnderstandingYourBillCardView, UnderstandingYourBillCardViewModel>();
            bindingSet.Bind(backgroundHeading).To(vm => vm.BackgroundHeadingText);
            bindingSet.Bind(title).To(vm => vm.ForegroundHeadingText);
            bindingSet.Bind(description).To(vm => vm.Description);
            // The button gets two bindings: its Text for the caption, and its default click target
            // for the tapped command.
            bindingSet.Bind(findOutMore).For(v => v.Text).To(vm => vm.FindOutMoreButtonTitle);
            bindingSet.Bind(findOutMore).To(vm => vm.FindOutMoreButtonTappedCommand);
            // Nothing is bound until Apply runs, so it must come after every Bind call.
            bindingSet.Apply();

            return view;
        }
    }
}
