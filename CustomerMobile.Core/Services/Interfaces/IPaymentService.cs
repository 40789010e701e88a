/*
 * Payment contract for card payments, status checks, bank accounts and direct debit, built on
 * IBaseWebService; amounts are decimal.
 */
using System.Threading.Tasks;
using CustomerMobile.Core.Models.WebResponses.DirectDebit;
using CustomerMobile.Core.Models.WebResponses.Payment;

namespace CustomerMobile.Core.Services.Interfaces
{
    /// <summary>
    /// Pairs a success flag with the status response; as a struct, its default value has
    /// IsSuccessful false and a null response.
    /// </summary>
    public struct PaymentServiceGetPaymentStatusAsyncResult {
        public bool IsSuccessful;
        public PaymentStatusResponse PaymentStatusResponse;
    }

    public interface IPaymentService : IBaseWebService {
        bool IsAboveReinstatePromptPaymentDiscountThreshold(decimal amount);
        PostPaymentUrlResponse CachedPaymentResponse { get; }
        /// <summary>
        /// isAuthorization defaults to false, here and in PayWithSavedCreditCardAsync.
        /// </summary>
        Task<string> GetPaymentUrlAsync(decimal amount, bool isAuthorization = false);
        Task<bool> PayWithSavedCreditCardAsync(decimal amount, int savedCreditCardId, bool isAuthorization = false);
        Task<PaymentServiceGetPaymentStatusAsyncResult> GetPaymentStatusAsync(int paymentId);
        /// <summary>
        /// Returns the same result struct as GetPaymentStatusAsync.
        /// </summary>
        Task<PaymentServiceGetPaymentStatusAsyncResult> GetPaymentStatusWithReviewAsync(int paymentId);
        Task<string> GetPaymentStatusAsyncAndSaveCreditCardAuthorization(int paymentId);
        Task<ValidateBankAccountResponse> ValidateBankAccountNumber(string bankAccountNumber);
        /// <summary>
        /// Bank account calls take the account number, holder and bank as strings;
        /// DeleteBankAccount needs only the number.
        /// </summary>
        Task<bool> BankTransfer(decimal amount,
            string bankAccountNumber, string accountHolder, string bank);
        Task<bool> SetupDirectDebit(string bankAccountNumber, string accountHolder, string bank);
        Task<bool> AddAccount(string bankAccountNumber, string accountHolder, string bank);
        Task<bool> UpdateAccountInfo(string bankAccountNumber, string accountHolder, string bank);
        Task<bool> DeleteBankAccount(string bankAccountNumber);
        Task<DirectDebitSubmitWebResponse> GetPaymentStatuscAndSetupDirectDebitAsync(int paymentId);
    }
}
