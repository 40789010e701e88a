/*
 * Inflates the balance-due card layout, caches its child views, styles them with asset fonts and
 * converted colors, and then binds them to the item view model. Three bound flags (IsOverdue,
 * IsReinstatePpd and HasPromptPaymentDiscount) are properties whose setters recompute visibility
 * straight away. Those setters dereference the cached view fields, so every field must be assigned
 * before the binding set is applied. ToggleViews chooses among three layouts: the reinstate
 * overdue text, the red overdue banner, or the amount-due-with-savings panel.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.ViewModels.Dashboard.CardViewModels;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using MvvmCross;
using MvvmCross.Platforms.Android.Views.Fragments;
using CustomerMobile.Core.Constants;
using MvvmCross.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.Dashboard.CardViews
{
    [Register("BalanceSummaryCardDueItemView")]
    public class BalanceSummaryCardDueItemView : MvxFragment
    {

        private TextView _accountDueAmountTextView;
        private TextView _accountDueDateTextView;
        private TextView _savingAmountTextView;
        private TextView _savingTextView;
        private View _separator;
        
        private RelativeLayout _overdueView;
        private LinearLayout _overdueTextContainer;
        private TextView _overdueAmountTextView;
        private TextView _overdueTextView;

        private LinearLayout _amountDueWithSavingsView; 

        private TextView _reinstatePpdOverdueTextView;
        
        private RelativeLayout _savingAmountRelativeLayout;

        private bool _isOverdue;
        /// <summary>
        /// Bound from the view model, so each assignment reruns ToggleViews, even when the value
        /// has not changed. The result also depends on IsReinstatePpd.
        /// </summary>
        public bool IsOverdue
        {
            get
            {
                return _isOverdue;
            }
            set
            {
                _isOverdue = value;
                ToggleViews();
            }

        }

        private bool _isReinstatePpd;
        /// <summary>
        /// Takes precedence over IsOverdue in ToggleViews, so setting either flag re-evaluates
        /// both.
        /// </summary>
        public bool IsReinstatePpd
        {
            get
            {
                return _isReinstatePpd;
            }
            set
            {
                _isReinstatePpd = value;
                ToggleViews();
            }
        }

        private bool _hasPromptPaymentDiscount;
        /// <summary>
        /// Controls only the savings row and is independent of the overdue and reinstate layout
        /// chosen in ToggleViews.
        /// </summary>
        public bool HasPromptPaymentDiscount
        {
            get
            {
                return _hasPromptPaymentDiscount;
            }
            set
            {
                _hasPromptPaymentDiscount = value;
                TogglePromptPaymentSavingView();
            }
        }

        void TogglePromptPaymentSavingView()
        {
            // Gone, rather than Invisible, removes the savings row from layout, so it takes no
            // space when there is no discount.
            _savingAmountRelativeLayout.Visibility = HasPromptPaymentDiscount ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Example: with IsReinstatePpd true and IsOverdue true, the first branch runs. The overdue
        /// view shows the reinstate text, and both the red text container and the savings panel are
        /// hidden.
        /// </summary>
        private void ToggleViews()
        {
            if (IsReinstatePpd)
            {
                _reinstatePpdOverdueTextView.Visibility = ViewStates.Visible;
                _overdueView.Visibility = ViewStates.Visible;
                
                _amountDueWithSavingsView.Visibility = ViewStates.Gone;
                _overdueTextContainer.Visibility = ViewStates.Gone;
            }
            else if (IsOverdue)
            {
                // Overdue without reinstatement shows the red overdue text container instead of
                // the reinstate text.
                _reinstatePpdOverdueTextView.Visibility = ViewStates.Gone;
                _overdueView.Visibility = ViewStates.Visible;
                
                _amountDueWithSavingsView.Visibility = ViewStates.Gone;
                _overdueTextContainer.Visibility = ViewStates.Visible;
            }
            else
            {
                // This branch leaves _overdueTextContainer as the earlier branches set it and
                // hides the enclosing overdue view instead.
                _reinstatePpdOverdueTextView.Visibility = ViewStates.Gone;
                _overdueView.Visibility = ViewStates.Gone;
                _amountDueWithSavingsView.Visibility = ViewStates.Visible;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // attachToRoot false returns the inflated view unattached. The fragment host adds it
            // to container, while container still supplies the layout parameters.
            var view = inflater.Inflate(Resource.Layout.balance_summary_due_item_layout, container, attachToRoot: false);
            _accountDueAmountTextView = view.FindViewById<TextView>(Resource.Id.balance_summary_balance_amount_value);
            _accountDueDateTextView = view.FindViewById<TextView>(Resource.Id.balance_summary_balance_due_date);

            _savingAmountTextView = view.FindViewById<TextView>(Resource.Id.balance_summary_saving_amount_value);
            _savingTextView = view.FindViewById<TextView>(Resource.Id.balance_summary_saving_text);
            _separator = view.FindViewById<View>(Resource.Id.balance_summary_separator);

            _overdueTextContainer = view.FindViewById<LinearLayout>(Resource.Id.balance_summary_overdue_text_container);
            _overdueAmountTextView = view.FindViewById<TextView>(Resource.Id.balance_summary_amount_overdue);
            _overdueTextView = view.FindViewById<TextView>(Resource.Id.balance_summary_overdue_text);
            _overdueView = view.FindViewById<RelativeLayout>(Resource.Id.balance_summary_overdue_view);

            _amountDueWithSavingsView = view.FindViewById<LinearLayout>(Resource.Id.balance_summary_amount_due_with_savings_view);

            _reinstatePpdOverdueTextView = view.FindViewById<TextView>(Resource.Id.balance_summary_ppd_overdue_text);

            _savingAmountRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.balance_summary_saving_amount_view);
            
            // Reads the font from the host Activity's assets, so this needs the fragment to be
            // attached to an activity.
            var lightTypeface = Typeface.CreateFromAsset(Activity.Assets, FontHelper.LightFontFile);
            _accountDueDateTextView.Typeface = lightTypeface;
            _reinstatePpdOverdueTextView.Typeface = lightTypeface;

            var regularTypeface = Typeface.CreateFromAsset(Activity.Assets, FontHelper.RegularFontFile);
            _accountDueAmountTextView.Typeface = regularTypeface;
            _savingAmountTextView.Typeface = regularTypeface;
            _savingTextView.Typeface = regularTypeface;
            _overdueTextView.Typeface = regularTypeface;
            _overdueAmountTextView.Typeface = regularTypeface;
            
            // Colors are resolved once here through CoreColorConverter and are not bound, so they
            // do not change after creation.
            _separator.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.BalancesSummaryItemSeparator));
            _accountDueAmountTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.BalancesSummaryItemText));
            _accountDueDateTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.BalancesSummaryItemText));

            _overdueTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
            _savingTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.BalancesSummaryItemText));
            _savingAmountTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.BalancesSummaryItemText));

            _overdueAmountTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.BalancesSummaryItemText));
            // The red background goes on the container rather than on the text views, so the
            // banner colour shows only when ToggleViews makes the container visible.
            _overdueTextContainer.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.OverdueBillRed));
            
            _reinstatePpdOverdueTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.BalancesSummaryItemText));

            // Bindings that use For target this fragment's own properties, so view-model changes
            // run the setters and toggle visibility.
            var set = this.CreateBindingSet<BalanceSummaryCardDueItemView, BalanceSummaryCardDueItemViewModel>();
            // The view-model property is spelled IsOverDue, unlike the view's IsOverdue.
            set.Bind(this).For(v => v.IsOverdue).To(vm => vm.IsOverDue);

            set.Bind(_overdueTextView).To(vm => vm.OverdueTitle);
            // Both overdue text views show the same title. ToggleViews decides which one is
            // visible.
            set.Bind(_reinstatePpdOverdueTextView).To(vm => vm.OverdueTitle);

            set.Bind(_accountDueAmountTextView).To(vm => vm.AccountDueAmount);
            set.Bind(_accountDueDateTextView).To(vm => vm.AccountDueTitle);

            set.Bind(_savingTextView).To(vm => vm.IncludesSavingsTitle);
            set.Bind(_savingAmountTextView).To(vm => vm.IncludesSavingsAmount);
            // The overdue amount shows the same AccountDueAmount as the regular due amount.
            set.Bind(_overdueAmountTextView).To(vm => vm.AccountDueAmount);
            
            set.Bind(this).For(v => v.IsReinstatePpd).To( vm => vm.IsReinstatePpd);
            
            set.Bind(this).For(v => v.HasPromptPaymentDiscount).To(vm => vm.HasPromptPaymentDiscount);

            // Apply pushes the current view-model values, which fires the flag setters, so all the
            // FindViewById lookups above must already have run.
            set.Apply();

            return view;

        }
    }
}
