/*
 * Payment methods: CreditCard is 0, BankTransfer is 1 and Bill is 2.
 */
namespace CustomerMobile.Core.Models
{
    public enum PaymentType
    {
        CreditCard,
        BankTransfer,
        Bill
    }
}
