/*
 * Saved credit card contract built on IBaseWebService; includeExpired defaults to false, and
 * deletion reports its outcome as a bool.
 */
using System.Threading.Tasks;

namespace CustomerMobile.Core.Services.Interfaces {
    public interface ICreditCardService : IBaseWebService {
        Task<string> SaveCreditCard(int paymentId);
        Task<Models.WebResponses.CreditCard.CreditCard[]> GetAllCreditCards(bool includeExpired = false);
        Task<bool> DeleteCreditCard(int creditCardId);
    }
}
