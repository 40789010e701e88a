/*
 * Token expiry state: a settable IsTokenExpired flag, a check against an HttpResponseMessage, and
 * a call that marks the token as refreshed.
 */
using System.Net.Http;
using MvvmCross.Plugin;

namespace CustomerMobile.Core.Services.Interfaces
{
    public interface ITokenManagerService {
        bool IsTokenExpired { get; set; }
        void CheckIfTokenExpired(HttpResponseMessage response);
        void TokenRefreshed();
    }
}
