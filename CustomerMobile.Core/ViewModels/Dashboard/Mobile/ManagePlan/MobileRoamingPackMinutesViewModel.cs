/*
 * Holds a roaming minutes item with a localized title and, separately for inbound and outbound
 * minutes, the used-text headline and the product breakdown rows. Each property raises a change
 * notification when it is set, so the view updates as SetData fills them.
 */
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Form;
using System.Collections.Generic;
using System.Linq;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    public class MobileRoamingPackMinutesViewModel : FormSectionItemViewModel
    {
        #region View
        protected ILocalizableStringsService _localizableStringsService;
        string _title;
        string _inboundUsedTitle;
        string _outboundUsedTitle;
        List<ProductBreakdownItem> _inboundItemList;
        List<ProductBreakdownItem> _outboundItemList;
        public string Title { get => _title; set { _title = value; RaisePropertyChanged(() => Title); } }
        public string InboundUsedTitle { get => _inboundUsedTitle; set { _inboundUsedTitle = value; RaisePropertyChanged(() => InboundUsedTitle); } }
        public string OutboundUsedTitle { get => _outboundUsedTitle; set { _outboundUsedTitle = value; RaisePropertyChanged(() => OutboundUsedTitle); } }
        public List<ProductBreakdownItem> InboundItemList { get => _inboundItemList; set { _inboundItemList = value; RaisePropertyChanged(() => InboundItemList); } }
        public List<ProductBreakdownItem> OutboundItemList { get => _outboundItemList; set { _outboundItemList = value; RaisePropertyChanged(() => OutboundItemList); } }
        #endregion

        #region LifeCycle
        public MobileRoamingPackMinutesViewModel(ILocalizableStringsService localizableStringsService)
        {
            _localizableStringsService = localizableStringsService;
        }

        /// <summary>
        /// Both arguments and their ProductBreakdownList must be non-null. ToList copies each
        /// breakdown into a new List, so the list itself is separate from the response, though its
        /// items are shared.
        /// </summary>
        public void SetData(ManagePlanData inboundMinutesData, ManagePlanData outboundMinutesData)
        {
            Title = _localizableStringsService.GetStringForKey("MinutesKeyText");

            InboundUsedTitle = inboundMinutesData.UsedText;
            InboundItemList = inboundMinutesData.ProductBreakdownList.ToList();

            OutboundUsedTitle = outboundMinutesData.UsedText;
            OutboundItemList = outboundMinutesData.ProductBreakdownList.ToList();
        }
        #endregion
    }
}
