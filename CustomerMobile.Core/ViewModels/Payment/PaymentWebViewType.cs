/*
 * Enumerates three payment web view kinds: pay, authorisation and direct debit setup.
 */
namespace CustomerMobile.Core.ViewModels.Payment
{
    public enum PaymentWebViewType
    {
        Pay,
        Authorisation,
        DirectDebitSetup
    }
}
