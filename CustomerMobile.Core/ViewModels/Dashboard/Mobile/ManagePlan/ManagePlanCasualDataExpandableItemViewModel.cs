/*
 * Holds the title, description and get-more text of one CasualRow as bindable strings for a form
 * row. SetData copies them in, and each assignment raises its own change notification.
 */
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Mobile;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.ViewModels.General;
using MvvmCross.Navigation;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    public class ManagePlanCasualDataExpandableItemViewModel : FormSectionItemViewModel
    {
        string _casualUsageExpandableTitle;
        public string CasualUsageExpandableTitle
        {
            get => _casualUsageExpandableTitle;
            set
            {
                _casualUsageExpandableTitle = value;
                RaisePropertyChanged(() => CasualUsageExpandableTitle);
            }
        }

        string _casualUsageExpandableDescription;
        public string CasualUsageExpandableDescription
        {
            get => _casualUsageExpandableDescription;
            set
            {
                _casualUsageExpandableDescription = value;
                RaisePropertyChanged(() => CasualUsageExpandableDescription);
            }
        }

        string _casualUsageExpandableGetMoreText;
        public string CasualUsageExpandableGetMoreText
        {
            get => _casualUsageExpandableGetMoreText;
            set
            {
                _casualUsageExpandableGetMoreText = value;
                RaisePropertyChanged(() => CasualUsageExpandableGetMoreText);
            }
        }

        /// <summary>
        /// The parameterless constructor takes no services, so the row has no behaviour beyond
        /// holding its three texts.
        /// </summary>
        public ManagePlanCasualDataExpandableItemViewModel()
        {
        }

        /// <summary>
        /// Internal, so only code in the same assembly can fill the row. The CasualRow must not be
        /// null because its members are read directly.
        /// </summary>
        internal void SetData(CasualRow casualUsageExpandableItem)
        {
            CasualUsageExpandableTitle = casualUsageExpandableItem.Title;
            CasualUsageExpandableDescription = casualUsageExpandableItem.Description;
            CasualUsageExpandableGetMoreText = casualUsageExpandableItem.GetMoreText;
        }
    }
}
