/*
 * Checks whether web chat is available and returns a bool.
 */
using System.Threading.Tasks;

namespace CustomerMobile.Core.Services.Interfaces
{
    public interface IWebChatService : IBaseWebService {
        Task<bool> IsWebChatAvailable();
    }
}
