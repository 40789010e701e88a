/*
 * Header row for the auto-allowance section. Unlike the add-on header, its title and description
 * are not looked up here but supplied by the caller through SetData, and each assignment raises a
 * property change for the bound view.
 */
using CustomerMobile.Core.Services;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Form;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    public class ManagePlanAutoAllowanceHeaderViewModel : FormSectionItemViewModel
    {
        ILocalizableStringsService _localizableStringsService;
        string _title;
        string _description;
        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }
        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                RaisePropertyChanged(() => Description);
            }
        }
        public ManagePlanAutoAllowanceHeaderViewModel(ILocalizableStringsService localizableStringsService)
        {
            _localizableStringsService = localizableStringsService;
        }
        /// <summary>
        /// Both values are assigned exactly as given, null included, with no lookup or check.
        /// </summary>
        public void SetData(string title, string description)
        {
            Title = title;
            Description = description;
            
        }
    }
}
