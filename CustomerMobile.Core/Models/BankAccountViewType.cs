/*
 * Bank account view modes; New and Edit are aliases for the first two members' values, 0 and 1.
 */
namespace CustomerMobile.Core.Models
{
    public enum BankAccountViewType
    {
        OneOffPaymentNewAccount,
        OneOffPaymentSavedAccount,
        AddAccount,
        ReplaceAccount,
        DirectDebitSetup,
        New = OneOffPaymentNewAccount,
        Edit = OneOffPaymentSavedAccount
    }
}
