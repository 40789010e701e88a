/*
 * Base for form rows, giving each one an optional link to the form that validates it.
 */
using CustomerMobile.Core.ViewModels.Interfaces;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.ViewModels.Form
{
    public class FormSectionItemViewModel : MvxViewModel
    {
        public IValidatingViewModel ValidatingViewModel { get; set; }
    }
}
