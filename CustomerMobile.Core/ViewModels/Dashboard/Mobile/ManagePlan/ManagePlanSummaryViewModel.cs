/*
 * Backs the plan summary card of the manage-plan screen. SetData must run first. It keeps the plan
 * detail and the service and consumer ids, starts the card closed, copies the plan's refresh date,
 * name, price, data, calls and text into bindable strings, and sets localized titles.
 * ExpandCellButtonCommand toggles the open state, and ChangePlanButtonCommand pushes the
 * change-plan screen with the stored ids.
 */
using System;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    public class ManagePlanSummaryViewModel : FormSectionItemViewModel
    {     
        private ILocalizableStringsService _localizableStringsService;
        /// <summary>
        /// The shown values are copied out of this object when SetData runs, so later changes to it
        /// are not reflected.
        /// </summary>
        private PlanDetail _planDetail;
        private readonly IMvxNavigationService _navigationService;
        /// <summary>
        /// SetData stores these ids, which are passed unchanged to the change-plan screen and stay
        /// null until SetData runs.
        /// </summary>
        private string _serviceId;
        private string _consumerId;
        private string _planTitle;
        private string _planRefreshDate;
        private string _planName;
        private string _planPrice;
        private string _planData;
        private string _planCalls;
        private string _planText;
        private string _planDetailsButtonTitle;
        /// <summary>
        /// Unlike the casual-usage section, toggling this flag changes no button label; only
        /// IsCellClosed itself is announced.
        /// </summary>
        private bool _isCellClosed;
        private string _changePlanButtonTitle;

        public string PlanTitle
        {
            get => _planTitle;
            set
            {
                _planTitle = value;
                RaisePropertyChanged(() => PlanTitle);
            }
        }

        public string PlanRefreshDate
        {
            get => _planRefreshDate;
            set
            {
                _planRefreshDate = value;
                RaisePropertyChanged(() => PlanRefreshDate);
            }
        }

        public string PlanName
        {
            get => _planName;
            set
            {
                _planName = value;
                RaisePropertyChanged(() => PlanName);
            }
        }

        public string PlanPrice
        {
            get => _planPrice;
            set
            {
                _planPrice = value;
                RaisePropertyChanged(() => PlanPrice);
            }
        }

        public string PlanData
        {
            get => _planData;
            set
            {
                _planData = value;
                RaisePropertyChanged(() => PlanData);
            }
        }

        public string PlanCalls
        {
            get => _planCalls;
            set
            {
                _planCalls = value;
                RaisePropertyChanged(() => PlanCalls);
            }
        }

        public string PlanText
        {
            get => _planText;
            set
            {
                _planText = value;
                RaisePropertyChanged(() => PlanText);
            }
        }

        public string PlanDetailsButtonTitle
        {
            get => _planDetailsButtonTitle;
            set
            {
                _planDetailsButtonTitle = value;
                RaisePropertyChanged(() => PlanDetailsButtonTitle);
            }
        }

        public bool IsCellClosed
        {
            get
            {
                return _isCellClosed;
            }
            set
            {
                _isCellClosed = value;
                RaisePropertyChanged(() => IsCellClosed);
            }
        }

        public string ChangePlanButtonTitle
        {
            get => _changePlanButtonTitle;
            set
            {
                _changePlanButtonTitle = value;
                RaisePropertyChanged(() => ChangePlanButtonTitle);
            }
        }

        /// <summary>
        /// Each read returns a new command, which flips the stored flag through the setter so the
        /// view is notified.
        /// </summary>
        public IMvxCommand ExpandCellButtonCommand => new MvxCommand(() =>
        {
            IsCellClosed = !_isCellClosed;
        });

        public IMvxCommand ChangePlanButtonCommand => new MvxCommand(() =>
        {
            // The parameter carries only the two ids; the plan detail is not passed to the
            // change-plan screen.
            var viewModelParam = new ChangePlanViewModelParameter()
            {
                ServiceId = this._serviceId,
                ConsumerId = this._consumerId
            };

            _navigationService.Navigate<ChangePlanViewModel, ChangePlanViewModelParameter>(viewModelParam, MvxBundleCreator.GetNavigationBundle(NavigationType.Push));
        });

        public ManagePlanSummaryViewModel(ILocalizableStringsService localizableStringsService, IMvxNavigationService navigationService)
        {
            _localizableStringsService = localizableStringsService;
            _navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
        }

        public void SetData(PlanDetail planDetail, string serviceId, string consumerId)
        {
            _planDetail = planDetail;
            _serviceId = serviceId;
            _consumerId = consumerId;

            // Each new plan starts closed, even if the card was opened for an earlier one.
            IsCellClosed = true;
            // Plan values are copied as given, with no formatting applied here.
            PlanRefreshDate = _planDetail.RefreshDate;
            PlanName = _planDetail.PlanName;
            PlanPrice = _planDetail.PlanPriceDetail;
            PlanData = _planDetail.Data;
            PlanCalls = _planDetail.Calls;
            PlanText = _planDetail.Text;

            PlanTitle = _localizableStringsService.GetStringForKey("SummaryPlanTitle");
            PlanDetailsButtonTitle = _localizableStringsService.GetStringForKey("SummaryPlanDetailsButton");
            // The change-plan button label comes from the InternetChangePlanTitle key.
            ChangePlanButtonTitle = _localizableStringsService.GetStringForKey("InternetChangePlanTitle");

        }
    }
}
