/*
 * Registration contract: most calls return a nullable HttpStatusCode, while ResetPasswordToken
 * returns an EnterCodeModel for a given code string.
 */
using System.Net;
using System.Threading.Tasks;
using CustomerMobile.Core.Models.WebResponses.Registration;

namespace CustomerMobile.Core.Services.Interfaces
{
    public interface IRegistrationService : IBaseWebService {
        Task<EnterCodeModel> ResetPasswordToken(string stringCode);
        Task<HttpStatusCode?> Registration(string email, string firstname, string lastname, string accountNumber);
        Task<HttpStatusCode?> Validate(string token);
        /// <summary>
        /// isRegisterViaCode defaults to false.
        /// </summary>
        Task<HttpStatusCode?> ResendEmail(string email, bool isRegisterViaCode = false);
        Task<HttpStatusCode?> SetPassword(string password, string token);
    }
}
