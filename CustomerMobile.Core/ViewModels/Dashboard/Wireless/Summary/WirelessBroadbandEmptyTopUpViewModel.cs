/*
 * Placeholder row for an empty top-up section: SetData stores the message in EmptyTitle, which
 * raises a property change so a bound view can show it.
 */
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products;
using CustomerMobile.Core.Models.WebResponses.Dashboard.Products.Wireless;
using CustomerMobile.Core.ViewModels.Form;

namespace CustomerMobile.Core.ViewModels.Dashboard.Wireless.Summary
{
    public class WirelessBroadbandEmptyTopUpViewModel : FormSectionItemViewModel
    {
        public string EmptyTitle
        {
            get => _emptyTitle;
            set
            {
                _emptyTitle = value;
                RaisePropertyChanged(() => EmptyTitle);
            }
        }

        public void SetData(string emptyTitle)
        {
            EmptyTitle = emptyTitle;
        }

        string _emptyTitle;
    }
}
