/*
 * Enumerates the two direct debit payment option kinds: bank account and credit card.
 */
namespace CustomerMobile.Core.ViewModels.Settings.SetupDirectDebit
{
    public enum DirectDebitPaymentOptionsType
    {
        BankAccount,
        CreditCard
    }
}
