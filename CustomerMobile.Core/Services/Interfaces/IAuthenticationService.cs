/*
 * Contract for login state and tokens, built on IBaseWebService; LogIn shows an error alert unless
 * isShowErrorAlert is false.
 */
using System.Threading.Tasks;
using MvvmCross.Plugin;

namespace CustomerMobile.Core.Services.Interfaces
{
    public interface IAuthenticationService : IBaseWebService {
        bool IsLoggedIn();
        bool HasUserRegistered();
        Task<bool> LogIn(string username, string password, bool isShowErrorAlert = true);
        Task<bool> RenewToken(string v1Token);
        void DestroyTokenAndForceLogOut(bool displayMessage = false);
        void DeleteStoredValues();
    }
}
