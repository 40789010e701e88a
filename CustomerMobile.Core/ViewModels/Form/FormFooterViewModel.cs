/*
 * A form section whose only setup is storing the given footer text.
 */
namespace CustomerMobile.Core.ViewModels.Form
{
    public class FormFooterViewModel : FormSectionViewModel
    {
        public FormFooterViewModel(string footerText)
        {
            FooterText = footerText;
        }
    }
}
