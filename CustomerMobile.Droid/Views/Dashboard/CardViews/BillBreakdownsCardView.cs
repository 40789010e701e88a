/*
 * An MvvmCross fragment for the bill breakdown card, with a header, separators, a container of
 * item fragments and a button-styled text view. OnCreateView inflates the layout, styles the text
 * and separators, and binds the heading, items, button text and click command from
 * BillBreakdownsCardViewModel. Whenever the bound Items array is set, SetItems passes it to
 * FragmentHelper.AddFragmentsToView together with the fragments from the previous call. It then
 * stores the returned array, so _fragments carries state from one update to the next.
 */
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Dashboard.CardViewModels;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Runtime;
using AndroidX.Fragment.App;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;
using Android.Graphics;

namespace CustomerMobile.Droid.Views.Dashboard.CardViews
{
    [Register(nameof(BillBreakdownsCardView))]
    public class BillBreakdownsCardView : MvxFragment
    {
        TextView _billBreakdownTextView;
        View _separator;
        LinearLayout _billBreakdownItemLayout;
        /// <summary>
        /// Holds the fragments currently placed for the items. It is handed back to FragmentHelper
        /// on each update and replaced with the array it returns.
        /// </summary>
        MvxFragment[] _fragments;
        BillBreakdownViewModel[] _items;

        public BillBreakdownViewModel[] Items
        {
            get => _items;
            // Every assignment, including the one made by the binding, rebuilds the item fragments
            // through SetItems.
            set
            {
                _items = value;
                SetItems();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = inflater.Inflate(Resource.Layout.BillBreakdownsCardView, container, false);

            // Starts as an empty array so the first SetItems call has a non-null previous set. It
            // is assigned before the bindings are applied because the Items binding calls
            // SetItems.
            _fragments = new MvxFragment[] { };

            _billBreakdownTextView = view.FindViewById<TextView>(Resource.Id.billBreakdownTextView);
            _separator = view.FindViewById<View>(Resource.Id.componentSeparator);
            var lowerSeparator = view.FindViewById<View>(Resource.Id.lowerSeparator);
            _billBreakdownItemLayout = view.FindViewById<LinearLayout>(Resource.Id.billBreakdownItemLayout);
            TextView understandingYourBillsButton = view.FindViewById<TextView>(Resource.Id.understandingYourBillsButton);

            var headerFontFamily = Typeface.CreateFromAsset(Activity.Assets, FontHelper.RegularFontFile);
            _billBreakdownTextView.Typeface = headerFontFamily;
            // The header uses the regular font and the button text uses the light font, each
            // loaded separately from assets.
            understandingYourBillsButton.Typeface = Typeface.CreateFromAsset(Activity.Assets, FontHelper.LightFontFile);

            _billBreakdownTextView.SetTextColor(ColorConstants.BalanceSummaryCardText.GetColor());
            _separator.SetBackgroundColor(ColorConstants.BalancesSummaryItemSeparator.GetColor());
            lowerSeparator.SetBackgroundColor(ColorConstants.BalancesSummaryItemSeparator.GetColor());
            understandingYourBillsButton.SetTextColor(ColorConstants.DefaultHighlightColor.GetColor());


            var set = this.CreateBindingSet<BillBreakdownsCardView, BillBreakdownsCardViewModel>();
            set.Bind(_billBreakdownTextView).To(vm => vm.HeadingText);
            set.Bind(this).For(v => v.Items).To(vm => vm.Items);
            set.Bind(understandingYourBillsButton).To(vm => vm.UnderstandingYourBillButtonText);
            // The "Click" event of the text view is bound to the command, so the plain TextView
            // acts as the button.
            set.Bind(understandingYourBillsButton).For("Click").To(vm => vm.UnderstandingYourBillButtonCommand);
            set.Apply();

            return view;
        }

        /// <summary>
        /// Uses the host Activity's support fragment manager, so it works only while this fragment
        /// is attached. The returned array replaces _fragments for the next call.
        /// </summary>
        private void SetItems() => _fragments = FragmentHelper.AddFragmentsToView(
            Activity.SupportFragmentManager,
            Activity,
            Resource.Id.billBreakdownItemLayout,
            Items,
            _fragments);
    }
}
