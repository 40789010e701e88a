/*
 * Direct debit contract: fetch the setup data, then submit it either for a new payment id or for
 * an existing credit card id.
 */
using System.Threading;
using System.Threading.Tasks;
using CustomerMobile.Core.Models.WebResponses.DirectDebit;

namespace CustomerMobile.Core.Services.Interfaces
{
    public interface ISetupDirectDebitService : IBaseWebService
    {
        Task<DirectDebitWebResponse> GetDirectDebitAsync(CancellationToken cancellationToken);
		Task<DirectDebitSubmitWebResponse> SubmitNewSetupDirectDebitAsync(int paymentId);
        /// <summary>
        /// Each mock call returns the same type as its real counterpart, so callers can switch
        /// between the two without other changes.
        /// </summary>
        Task<DirectDebitSubmitWebResponse> MockSubmitNewSetupDirectDebitAsync(int paymentId);
        Task<DirectDebitSubmitWebResponse> SubmitExistingSetupDirectDebitAsync(int creditCardId);
        Task<DirectDebitSubmitWebResponse> MockSubmitExistingSetupDirectDebitAsync(int creditCardId);
        Task<DirectDebitWebResponse> GetMockDirectDebit();
    }
}
