/*
 * Base of the web service contracts here, giving all of them one connection check with an optional
 * no-internet command.
 */
using MvvmCross.Plugin;
using MvvmCross.Commands;

namespace CustomerMobile.Core.Services.Interfaces
{
    public interface IBaseWebService {
        bool CheckConnection(IMvxCommand onNoInternetConnection = null);
    }
}
