/*
 * Groups an endpoint string and a flow entry point into one settable object.
 */
using CustomerMobile.Core.Models;

namespace CustomerMobile.Core.ViewModels.Onboarding
{
    public class ChangeDateViewModelParameter
    {
        public string EndPoint { get; set; }

        public FlowEntryPoint EntryPoint { get; set; }
    }
}
