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
    public class FormRecyclerViewAdapter : MvxRecyclerAdapter
    {
        const int _sectionTextSubTextLineItemLayout = 2131427448;
        const int _formButtonLayout = 2131427432;

        const int _sectionSwitchLineItemLayout = 2131427447;
        const int _sectionFinalSwitchLineItemLayout = 2131427438;

        const int _sectionButtonLineItemLayout = 2131427433;
        const int _radioButtonLayout = 2131427543;
        const int _sectionHeaderLayout = 2131427446;
        const int _sectionFooterLayout = 2131427445;

        const int _sectionLineItemLayout = 2131427441;
        const int _sectionFinalLineItemLayout = 2131427437;
        const int _sectionActionLineItemLayout = 2131427428;
        const int _manageCreditCardItemLayout = 2131427461;
        const int _directDebitCreditCardLayout = 2131427418;
        const int _sectionAmountEntryLayout = 2131427429;

        const int _internetChangePlanRadioButtonLineItemLayout = 2131427453;
        const int _internetChangePlanCurrentPlanItemLayout = 2131427452;

        const int _wirelessBroadbandChangePlanRadioButtonLineItemLayout = 2131427579;
        const int _wirelessBroadbandChangePlanCurrentPlanItemLayout = 2131427578;


        const int _feedbackTextItemLayout = 2131427436;
        const int _feedbackInputItenLayout = 2131427435;
        const int _bankAccountEntryLayout = 2131427430;
        const int _floatingPlaceholderTextFieldLayout = 2131427440;
        const int _floatingPlaceholderAmountEntryLayout = 2131427439;
        const int _checkboxLabelLayout = 2131427434;
        const int _formPaymentOptionsLayout = 1;
        const int _plannedMaintenanceItemLayout = 2131427521;
        const int _plannedMaintenanceFirstItemLayout = 2131427520;
        const int _faultDetailLayout = 2131427427;
        const int _faultDetailBottomMarginLayout = 2131427426;
        const int _trackYourOrderItemLayout = 2131427567;
        const int _trackYourOrderHeaderLayout = 2131427566;
        const int _trackYourOrderFooterLayout = 2131427565;
        const int _trackYourOrderProductItemLayout = 2131427570;
        const int _maintenanceNotificationsItemLayout = 2131427460;
        const int _wirelessBroadbandActiveTopUpLayout = 2131427577;
        const int _wirelessBroadbandUsedTopUpLayout = 2131427582;
        const int _wirelessBroadbandEmptyTopUpLayout = 2131427580;
        const int _managePlanHeaderLayout = 2131427467;
        const int _managePlanSummaryLayout = 2131427470;
        const int _managePlanMobileDataLayout = 2131427468;
        const int _managePlanUnlimitedLayout = 2131427471;
        const int _managePlanMinutesLayout = 2131427469;
        const int _roamingSummaryLayout = 2131427548;
        const int _casualUsageLayout = 2131427387;
        const int _roamingPackDataLayout = 2131427545;
        const int _roamingPackMinutesLayout = 2131427546;
        const int _roamingPackTextsLayout = 2131427547;

        const int _managePlanFooterLayout = 2131427466;

        const int _autoAllowanceHeaderLayout = 2131427372;
        const int _autoAllowanceDataLayout = 2131427371;
        const int _autoAllowanceRoamingLayout = 2131427373;

        const int _mobilePlanAddonItemLayout = 2131427442;
        const int _mobilePlanAddonsDataOptionItemLayout = 2131427483;
        const int _mobilePlanAddonsSpeedBoostOptionItemLayout = 2131427485;
        const int _mobilePlanAddonsVoiceItemLayout = 2131427487;
        const int _mobilePlanAddonsRoamingOptionItemLayout = 2131427484;
        const int _mobilePlanAddonsHotspotOptionItemLayout = 2131427484;
        const int _mobilePlanAddonsPackItemLayout = 2131427376;
        const int _mobilePlanAddonsPackHeaderLayout = 2131427463;
        const int _mobilePlanAddonsRoamingPackLayout = 2131427464;
        const int _mobilePlanAddonsHotspotPackLayout = 2131427462;
        const int _mobilePlanAddonSummaryFooterLayout = 2131427486;

        const int _changePlanSummaryLayout = 2131427389;
        const int _changePlanViewOptionLayout = 2131427390;
        const int _mobilePlanBuyAddonFooterLayout = 2131427465;

        Activity _activity;

        public FormRecyclerViewAdapter(Activity activity) : base((IMvxAndroidBindingContext)((MvxActivity)activity).BindingContext)
        {
            _activity = activity;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view = viewType != _formPaymentOptionsLayout ? LayoutInflater.From(parent.Context).Inflate(viewType, parent, false) : null;
            var bindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);
            MvxRecyclerViewHolder viewHolder;

            if (viewType == _sectionHeaderLayout)
            {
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
                viewHolder = new PlannedMaintenanceItemViewHolder(_activity, view, bindingContext);
            }
            else if (viewType == _faultDetailLayout || viewType == _faultDetailBottomMarginLayout)
            {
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
                throw new System.ArgumentException("Unknown ViewHolder for resource id " + viewType);
            }

            return viewHolder;
        }

        public override int GetItemViewType(int position)
        {
            int result;
            var item = GetItem(position);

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
                if (ItemCount - 1 >= position + 1)
                {
                    bool isFinalItem;
                    var nextItem = GetItem(position + 1);
                    isFinalItem = nextItem == null || !(nextItem is FormLineItemViewModel);
                    result = isFinalItem ? _sectionFinalLineItemLayout : _sectionLineItemLayout;
                }
                else
                {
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
                FormSwitchLineItemViewModel nextItem = position + 1 < ItemCount ? GetItem(position + 1) as FormSwitchLineItemViewModel : null;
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
                throw new System.ArgumentException("Unknown layout of type " + item.GetType().Name);
            }
            return result;
        }

        protected override void SetItemsSource(IEnumerable value)
        {
            var expandedList = new List<object>();
            if (value != null)
            {
                foreach (var item in value)
                {
                    if (item is FormSectionViewModel)
                    {
                        var formSectionViewModel = item as FormSectionViewModel;
                        if (!string.IsNullOrWhiteSpace(formSectionViewModel.HeaderText))
                            expandedList.Add(item);
                        if (formSectionViewModel.Items != null)
                            expandedList.AddRange(formSectionViewModel.Items);
                        if (!string.IsNullOrEmpty(formSectionViewModel.FooterText))
                            expandedList.Add(new FormFooterViewModel(formSectionViewModel.FooterText));
                    }
                }
            }
            base.SetItemsSource(expandedList);
        }
    }
}
