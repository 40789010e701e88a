/*
 * Feedback contract: it posts a rating and a text, and reports success as a bool.
 */
using System.Threading.Tasks;

namespace CustomerMobile.Core.Services.Interfaces {

    public interface IFeedbackService : IBaseWebService {
        Task<bool> PostFeebackAsync(int rating, string feedbackText);
    }
}
