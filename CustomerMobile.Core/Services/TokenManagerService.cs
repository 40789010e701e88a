/*
 * Tracks whether the last checked response was a 401. Each check overwrites the flag, so a later
 * non-401 response clears it, and TokenRefreshed also clears it.
 */
using System.Net;
using System.Net.Http;
using CustomerMobile.Core.Services.Interfaces;

namespace CustomerMobile.Core.Services
{
    public class TokenManagerService : ITokenManagerService
    {
        public bool IsTokenExpired { get; set; }

        public TokenManagerService()
        {
            IsTokenExpired = false;
        }

        public void CheckIfTokenExpired(HttpResponseMessage response)
        {
            IsTokenExpired = response.StatusCode == HttpStatusCode.Unauthorized;
        }

        public void TokenRefreshed()
        {
            IsTokenExpired = false;
        }
    }
}
