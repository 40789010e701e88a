/*
 * Shows a bill breakdown card on the dashboard: a list of per-product child fragments, the bill
 * issued date, a link to view the bill, an optional "bill not ready" message and an optional
 * prompt-payment discount block. OnCreateView inflates the layout, caches the child views, applies
 * fonts and colours, and then binds them to a BillBreakdownViewModel. Several bound properties are
 * declared on the fragment itself, so their setters can update visibility or rebuild the child
 * fragments when the view model changes. The cached view fields must be filled before the binding
 * set is applied, because the first values arrive through those setters.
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
using CustomerMobile.Droid.Views.Controls;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.Dashboard.CardViews
{
    /// <summary>
    /// The Register attribute gives this managed fragment a fixed Java-side name, so it can be
    /// referenced from layouts or recreated by that name.
    /// </summary>
    [Register("BillBreakdownView")]
    public class BillBreakdownView : MvxFragment, ITrackingFragmentParent
    {
        /// <summary>
        /// Holds the child fragments created for the current Items. It is handed back to
        /// FragmentHelper on each update, and the returned array replaces it.
        /// </summary>
        private MvxFragment[] _fragments;
        private View _billDiscountSeparator;
        private View _billIssuedSeparator;
        private View _finalSeparator;
        private View _pdfNotReadySeparator;
        private TextView _viewBillTextView;
        private TextView _billIssuedDateTextView;
        private TextView _promptPayDiscountAmountTextView;
        private TextView _promptPayDiscountTextView;
        private TextView _totalPayDiscountAmountTextView;
        private TextView _totalPayDiscountTextView;
        private TextView _billPayAmountTextView;
        private TextView _billPayTextView;
        private LinearLayout _itemLayout;
        private TextView _pdfNotReadyTextView;
        private RelativeLayout _payDiscountRelativeLayout;
        private RelativeLayout _totalPayDiscountRelativeLayout;

        /// <summary>
        /// Backing fields for the bound properties below; each setter stores the value and then
        /// updates the matching views.
        /// </summary>
        private BillBreakdownProductViewModel[] _items;
        private bool _isBillPdfLinkHidden;
        private bool _showPdfBillNotReadyMessage;
        private bool _hasPromptPaymentDiscount;

        /// <summary>
        /// Must be set before OnCreateView runs, because it becomes the id of the item container
        /// that SetItems passes to the fragment manager.
        /// </summary>
        public int LayoutId { get; set; }

        /// <summary>
        /// Setting Items rebuilds the child fragments at once, so the setter relies on OnCreateView
        /// having already found _itemLayout.
        /// </summary>
        public BillBreakdownProductViewModel[] Items
        {
            get { return _items; }
            set
            {
                _items = value;
                SetItems();
            }
        }

        public bool IsBillPdfLinkHidden
        {
            get { return _isBillPdfLinkHidden; }
            set
            {
                _isBillPdfLinkHidden = value;
                // Invisible rather than Gone keeps the link's space in the layout, so hiding it
                // does not shift the surrounding rows.
                _viewBillTextView.Visibility = IsBillPdfLinkHidden ? ViewStates.Invisible : ViewStates.Visible;
            }
        }

        public bool ShowPdfBillNotReadyMessage
        {
            get { return _showPdfBillNotReadyMessage; }
            set
            {
                _showPdfBillNotReadyMessage = value;
                // Gone removes the message and its separator from the layout together, so no stray
                // divider remains when the bill is ready.
                _pdfNotReadyTextView.Visibility = ShowPdfBillNotReadyMessage ? ViewStates.Visible : ViewStates.Gone;
                _pdfNotReadySeparator.Visibility = ShowPdfBillNotReadyMessage ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        public bool HasPromptPaymentDiscount
        {
            get { return _hasPromptPaymentDiscount; }
            set
            {
                _hasPromptPaymentDiscount = value;
                // The stored flag is read back inside the toggle method, so the field must be
                // assigned before the call.
                TogglePromptPaymentSavingAndBeforeDateView();
            }
        }

        /// <summary>
        /// Steps run in a fixed order: inflate, find the views, style them, then bind. Applying the
        /// bindings earlier would call the property setters while the view fields are still null.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base result is discarded; the view returned is the one inflated below.
            base.OnCreateView(inflater, container, savedInstanceState);

            // attachToRoot is false because the fragment manager attaches the returned view to the
            // container itself.
            var view = inflater.Inflate(Resource.Layout.bill_breakdown_view_card, container, false);

            _itemLayout = view.FindViewById<LinearLayout>(Resource.Id.itemLayout);
            // The container's id is replaced with LayoutId, so the fragment transactions in
            // SetItems target this card's own container rather than the shared layout id.
            _itemLayout.Id = LayoutId;
            _pdfNotReadyTextView = view.FindViewById<TextView>(Resource.Id.textViewPdfNotReady);
            _viewBillTextView = view.FindViewById<TextView>(Resource.Id.textViewViewBill);
            _billIssuedDateTextView = view.FindViewById<TextView>(Resource.Id.textViewBillIssuedDate);
            _promptPayDiscountAmountTextView = view.FindViewById<TextView>(Resource.Id.textViewPromptPaymentSavingAmount);
            _promptPayDiscountTextView = view.FindViewById<TextView>(Resource.Id.textViewPromptPaymentSaving);
            _totalPayDiscountAmountTextView = view.FindViewById<TextView>(Resource.Id.textViewPayDiscountTotalAmount);
            _totalPayDiscountTextView = view.FindViewById<TextView>(Resource.Id.textViewBalanceBeforeDueDate);
            _billPayAmountTextView = view.FindViewById<TextView>(Resource.Id.textViewPayAmount);
            _billPayTextView = view.FindViewById<TextView>(Resource.Id.textViewPay);
            _payDiscountRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.relativeLayoutPayDiscount);
            _totalPayDiscountRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.relativeLayoutPayDiscountTotal);
            _billIssuedSeparator = view.FindViewById<View>(Resource.Id.viewBillIssuedSeparator);
            _billDiscountSeparator = view.FindViewById<View>(Resource.Id.viewBillDiscountSeparator);
            _finalSeparator = view.FindViewById<View>(Resource.Id.viewFinalSeparator);
            _pdfNotReadySeparator = view.FindViewById<View>(Resource.Id.viewPdfNotReadySeparator);

            // Light is the default weight on this card; only the before-due-date total row gets
            // the regular font below, so it stands out.
            var lightFont = Typeface.CreateFromAsset(Activity.Assets, FontHelper.LightFontFile);
            _pdfNotReadyTextView.Typeface = lightFont;
            _viewBillTextView.Typeface = lightFont;
            _billIssuedDateTextView.Typeface = lightFont;
            _promptPayDiscountAmountTextView.Typeface = lightFont;
            _promptPayDiscountTextView.Typeface = lightFont;
            _billPayAmountTextView.Typeface = lightFont;
            _billPayTextView.Typeface = lightFont;

            var regularFont = Typeface.CreateFromAsset(Activity.Assets, FontHelper.RegularFontFile);
            _totalPayDiscountAmountTextView.Typeface = regularFont;
            _totalPayDiscountTextView.Typeface = regularFont;

            _billIssuedSeparator.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.BalancesSummaryItemSeparator));
            _billDiscountSeparator.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.BalancesSummaryItemSeparator));
            // The final separator uses the accent blue, unlike the other separators, which share
            // the item separator colour.
            _finalSeparator.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.BalanceSummaryBlue));
            _pdfNotReadySeparator.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.BalancesSummaryItemSeparator));

            _pdfNotReadyTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultHighlightColor));
            _viewBillTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.BalanceSummaryBlue));
            _billIssuedDateTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.BalanceSummaryCardText));
            _promptPayDiscountAmountTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.BalanceSummaryCardText));
            _promptPayDiscountTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.BalanceSummaryCardText));
            _totalPayDiscountAmountTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.BillBreakdownBoldBlackText));
            _totalPayDiscountTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.BillBreakdownBoldBlackText));
            _billPayAmountTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.BalanceSummaryCardText));
            _billPayTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.BalanceSummaryCardText));

            // Starting with an empty array means the first call to SetItems has a non-null
            // previous set to pass to FragmentHelper.
            _fragments = new MvxFragment[0];
            var bindingSet = this.CreateBindingSet<BillBreakdownView, BillBreakdownViewModel>();

            bindingSet.Bind(this).For(v => v.Items).To(vm => vm.Items);
            bindingSet.Bind(_billIssuedDateTextView).To(vm => vm.BillIssuedDateText);
            bindingSet.Bind(this).For(v => v.ShowPdfBillNotReadyMessage).To(vm => vm.ShowPdfBillNotReadyMessage);
            bindingSet.Bind(_pdfNotReadyTextView).To(vm => vm.PdfBillNotReadyMessage);
            bindingSet.Bind(_viewBillTextView).To(vm => vm.ViewBillButtonText);
            // Binds the view-bill text's Click event to the command, so tapping the text runs
            // ViewBillButtonCommand.
            bindingSet.Bind(_viewBillTextView).For("Click").To(vm => vm.ViewBillButtonCommand);
            bindingSet.Bind(this).For(v => v.IsBillPdfLinkHidden).To(vm => vm.IsBillPdfLinkHidden);
            bindingSet.Bind(this).For(v => v.HasPromptPaymentDiscount).To(vm => vm.HasPromptPaymentDiscount);
            bindingSet.Bind(_promptPayDiscountTextView).To(vm => vm.PromptPaymentSavingsAmountTitle);
            bindingSet.Bind(_promptPayDiscountAmountTextView).To(vm => vm.PromptPaymentSavingsAmount);
            bindingSet.Bind(_totalPayDiscountTextView).To(vm => vm.AmountDueBeforeDueDateTitle);
            bindingSet.Bind(_totalPayDiscountAmountTextView).To(vm => vm.AmountDueBeforeDueDate);
            bindingSet.Bind(_billPayTextView).To(vm => vm.AmountDueAfterDueDateTitle);
            bindingSet.Bind(_billPayAmountTextView).To(vm => vm.AmountDueAfterDueDate);
            // Visibility is converted from the DisplaySeparator boolean by the converter
            // registered under the name "VisibleOrGoneBoolean".
            bindingSet.Bind(_finalSeparator).For(v => v.Visibility).To(vm => vm.DisplaySeparator).WithConversion("VisibleOrGoneBoolean", null);
            // Apply pushes the current view-model values, so the property setters above run here
            // for the first time.
            bindingSet.Apply();
            return view;
        }

        private void SetItems()
        {
            // Uses the container id set from LayoutId and the fragments from the previous call,
            // then stores the returned array for the next change of Items.
            _fragments = FragmentHelper.AddFragmentsToView(Activity.SupportFragmentManager, Activity, _itemLayout.Id, Items, _fragments);
        }

        /// <summary>
        /// The discount separator, the savings row and the before-due-date total row are shown or
        /// removed as one group, so they never appear partly.
        /// </summary>
        private void TogglePromptPaymentSavingAndBeforeDateView()
        {
            if (HasPromptPaymentDiscount)
            {
                _billDiscountSeparator.Visibility = ViewStates.Visible;
                _payDiscountRelativeLayout.Visibility = ViewStates.Visible;
                _totalPayDiscountRelativeLayout.Visibility = ViewStates.Visible;
            }
            else
            {
                // Gone, not Invisible, so the card shrinks when there is no prompt-payment
                // discount.
                _billDiscountSeparator.Visibility = ViewStates.Gone;
                _payDiscountRelativeLayout.Visibility = ViewStates.Gone;
                _totalPayDiscountRelativeLayout.Visibility = ViewStates.Gone;
            }
        }
    }
}
