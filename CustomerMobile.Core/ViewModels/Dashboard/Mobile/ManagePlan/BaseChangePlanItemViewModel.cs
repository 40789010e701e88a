/*
 * Holds the display text for one plan option in a change-plan list, bound to the view through
 * change notifications. Each property setter stores its value and raises a change event for that
 * property with no equality check, so assigning the same value still notifies. SetData fills every
 * property except PlanTitle from a ChangePlanDetail response, which leaves PlanTitle for callers
 * or derived classes to set.
 */
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.ViewModels.Form;
using System.Globalization;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    public class BaseChangePlanItemViewModel : FormSectionItemViewModel
    {
        private string _planTitle;
        private string _subTitle;
        private string _planName;
        private string _planPrice;
        private string _planPriceDescription;
        private string _planDescription;
        private string _planData;
        private string _planCalls;
        private string _planText;

        public string PlanTitle
        {
            get => _planTitle;
            set
            {
                _planTitle = value;
                RaisePropertyChanged(() => PlanTitle);
            }
        }

        public string SubTitle
        {
            get => _subTitle;
            set
            {
                _subTitle = value;
                RaisePropertyChanged(() => SubTitle);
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

        public string PlanPriceDescription
        {
            get => _planPriceDescription;
            set
            {
                _planPriceDescription = value;
                RaisePropertyChanged(() => PlanPriceDescription);
            }
        }

        public string PlanDescription
        {
            get => _planDescription;
            set
            {
                _planDescription = value;
                RaisePropertyChanged(() => PlanDescription);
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

        /// <summary>
        /// Every property stays null until SetData runs or a caller assigns it.
        /// </summary>
        public BaseChangePlanItemViewModel()
        {

        }

        /// <summary>
        /// Virtual so a derived item can add its own fields after calling this. The detail must be
        /// non-null because each line reads a member from it.
        /// </summary>
        public virtual void SetData(ChangePlanDetail changePlanDetail)
        {
            PlanName = changePlanDetail.PlanName;
            // The en-NZ culture fixes number formatting whatever the device locale, and the dollar
            // sign is added literally. A Price of 29.5 becomes "$29.5", because "{0}" applies no
            // decimal-place format.
            PlanPrice = string.Format(new CultureInfo("en-NZ"), "${0}", changePlanDetail.Price);
            PlanData = changePlanDetail.Data;
            // The response's Mins value feeds the PlanCalls property.
            PlanCalls = changePlanDetail.Mins;
            PlanText = changePlanDetail.Text;
            PlanPriceDescription = changePlanDetail.PriceDescription;
            PlanDescription = changePlanDetail.PlanDescription;
            SubTitle = changePlanDetail.SubTitle;
        }
    }
}
