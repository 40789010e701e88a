/*
 * Holds the system messages handed to a paged dashboard view for a pending customer; Prepare
 * stores them through the SystemMessages property, so bound views get a change notification.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using CustomerMobile.Core.Models.WebResponses.Dashboard;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.Services.Interfaces;

namespace CustomerMobile.Core.ViewModels.Dashboard.Onboarding
{
    public class PendingCustomerPagedViewModel : BasePagedViewModel
    {
        private SystemMessages _systemMessages;
        public SystemMessages SystemMessages
        {
            get => _systemMessages;
            set { _systemMessages = value; RaisePropertyChanged(() => SystemMessages); }
        }

        public PendingCustomerPagedViewModel()
        {
        }

        /// <summary>
        /// Only stores the messages passed in; nothing else is set up here.
        /// </summary>
        public void Prepare(SystemMessages systemMessages)
        {
            SystemMessages = systemMessages;
        }
    }
}
