/*
 * Reports whether the internet can be reached.
 */
using MvvmCross.Plugin;

namespace CustomerMobile.Core.Services.Interfaces
{
    public interface IReachabilityService {
        bool IsInternetReachable();
    }
}
