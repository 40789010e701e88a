/*
 * Fragment that shows a balance summary card: it inflates its layout, looks up its controls, gives
 * them fonts and colours, and binds them to a BalanceSummaryCardViewModel. The due-item rows are
 * child fragments placed in a container, and they are rebuilt through FragmentHelper each time the
 * bound Items value changes. The array returned by each rebuild is kept and passed back in on the
 * next one. The view-backed properties touch controls that exist only after OnCreateView has
 * looked them up, so the binding set is applied last in that method.
 */
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Dashboard.CardViewModels;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views.Fragments;

namespace CustomerMobile.Droid.Views.Dashboard.CardViews
{
    [Register("BalanceSummaryCardView")]
    public class BalanceSummaryCardView : MvxFragment
    {
        /// <summary>
        /// Each control field is null until OnCreateView assigns it from the inflated layout.
        /// </summary>
        private TextView _currentBalanceTextView;
        private TextView _dollarSignTextView;
        private TextView _amountTextView;
        private Button _payNowButton;
        private TextView _creditTextView;
        private View _separator;
        private LinearLayout _fragmentContainer;
        /// <summary>
        /// Child fragments returned by the last FragmentHelper call; they are handed back on the
        /// next call so it receives the previous set along with the new items.
        /// </summary>
        private MvxFragment[] _fragments;
        private TextView _directDebitDisclaimerTextView;
        private TextView _viewTransactionHistoryTextView;
        private TextView _lastPaymentReceivedTextView;
        private BalanceSummaryCardDueItemViewModel[] _items;
        private bool _isViewTransactionHistoryButtonHidden;

        /// <summary>
        /// Bound to the view model's Items; every assignment, including one made when bindings are
        /// applied, rebuilds the child fragments at once.
        /// </summary>
        public BalanceSummaryCardDueItemViewModel[] Items
        {
            get => _items;
            set
            {
                _items = value;
                SetItems();
            }
        }

