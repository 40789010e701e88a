/*
 * Navigation parameter holding the URL, title and payment type that PaymentWebViewModel.Prepare
 * copies into its state.
 */
namespace CustomerMobile.Core.ViewModels.Payment
{
    public class PaymentWebViewModelParameter
    {
        public string UrlString { get; set; }
        public string Title { get; set; }
        public PaymentWebViewType PaymentType { get; set; }
    }
}
