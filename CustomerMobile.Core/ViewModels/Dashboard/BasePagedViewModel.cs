/*
 * Serves as a base for dashboard page view models that carry a product type, a display name and
 * two visibility flags. Each property setter raises a change notification, and only derived
 * classes can set ServiceType.
 */
using CustomerMobile.Core.Models.Dashboard;
using CustomerMobile.Core.Services.Interfaces;
using CustomerMobile.Core.ViewModels.Base;

namespace CustomerMobile.Core.ViewModels.Dashboard
{
    public class BasePagedViewModel : BaseViewModel
    {
        private bool _didBecomeVisible;
        private bool _willBecomeVisible;
        private string _productName;

        public ProductType ServiceType { get; protected set; }

        /// <summary>
        /// Both visibility flags are plain bindable values that nothing in this class sets, so the
        /// code that drives paging must assign them.
        /// </summary>
        public bool DidBecomeVisible
        {
            get => _didBecomeVisible;
            set
            {
                _didBecomeVisible = value;
                RaisePropertyChanged(() => DidBecomeVisible);
            }
        }

        public bool WillBecomeVisible
        {
            get => _willBecomeVisible;
            set
            {
                _willBecomeVisible = value;
                RaisePropertyChanged(() => WillBecomeVisible);
            }
        }

        public string ProductName
        {
            get => _productName;
            set
            {
                _productName = value;
                RaisePropertyChanged(() => ProductName);
            }
        }

        public BasePagedViewModel()
        {
        }
    }
}
