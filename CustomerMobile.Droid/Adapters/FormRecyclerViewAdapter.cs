/*
 * Turns a list of form sections into RecyclerView rows and picks a layout and view holder for each
 * row. SetItemsSource flattens every section into a header row, its item rows and a footer row,
 * then hands that flat list to the MvvmCross base adapter. GetItemViewType tests each row's view
 * model type, and for a few types also its neighbour or position, and returns a layout resource
 * id. OnCreateViewHolder receives that same id as the view type, inflates it and wraps it in the
 * matching holder. The view type is the layout id, so the two methods must stay in step: any id
 * GetItemViewType can return needs a branch in OnCreateViewHolder, or creating the row throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using CustomerMobile.Core;
using CustomerMobile.Core.ViewModels.Dashboard.Internet;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan;
using CustomerMobile.Core.ViewModels.Dashboard.Wireless;
using CustomerMobile.Core.ViewModels.Dashboard.Wireless.ChangePlan;
using CustomerMobile.Core.ViewModels.Dashboard.Wireless.Summary;
using CustomerMobile.Core.ViewModels.DirectDebit;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.ViewModels.Form.MaintenanceAndFaults;
using CustomerMobile.Core.ViewModels.Onboarding;
using CustomerMobile.Core.ViewModels.Onboarding.TrackYourOrder;
using CustomerMobile.Core.ViewModels.Settings.ManageCreditCards;
using CustomerMobile.Droid.Views.Dashboard.Mobile.ManagePlan;
using CustomerMobile.Droid.Views.Dashboard.Wireless.Summary;
using CustomerMobile.Droid.Views.Form;
using CustomerMobile.Droid.Views.Form.MaintenanceAndFaults;
using CustomerMobile.Droid.Views.Form.WirelessBroadband;
using CustomerMobile.Droid.Views.Onboarding;
using CustomerMobile.Droid.Views.Settings.ManageBankDetails;
using Java.Lang;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;

namespace CustomerMobile.Droid.Adapters
{
    /// <summary>
    /// The only state of its own is the host activity. Row data lives in the base adapter's items
    /// source, which is the flattened list built in SetItemsSource. Every position below therefore
    /// counts header and footer rows as well as section items.
    /// </summary>
    public class FormRecyclerViewAdapter : MvxRecyclerAdapter
    {
        /// <summary>
        /// Each constant is a layout resource id. It is used directly as the RecyclerView view type
        /// and is also the resource that OnCreateViewHolder inflates, so no separate mapping from
        /// view type to layout exists.
        /// </summary>
        const int _sectionTextSubTextLineItemLayout = Resource.Layout.FormTextSubTextLineItemLayout;
        const int _formButtonLayout = Resource.Layout.FormButtonLayout;

        /// <summary>
        /// Pairs with the final switch layout on the next line. GetItemViewType chooses between the
        /// two by looking at the following row. OnCreateViewHolder builds the same holder for both,
        /// so they differ only in the inflated layout.
        /// </summary>
        const int _sectionSwitchLineItemLayout = Resource.Layout.FormSwitchLineItemLayout;
        const int _sectionFinalSwitchLineItemLayout = Resource.Layout.FormFinalSwitchLineItemLayout;

        const int _sectionButtonLineItemLayout = Resource.Layout.FormButtonLineItemLayout;
        const int _radioButtonLayout = Resource.Layout.RadioButtonFormItemLayout;
        const int _sectionHeaderLayout = Resource.Layout.FormSectionHeaderLayout;
        const int _sectionFooterLayout = Resource.Layout.FormSectionFooterLayout;

        /// <summary>
        /// Pairs with the final line item layout on the next line. GetItemViewType chooses between
        /// them by checking whether the next row is also a line item. Both get a
        /// FormLineItemViewHolder.
        /// </summary>
        const int _sectionLineItemLayout = Resource.Layout.FormLineItemLayout;
        const int _sectionFinalLineItemLayout = Resource.Layout.FormFinalLineItemLayout;
        const int _sectionActionLineItemLayout = Resource.Layout.FormActionLineItemLayout;
        const int _manageCreditCardItemLayout = Resource.Layout.ManageCreditCardItemLayout;
        const int _directDebitCreditCardLayout = Resource.Layout.direct_debit_choose_credit_card_item_layout;
        const int _sectionAmountEntryLayout = Resource.Layout.FormAmountEntryLayout;

        /// <summary>
        /// Plan rows and the current plan row each have their own layout. The radio button layout
        /// is chosen for plan view models and the current plan layout for the current plan line
        /// item view model.
        /// </summary>
        const int _internetChangePlanRadioButtonLineItemLayout = Resource.Layout.InternetChangePlanRadioButtonLineItemLayout;
        const int _internetChangePlanCurrentPlanItemLayout = Resource.Layout.InternetChangePlanCurrentPlanItemLayout;

        const int _wirelessBroadbandChangePlanRadioButtonLineItemLayout = Resource.Layout.WirelessBroadbandChangePlanRadioButtonLineItemLayout;
        const int _wirelessBroadbandChangePlanCurrentPlanItemLayout = Resource.Layout.WirelessBroadbandChangePlanCurrentPlanItemLayout;


        const int _feedbackTextItemLayout = Resource.Layout.FormFeedbackTextViewLayout;
        const int _feedbackInputItenLayout = Resource.Layout.FormFeedbackInputViewLayout;
        const int _bankAccountEntryLayout = Resource.Layout.FormBankAccountEntryLayout;
        const int _floatingPlaceholderTextFieldLayout = Resource.Layout.FormFloatingPlaceholderTextFieldLayout;
        const int _floatingPlaceholderAmountEntryLayout = Resource.Layout.FormFloatingPlaceholderAmountEntryLayout;
        const int _checkboxLabelLayout = Resource.Layout.FormCheckboxLabelLayout;
        /// <summary>
        /// This is not a layout resource id. OnCreateViewHolder compares against this value to skip
        /// inflation and build the payment options container in code.
        /// </summary>
        const int _formPaymentOptionsLayout = 1;
        /// <summary>
        /// The first-item variant is returned for planned maintenance rows at positions 0 and 1 of
        /// the flattened list, and the plain variant for later rows. Both are served by
        /// PlannedMaintenanceItemViewHolder.
        /// </summary>
        const int _plannedMaintenanceItemLayout = Resource.Layout.PlannedMaintenanceItemLayout;
        const int _plannedMaintenanceFirstItemLayout = Resource.Layout.PlannedMaintenanceFirstItemLayout;
        /// <summary>
        /// The bottom-margin variant is returned only when a fault detail row is the last row of
        /// the whole list. Both variants use FaultDetailViewHolder.
        /// </summary>
        const int _faultDetailLayout = Resource.Layout.FaultDetailLayout;
        const int _faultDetailBottomMarginLayout = Resource.Layout.FaultDetailBottomMarginLayout;
        const int _trackYourOrderItemLayout = Resource.Layout.TrackYourOrderItemLayout;
        const int _trackYourOrderHeaderLayout = Resource.Layout.TrackYourOrderHeaderLayout;
        const int _trackYourOrderFooterLayout = Resource.Layout.TrackYourOrderFooterLayout;
        const int _trackYourOrderProductItemLayout = Resource.Layout.TrackYourOrderProductItemLayout;
        const int _maintenanceNotificationsItemLayout = Resource.Layout.MaintenanceNotificationsItemLayout;
        const int _wirelessBroadbandActiveTopUpLayout = Resource.Layout.WirelessBroadbandActiveTopUpLayout;
        const int _wirelessBroadbandUsedTopUpLayout = Resource.Layout.WirelessBroadbandUsedTopUpLayout;
        const int _wirelessBroadbandEmptyTopUpLayout = Resource.Layout.WirelessBroadbandEmptyTopUpLayout;
        const int _managePlanHeaderLayout = Resource.Layout.ManagePlanHeaderLayout;
        const int _managePlanSummaryLayout = Resource.Layout.ManagePlanSummaryLayout;
        const int _managePlanMobileDataLayout = Resource.Layout.ManagePlanMobileDataLayout;
        const int _managePlanUnlimitedLayout = Resource.Layout.ManagePlanUnlimitedLayout;
        const int _managePlanMinutesLayout = Resource.Layout.ManagePlanMobileMinutesLayout;
        const int _roamingSummaryLayout = Resource.Layout.RoamingSummaryLayout;
        const int _casualUsageLayout = Resource.Layout.CasualUsageLayout;
        const int _roamingPackDataLayout = Resource.Layout.RoamingPackDataLayout;
        const int _roamingPackMinutesLayout = Resource.Layout.RoamingPackMinutesLayout;
        const int _roamingPackTextsLayout = Resource.Layout.RoamingPackTextsLayout;

        const int _managePlanFooterLayout = Resource.Layout.ManagePlanFooterLayout;

        /// <summary>
        /// The auto allowance header, data and roaming layouts each map one-to-one to their own
        /// view model type and holder.
        /// </summary>
        const int _autoAllowanceHeaderLayout = Resource.Layout.AutoAllowanceHeaderLayout;
        const int _autoAllowanceDataLayout = Resource.Layout.AutoAllowanceDataLayout;
        const int _autoAllowanceRoamingLayout = Resource.Layout.AutoAllowanceRoamingLayout;

        /// <summary>
        /// The add-on constants map mobile plan add-on view models to their rows. Each is matched
        /// in GetItemViewType by view model type and in OnCreateViewHolder by the returned id.
        /// </summary>
        const int _mobilePlanAddonItemLayout = Resource.Layout.FormMobilePlanAddonsItemLayout;
        const int _mobilePlanAddonsDataOptionItemLayout = Resource.Layout.MobilePlanAddonsDataRadioButtonLineItemLayout;
        const int _mobilePlanAddonsSpeedBoostOptionItemLayout = Resource.Layout.MobilePlanAddonsSpeedBoostItemLayout;
        const int _mobilePlanAddonsVoiceItemLayout = Resource.Layout.MobilePlanAddonsVoiceItemLayout;
        const int _mobilePlanAddonsRoamingOptionItemLayout = Resource.Layout.MobilePlanAddonsRoamingOptionsItemLayout;
        const int _mobilePlanAddonsHotspotOptionItemLayout = Resource.Layout.MobilePlanAddonsRoamingOptionsItemLayout;
        const int _mobilePlanAddonsPackItemLayout = Resource.Layout.BaseAddonPackItemLayout;
        const int _mobilePlanAddonsPackHeaderLayout = Resource.Layout.ManagePlanAddonPackHeaderLayout;
        const int _mobilePlanAddonsRoamingPackLayout = Resource.Layout.ManagePlanAddonRoamingPackLayout;
        const int _mobilePlanAddonsHotspotPackLayout = Resource.Layout.ManagePlanAddonHotspotPackLayout;
        const int _mobilePlanAddonSummaryFooterLayout = Resource.Layout.MobilePlanAddonSummaryFooterLayout;

        const int _changePlanSummaryLayout = Resource.Layout.ChangePlanSummaryLayout;
        const int _changePlanViewOptionLayout = Resource.Layout.ChangePlanViewOptionLayout;
        const int _mobilePlanBuyAddonFooterLayout = Resource.Layout.ManagePlanBuyAddonFooterLayout;

        /// <summary>
        /// This activity is passed to every view holder this adapter creates. It is kept for the
        /// adapter's lifetime.
        /// </summary>
        Activity _activity;

        /// <summary>
        /// The activity must be an MvxActivity whose BindingContext is an
        /// IMvxAndroidBindingContext. Otherwise one of the casts throws InvalidCastException before
        /// the adapter exists. The base adapter takes that binding context, and its
        /// LayoutInflaterHolder is reused for each row's binding context.
        /// </summary>
        public FormRecyclerViewAdapter(Activity activity) : base((IMvxAndroidBindingContext)((MvxActivity)activity).BindingContext)
        {
            _activity = activity;
        }

        /// <summary>
        /// Called by RecyclerView with a value GetItemViewType returned. The layout is inflated
        /// from that value, the holder type is picked from it, and the holder gets the activity,
        /// the view and a new binding context.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Inflates with attachToRoot false, because RecyclerView adds the row view to the
            // parent itself. For the payment options sentinel, which is not a resource id, no
            // inflation happens and view stays null until that branch builds its own root.
            View view = viewType != _formPaymentOptionsLayout ? LayoutInflater.From(parent.Context).Inflate(viewType, parent, false) : null;
            // Each holder gets its own binding context built on the parent's context. It shares
            // the adapter's layout inflater holder, so bindings in one row are kept apart from
            // those in other rows.
            var bindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);
            MvxRecyclerViewHolder viewHolder;

            // The branches are tested in order and the first match wins. A view type that matches
            // none falls through to the exception at the end.
            if (viewType == _sectionHeaderLayout)
            {
                // The header holder is bound to the FormSectionViewModel itself, because
                // SetItemsSource puts the section object in the list as its own header row.
                viewHolder = new FormSectionHeaderViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _radioButtonLayout)
            {
                viewHolder = new FormRadioButtonLineItemViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _sectionButtonLineItemLayout)
            {
                viewHolder = new FormButtonLineItemViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _sectionTextSubTextLineItemLayout)
            {
                viewHolder = new FormTextSubTextLineItemViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _sectionLineItemLayout || viewType == _sectionFinalLineItemLayout)
            {
                // The line item and final line item layouts share one holder class, so any visual
                // difference between them comes only from the two layout files.
                viewHolder = new FormLineItemViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _sectionActionLineItemLayout)
            {
                viewHolder = new FormActionLineItemViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _manageCreditCardItemLayout)
            {
                viewHolder = new ManageCreditCardItemLayout(_activity, view, bindingContext);
            }
            else if (viewType == _sectionSwitchLineItemLayout || viewType == _sectionFinalSwitchLineItemLayout)
            {
                // The switch and final switch layouts share one holder class, and the last switch
                // in a group gets the final layout file.
                viewHolder = new FormSwitchLineItemViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _sectionAmountEntryLayout)
            {
                viewHolder = new FormAmountEntryViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _internetChangePlanRadioButtonLineItemLayout)
            {
                viewHolder = new FormInternetChangePlanRadioButtonLineItemViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _mobilePlanAddonsDataOptionItemLayout)
            {
                viewHolder = new FormMobilePlanAddonsDataOptionItemViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _mobilePlanAddonsRoamingOptionItemLayout)
            {
                viewHolder = new FormMobilePlanAddonsRoamingOptionItemViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _changePlanViewOptionLayout)
            {
                viewHolder = new ChangePlanViewOptionViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _mobilePlanAddonsHotspotOptionItemLayout)
            {
                viewHolder = new FormMobilePlanAddonsHotspotOptionItemViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _wirelessBroadbandChangePlanRadioButtonLineItemLayout)
            {
                viewHolder = new FormWirelessBroadbandChangePlanRadioButtonLineItemViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _feedbackTextItemLayout)
            {
                viewHolder = new FormFeedbackTextViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _feedbackInputItenLayout)
            {
                viewHolder = new FormFeedbackInputViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _internetChangePlanCurrentPlanItemLayout)
            {
                viewHolder = new FormInternetChangePlanCurrentPlanItemViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _wirelessBroadbandChangePlanCurrentPlanItemLayout)
            {
                viewHolder = new FormWirelessBroadbandChangePlanCurrentPlanItemViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _sectionFooterLayout)
            {
                viewHolder = new FormSectionFooterViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _bankAccountEntryLayout)
            {
                viewHolder = new FormBankAccountEntryViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _floatingPlaceholderTextFieldLayout)
            {
                viewHolder = new FormFloatingPlaceholderTextFieldViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _floatingPlaceholderAmountEntryLayout)
            {
                viewHolder = new FormFloatingPlaceholderAmountEntryViewHolder(_activity, view, bindingContext);
            }
            else if(viewType == _checkboxLabelLayout)
            {
                viewHolder = new FormCheckboxLabelViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _formPaymentOptionsLayout)
            {
                var layout = new LinearLayout(parent.Context) { Orientation = Orientation.Vertical };
                layout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
                viewHolder = new FormPaymentOptionsViewHolder(_activity, layout, bindingContext);
            }
            else if (viewType == _formButtonLayout)
            {
                viewHolder = new FormButtonViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _plannedMaintenanceItemLayout || viewType == _plannedMaintenanceFirstItemLayout)
            {
                // Planned maintenance rows use one holder whether they got the first-item layout
                // or the plain one.
                viewHolder = new PlannedMaintenanceItemViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _faultDetailLayout || viewType == _faultDetailBottomMarginLayout)
            {
                // Fault detail rows use one holder whether they got the bottom-margin layout or
                // the plain one.
                viewHolder = new FaultDetailViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _trackYourOrderItemLayout)
            {
                viewHolder = new TrackYourOrderItemViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _trackYourOrderHeaderLayout)
            {
                viewHolder = new TrackYourOrderHeaderViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _trackYourOrderFooterLayout)
            {
                viewHolder = new TrackYourOrderFooterViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _trackYourOrderProductItemLayout)
            {
                viewHolder = new TrackYourOrderProductItemViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _maintenanceNotificationsItemLayout)
            {
                viewHolder = new MaintenanceNotificationsItemViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _wirelessBroadbandActiveTopUpLayout )
            {
                viewHolder = new WirelessBroadbandActiveTopUpViewHolder(_activity,view,bindingContext);
            }
            else if (viewType == _wirelessBroadbandUsedTopUpLayout)
            {
                viewHolder = new WirelessBroadbandUsedTopUpViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _wirelessBroadbandEmptyTopUpLayout)
            {
                viewHolder = new WirelessBroadbandEmptyTopUpViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _managePlanHeaderLayout)
            {
                viewHolder = new ManagePlanHeaderViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _managePlanSummaryLayout)
            {
                viewHolder = new ManagePlanSummaryViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _managePlanMobileDataLayout)
            {
                viewHolder = new ManagePlanMobileDataViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _managePlanUnlimitedLayout)
            {
                viewHolder = new ManagePlanUnlimitedViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _managePlanMinutesLayout)
            {
                viewHolder = new ManagePlanMobileMinutesViewHolder(_activity, view, bindingContext);
            }

            else if (viewType == _roamingSummaryLayout)
            {
                viewHolder = new RoamingSummaryViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _casualUsageLayout)
            {
                viewHolder = new ManagePlanCasualUsageViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _roamingPackDataLayout)
            {
                viewHolder = new MobileRoamingPackDataViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _roamingPackMinutesLayout)
            {
                viewHolder = new MobileRoamingPackMinutesViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _roamingPackTextsLayout)
            {
                viewHolder = new MobileRoamingPackTextsViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _managePlanFooterLayout)
            {
                viewHolder = new ManagePlanFooterViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _autoAllowanceHeaderLayout)
            {
                viewHolder = new ManagePlanAutoAllowanceHeaderViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _autoAllowanceDataLayout)
            {
                viewHolder = new ManagePlanAutoAllowanceDataViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _autoAllowanceRoamingLayout)
            {
                viewHolder = new ManagePlanAutoAllowanceRoamingViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _mobilePlanAddonItemLayout)
            {
                viewHolder = new MobilePlanAddonsItemViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _mobilePlanAddonsPackItemLayout)
            {
                viewHolder = new ManagePlanAddonDataPackViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _mobilePlanAddonsPackHeaderLayout)
            {
                viewHolder = new ManagePlanAddonPackHeaderViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _mobilePlanAddonsRoamingPackLayout)
            {
                viewHolder = new ManagePlanAddonRoamingPackViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _mobilePlanAddonsVoiceItemLayout)
            {
                viewHolder = new MobilePlanAddonsVoiceOptionItemViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _mobilePlanAddonsSpeedBoostOptionItemLayout)
            {
                viewHolder = new MobilePlanAddonsSpeedBoostOptionItemViewHolder(_activity,view,bindingContext);
            }
            else if (viewType == _mobilePlanAddonsHotspotPackLayout)
            {
                viewHolder = new ManagePlanAddonHotspotPackViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _changePlanSummaryLayout)
            {
                viewHolder = new ChangePlanSummaryViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _mobilePlanBuyAddonFooterLayout)
            {
                viewHolder = new ManagePlanBuyAddonSummaryFooterViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _directDebitCreditCardLayout)
            {
                viewHolder = new ChooseCreditCardRadioViewHolder(_activity, view, bindingContext);
            }
            else
            {
                // Reached when a view type has no branch. That happens if GetItemViewType returns
                // an id this method does not list, and the message carries the numeric id.
                throw new System.ArgumentException("Unknown ViewHolder for resource id " + viewType);
            }

            return viewHolder;
        }

        /// <summary>
        /// Maps the row at a position of the flattened list to a layout id. Most rows depend only
        /// on their view model type, but line items, switches, planned maintenance and fault
        /// details also depend on their position or on the next row.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            int result;
            // GetItem reads from the flattened items source set in SetItemsSource. Neighbouring
            // rows can therefore be a header or footer from the same or the next section.
            var item = GetItem(position);

            // Type tests run top to bottom and the first one that matches decides. A view model
            // that passes two of these tests, for example through inheritance, gets the layout of
            // the earlier test, so reordering branches can change which layout a row receives.
            if (item is FormFooterViewModel)
                result = _sectionFooterLayout;
            else if (item is FormSectionViewModel)
                result = _sectionHeaderLayout;
            else if (item is InternetPlanViewModel)
            {
                result = _internetChangePlanRadioButtonLineItemLayout;
            }
            else if (item is MobilePlanAddonsDataOptionItemViewModel)
            {
                result = _mobilePlanAddonsDataOptionItemLayout;
            }
            else if (item is MobilePlanAddonsSpeedBoostOptionItemViewModel)
            {
                result = _mobilePlanAddonsSpeedBoostOptionItemLayout;
            }
            else if (item is MobilePlanAddonsVoiceOptionItemViewModel)
            {
                result = _mobilePlanAddonsVoiceItemLayout;
            }
            else if (item is MobilePlanAddonsRoamingOptionItemViewModel)
            {
                result = _mobilePlanAddonsRoamingOptionItemLayout;
            }
            else if (item is MobilePlanAddonsHotspotOptionItemViewModel)
            {
                result = _mobilePlanAddonsHotspotOptionItemLayout;
            }
            else if (item is WirelessBroadbandPlanViewModel)
            {
                result = _wirelessBroadbandChangePlanRadioButtonLineItemLayout;
            }
            else if (item is ChooseCreditCardRadioViewModel)
            {
                result = _directDebitCreditCardLayout;
            }
            else if (item is FormRadioButtonLineItemViewModel)
            {
                result = _radioButtonLayout;
            }
            else if (item is FormLineItemViewModel)
            {
                // This checks that a next row exists. With 5 rows, position 3 gives 4 >= 4, so row
                // 4 is inspected. Position 4 gives 4 >= 5, which is false, so the else branch is
                // taken.
                if (ItemCount - 1 >= position + 1)
                {
                    bool isFinalItem;
                    var nextItem = GetItem(position + 1);
                    // A line item counts as final when the following row is null or of any type
                    // other than FormLineItemViewModel, such as a footer row or the next section's
                    // header. With [header, line, line, footer], the line at 1 is not final and
                    // the line at 2 is final.
                    isFinalItem = nextItem == null || !(nextItem is FormLineItemViewModel);
                    result = isFinalItem ? _sectionFinalLineItemLayout : _sectionLineItemLayout;
                }
                else
                {
                    // This is the path when the line item is the last row of the whole list, where
                    // no next row can be inspected. It returns the non-final layout.
                    result = _sectionLineItemLayout;
                }
            }
            else if (item is ManageCreditCardItemViewModel)
                result = _manageCreditCardItemLayout;
            else if (item is FormActionLineItemViewModel)
                result = _sectionActionLineItemLayout;
            else if (item is FormButtonLineItemViewModel)
                result = _sectionButtonLineItemLayout;
            else if (item is FormTextSubTextLineItemViewModel)
                result = _sectionTextSubTextLineItemLayout;
            else if (item is FormSwitchLineItemViewModel)
            {
                // The next row is read only when one exists. The as cast yields null when the next
                // row is not a switch, so a null nextItem below means either the end of the list
                // or a non-switch neighbour.
                FormSwitchLineItemViewModel nextItem = position + 1 < ItemCount ? GetItem(position + 1) as FormSwitchLineItemViewModel : null;
                // Only an indented switch right after this one makes this row non-final. The end
                // of the list, a non-indented next switch and a non-switch next row all give the
                // final layout. For [switch A, switch B indented, switch C not indented, footer],
                // A is non-final, while B and C are final.
                if (position + 1 >= ItemCount)
                {
                    result = _sectionFinalSwitchLineItemLayout;
                }
                else if (nextItem != null && !nextItem.IsIndented)
                {
                    result = _sectionFinalSwitchLineItemLayout;
                }
                else if (nextItem != null)
                {
                    result = _sectionSwitchLineItemLayout;
                }
                else
                {
                    result = _sectionFinalSwitchLineItemLayout;
                }
            }
            else if (item is FormAmountEntryViewModel)
                result = _sectionAmountEntryLayout;
            else if (item is FormCurrentInternetPlanLineItemViewModel)
            {
                result = _internetChangePlanCurrentPlanItemLayout;
            }
            else if (item is FormCurrentWirelessBroadbandPlanItemViewModel)
            {
                result = _wirelessBroadbandChangePlanCurrentPlanItemLayout;
            }
            else if (item is FormFeedbackTextViewModel)
            {
                result = _feedbackTextItemLayout;
            }
            else if (item is FormFeedbackInputViewModel)
            {
                result = _feedbackInputItenLayout;
            }
            else if (item is FormBankAccountEntryViewModel)
            {
                result = _bankAccountEntryLayout;
            }
            else if (item is FormFloatingPlaceholderTextFieldViewModel)
            {
                result = _floatingPlaceholderTextFieldLayout;
            }
            else if (item is FormFloatingPlaceholderAmountEntryViewModel)
            {
                result = _floatingPlaceholderAmountEntryLayout;
            }
            else if (item is FormCheckboxLabelViewModel)
            {
                result = _checkboxLabelLayout;
            }
            else if (item is FormPaymentOptionsViewModel)
            {
                result = _formPaymentOptionsLayout;
            }
            else if (item is FormButtonViewModel)
            {
                result = _formButtonLayout;
            }
            else if (item is ManagePlanAddonDataPackViewModel)
            {
                result = _mobilePlanAddonsPackItemLayout;
            }
            else if (item is PlannedMaintenanceItemViewModel)
            {
                // Positions 0 and 1 of the flattened list get the first-item layout, whatever row
                // precedes them. Every planned maintenance row from position 2 on gets the plain
                // layout.
                if (position < 2)
                {
                    result = _plannedMaintenanceFirstItemLayout;
                }
                else
                {
                    result = _plannedMaintenanceItemLayout;
                }
            }
            else if (item is FaultDetailViewModel)
            {
                // Compares against the last index of the whole list. With 4 rows, only position 3
                // gets the bottom-margin layout, and a fault detail row followed by any other row
                // keeps the plain one.
                if (position < ItemCount - 1)
                {
                    result = _faultDetailLayout;
                }
                else
                {
                    result = _faultDetailBottomMarginLayout;
                }
            }
            else if (item is TrackYourOrderItemViewModel)
            {
                result = _trackYourOrderItemLayout;
            }
            else if (item is TrackYourOrderHeaderViewModel)
            {
                result = _trackYourOrderHeaderLayout;
            }
            else if (item is TrackYourOrderFooterViewModel)
            {
                result = _trackYourOrderFooterLayout;
            }
            else if (item is TrackYourOrderProductItemViewModel)
            {
                result = _trackYourOrderProductItemLayout;
            }
            else if (item is MaintenanceNotificationsItemViewModel)
            {
                result = _maintenanceNotificationsItemLayout;
            }
            else if (item is WirelessBroadbandActiveTopUpItemViewModel)
            {
                result = _wirelessBroadbandActiveTopUpLayout;
            }
            else if (item is WirelessBroadbandUsedTopUpItemViewModel)
            {
                result = _wirelessBroadbandUsedTopUpLayout;
            }
            else if (item is WirelessBroadbandEmptyTopUpViewModel)
            {
                result = _wirelessBroadbandEmptyTopUpLayout;
            }
            else if (item is ManagePlanHeaderViewModel)
            {
                result = _managePlanHeaderLayout;
            }
            else if (item is ManagePlanSummaryViewModel)
            {
                result = _managePlanSummaryLayout;
            }
            else if (item is ManagePlanMobileDataViewModel)
            {
                result = _managePlanMobileDataLayout;
            }
            else if (item is ManagePlanUnlimitedViewModel)
            {
                result = _managePlanUnlimitedLayout;
            }
            else if (item is ManagePlanMobileMinutesViewModel)
            {
                result = _managePlanMinutesLayout;
            }
            else if (item is RoamingSummaryViewModel)
            {
                result = _roamingSummaryLayout;
            }
            else if (item is ManagePlanCasualUsageViewModel)
            {
                result = _casualUsageLayout;
            }
            else if (item is MobileRoamingPackDataViewModel)
            {
                result = _roamingPackDataLayout;
            }
            else if (item is MobileRoamingPackMinutesViewModel)
            {
                result = _roamingPackMinutesLayout;
            }
            else if (item is MobileRoamingPackTextsViewModel)
            {
                result = _roamingPackTextsLayout;
            }
            else if (item is ManagePlanFooterViewModel)
            {
                result = _managePlanFooterLayout;
            }
            else if (item is ManagePlanAutoAllowanceHeaderViewModel)
            {
                result = _autoAllowanceHeaderLayout;
            }
            else if (item is ManagePlanAutoAllowanceDataViewModel)
            {
                result = _autoAllowanceDataLayout;
            }
            else if (item is ManagePlanAutoAllowanceRoamingViewModel)
            {
                result = _autoAllowanceRoamingLayout;
            }
            else if (item is MobilePlanAddonsItemViewModel)
            {
                result = _mobilePlanAddonItemLayout;
            }
            else if (item is ManagePlanAddonPackHeaderViewModel)
            {
                result = _mobilePlanAddonsPackHeaderLayout;
            }
            else if (item is ManagePlanAddonRoamingPackViewModel)
            {
                result = _mobilePlanAddonsRoamingPackLayout;
            }
            else if (item is ManagePlanAddonHotspotPackViewModel)
            {
                result = _mobilePlanAddonsHotspotPackLayout;
            }
            else if (item is ChangePlanSummaryViewModel)
            {
                result = _changePlanSummaryLayout;
            }
            else if (item is ChangePlanViewOptionViewModel)
            {
                result = _changePlanViewOptionLayout;
            }
            else if (item is ManagePlanBuyAddonSummaryFooterViewModel)
            {
                result = _mobilePlanBuyAddonFooterLayout;
            }
            else
            {
                // Any row type not listed ends here. A null row fails every is test and also
                // reaches this line, where calling GetType on it throws NullReferenceException
                // instead.
                throw new System.ArgumentException("Unknown layout of type " + item.GetType().Name);
            }
            return result;
        }

        /// <summary>
        /// Replaces the items source with a flattened copy, so RecyclerView positions index the
        /// expanded rows and not the sections. Each section adds its optional header row, then its
        /// items in order, then its optional footer row.
        /// </summary>
        protected override void SetItemsSource(IEnumerable value)
        {
            // A new list is built on every call, so later changes to the passed collection are not
            // reflected until the items source is set again.
            var expandedList = new List<object>();
            // A null source leaves expandedList empty, so the base adapter receives an empty list
            // and shows no rows instead of null.
            if (value != null)
            {
                foreach (var item in value)
                {
                    // Only FormSectionViewModel entries are expanded. An entry of any other type
                    // in the source is skipped and never becomes a row.
                    if (item is FormSectionViewModel)
                    {
                        var formSectionViewModel = item as FormSectionViewModel;
                        // The section object itself serves as the header row, and GetItemViewType
                        // maps it to the header layout. A header text that is null, empty or only
                        // whitespace adds no header row.
                        if (!string.IsNullOrWhiteSpace(formSectionViewModel.HeaderText))
                            expandedList.Add(item);
                        // Items are added as they are, one level deep. A section inside Items is
                        // not expanded further and becomes a single row with the header layout. A
                        // null Items list adds no rows but still allows the footer.
                        if (formSectionViewModel.Items != null)
                            expandedList.AddRange(formSectionViewModel.Items);
                        // This check uses IsNullOrEmpty, not the whitespace check used for the
                        // header, so a footer text of only spaces still adds a footer row. For a
                        // section with header text, three items and no footer text, four rows are
                        // added.
                        if (!string.IsNullOrEmpty(formSectionViewModel.FooterText))
                            expandedList.Add(new FormFooterViewModel(formSectionViewModel.FooterText));
                    }
                }
            }
            // The base adapter stores and notifies on the flattened list. GetItem, ItemCount and
            // every position check above therefore work on the expanded rows.
            base.SetItemsSource(expandedList);
        }
    }
}