        /// <summary>
        /// Has no backing field: the credit label's visibility is the state itself. Reading or
        /// writing before OnCreateView hits a null control.
        /// </summary>
        public bool IsAccountInCredit
        {
            get => _creditTextView.Visibility == ViewStates.Visible;

            // Gone removes the label from the layout, so following views move up when the account
            // is not in credit.
            set => _creditTextView.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Keeps its own field so the getter still returns the bound value rather than reading the
        /// control.
        /// </summary>
        public bool IsViewTransactionHistoryButtonHidden
        {
            get => _isViewTransactionHistoryButtonHidden;

            set
            {
                _isViewTransactionHistoryButtonHidden = value;
                // Invisible rather than Gone keeps the link's space in the layout, so the card's
                // height does not change when it is hidden.
                if (value)
                    _viewTransactionHistoryTextView.Visibility = ViewStates.Invisible;
                else
                    _viewTransactionHistoryTextView.Visibility = ViewStates.Visible;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base result is discarded; the view returned is the one inflated here.
            base.OnCreateView(inflater, container, savedInstanceState);
            // Passing false inflates with the container's layout parameters without attaching to
            // it, which is left to the fragment manager.
            var view = inflater.Inflate(Resource.Layout.holder_card_balance_summary, container, false);
            // Starts as an empty array so the first SetItems call never passes a null previous
            // set.
            _fragments = new MvxFragment[0];

            _viewTransactionHistoryTextView = view.FindViewById<TextView>(Resource.Id.viewTransactionHistoryTextView);
            _lastPaymentReceivedTextView = view.FindViewById<TextView>(Resource.Id.lastPaymentReceivedTextView);
            _currentBalanceTextView = view.FindViewById<TextView>(Resource.Id.currentBalanceTextView);
            _dollarSignTextView = view.FindViewById<TextView>(Resource.Id.dollarSignTextView);
            _amountTextView = view.FindViewById<TextView>(Resource.Id.amountTextView);
            _payNowButton = view.FindViewById<Button>(Resource.Id.payNowButton);
            _creditTextView = view.FindViewById<TextView>(Resource.Id.creditTextView);
            _separator = view.FindViewById<View>(Resource.Id.separator);
            _fragmentContainer = view.FindViewById<LinearLayout>(Resource.Id.fragmentContainer);
            _directDebitDisclaimerTextView = view.FindViewById<TextView>(Resource.Id.directDebitDisclaimerTextView);

            // Each typeface is loaded once from the app assets and shared by several controls.
            var lightTypeFace = Typeface.CreateFromAsset(Activity.Assets, FontHelper.LightFontFile);
            _dollarSignTextView.Typeface = lightTypeFace;
            _amountTextView.Typeface = lightTypeFace;
            _directDebitDisclaimerTextView.Typeface = lightTypeFace;
            _viewTransactionHistoryTextView.Typeface = lightTypeFace;

            var regularTypeface = Typeface.CreateFromAsset(Activity.Assets, FontHelper.RegularFontFile);
            _currentBalanceTextView.Typeface = regularTypeface;
            _payNowButton.Typeface = regularTypeface;
            _lastPaymentReceivedTextView.Typeface = regularTypeface;

            _currentBalanceTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.BalanceSummaryCardText));
            _dollarSignTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.BalanceSummaryBlue));
            _amountTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.BalanceSummaryBlue));
            _creditTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.BalanceSummaryBlue));
            _payNowButton.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
            _payNowButton.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.BalanceSummaryBlue));
            _separator.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.BalancesSummaryItemSeparator));
            _directDebitDisclaimerTextView.SetTextColor(
                CoreColorConverter.GetColor(ColorConstants.BalanceSummaryCardText));
            _viewTransactionHistoryTextView.SetTextColor(
                CoreColorConverter.GetColor(ColorConstants.DefaultHighlightColor));
            _lastPaymentReceivedTextView.SetTextColor(
                CoreColorConverter.GetColor(ColorConstants.BalanceSummaryCardText));

            // Bindings come after all lookups because Apply pushes current view model values into
            // these controls and into the properties above.
            var set = this.CreateBindingSet<BalanceSummaryCardView, BalanceSummaryCardViewModel>();
            set.Bind(_currentBalanceTextView).To(vm => vm.HeadingText);
            set.Bind(_amountTextView).To(vm => vm.CurrentBalance);
            set.Bind(_payNowButton).To(vm => vm.PayNowCommand);
            set.Bind(_payNowButton).For(v => v.Text).To(vm => vm.PayNowButtonText);
            set.Bind(this).For(v => v.Items).To(vm => vm.Items);
            set.Bind(this).For(v => v.IsAccountInCredit).To(vm => vm.IsAccountInCredit);
            set.Bind(_creditTextView).To(vm => vm.CreditText);
            set.Bind(_lastPaymentReceivedTextView).To(vm => vm.LastPaymentReceivedText);
            // Text and visibility both come from the same string, so the converter shows or
            // removes the label depending on that text.
            set.Bind(_lastPaymentReceivedTextView).For(v => v.Visibility).To(vm => vm.LastPaymentReceivedText)
                .WithConversion(new VisibleOrGoneStringValueConverter());
            set.Bind(_directDebitDisclaimerTextView).To(vm => vm.DirectDebitDisclaimerText);
            set.Bind(_directDebitDisclaimerTextView).For(v => v.Visibility).To(vm => vm.DirectDebitDisclaimerText)
                .WithConversion(new VisibleOrGoneStringValueConverter());
            set.Bind(_viewTransactionHistoryTextView).To(vm => vm.ViewTransactionHistoryButtonText);
            // Binds the link's Click event, so tapping the text runs the command.
            set.Bind(_viewTransactionHistoryTextView).For("Click").To(vm => vm.ViewTransactionHistoryButtonCommand);
            // Goes through this fragment's property, not the control, so the Invisible rule above
            // is used.
            set.Bind(this).For(v => v.IsViewTransactionHistoryButtonHidden)
                .To(vm => vm.IsViewTransactionHistoryButtonHidden);

            set.Apply();

            return view;
        }

        /// <summary>
        /// Relies on Activity, so it works only while the fragment is attached. The container id
        /// passed must match the one looked up in OnCreateView.
        /// </summary>
        private void SetItems()
        {
            _fragments = FragmentHelper.AddFragmentsToView(Activity.SupportFragmentManager, Activity,
                Resource.Id.fragmentContainer,
                Items, _fragments);
        }
    }
}
