/*
 * Header row for the add-on pack section. The constructor reads the localized AddonPackTitle into
 * Title once, and nothing here changes it afterwards.
 */
using CustomerMobile.Core.Services;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Form;

namespace CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan
{
    public class ManagePlanAddonPackHeaderViewModel : FormSectionItemViewModel
    {
        ILocalizableStringsService _localizableStringsService;
        string _title;
        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }
        public ManagePlanAddonPackHeaderViewModel(ILocalizableStringsService localizableStringsService)
        {
            _localizableStringsService = localizableStringsService;
            // The strings service has to be assigned before this lookup uses it.
            Title = _localizableStringsService.GetStringForKey("AddonPackTitle");
        }
    }
}
